using UnityEngine;

/// <summary>
/// The truck's indicator lights on each side.
/// </summary>
public class LightManager : MonoBehaviour
{
    public Light[] LightLeft;
    public Light[] LightRight;
}
