using UnityEngine;

public class DistanceBonus : MonoBehaviour
{
    public bool doubleReward;
}
