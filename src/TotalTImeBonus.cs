using UnityEngine;

public class TotalTImeBonus : MonoBehaviour
{
    public bool doubleReward;
}
