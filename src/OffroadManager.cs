using UnityEngine;

public class OffroadManager : MonoBehaviour
{
    public static OffroadManager Instance;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Shows the level PlayManager.Mission[MissionNum] and hides the others.
    /// </summary>
    public void OnLevelStart()
    {
        for (int i = 0; i < PlayManager.instance.Mission.Length; i++)
            PlayManager.instance.Mission[i].SetActive(i == PlayManager.instance.MissionNum);
    }
}
