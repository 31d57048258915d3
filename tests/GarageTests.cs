/*
 * Checks the garage and home scenes: the starting panels, gold, browsing and buying trucks, saved
 * control choices, what each settings panel number shows, store buttons, free mode and the exit
 * actions. Each test begins with no saved keys. Many write PlayerPrefs and then call Start again,
 * which rebuilds the scene and proves the value is read back on load. Panels are pressed as
 * "PanelSettings:n", and the same numbers are used by the other test files.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GarageTests : Scene
{
    /// <summary>
    /// Uses activeInHierarchy, so an object counts as shown only when it and all its parents are
    /// active.
    /// </summary>
    static bool[] Shown(params GameObject[] objects) => objects.Select(o => o.activeInHierarchy).ToArray();

    [Fact]
    public void TheGarageAndTheTruckChoiceOpenOnTheirPanels()
    {
        PlayManager pm = Start("garage");
        // Building the garage opens its panels, keeps the truck panel closed and saves the default
        // keys checked below.
        Assert.All(new[] { pm.HomeGarage, pm.GarageMiddlePanel, pm.ProfileTopPanel, pm.ProfileBottomPanel }, p => Assert.True(p.activeInHierarchy));
        Assert.False(pm.TruckPanel.activeInHierarchy);
        Assert.Equal("Version V1.0", pm.VersionText.text);
        Assert.All(new[] { "ThisTruck", "ThisScene", "SpawnPoint", "Tutorial", "ControlsSet" }, k => Assert.True(PlayerPrefs.HasKey(k), k));

        // A saved truck index of 2 makes the home scene open on the truck panel, showing that
        // truck.
        PlayerPrefs.SetInt("ThisTruck", 2);
        pm = Start("Home");
        Assert.True(pm.TruckPanel.activeInHierarchy);
        Assert.Equal("Ranger", pm.NameText.text);
        Assert.True(pm.playerTruck[2].activeSelf);
    }

    [Fact]
    public void ANewPlayerIsAGuestWithFiveHundredCoins()
    {
        PlayManager pm = Start("garage");
        // A new player is named "Guest" and holds 500 gold.
        Assert.Equal("Guest", pm.PlayerNameText.text);
        Assert.Equal("500", pm.GoldText.text);
        // The number after the colon is added to both the saved and the shown gold: 500 + 250 =
        // 750.
        Press("GetMoreGold:250");
        Assert.Equal(750, PlayerPrefs.GetInt("MyMoney"));
        Assert.Equal("750", pm.GoldText.text);
        // SetGold writes the Gold field to the saved money, and the next build reads 40 back.
        pm.Gold = 40;
        Press("SetGold");
        Assert.Equal(40, PlayerPrefs.GetInt("MyMoney"));
        pm = Start("garage");
        Assert.Equal("40", pm.GoldText.text);
    }

    [Fact]
    public void TheTruckArrowsWrapAndShowWhetherTheTruckCanBeDriven()
    {
        PlayManager pm = Start("Home");
        UIAnimation ui = UIAnimation.instance;
        // Home starts on truck 0, so the back arrow is disabled and that truck can be driven.
        Assert.False(ui.Prev.interactable);
        Assert.True(pm.DriveButton.interactable);
        // Going back from 0 wraps to the last of seven trucks, index 6, and saves it. Two frames
        // let the bars and buttons refresh.
        Press("TruckPrev");
        Frames(2);
        Assert.Equal(6, pm.CurrentTruck);
        Assert.Equal(6, PlayerPrefs.GetInt("ThisTruck"));
        Assert.Equal(new[] { false, false, false, false, false, false, true }, Shown(pm.playerTruck));
        Assert.Equal(new[] { false, false, false, false, false, false, true }, Shown(ui.VehicleBars));
        Assert.Equal("Legend", pm.NameText.text);
        Assert.Equal("$12000", pm.PriceText.text);
        // Truck 6 costs $12000 and is not owned, so driving is off, the buy button shows and the
        // forward arrow is off at the end of the list.
        Assert.False(pm.DriveButton.interactable);
        Assert.True(pm.BuyInGarage.activeSelf);
        Assert.False(ui.Next.interactable);
        // A saved AdRemove lets truck 6 be driven, but truck 1 below stays locked with it still
        // set.
        PlayerPrefs.SetInt("AdRemove", 1);
        Frames(2);
        Assert.True(pm.DriveButton.interactable);

        // The presses still act although the forward arrow is disabled: 6 wraps to 0, then moves
        // to 1.
        Press("TruckNext", "TruckNext");
        Frames(2);
        Assert.Equal(1, pm.CurrentTruck);
        Assert.True(ui.Prev.interactable && ui.Next.interactable);
        Assert.False(pm.DriveButton.interactable);
        // UnlockAllTruck opens truck 1 and hides its price button.
        PlayerPrefs.SetInt("UnlockAllTruck", 1);
        Frames(2);
        Assert.True(pm.DriveButton.interactable);
        Assert.False(pm.PriceTextButton.activeSelf);
    }

    [Fact]
    public void BuyingATruckTakesItsPriceAndKeepsItOwned()
    {
        PlayManager pm = Start("Home");
        // Truck 1 costs 400, so 500 gold leaves 100.
        Press("TruckNext", "BuyTruck");
        Frames(2);
        Assert.Equal("100", pm.GoldText.text);
        Assert.Equal(0, PlayerPrefs.GetInt("Truck3"));
        Assert.True(pm.DriveButton.interactable);
        // Truck 2 costs more than the 100 left, so the no-coin prompt opens and the money stays.
        Press("TruckNext", "BuyTruck");
        Frames(2);
        Assert.True(pm.NoCoinPromptPanel.activeSelf);
        Assert.Equal(100, PlayerPrefs.GetInt("MyMoney"));
        Assert.Equal(1500, PlayerPrefs.GetInt("Truck0"));
        // From the prompt, the store opens and the prompt closes.
        Press("PromptToStore");
        Assert.False(pm.NoCoinPromptPanel.activeSelf);
        Assert.True(pm.StorePanel.activeSelf);

        // Rebuilding on the bought truck shows a price of 0 and allows driving, so the purchase
        // outlasts the scene.
        PlayerPrefs.SetInt("ThisTruck", 1);
        pm = Start("Home");
        Assert.Equal(0, pm.TruckPrice[1]);
        Assert.True(pm.DriveButton.interactable);
    }

    [Fact]
    public void ControlChoicesAreSavedMarkedAndBroughtBack()
    {
        PlayManager pm = Start("garage");
        // The default control choice is 2.
        Assert.Equal(2, PlayerPrefs.GetInt("ControlsSet"));
        // Panels 13, 14 and 15 save control choices 1, 2 and 3 (steering, touch, accelerometer).
        // The chosen one shows its marker and takes ControlColor, and the others go white.
        Press("PanelSettings:13");
        Assert.Equal(1, PlayerPrefs.GetInt("ControlsSet"));
        Assert.Equal(new[] { true, false, false }, Shown(pm.SteerOn, pm.TouchOn, pm.AccelerometerOn));
        Assert.Equal(pm.ControlColor, pm.SteerText.color);
        Press("PanelSettings:15");
        Assert.Equal(3, PlayerPrefs.GetInt("ControlsSet"));
        Assert.Equal(new[] { Color.white, Color.white, pm.ControlColor }, new[] { pm.SteerText.color, pm.TouchText.color, pm.AccelerometerText.color });
        Press("PanelSettings:14");
        Assert.Equal(2, PlayerPrefs.GetInt("ControlsSet"));
        Assert.Equal(new[] { false, true, false }, Shown(pm.SteerOn, pm.TouchOn, pm.AccelerometerOn));

        // A saved choice of 3 is marked again on the next build.
        PlayerPrefs.SetInt("ControlsSet", 3);
        pm = Start("garage");
        Assert.Equal(new[] { false, false, true }, Shown(pm.SteerOn, pm.TouchOn, pm.AccelerometerOn));
        Assert.Equal(pm.ControlColor, pm.AccelerometerText.color);
    }

    [Fact]
    public void EachPanelSettingShowsItsSetAlone()
    {
        PlayManager pm = Start("garage");
        // Each pair is a panel number and the only listed objects it should leave shown. 11 is
        // pressed twice: the first press shows the info panel over the garage and the second
        // closes it. 25 leaves none of them shown.
        var sets = new (int num, GameObject[] shown)[]
        {
            (0, new[] { pm.HomeGarage, pm.GarageMiddlePanel, pm.ProfileTopPanel, pm.ProfileBottomPanel }),
            (5, new[] { pm.SettingPanel }), (9, new[] { pm.JobPanel }), (10, new[] { pm.StorePanel }),
            (11, new[] { pm.InfoPanel, pm.HomeGarage, pm.GarageMiddlePanel, pm.ProfileTopPanel, pm.ProfileBottomPanel }),
            (11, new[] { pm.HomeGarage, pm.GarageMiddlePanel, pm.ProfileTopPanel, pm.ProfileBottomPanel }),
            (16, new[] { pm.ProfileTopPanel, pm.TruckPanel }), (18, new[] { pm.SettingPanel }),
            (24, new[] { pm.CityMapPanel }), (25, new GameObject[0]), (26, new[] { pm.LoadingScreen }),
        };
        // Every panel these checks cover. The loop compares, for each one, whether it is in the
        // expected set with whether it is shown.
        GameObject[] all = { pm.HomeGarage, pm.GarageMiddlePanel, pm.ProfileTopPanel, pm.ProfileBottomPanel, pm.SettingPanel, pm.JobPanel,
            pm.StorePanel, pm.InfoPanel, pm.TruckPanel, pm.CityMapPanel, pm.LoadingScreen, pm.PlayPanel, pm.PausePanel, pm.CompletePanel };
        foreach (var (num, shown) in sets)
        {
            Press("PanelSettings:" + num);
            Assert.Equal(all.Select(shown.Contains), Shown(all));
        }
        // Panel 4 pauses with time stopped. GameContinue restores time and clears the pause flag.
        Press("PanelSettings:4");
        Assert.Equal(0, Time.timeScale);
        Assert.True(pm.PausePanel.activeSelf && pm.SettingPanel.activeSelf);
        Press("GameContinue");
        Assert.Equal(1, Time.timeScale);
        Assert.False(pm.PauseGame);
    }

    [Fact]
    public void BoughtBundlesGreyTheirStoreButtons()
    {
        PlayManager pm = Start("garage");
        // With nothing bought, the special offer button shows and all six purchase buttons work.
        Assert.True(pm.SpacialOfferButton.activeSelf);
        Assert.All(pm.PurchaseButton, b => Assert.True(b.interactable));
        // The special offer and success prompt buttons each toggle their panel, and opening the
        // success prompt hides the coin prompt.
        Press("spacialOfferCall");
        Assert.True(pm.SpacialOfferPanel.activeSelf);
        Press("spacialOfferCall");
        Assert.False(pm.SpacialOfferPanel.activeSelf);
        pm.IAPSuccesPromptCoin.SetActive(true);
        Press("SuccessPromtCall");
        Assert.True(pm.IAPSuccesPrompt.activeSelf);
        Assert.False(pm.IAPSuccesPromptCoin.activeSelf);
        Press("SuccessPromtCall");
        Assert.False(pm.IAPSuccesPrompt.activeSelf);

        // With AdRemove and twoex saved, the special offer button is hidden and purchase buttons 3
        // and 4 are greyed.
        PlayerPrefs.SetInt("AdRemove", 1);
        PlayerPrefs.SetInt("twoex", 1);
        pm = Start("garage");
        Assert.False(pm.SpacialOfferButton.activeSelf);
        Assert.Equal(new[] { true, true, true, false, false, true }, pm.PurchaseButton.Select(b => b.interactable));
        // getall greys every purchase button.
        PlayerPrefs.SetInt("getall", 1);
        pm = Start("garage");
        Assert.All(pm.PurchaseButton, b => Assert.False(b.interactable));

        pm = Start("Home");
        Assert.True(pm.unclockTrucksButton.activeSelf && pm.unclockJobsButton.activeSelf);
        PlayerPrefs.SetInt("UnlockAllTruck", 1);
        PlayerPrefs.SetInt("unlockAllJobs", 1);
        PlayerPrefs.SetInt("UnlockAllLevel", 1);
        // With getall reset, the three unlock keys and 3in1 alone grey buttons 1 to 4 and hide
        // both unlock buttons.
        PlayerPrefs.SetInt("getall", 0);
        PlayerPrefs.SetInt("3in1", 1);
        pm = Start("Home");
        Assert.False(pm.unclockTrucksButton.activeSelf);
        Assert.False(pm.unclockJobsButton.activeSelf);
        Assert.Equal(new[] { true, false, false, false, false, true }, pm.PurchaseButton.Select(b => b.interactable));
    }

    [Fact]
    public void FreeModeAsksARewardedAdAndHidesTheFreeModeObjects()
    {
        PlayManager pm = Start("Home");
        // 11 is passed to the rewarded ad request, and free mode is saved.
        Press("ActiveFreeMode:1");
        Assert.Equal(new[] { 11 }, UnityAdsExample.instance.rewardedShown);
        Assert.Equal(1, PlayerPrefs.GetInt("IsFreeMode"));
        // With load progress off, the scene change takes one frame, after which the new scene runs
        // 50 frames.
        pm.UseLoadProgress = false;
        Press("SceneThree");
        Frames(1);
        Assert.Equal("PlayOne", SceneBuilder.Built);
        Frames(50);
        // PlayManager.instance is now the new scene's manager, not pm.
        Assert.True(PlayManager.instance.IsFreeMode);
        Assert.All(PlayManager.instance.FreeModeObject, o => Assert.False(o.activeSelf));

        // With free mode off, every free mode object is shown.
        PlayerPrefs.SetInt("IsFreeMode", 0);
        pm = Start("PlayOne");
        Assert.All(pm.FreeModeObject, o => Assert.True(o.activeSelf));
    }

    [Fact]
    public void ExitQuitAndResetDoWhatTheySay()
    {
        PlayManager pm = Start("garage");
        // The store is opened and the exit panel set active first. After panel 0 and ExitToGame,
        // the exit panel is closed, the store still shows and the garage stays hidden.
        Press("PromptToStore");
        pm.ExitPanel.SetActive(true);
        Press("PanelSettings:0");
        Press("ExitToGame");
        Assert.False(pm.ExitPanel.activeSelf);
        Assert.True(pm.StorePanel.activeSelf);
        Assert.False(pm.HomeGarage.activeSelf);

        // The game link is built from Application.identifier, and MoreGames opens the address
        // given after the colon.
        Press("GetGameLink");
        Assert.Equal("https://play.google.com/store/apps/details?id=" + Application.identifier, Application.openedURL);
        Press("MoreGames:https://example.com/games");
        Assert.Equal("https://example.com/games", Application.openedURL);
        // Quitting asks the application to quit and saves the flag checked next as 1.
        // ResetSaveData then removes that key along with the money and truck keys.
        Press("QuitGame");
        Assert.True(Application.quitAsked);
        Assert.Equal(1, PlayerPrefs.GetInt("ChartBoostOn"));
        Press("ResetSaveData");
        Assert.False(PlayerPrefs.HasKey("ChartBoostOn") || PlayerPrefs.HasKey("MyMoney") || PlayerPrefs.HasKey("ThisTruck"));
    }
}
