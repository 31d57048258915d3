using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A job's button on the job page. Child 3 is the lock overlay.
/// </summary>
public class MissionButtonScript : MonoBehaviour
{
    public NewGameManager _gmInstance;
    public int _currentCity;
    public int _missionIndex;
    public Text _shipmentTitles, _costs;
    public Image LockImage;
    public Sprite UnLock;
    public bool clickableTrue;

    /// <summary>
    /// A job is open when its index is not above the deliveries made, or when all jobs or levels
    /// are unlocked.
    /// </summary>
    public void LockUnlockMission()
    {
        _gmInstance = NewGameManager.instance;
        _currentCity = _gmInstance._currentCityNo;
        clickableTrue = _missionIndex <= PlayerPrefs.GetInt("DropCount") || PlayerPrefs.GetInt("unlockAllJobs") == 1 || PlayerPrefs.GetInt("UnlockAllLevel") == 1;
        gameObject.transform.GetChild(3).gameObject.SetActive(!clickableTrue);
        gameObject.GetComponent<Button>().interactable = clickableTrue;
        LockImage.enabled = !clickableTrue;
        if (clickableTrue)
        {
            _shipmentTitles.text = _gmInstance._gmMissionsLevels[_currentCity]._missions[_missionIndex]._shipMentTitle;
            _costs.text = _gmInstance._gmMissionsLevels[_currentCity]._missions[_missionIndex]._cashPoints.ToString();
            LockImage.sprite = UnLock;
        }
    }

    /// <summary>
    /// Pressing an open job makes it the current one and lets the accept button work.
    /// </summary>
    public void SelectMission()
    {
        if (clickableTrue)
        {
            _gmInstance._currMissionIndex = _missionIndex;
            NewAcceptButtonScript.instance.ThisButton.interactable = true;
        }
    }
}
