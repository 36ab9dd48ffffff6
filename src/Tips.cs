/*
 * Shows a random entry of tipStrings in tipText whenever SetTip is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tips : MonoBehaviour
{
    public static Tips instance;
    public Text tipText;

    public string[] tipStrings;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        
    }

    public void SetTip()
    {
        // With int arguments the upper bound is exclusive, so x runs from 0 to Length-1.
        int x=Random.Range(0, tipStrings.Length);
        tipText.text = tipStrings[x];

    }
    

}
