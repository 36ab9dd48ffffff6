using UnityEngine;

/// <summary>
/// The shop's tank carousel.
/// </summary>
public class SnapScroll : MonoBehaviour
{
}
