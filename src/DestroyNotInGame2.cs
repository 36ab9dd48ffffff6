using UnityEngine;

public class DestroyNotInGame2 : MonoBehaviour {
    

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update () {

        // Removes the object for good once play leaves the InGame state.
        if (UIManager.instance.gameState != GameState.InGame)
        {
            Destroy(gameObject);
        }

    }
    

}
