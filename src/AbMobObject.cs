/*
 * Maps a numeric code to one of three interstitial ad calls on the adMobManager singleton; a
 * missing instance or any other number does nothing.
 */
using UnityEngine;

public class AbMobObject : MonoBehaviour
{
    public void AdMobCall(int num)
    {
        if (adMobManager.instance != null)
        {
            if (num == 1)
            {
                adMobManager.instance.ShowInterAdPlay();

            }
            else if (num == 2)
            {
                adMobManager.instance.ShowInterAdLevelCompletion();
            }
            else if (num == 3)
            {
                adMobManager.instance.ShowInterAdExit();
            }
        }
    }
}
