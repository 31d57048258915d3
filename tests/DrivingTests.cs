/*
 * Checks driving in a built "PlayOne" scene. Each test sets fields on the PlayManager, its
 * controls or its sliders, presses named actions through the Scene base and advances 0.02 s
 * frames, then asserts on PlayerPrefs, UI text and object states. The constructor saves the money
 * before building, so each test starts from 650 coins. Many checks need a running job first.
 * Accept sets one up by opening the job page, selecting a job button, accepting and running one
 * frame. Seconds rounds to whole frames, so Seconds(5.1f) runs 255 frames.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DrivingTests : Scene
{
    /// <summary>
    /// Set in the constructor after the base constructor has cleared PlayerPrefs, which is why the
    /// money saved there survives. xUnit makes a new class instance for each test, so every test
    /// builds its own scene.
    /// </summary>
    PlayManager pm;

    /// <summary>The city starts from 650 saved coins.</summary>
    public DrivingTests() { PlayerPrefs.SetInt("MyMoney", 650); pm = Start("PlayOne"); }

    /// <summary>
    /// An icon counts as on when its Image component is enabled, whatever the GameObject's active
    /// state.
    /// </summary>
    static bool On(GameObject icon) => icon.GetComponent<Image>().enabled;

    [Fact]
    public void SpeedingIsFinedOncePerBreachAndNeverBelowZero()
    {
        // 105 km/h breaks the 100 limit, and by the time Accept returns the fine has been charged:
        // 650 - 100 = 550.
        pm.Controls.speed = 105;
        Accept(0);
        Assert.Equal(550, PlayerPrefs.GetInt("MyMoney"));
        Assert.True(pm.FinePanel.activeSelf);
        Assert.Equal("Regular speed limit = 100 KMPH\nTotal Fine = 100 $", pm.SpeedFineText.text);
        // Six more seconds over the limit leave the gold at 550, so one breach is fined once, not
        // every frame.
        Seconds(6);
        Assert.Equal(550, pm.Gold);
        pm.Controls.speed = 50;
        // Dropping to 50 for 255 frames ends the breach and hides the fine panel, so the next
        // breach is a new one.
        Seconds(5.1f);
        Assert.False(pm.FinePanel.activeSelf);
        pm.Controls.speed = 120;
        Seconds(5.1f);
        // 120 km/h is judged against a 110 limit and fined 500: 550 - 500 = 50.
        Assert.Equal(50, PlayerPrefs.GetInt("MyMoney"));
        Assert.Equal("Regular speed limit = 110 KMPH\nTotal Fine = 500 $", pm.SpeedFineText.text);
        pm.Controls.speed = 50;
        Seconds(5.1f);
        pm.Controls.speed = 105;
        Seconds(5.1f);
        // A further 100 fine against 50 coins stops at 0 instead of going below zero.
        Assert.Equal(0, PlayerPrefs.GetInt("MyMoney"));
    }

    [Fact]
    public void TheSpeedAndTheDistanceToTheDropPointShow()
    {
        pm.Controls.speed = 72.4f;
        Frames(1);
        // 72.4 is shown as a whole number.
        Assert.Equal("72 Km/h", pm.SpeedText.text);
        Accept(0);
        Assert.Equal("2 km", pm.DistaceText.text);
        // Job 2 is the third button. JobTests shows that a DropCount of 1 leaves it locked, so the
        // count is raised before Accept selects it.
        PlayerPrefs.SetInt("DropCount", 2);
        Accept(2);
        // The third job's shorter distance is shown in metres, where job 0 showed kilometres.
        Assert.Equal("50 m", pm.DistaceText.text);
    }

    [Fact]
    public void FuelGrowsEachPhysicsStepAndDamageIsFined()
    {
        pm.FuelSlider.value = 10;
        // Before any job the fuel stays at 10 over 50 frames.
        Seconds(1);
        Assert.Equal(10, pm.FuelSlider.value);
        Accept(0);
        Seconds(1);
        // After Accept it grows about one unit per second, compared to one decimal place.
        Assert.Equal(11, pm.FuelSlider.value, 1);
        pm.FuelSlider.value = 99.9f;
        Seconds(1);
        // From 99.9 it stops at 100.
        Assert.Equal(100, pm.FuelSlider.value);
        // Goods health 40 gives a damage figure of 600, and health 0 gives 1000, so lower health
        // means a larger fine.
        pm.GoodsDamageSlider.value = 40;
        Press("GetDamageFine");
        Assert.Equal(600, pm.GoodsDamage);
        pm.GoodsDamageSlider.value = 0;
        Press("GetDamageFine");
        Assert.Equal(1000, pm.GoodsDamage);
    }

    [Fact]
    public void HelpPanelsFreezeAJobAndRefuelOrGiveTime()
    {
        Accept(0);
        pm.GoodsDamageSlider.value = 0;
        // Panel 19 stops time and shows the goods and quality panels together. Panel 21 closes the
        // goods panel and returns to the play panel.
        Press("PanelSettings:19");
        Assert.Equal(0, Time.timeScale);
        Assert.True(pm.GoodsPanel.activeSelf && pm.QualityPanel.activeSelf);
        Press("PanelSettings:21");
        Assert.False(pm.GoodsPanel.activeSelf);
        Assert.True(pm.PlayPanel.activeSelf);
        // GameContinue restores time before panel 20, which stops it again for the time-out panel.
        Press("GameContinue", "PanelSettings:20");
        Assert.Equal(0, Time.timeScale);
        Assert.True(pm.TimeOutPanel.activeSelf);
        pm.FuelSlider.value = 30;
        // Refuelling adds 50 here (30 to 80) and restarts time. Panel 23 sets the timer to 30
        // minutes.
        Press("PanelSettings:22");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(80, pm.FuelSlider.value);
        Press("PanelSettings:23");
        Assert.Equal(30, TImerScript.instance.minutes);
    }

    [Fact]
    public void PausingTurnsOffTheSteeringWheelAndTheEngineIcon()
    {
        // Panel 13 chooses steering-wheel control and panel 1 turns the wheel and the engine icon
        // on. A frame runs before each check so the per-frame updates apply.
        Press("PanelSettings:13", "PanelSettings:1");
        Frames(1);
        Assert.True(pm.Controls.steeringWheelControl);
        Assert.True(On(pm.EngineStart_UI));
        Press("PanelSettings:4");
        Assert.Equal(0, Time.timeScale);
        Assert.True(pm.SettingPanel.activeSelf && pm.PausePanel.activeSelf);
        // After leaving the pause, the wheel and the engine icon are off after one frame and stay
        // off until panel 1 is pressed again.
        Press("GameContinue");
        Frames(1);
        Assert.False(pm.Controls.steeringWheelControl);
        Assert.False(On(pm.EngineStart_UI));
        Press("PanelSettings:1");
        Frames(1);
        Assert.True(pm.Controls.steeringWheelControl);
        Assert.True(On(pm.EngineStart_UI));
    }

    [Fact]
    public void LightsAndIndicatorsFollowTheirButtons()
    {
        // Each press flips both the headlight flag and its icon.
        Press("HeadLightON");
        Assert.True(pm.Controls.headLightsOn && On(pm.HeadLight_On_UI));
        Press("HeadLightON");
        Assert.False(pm.Controls.headLightsOn || On(pm.HeadLight_On_UI));

        // A side counts as lit only if every light on that side and its icon are on together.
        bool Left() => pm.LightMan.LightLeft.All(l => l.enabled) && On(pm.LeftIn);
        bool Right() => pm.LightMan.LightRight.All(l => l.enabled) && On(pm.RightIn);
        Press("TurnLeft");
        // The indicator is lit at 0.6 s, dark at 1.1 s and lit again at 1.6 s, so each phase lasts
        // about half a second.
        Seconds(0.6f);
        Assert.True(Left());
        Assert.False(Right());
        Seconds(0.5f);
        Assert.False(Left());
        Seconds(0.5f);
        Assert.True(Left());
        // A second press on the same button stops the blinking, and after 2 s the side is dark.
        Press("TurnLeft");
        Seconds(2);
        Assert.False(Left());
        // Both sides blink together, and a second press turns both off.
        Press("TurnBothOn");
        Seconds(0.6f);
        Assert.True(Left() && Right());
        Press("TurnBothOn");
        Seconds(2);
        Assert.False(Left() || Right());
    }

    [Fact]
    public void BrakeGearDirectionAndHorn()
    {
        // The hand brake freezes only position. Releasing it sets the constraints to None rather
        // than restoring earlier ones.
        Press("HandBreackButton");
        Assert.Equal(RigidbodyConstraints.FreezePosition, pm.PlayerRB.constraints);
        Assert.True(On(pm.HandBrake_UI));
        Press("HandBreackButton");
        Assert.Equal(RigidbodyConstraints.None, pm.PlayerRB.constraints);
        // From the starting gear, the first change selects reverse (GBI shown, GFI hidden) and the
        // second goes forward again.
        Press("GearChange");
        Assert.False(pm.GearUp || pm.GFI.activeSelf);
        Assert.True(pm.GBI.activeSelf);
        Press("GearChange");
        Assert.True(pm.GearUp && pm.GFI.activeSelf);
        Press("getDirection");
        Assert.True(pm.cangoreverse);
        AudioSource horn = pm.playerIns.GetComponent<SoundManager>().Horn;
        // The horn plays only while the UIAnimation audio flag is on.
        UIAnimation.instance.AudioActive = false;
        Press("HornPlay");
        Assert.False(horn.isPlaying);
        UIAnimation.instance.AudioActive = true;
        Press("HornPlay");
        Assert.True(horn.isPlaying);
    }

    [Fact]
    public void TrailersWrapLoadAndUnload()
    {
        bool[] Shown() => pm.TrailerM.PlayerLoader.Select(t => t.activeSelf).ToArray();
        // Trailer indexes wrap over three loaders: two Next presses from 0 reach 2, a third
        // returns to 0, and Pre from 0 goes back to 2.
        Press("TrailerNext", "TrailerNext");
        Assert.Equal(new[] { false, false, true }, Shown());
        Press("TrailerNext");
        Assert.Equal(0, pm.CurrentTrailer);
        Press("TrailerPre");
        Assert.Equal(2, pm.CurrentTrailer);
        Press("TrailerSet:1");
        Assert.Equal(new[] { false, true, false }, Shown());
        Press("TrailerLoad");
        // Loading holds the truck kinematic for about half a second (26 frames) before releasing
        // it.
        Assert.True(pm.PlayerRB.isKinematic);
        Seconds(0.52f);
        Assert.False(pm.PlayerRB.isKinematic);
        // Unloading hides the first trailer object.
        Press("TrailerUnload");
        Assert.False(pm.PlayerTrailer[0].activeSelf);
    }

    [Fact]
    public void ChoosingACityPutsTheTruckAtItsSpawnPoint()
    {
        // City 1 is saved as the spawn point, and its transform is taken from SpawnPoints.
        Press("CitySelected:1");
        Assert.Equal(1, PlayerPrefs.GetInt("SpawnPoint"));
        Assert.Same(pm.SpawnPoints[1], pm.SpawnPoint);
        // Opening the city map (panel 24) and retrying moves the truck to that spawn point at x
        // 5000. It also swaps the city map for the play panel and holds the truck kinematic for
        // about a second.
        Press("PanelSettings:24", "RetryTransform");
        Assert.Equal(5000, pm.playerIns.transform.position.x);
        Assert.True(pm.PlayerRB.isKinematic);
        Assert.True(pm.PlayPanel.activeSelf);
        Assert.False(pm.CityMapPanel.activeSelf);
        Seconds(1.02f);
        Assert.False(pm.PlayerRB.isKinematic);
    }

    [Fact]
    public void CameraMinimapAndTruckPanels()
    {
        GameObject[] meters = { pm.Meter1, pm.Meter2, pm.Meter3, pm.Meter4, pm.Meter5, pm.PlayerManager.Driver };
        // CameraCount 6 hides all five meters and the driver, and 2 shows them again. Each change
        // needs a frame to apply.
        pm.CameraCount = 6;
        Frames(1);
        Assert.All(meters, m => Assert.False(m.activeSelf));
        pm.CameraCount = 2;
        Frames(1);
        Assert.All(meters, m => Assert.True(m.activeSelf));
        pm.CameraCount = 1;
        // With camera 1, the camera button's last ads request is to close the banner.
        Press("StartCameraUI");
        Assert.Equal("CloseBanner", adMobManager.instance.asked.Last());

        // The minimap and camera targets are cleared first, so the asserts prove the presses set
        // them to the player truck.
        bl_MiniMap.instance.m_Target = null;
        Press("GetMapTartget");
        Assert.Same(pm.playerIns, bl_MiniMap.instance.m_Target);
        RCCCarCamera.instance.playerCar = null;
        Press("PlayerUpdate");
        Assert.Same(pm.playerIns.transform, RCCCarCamera.instance.playerCar);

        var map = pm.MiniMap.GetComponent<RectTransform>();
        // The map buttons read the full-screen flag. In full screen, MapClick shrinks the map's
        // right anchor to half; in the small view, MiniMapCall puts the map in the top quarter, y
        // 0.75 to 1.
        bl_MiniMap.isFullScreen = true;
        Press("MapClick");
        Assert.Equal(0.5f, map.anchorMax.x);
        bl_MiniMap.isFullScreen = false;
        Press("MiniMapCall");
        Assert.Equal((0.75f, 1f), (map.anchorMin.y, map.anchorMax.y));

        // In the city the truck panel first puts the truck at its spawn point, then stays open.
        pm.playerIns.transform.position = new Vector3(9, 9, 9);
        Press("TruckPanelC");
        Assert.Equal(0, pm.playerIns.transform.position.x);
        Frames(1);
        Assert.True(pm.TruckPanel.activeSelf);
        Assert.Equal("Rookie", pm.NameText.text);
        // The next truck is "Hauler" at $400, and the trailer panel opens while its name and price
        // still show.
        Press("TruckNext", "TrailerPanelC");
        Frames(1);
        Assert.Equal(("Hauler", "$400"), (pm.NameText.text, pm.PriceText.text));
        Assert.True(pm.TrailerPanel.activeSelf);
        // Done closes both the truck and trailer panels and returns to play.
        Press("TruckPanelDone");
        Assert.False(pm.TruckPanel.activeSelf || pm.TrailerPanel.activeSelf);
        Assert.True(pm.PlayPanel.activeSelf);
    }
}
