using UnityEngine;

public class ManagerOnTruck : MonoBehaviour
{
    public GameObject Driver;
}
