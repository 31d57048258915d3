using UnityEngine;

/// <summary>
/// Holds the jobs of every city, the city the truck is in and the job chosen on the job page.
/// The jobs are scene data, set in the inspector.
/// </summary>
public class NewGameManager : MonoBehaviour
{
    public static NewGameManager instance;
    public int _currentCityNo;
    public int _currMissionIndex;
    public MissionsLevel[] _gmMissionsLevels;

    [System.Serializable]
    public class MissionsLevel
    {
        public Mission[] _missions;
    }

    [System.Serializable]
    public class Mission
    {
        public int _trailerIndex;
        public string CouriorCompany, CityName, CouriorType, CouriorCity, ShowDistance, ShowTime, _shipMentTitle;
        public int _cashPoints;
        public float _timers;
        public Transform _dropPoint;
    }

    /// <summary>
    /// The current city is the one saved by PlayManager.CitySelected.
    /// </summary>
    private void Awake()
    {
        instance = this;
        _currentCityNo = PlayerPrefs.GetInt("SpawnPoint");
    }
}
