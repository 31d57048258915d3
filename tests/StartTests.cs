/*
 * Tests start each named scene and check that only expected entries reach Debug.lines, then run
 * Program.Main on three arguments and read its captured console output screen by screen.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : Scene
{
    /// <summary>Lines the stand-ins log for the asks they record; anything else is an error logged.</summary>
    static void NoErrorLogged() =>
        Assert.All(Debug.lines, l => Assert.Matches("^(AdMob|Chartboost|UnityAds|WWW|OpenURL|Quit|-- scene)", l));

    [Theory]
    [InlineData("garage")]
    [InlineData("Home")]
    [InlineData("PlayOne")]
    [InlineData("PlayTwo")]
    public void EachSceneStartsWithNoErrorLogged(string scene)
    {
        PlayManager pm = Start(scene);
        Assert.Equal(pm, PlayManager.instance);
        Assert.Same(pm.PlayerGuestImage, pm.PlayerImage.sprite);
        NoErrorLogged();
    }

    [Fact]
    public void TheStartShowsTheNextTruckAndBuysIt()
    {
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try { Assert.Equal(0, Program.Main(new[] { "garage", "TruckNext", "BuyTruck" })); }
        finally { Console.SetOut(console); }
        // Text before the first "> " lands in screens[0], so the checks begin at index 1.
        string[] screens = output.ToString().Split("> ");
        Assert.Contains("GoldText: 500", screens[1]);
        Assert.Contains("truck: Hauler $400", screens[2]);
        // 500 gold minus the 400 truck leaves 100.
        Assert.Contains("GoldText: 100", screens[3]);
        Assert.DoesNotContain("NoCoinPromptPanel", screens[3]);
    }
}
