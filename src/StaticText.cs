using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets its Text from the localization key whenever it is enabled.
/// </summary>
public class StaticText : MonoBehaviour {

    public StaticTextKey staticTextKey;

    private void Start() {
        StartCoroutine(SetText());
    }

    private void OnEnable() {
        StartCoroutine(SetText());
    }

    IEnumerator SetText() {
        // Waits two frames so Localization.instance is set up before GetString is called.
        yield return null;
        yield return null;
        this.GetComponent<Text>().text = Localization.instance.GetString(staticTextKey);
    }

}
