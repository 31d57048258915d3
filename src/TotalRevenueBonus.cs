using UnityEngine;

public class TotalRevenueBonus : MonoBehaviour
{
    public bool doubleReward;
}
