/*
 * Checks scene changes and sign-in: the loading bar when leaving the garage, the ad each exit asks
 * for and returning home. It also covers the offroad level's spawned truck, the signed-in name and
 * picture, cash achievements, the no-ad notice and the camera of SceneOne. SceneBuilder.Built
 * names the scene built last, so asserts on it show whether a load has happened yet.
 */
using System.Linq;
using ChartboostSDK;
using UnityEngine;
using Xunit;

public class SceneChangeTests : Scene
{
    [Fact]
    public void LeavingTheGarageFillsTheLoadingBarThenOpensTheScene()
    {
        PlayManager pm = Start("garage");
        UIAnimation ui = UIAnimation.instance;
        // SceneTwo saves scene 1 and the preview flag, shows the loading screen and requests an
        // exit interstitial.
        Press("SceneTwo");
        Assert.Equal(1, PlayerPrefs.GetInt("ThisScene"));
        Assert.Equal(1, PlayerPrefs.GetInt("Preview"));
        Assert.True(pm.LoadingScreen.activeSelf);
        Assert.Contains("ShowInterAdExit", adMobManager.instance.asked);
        // Loading runs over frames. After two it shows 30% and is still in the garage; after four
        // it shows 99% with a full bar and the home scene is built.
        Frames(2);
        Assert.Equal("30%", ui.Progress_Text.text);
        Assert.Equal("garage", SceneBuilder.Built);
        Frames(2);
        Assert.Equal("99%", ui.Progress_Text.text);
        Assert.Equal(1, ui.LoadingFill.fillAmount);
        Assert.Equal("Home", SceneBuilder.Built);
    }

    [Fact]
    public void LeavingAPlaySceneAsksTheAdOfItsEndPanel()
    {
        PlayManager pm = Start("PlayOne");
        // With the goods panel open, leaving counts one ad shown.
        pm.GoodsPanel.SetActive(true);
        pm.UseLoadProgress = false;
        // With load progress off, one frame builds the new scene with a new manager.
        Press("SceneThree");
        Assert.Equal(0, PlayerPrefs.GetInt("Preview"));
        Assert.Equal(1, Chartboost.shown);
        Frames(1);
        Assert.Equal("PlayOne", SceneBuilder.Built);
        Assert.NotSame(pm, PlayManager.instance);

        pm = Start("PlayOne");
        PlayerPrefs.SetInt("IsFreeMode", 1);
        // Time is stopped and the fade played first, so HomeCall is seen restoring time and
        // rewinding the fade. It also clears the saved scene and free mode.
        Time.timeScale = 0;
        UIAnimation.instance.FadePanel.DOPlayForward();
        Press("HomeCall");
        Assert.Equal(0, PlayerPrefs.GetInt("ThisScene"));
        Assert.Equal(0, PlayerPrefs.GetInt("IsFreeMode"));
        Assert.Equal(1, Time.timeScale);
        Assert.False(UIAnimation.instance.FadePanel.playedForward);
        // Going home takes six frames here.
        Frames(6);
        Assert.Equal("garage", SceneBuilder.Built);

        // Each build makes a new manager, so load progress is turned off on the current instance
        // before each press.
        PlayManager.instance.UseLoadProgress = false;
        Press("SceneFour");
        Frames(1);
        Assert.Equal("PlayTwo", SceneBuilder.Built);
        Assert.Equal(3, PlayerPrefs.GetInt("ThisScene"));
        PlayManager.instance.UseLoadProgress = false;
        // Retry after PlayTwo builds the home scene.
        Press("Retry");
        Frames(1);
        Assert.Equal("Home", SceneBuilder.Built);
    }

    [Fact]
    public void TheOffroadLevelCreatesTheChosenTruckAtTheSpawnPoint()
    {
        PlayerPrefs.SetInt("ThisTruck", 3);
        PlayerPrefs.SetInt("ControlsSet", 1);
        PlayerPrefs.SetInt("SpawnPoint", 1);
        PlayManager pm = Start("PlayTwo");
        RCCCarControllerV2 truck = pm.Controls;
        // The offroad level drives a new object named "Titan", not the listed truck 3.
        Assert.NotSame(pm.playerTruck[3], truck.gameObject);
        Assert.Same(truck.gameObject, pm.playerIns);
        Assert.Equal("Titan", truck.gameObject.name);
        // Spawn point 1 is at x 5000. Retry moves the same truck object back there from elsewhere.
        Assert.Equal(5000, truck.transform.position.x);
        truck.transform.position = new Vector3(7, 0, 7);
        Press("RetryTransform");
        Assert.Same(truck.gameObject, pm.playerIns);
        Assert.Equal(5000, truck.transform.position.x);
        // After retry the truck is controllable, its engine is running, it has steering-wheel
        // control (saved choice 1) and the camera follows it. Only the first mission object shows.
        Assert.True(truck.canControl && truck.engineRunning && truck.steeringWheelControl);
        Assert.Same(truck.transform, RCCCarCamera.instance.playerCar);
        Assert.Equal(new[] { true, false, false }, pm.Mission.Select(m => m.activeSelf));
        truck.speed = 42;
        // The manager copies the truck's speed after one frame.
        Frames(1);
        Assert.Equal(42, pm.speed);
    }

    [Fact]
    public void SignInShowsThePlayersNameAndPicture()
    {
        // A signed-in host name is shown and saved under "name". The picture replaces the guest
        // image two frames later.
        Social.localUser.hostUserName = "Ben";
        PlayManager pm = Start("garage");
        Assert.Equal("Ben", pm.PlayerNameText.text);
        Assert.Equal("Ben", PlayerPrefs.GetString("name"));
        Frames(2);
        Assert.NotSame(pm.PlayerGuestImage, pm.PlayerImage.sprite);

        Social.localUser = new LocalUser();
        // Without a host name, the saved name shows with the guest picture, and the achievements
        // button shows nothing.
        pm = Start("garage");
        Assert.Equal("Ben", pm.PlayerNameText.text);
        Assert.Same(pm.PlayerGuestImage, pm.PlayerImage.sprite);
        Press("showMyAchievement");
        Assert.Equal(0, Social.achievementsShown);
        // Once a host name is set, each press shows achievements and updates the name.
        Social.localUser.hostUserName = "Cleo";
        Press("showMyAchievement");
        Assert.Equal(1, Social.achievementsShown);
        Assert.Equal("Cleo", pm.PlayerNameText.text);
        Press("showMyAchievement");
        Assert.Equal(2, Social.achievementsShown);
    }

    [Fact]
    public void CoinAchievementsAreReportedOnceEach()
    {
        Social.localUser.authenticated = true;
        PlayManager pm = Start("garage");
        // 6000 gold reports the first cash achievement. 12000 reports the second once over two
        // updates, and the first is not repeated.
        pm.Gold = 6000;
        Press("PlayerUpdate");
        Assert.Equal(new[] { "YOUR_ACHIEVEMENT_ID_CASH_1" }, Social.reported);
        pm.Gold = 12000;
        Press("PlayerUpdate", "PlayerUpdate");
        Assert.Equal(new[] { "YOUR_ACHIEVEMENT_ID_CASH_1", "YOUR_ACHIEVEMENT_ID_CASH_2" }, Social.reported);
    }

    [Fact]
    public void TheNoAdNoticeHidesAgainAfterAWhile()
    {
        PlayManager pm = Start("Home");
        // The notice shows at once and hides between 1.9 and 2.1 s.
        Press("NoAdsAvailableActive:true");
        Assert.True(pm.NoAdNotifi.activeSelf);
        Seconds(1.9f);
        Assert.True(pm.NoAdNotifi.activeSelf);
        Seconds(0.2f);
        Assert.False(pm.NoAdNotifi.activeSelf);
    }

    [Fact]
    public void SceneOneClearsTheCameraToBlack()
    {
        Start("garage");
        // SceneOne makes the main camera clear to solid black.
        Press("SceneOne");
        Assert.Equal(CameraClearFlags.SolidColor, Camera.main.clearFlags);
        Assert.Equal(Color.black, Camera.main.backgroundColor);
    }
}
