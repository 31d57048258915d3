/*
 * Runs the game's trigger, rotation, frame-rate and ad scripts on small built scenes. Each test
 * makes objects with Make, sends trigger messages by hand through SendMessage, usually with the
 * truck's collider, then advances Frames or Seconds. It then reads active states, clone counts,
 * positions or ad counts. The frame counts in the asserts bracket each script's waits.
 */
using System.Linq;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ComponentTests : Scene
{
    /// <summary>
    /// A fresh truck per test, as xUnit builds a new instance for each; the constructor tags it
    /// mainTruck.
    /// </summary>
    GameObject truck = Make("Truck");
    /// <summary>
    /// Adds a BoxCollider once and reuses it, so enter, stay and exit name one collider.
    /// </summary>
    Collider Truck => truck.GetComponent<Collider>() ?? truck.AddComponent<BoxCollider>();

    /// <summary>
    /// Child i sits at (i, 0, 7) under the parent, and the children come back in the order made.
    /// </summary>
    static GameObject[] Children(GameObject parent, int count, bool active = true) =>
        Enumerable.Range(0, count).Select(i => { var c = Make("Child " + i, new Vector3(i, 0, 7), parent.transform); c.SetActive(active); return c; }).ToArray();

    /// <summary>
    /// Counts only active objects, as FindObjectsOfType skips the rest; an original plus its clone
    /// gives 2.
    /// </summary>
    static int Count(string name) => Object.FindObjectsOfType<Transform>().Count(t => t.gameObject.name == name);

    public ComponentTests() { truck.tag = "mainTruck"; }

    [Fact]
    public void GetObjectListTakesTheDirectChildrenOfGetListOrOfItsOwnObject()
    {
        GameObject holder = Make("Holder");
        GameObject[] kids = Children(holder, 2);
        Make("Grandchild", default, kids[0].transform);
        var load = Make("Trigger").AddComponent<LoadUnLoad>();
        load.GetList = holder;
        load.GetObjectList();
        // Direct children only: the grandchild is left out.
        Assert.Equal(kids, load.LoadList);
        Assert.Equal(kids, load.UnLoadList);

        GameObject own = Make("Own");
        GameObject[] ownKids = Children(own, 3);
        var self = own.AddComponent<LoadUnLoad>();
        self.GetObjectList();
        Assert.Same(own, self.GetList);
        Assert.Equal(ownKids, self.LoadList);
    }

    LoadUnLoad Trigger(LoadUnLoad.TriggerType type, bool load, bool unload, bool childrenActive)
    {
        GameObject trigger = Make("Trigger");
        Children(trigger, 3, childrenActive);
        var lu = trigger.AddComponent<LoadUnLoad>();
        lu.ActiveTrigger = type; lu.Load = load; lu.UnLoad = unload;
        lu.GetObjectList();
        Frames(1);
        return lu;
    }

    [Fact]
    public void EnterAndStayShowOrHideTheListOnePerSpawnTime()
    {
        LoadUnLoad load = Trigger(LoadUnLoad.TriggerType.Enter, true, false, false);
        load.gameObject.SendMessage("OnTriggerEnter", Truck);
        Frames(10);
        // Ten frames in, only the first child is on; by thirty all are, one at a time.
        Assert.Equal(new[] { true, false, false }, load.LoadList.Select(g => g.activeSelf));
        Frames(20);
        Assert.All(load.LoadList, g => Assert.True(g.activeSelf));

        LoadUnLoad unload = Trigger(LoadUnLoad.TriggerType.Stay, false, true, true);
        unload.gameObject.SendMessage("OnTriggerEnter", Truck);
        Frames(30);
        // A Stay trigger ignores the enter message.
        Assert.All(unload.LoadList, g => Assert.True(g.activeSelf));
        unload.gameObject.SendMessage("OnTriggerStay", Truck);
        Frames(20);
        // Hiding goes from the front: two are off after twenty frames, the last after ten more.
        Assert.Equal(new[] { false, false, true }, unload.LoadList.Select(g => g.activeSelf));
        Frames(10);
        Assert.All(unload.LoadList, g => Assert.False(g.activeSelf));

        LoadUnLoad both = Trigger(LoadUnLoad.TriggerType.Stay, true, true, false);
        for (int i = 0; i < 35; i++) { both.gameObject.SendMessage("OnTriggerStay", Truck); Frames(1); }
        Assert.All(both.LoadList, g => Assert.True(g.activeSelf));
    }

    [Fact]
    public void ExitSwitchesTheListsAtOnceAndOnlyForTheTruck()
    {
        LoadUnLoad load = Trigger(LoadUnLoad.TriggerType.Exit, true, false, false);
        GameObject car = Make("Car");
        load.gameObject.SendMessage("OnTriggerExit", car.AddComponent<BoxCollider>());
        Frames(30);
        // The car lacks the mainTruck tag, so its exit changes nothing.
        Assert.All(load.LoadList, g => Assert.False(g.activeSelf));
        load.gameObject.SendMessage("OnTriggerExit", Truck);
        // No frame passes: Exit switches the whole list within the call.
        Assert.All(load.LoadList, g => Assert.True(g.activeSelf));

        LoadUnLoad unload = Trigger(LoadUnLoad.TriggerType.Exit, false, true, true);
        unload.gameObject.SendMessage("OnTriggerExit", Truck);
        Assert.All(unload.UnLoadList, g => Assert.False(g.activeSelf));
    }

    [Fact]
    public void SpawnClonesEachChildOfGetListAtItsPlace()
    {
        LoadUnLoad spawn = Trigger(LoadUnLoad.TriggerType.Enter, false, false, true);
        spawn.SpawnActive = true;
        spawn.gameObject.SendMessage("OnTriggerEnter", Truck);
        Frames(10);
        // Each child gets a clone at its own place in turn: Child 0 by ten frames, Child 2 by
        // thirty.
        Assert.Equal(2, Count("Child 0"));
        Assert.Equal(1, Count("Child 1"));
        Frames(20);
        Assert.Equal(2, Count("Child 2"));
        Assert.Equal(2, Object.FindObjectsOfType<Transform>().Count(t => t.gameObject.name == "Child 1" && t.position.x == 1 && t.position.z == 7));
    }

    [Fact]
    public void DestroyRemovesFinishObjectsAFifthOfASecondLater()
    {
        LoadUnLoad enter = Trigger(LoadUnLoad.TriggerType.Enter, false, false, true);
        enter.DestroyActive = true;
        GameObject finish = Make("Finish"); finish.tag = "Finish";
        GameObject other = Make("Other");
        enter.gameObject.SendMessage("OnTriggerEnter", finish.AddComponent<BoxCollider>());
        enter.gameObject.SendMessage("OnTriggerEnter", other.AddComponent<BoxCollider>());
        // The Finish object goes between nine and eleven frames after entering; the untagged one
        // stays.
        Frames(9);
        Assert.True(finish);
        Frames(2);
        Assert.False(finish);
        Assert.True(other);

        LoadUnLoad exit = Trigger(LoadUnLoad.TriggerType.Exit, false, false, true);
        exit.DestroyActive = true;
        GameObject leaving = Make("Leaving"); leaving.tag = "Finish";
        exit.gameObject.SendMessage("OnTriggerEnter", leaving.AddComponent<BoxCollider>());
        // On an Exit trigger, only the exit message starts that delayed removal.
        Frames(20);
        Assert.True(leaving);
        exit.gameObject.SendMessage("OnTriggerExit", leaving.GetComponent<Collider>());
        Frames(11);
        Assert.False(leaving);
    }

    [Fact]
    public void LoadUnloadClassFillsItsListAndClonesItOnEntry()
    {
        GameObject trigger = Make("Spawner");
        Children(trigger, 2);
        var spawner = trigger.AddComponent<LoadUnloadClass>();
        // Sent by hand to fill LoadList from the two children.
        trigger.SendMessage("OnValidate");
        Assert.Equal(2, spawner.LoadList.Length);
        Frames(1);
        trigger.SendMessage("OnTriggerEnter", Truck);
        // One clone per interval: Child 0's by eighteen frames, Child 1's by thirty-six.
        Frames(18);
        Assert.Equal(2, Count("Child 0"));
        Assert.Equal(1, Count("Child 1"));
        Frames(18);
        Assert.Equal(2, Count("Child 1"));
    }

    [Fact]
    public void SmoothRotationTurnsFromPointOneToPointTwoOverTime()
    {
        GameObject turner = Make("Turner");
        var smooth = turner.AddComponent<SmoothRotation>();
        smooth.point1 = Make("P1").transform;
        smooth.point2 = Make("P2").transform;
        smooth.point2.rotation = new Quaternion(0, 0.70710678f, 0, 0.70710678f);
        Frames(250);
        // Point2 is 90° about y; halfway, the turn is 45°, whose y is sin 22.5° ≈ 0.38268.
        Assert.Equal(0.38268f, turner.transform.rotation.y, 3);
        Frames(300);
        Assert.Equal(0.70711f, turner.transform.rotation.y, 3);
    }

    [Fact]
    public void TargetFrameRateShowsTheMeanRateOfEachIntervalInItsColour()
    {
        var fps = Make("FPS").AddComponent<TargetFrameRate>();
        fps.FrameText = Make("Text").AddComponent<Text>();
        // Each run covers two seconds of frames at a fixed dt, so the mean rate is 1/dt: 50, 20,
        // then 8.
        void Run(float dt) { for (int i = 0; i < 2 / dt; i++) Loop.Frame(dt); }
        Run(0.02f);
        Assert.Equal("50.0", fps.FrameText.text);
        Assert.Equal(Color.green, fps.FrameText.color);
        fps.nbDecimal = 0;
        Run(0.05f);
        Assert.Equal("20", fps.FrameText.text);
        Assert.Equal(Color.red, fps.FrameText.color);
        Run(0.125f);
        Assert.Equal("8", fps.FrameText.text);
        Assert.Equal(Color.yellow, fps.FrameText.color);
    }

    [Fact]
    public void AdMobCallAsksTheAdOfItsNumber()
    {
        var ads = Make("AdMob").AddComponent<adMobManager>();
        var caller = Make("Caller").AddComponent<AbMobObject>();
        // Five numbers give three asks, so two numbers ask for no ad.
        for (int i = 0; i <= 4; i++) caller.AdMobCall(i);
        Assert.Equal(new[] { "ShowInterAdPlay", "ShowInterAdLevelCompletion", "ShowInterAdExit" }, ads.asked);
        // Destroy runs from the loop, so a frame passes before the manager is gone; after that,
        // calls ask nothing.
        Object.Destroy(ads.gameObject, 0);
        Frames(1);
        caller.AdMobCall(1);
        Assert.Equal(3, ads.asked.Count);
    }

    [Fact]
    public void ChartBoostCachesAtStartAndShowsWhenAdsAreOn()
    {
        SceneManager.LoadScene("garage");
        PlayerPrefs.SetInt("ChartBoostOn", 1);
        var cb = Make("Chartboost").AddComponent<ChartBoostOnE>();
        cb.ActiveCB = true;
        Frames(1);
        // Start-up clears ChartBoostOn and caches an interstitial.
        Assert.Equal(0, PlayerPrefs.GetInt("ChartBoostOn"));
        Assert.True(Chartboost.hasInterstitial(CBLocation.Default));

        cb.CheckChartBoost();
        Assert.Equal(1, Chartboost.shown);
        Assert.True(PlayerPrefs.HasKey("AdRemove") && PlayerPrefs.HasKey("adoff"));
        // The cache is empty right after a show, yet one more ad follows within 2.1 seconds.
        cb.CheckChartBoost();
        Assert.Equal(1, Chartboost.shown);
        Seconds(2.1f);
        Assert.Equal(2, Chartboost.shown);

        PlayerPrefs.SetInt("adoff", 1);
        // With adoff at 1, no further ad is shown.
        cb.CheckChartBoost();
        Seconds(2.1f);
        Assert.Equal(2, Chartboost.shown);
    }

    [Fact]
    public void RetryChartBoostChecksOnEverySecondCallAfterTheFirst()
    {
        var cb = Make("Chartboost").AddComponent<ChartBoostOnE>();
        cb.ActiveCB = true;
        Chartboost.cacheInterstitial(CBLocation.Default);
        // Select is lazy: the calls run in order only when ToArray enumerates, each followed by a
        // fresh cache.
        var shownAfter = Enumerable.Range(0, 5).Select(i => { cb.RetryChartBoost(); Chartboost.cacheInterstitial(CBLocation.Default); return Chartboost.shown; });
        // Shows fall on the third and fifth calls.
        Assert.Equal(new[] { 0, 0, 1, 1, 2 }, shownAfter.ToArray());

        cb.ActiveCB = false;
        // With ActiveCB off, nothing is shown though an ad is cached.
        cb.CheckChartBoost();
        Assert.Equal(2, Chartboost.shown);
    }
}
