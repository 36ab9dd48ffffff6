/*
 * Empty component, referenced by AdManager's googleAdScript field.
 */
using UnityEngine;

public class GoogleAd : MonoBehaviour {
    

}
