using UnityEngine;

public class FuelSystem : MonoBehaviour
{
    public static FuelSystem instance;
    public GameObject FuelGameOver;
    public GameObject FuelFillNotifi;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Shows or hides the notice to fill up in the city.
    /// </summary>
    public void NotiFiFuelFillCity(bool active)
    {
        FuelFillNotifi.SetActive(active);
    }
}
