using UnityEngine;

public class JobMoneyBonus : MonoBehaviour
{
    public bool doubleReward;
}
