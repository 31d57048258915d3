// Plain stand-ins for the game's outside packages. Each records what it is asked, so the host can
// see it: DOTween (DG.Tweening, the UI tweens), Play Games (sign-in setup), Chartboost and AdMob
// (ads: nothing is shown), Unity Ads (rewarded ads), the vehicle asset (RCC: truck controller and
// camera) and the minimap asset (bl_MiniMap).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        /// <summary>The way the tween last played.</summary>
        public bool playedForward;
        public void DOPlayForward() { playedForward = true; }
        public void DOPlayBackwards() { playedForward = false; }
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public Builder EnableSavedGames() => this;
            public Builder RequestEmail() => this;
            public Builder RequestServerAuthCode(bool forceRefresh) => this;
            public Builder RequestIdToken() => this;
            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static bool DebugLogEnabled;
        static PlayGamesPlatform instance;
        static BasicApi.PlayGamesClientConfiguration configuration;

        public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration config) { configuration = config; }
        public static PlayGamesPlatform Activate() => instance ??= new PlayGamesPlatform();
        /// <summary>The signed-in user's picture address (there is no network to fetch it from).</summary>
        public string GetUserImageUrl() => "https://images.invalid/" + Social.localUser.userName;
    }
}

namespace ChartboostSDK
{
    public enum CBLocation { Default }

    public static class Chartboost
    {
        /// <summary>Locations with an interstitial cached; how many were shown.</summary>
        public static readonly HashSet<CBLocation> cached = new HashSet<CBLocation>();
        public static int shown;
        public static bool autoCache;

        public static void setAutoCacheAds(bool autoCacheAds) { autoCache = autoCacheAds; }
        public static void cacheInterstitial(CBLocation location) { cached.Add(location); }
        public static bool hasInterstitial(CBLocation location) => cached.Contains(location);
        public static void showInterstitial(CBLocation location)
        {
            if (cached.Remove(location)) { shown++; Debug.Log("Chartboost interstitial " + location); }
        }
        public static void cacheInPlay(CBLocation location) { Debug.Log("Chartboost in-play " + location); }
    }
}

/// <summary>AdMob's manager: records and logs each ad asked.</summary>
public class adMobManager : MonoBehaviour
{
    public static adMobManager instance;
    public readonly List<string> asked = new List<string>();

    void Awake() { instance = this; }
    void Ask(string what) { asked.Add(what); Debug.Log("AdMob " + what); }

    public void ShowInterAdPlay() { Ask("ShowInterAdPlay"); }
    public void ShowInterAdLevelCompletion() { Ask("ShowInterAdLevelCompletion"); }
    public void ShowInterAdExit() { Ask("ShowInterAdExit"); }
    public void BannerGamePlay() { Ask("BannerGamePlay"); }
    public void HideBanner() { Ask("HideBanner"); }
    public void CloseBanner() { Ask("CloseBanner"); }
}

/// <summary>Unity Ads: records the rewarded ad asked and for which button.</summary>
public class UnityAdsExample : MonoBehaviour
{
    public static UnityAdsExample instance;
    public int buttonIndex = -1;
    public readonly List<int> rewardedShown = new List<int>();

    void Awake() { instance = this; }
    public void buttonIndexShow(int index) { buttonIndex = index; }
    public void ShowRewardedAd() { rewardedShown.Add(buttonIndex); Debug.Log("UnityAds rewarded " + buttonIndex); }
}

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool canControl, engineRunning, steeringWheelControl, useAccelerometerForSteer, headLightsOn;
    public float speed;
}

public class RCCCamManager : MonoBehaviour { }

public class RCCCarCamera : MonoBehaviour
{
    public static RCCCarCamera instance;
    public Transform playerCar;
    void Awake() { instance = this; }
}

public class RCCCarChange : MonoBehaviour
{
    public static RCCCarChange instance;
    void Awake() { instance = this; }

    /// <summary>The newest car in the scene gets control and the camera; the others lose control.</summary>
    public void SelectClick()
    {
        RCCCarControllerV2[] cars = FindObjectsOfType<RCCCarControllerV2>();
        foreach (RCCCarControllerV2 car in cars) car.canControl = car == cars.Last();
        RCCCarCamera.instance.playerCar = cars.Last().transform;
    }
}

public class bl_MiniMap : MonoBehaviour
{
    public static bl_MiniMap instance;
    public static bool isFullScreen;
    public GameObject m_Target;
    void Awake() { instance = this; }
}

public class bl_MiniMapItem : MonoBehaviour
{
    /// <summary>Whether its icon shows on the map.</summary>
    public bool iconShown = true;
    public void ShowItem() { iconShown = true; }
    public void HideItem() { iconShown = false; }
}
