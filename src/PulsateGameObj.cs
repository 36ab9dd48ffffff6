using UnityEngine;

/// <summary>
/// While enabled, pulses its object's scale; the scale is put back when disabled. Runs on unscaled
/// time so it keeps pulsing while the game is slowed.
/// </summary>
public class PulsateGameObj : MonoBehaviour
{
    public float amount = 0.15f;
    public float speed = 6f;

    Vector3 startScale;
    float t;

    void OnEnable()
    {
        startScale = transform.localScale;
        t = 0;
    }

    void Update()
    {
        t += Time.unscaledDeltaTime;
        transform.localScale = startScale * (1 + amount * Mathf.Sin(t * speed));
    }

    void OnDisable()
    {
        transform.localScale = startScale;
    }
}
