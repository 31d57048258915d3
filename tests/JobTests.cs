/*
 * Checks the job flow in the PlayOne scene. It covers the saved city's job list, which job buttons
 * DropCount unlocks, accepting, declining, goods info, delivery counts with their achievements,
 * continuing after a delivery and pick points. Each test sets PlayerPrefs before Start when the
 * scene must read them on load. Job buttons are found from the MissionButtonScript children of the
 * job panel, in child order.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests : Scene
{
    PlayManager pm;
    /// <summary>
    /// Read on each use, so it follows the manager of the scene built last.
    /// </summary>
    NewGameManager Jobs => NewGameManager.instance;
    /// <summary>
    /// Rebuilt on each access from the job panel's current children.
    /// </summary>
    MissionButtonScript[] Buttons => JobButtons(pm);

    [Fact]
    public void TheJobListShowsTheJobsOfTheSavedCity()
    {
        // Spawn point 1 picks the city and that city's job list.
        PlayerPrefs.SetInt("SpawnPoint", 1);
        pm = Start("PlayOne");
        Assert.Equal("Selected City Hill Town", pm.CityNameText.text);
        Assert.Equal(new[] { "Courier A", "Courier B", "Courier C" }, pm.CourierCompany.Select(t => t.text));
        Assert.Equal("Hill Town", pm.CourierName[0].text);
        Assert.Equal("Harbor City", pm.TypeName[0].text);
        Assert.Equal("Timber", pm.CourierType[1].text);
        Assert.Equal("6 km", pm.CourierDest[1].text);
        Assert.Equal("4 min", pm.CourierTime[2].text);
        Assert.Equal("$300", pm.CostText[2].text);
        Assert.Same(pm.TrailerSprite[2], pm.TrailerImage[2].sprite);
    }

    [Fact]
    public void TheJobPageOpensTheJobsThatDeliveriesHaveEarned()
    {
        // One delivery unlocks the first two jobs. The third stays locked, shows its lock image
        // and fourth child, and its cost is blank.
        PlayerPrefs.SetInt("DropCount", 1);
        pm = Start("PlayOne");
        Press("MissionPanelActivate");
        Assert.False(pm.MiniMap.activeSelf);
        Assert.True(pm.JobPanel.activeSelf);
        Assert.Equal(4, UIAnimation.instance.screenNum);
        Assert.Equal(new[] { true, true, false }, Buttons.Select(b => b.clickableTrue));
        Assert.True(Buttons[2].LockImage.enabled && Buttons[2].transform.GetChild(3).gameObject.activeSelf);
        Assert.Equal("", Buttons[2]._costs.text);

        // Selecting a locked job leaves accept disabled. Selecting the second job sets the current
        // index to 1 and enables accept.
        Buttons[2].gameObject.SendMessage("SelectMission");
        Assert.False(NewAcceptButtonScript.instance.ThisButton.interactable);
        Buttons[1].gameObject.SendMessage("SelectMission");
        Assert.Equal(1, Jobs._currMissionIndex);
        Assert.True(NewAcceptButtonScript.instance.ThisButton.interactable);

        // Unlocking all jobs clears every lock and fills in the third job's title and cost.
        Press("UnclockAllJobs");
        Assert.All(Buttons, b => Assert.True(b.clickableTrue && !b.LockImage.enabled && !b.transform.GetChild(3).gameObject.activeSelf));
        Assert.Equal("Job 3", Buttons[2]._shipmentTitles.text);
        Assert.Equal("300", Buttons[2]._costs.text);
    }

    [Fact]
    public void AcceptingStartsTheChosenJob()
    {
        pm = Start("PlayOne");
        // The double-reward flags and FallNum are set first, so the asserts prove that accepting
        // clears them.
        pm.TotalRev.doubleReward = pm.DistBonus.doubleReward = true;
        UIAnimation.instance.FallNum = 3;
        PlayerPrefs.SetInt("DropCount", 2);
        // Accepting the third job shows the third trailer loader, fills goods health to MaxHealth,
        // swaps the job panel for play and the minimap, and shows the fuel notice.
        Accept(2);
        Assert.True(pm.MissionActive);
        Assert.Equal(pm.MaxHealth, pm.GoodsDamageSlider.value);
        Assert.Equal(new[] { false, false, true }, pm.PlayerTrailer[0].GetComponent<TrailerManager>().PlayerLoader.Select(t => t.activeSelf));
        Assert.False(pm.JobPanel.activeSelf);
        Assert.True(pm.PlayPanel.activeSelf && pm.MiniMap.activeSelf);
        Assert.False(pm.TotalRev.doubleReward || pm.DistBonus.doubleReward);
        Assert.Equal(0, UIAnimation.instance.FallNum);
        Assert.Equal(0, PlayerPrefs.GetInt("FallPageSave"));
        Assert.True(FuelSystem.instance.FuelFillNotifi.activeSelf);
    }

    [Fact]
    public void DecliningFreesTheTruckAndBringsTheTriggerBackTenSecondsLater()
    {
        pm = Start("PlayOne");
        Press("MissionPanelActivate");
        // The trigger is hidden and the truck frozen first, so the decline press is seen undoing
        // both.
        pm.currentMissionTrigger.SetActive(false);
        pm.PlayerRB.isKinematic = true;
        Press("DeclineMission");
        Assert.False(pm.PlayerRB.isKinematic);
        Assert.False(pm.JobPanel.activeSelf);
        // The trigger returns between 9.9 and 10.1 s after declining, that is, between 495 and 505
        // frames.
        Seconds(9.9f);
        Assert.False(pm.currentMissionTrigger.activeSelf);
        Seconds(0.2f);
        Assert.True(pm.currentMissionTrigger.activeSelf);
    }

    [Fact]
    public void GoodsInfoShowsTheCurrentJobOnlyDuringOne()
    {
        pm = Start("PlayOne");
        // Without a running job the goods info press opens nothing. During job 0 it opens the
        // details, and a second press closes them.
        Press("GetGoodsInfo");
        Assert.False(pm.GoodsInfoPanel.activeSelf);
        Accept(0);
        Press("GetGoodsInfo");
        Assert.True(pm.GoodsInfoPanel.activeSelf);
        Assert.Equal("Logistics = Courier A\nProduct = Fuel\nDestination = Hill Town\nEarnings = 100 $\nTravel Distance = 2.4 km\n2 min", pm.GoodsInfoText.text);
        Press("GetGoodsInfo");
        Assert.False(pm.GoodsInfoPanel.activeSelf);
    }

    [Fact]
    public void DeliveriesAreCountedAndEarnTheirAchievementsOnce()
    {
        // The user is signed in before the build so the achievement reports can be checked.
        Social.localUser.authenticated = true;
        pm = Start("PlayOne");
        for (int i = 1; i <= 5; i++)
        {
            Accept(0);
            Press("MissionUiTrigger");
            Assert.Equal(i, PlayerPrefs.GetInt("DropCount"));
            Assert.Equal(i, PlayerPrefs.GetInt("DropCountCity"));
            // The first delivery opens the complete panel, ends the job, hides the trailer load
            // and disables accept.
            if (i == 1)
            {
                Assert.True(pm.CompletePanel.activeSelf);
                Assert.False(pm.MissionActive);
                Assert.False(pm.TrailerM.PlayerLoader[pm.TrailerM.CurrentTrailer].activeSelf);
                Assert.False(NewAcceptButtonScript.instance.ThisButton.interactable);
            }
            Press("MissionContinue");
        }
        // Each achievement must be reported exactly once over the five deliveries.
        foreach (string a in new[] { "FIRST_JOB", "DROP_2", "TWIN", "DROP_CITY_4", "DROP_5" })
            Assert.Single(Social.reported, "YOUR_ACHIEVEMENT_ID_" + a);
    }

    [Fact]
    public void ContinuingGoesBackToDrivingAndTheNextJobShowsItsTrailer()
    {
        pm = Start("PlayOne");
        Accept(1);
        Press("MissionUiTrigger");
        // The truck is frozen and the trigger and pick point hidden first, so continuing is seen
        // bringing all of them back.
        pm.PlayerRB.isKinematic = true;
        pm.currentMissionTrigger.SetActive(false);
        pm.PickPoints[2].SetActive(false);
        Press("MissionContinue");
        Assert.False(pm.CompletePanel.activeSelf);
        Assert.True(pm.MiniMap.activeSelf && pm.currentMissionTrigger.activeSelf && pm.PickPoints[2].activeSelf);
        Assert.False(pm.PlayerRB.isKinematic);
        // Continuing hides the trailer and makes an interstitial ad its last ads request. The next
        // accept shows the trailer again with the second loader.
        Assert.False(pm.PlayerTrailer[0].activeSelf);
        Assert.Equal("ShowInterAdPlay", adMobManager.instance.asked.Last());
        Accept(1);
        Assert.True(pm.PlayerTrailer[0].activeSelf);
        Assert.Equal(new[] { false, true, false }, pm.PlayerTrailer[0].GetComponent<TrailerManager>().PlayerLoader.Select(t => t.activeSelf));
    }

    [Fact]
    public void PickPointsShowOneOrAll()
    {
        pm = Start("PlayOne");
        bl_MiniMapItem Icon(GameObject p) => p.GetComponentInChildren<bl_MiniMapItem>();
        // The first argument is the index. (1, 0) shows only pick point 1 and its minimap icon,
        // while a second argument of 1 shows all of them.
        pm.PickPointActive(1, 0);
        Assert.Equal(new[] { false, true, false }, pm.PickPoints.Select(p => p.activeSelf));
        Assert.Equal(new[] { false, true, false }, pm.PickPoints.Select(p => Icon(p).iconShown));
        pm.PickPointActive(0, 1);
        Assert.All(pm.PickPoints, p => Assert.True(p.activeSelf && Icon(p).iconShown));
        pm.PickPointActive(2, 0);
        // After a single pick point was chosen, PickPointsActive shows all of them again.
        Press("PickPointsActive");
        Assert.All(pm.PickPoints, p => Assert.True(p.activeSelf));
    }
}
