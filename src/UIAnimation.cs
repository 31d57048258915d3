using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// The canvas's screen changes. screenNum is the screen showing, which PlayManager.ExitToGame
/// brings back: 0 and 2 garage, 1 store, 3 city map, 4 job page, 5 job complete, -1 driving.
/// </summary>
public class UIAnimation : MonoBehaviour
{
    public static UIAnimation instance;
    public int screenNum;
    public DOTweenAnimation FadePanel, FadeSettingPanel;
    public DOTweenAnimation[] ExitMenu;
    public Button Prev, Next;
    public int FallNum, HealthNum, TimeNum, KillNum;
    public GameObject ModePanel;
    public GameObject[] VehicleBars;
    public bool AudioActive = true;
    public bool UnlockAll;
    public Text Progress_Text;
    public Image LoadingFill;

    private void Awake()
    {
        // Whichever UIAnimation wakes last is the one instance names; SceneBuilder.Screen reads
        // Progress_Text through it.
        instance = this;
    }

    public void StoreToGarage()
    {
        PlayManager.instance.StorePanel.SetActive(false);
        PlayManager.instance.HomeGarage.SetActive(true); PlayManager.instance.GarageMiddlePanel.SetActive(true);
        screenNum = 0;
    }

    public void GarageToStore()
    {
        PlayManager.instance.HomeGarage.SetActive(false); PlayManager.instance.GarageMiddlePanel.SetActive(false);
        PlayManager.instance.StorePanel.SetActive(true);
        screenNum = 1;
    }

    public void GarageToCityMap()
    {
        PlayManager.instance.HomeGarage.SetActive(false); PlayManager.instance.GarageMiddlePanel.SetActive(false);
        PlayManager.instance.CityMapPanel.SetActive(true);
        screenNum = 3;
    }

    /// <summary>
    /// Opens the job page with each job button locked or open.
    /// </summary>
    public void GameToJobPage()
    {
        PlayManager.instance.PlayPanel.SetActive(false);
        PlayManager.instance.JobPanel.SetActive(true);
        screenNum = 4;
        // Must run after JobPanel is active: FindObjectsOfType finds only active objects, so the
        // job buttons are missed before.
        UnlockLevel();
    }

    public void JobPageToGame()
    {
        PlayManager.instance.JobPanel.SetActive(false);
        PlayManager.instance.PlayPanel.SetActive(true);
        screenNum = -1;
    }

    public void CompleteJob()
    {
        PlayManager.instance.PlayPanel.SetActive(false);
        PlayManager.instance.CompletePanel.SetActive(true);
        screenNum = 5;
    }

    public void CompleteToGame()
    {
        PlayManager.instance.CompletePanel.SetActive(false);
        PlayManager.instance.PlayPanel.SetActive(true);
        screenNum = -1;
    }

    /// <summary>
    /// Rewinds the fades and the exit menu's tweens.
    /// </summary>
    public void DoReset()
    {
        FadePanel.DOPlayBackwards(); FadeSettingPanel.DOPlayBackwards();
        foreach (DOTweenAnimation Tween in ExitMenu) Tween.DOPlayBackwards();
    }

    public void UnlockLevel()
    {
        foreach (MissionButtonScript MB in FindObjectsOfType<MissionButtonScript>()) MB.LockUnlockMission();
    }

    public void IAPDone()
    {
        PlayManager.instance.UnclockAllJobs();
    }

    /// <summary>
    /// Shows truck num's bar only.
    /// </summary>
    public void VehicleBar(int num)
    {
        // A num outside 0 to Length - 1 hides every bar.
        for (int i = 0; i < VehicleBars.Length; i++) VehicleBars[i].SetActive(i == num);
    }

    public void NoAdNotifiAnimate()
    {
        // Invoke finds the method by its name, so renaming NoAdNotifiHide stops the hide.
        Invoke("NoAdNotifiHide", 2f);
    }

    private void NoAdNotifiHide()
    {
        PlayManager.instance.NoAdNotifi.SetActive(false);
    }
}
