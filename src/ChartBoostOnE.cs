/*
 * Shows Chartboost interstitials behind the ActiveCB switch and several PlayerPrefs flags. Awake
 * stores the latest instance as a static singleton. When ActiveCB is set, Start turns on
 * auto-caching, caches a default interstitial and, in the scene named garage, resets the
 * ChartBoostOn preference. CheckChartBoost shows a cached interstitial unless either ad-removal
 * flag is 1; with nothing cached it caches and retries itself. RetryChartBoost passes only every
 * other call through to CheckChartBoost, counted in the CB2ndcall preference.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class ChartBoostOnE : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so the last instance to wake replaces any earlier one.
    /// </summary>
    public static ChartBoostOnE instance;
    public bool ActiveCB;
    private void Awake()
    {
        instance = this;
    }
    void Start () {

        if (ActiveCB == true)
        {
            ChartboostSDK.Chartboost.setAutoCacheAds(true);
            ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);

            // A stored 1 or a missing key both end up as 0; any other stored value is left as it
            // is.
            if (SceneManager.GetActiveScene().name == "garage")
            {
                if (PlayerPrefs.HasKey("ChartBoostOn"))
                {
                    if (PlayerPrefs.GetInt("ChartBoostOn") == 1)
                    {
                        PlayerPrefs.SetInt("ChartBoostOn", 0);
                    }
                }
                else
                {
                    PlayerPrefs.SetInt("ChartBoostOn", 0);
                }
            }
        }
    }
    public void CheckChartBoost()
    {
        if (ActiveCB == true)
        {
            // Each flag blocks ads only when it is exactly 1. GetInt returns 0 for a missing key,
            // so one existing key is enough to enter this branch.
            if ((PlayerPrefs.HasKey("AdRemove")) || (PlayerPrefs.HasKey("adoff")))
            {
                if ((PlayerPrefs.GetInt("AdRemove") == 1) || (PlayerPrefs.GetInt("adoff") == 1))
                {

                }
                else
                {
                    try
                    {
                        if (ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default))
                        {
                            ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
                        }
                        else
                        {
                            ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
                            ChartboostSDK.Chartboost.cacheInPlay(ChartboostSDK.CBLocation.Default);
                            // Checks again in 2 seconds, re-reading ActiveCB and the flags, so
                            // this repeats until an interstitial is cached or ads are turned off.
                            Invoke("CheckChartBoost", 2f);
                        }
                    }
                    catch (System.Exception Ex)
                    {
                        Debug.Log(Ex.Message);
                    }
                }
            }
            else
            {
                try
                {
                    // Neither key exists yet, so both are created as 0, which sends later calls
                    // through the branch above.
                    PlayerPrefs.SetInt("AdRemove", 0);
                    PlayerPrefs.SetInt("adoff", 0);
                    if (ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default))
                    {
                        ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
                    }
                    else
                    {
                        ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
                        ChartboostSDK.Chartboost.cacheInPlay(ChartboostSDK.CBLocation.Default);
                        Invoke("CheckChartBoost", 2f);
                    }
                }
                catch (System.Exception Ex)
                {
                    Debug.Log(Ex.Message);
                }

            }
        }
        

    }
    public void RetryChartBoost()
    {
        // Traced from no key: the first call stores 0, the second stores 1, the third calls
        // CheckChartBoost and stores 0, so from then on every second call tries to show an ad.
        if (PlayerPrefs.HasKey("CB2ndcall"))
        {
            if (PlayerPrefs.GetInt("CB2ndcall") == 1)
            {
                CheckChartBoost();
                PlayerPrefs.SetInt("CB2ndcall", 0);
            }
            else
            {
                PlayerPrefs.SetInt("CB2ndcall", 1);
            }
        }
        else
        {
            PlayerPrefs.SetInt("CB2ndcall", 0);
        }
    }
}
