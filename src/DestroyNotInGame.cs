/*
 * Deactivates its own GameObject on any frame the UI game state is not InGame.
 */
using UnityEngine;

public class DestroyNotInGame: MonoBehaviour {

    
	void Start ()
    {

    }

    void Update()
    {

        if (UIManager.instance.gameState != GameState.InGame)
        {
            gameObject.SetActive(false);
        }
    }

}
