using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds the objects of a scene as its scene file would (inspector values
/// included), runs frames, and builds the next scene when one is loaded. No purchase flag is set.
/// </summary>
public static class SceneBuilder
{
    /// <summary>
    /// Each count must match its table: Trucks the length of TruckNames and TruckPrices, Cities of
    /// CityNames and SpawnPlaces, Jobs of DropDistances. BuildJobs also indexes a three-entry cargo
    /// list by job, and pairs each city with city 1 - c.
    /// </summary>
    public const int Jobs = 3, Cities = 2, Trailers = 3, Trucks = 7;
    public static readonly string[] TruckNames = { "Rookie", "Hauler", "Ranger", "Titan", "Roadking", "Thunder", "Legend" };
    public static readonly int[] TruckPrices = { 0, 400, 1500, 3000, 5000, 8000, 12000 };
    public static readonly string[] CityNames = { "Harbor City", "Hill Town" };
    public static readonly Vector3[] SpawnPlaces = { new Vector3(0, 0, 0), new Vector3(5000, 0, 0) };
    public static readonly float[] DropDistances = { 600, 1500, 200 };

    /// <summary>
    /// These names, all PlayManager field names, make Ui build their objects inactive.
    /// </summary>
    static readonly string[] HiddenAtStart = { "SpacialOfferPanel", "NoAdNotifi", "GBI", "GearBack", "QualityPanel", "TutorialPanel" };
    /// <summary>
    /// Ui builds these with their Image disabled, and the tests read a disabled Image as an unlit
    /// icon.
    /// </summary>
    static readonly string[] ImagesOff = { "LeftIn", "RightIn", "HeadLight_On_UI", "HandBrake_UI" };

    public static string Built { get; private set; }
    /// <summary>
    /// The handle of the scene Build last made; Frames builds again once the active handle differs.
    /// </summary>
    static int builtHandle;

    static GameObject Make(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.SetActive(active);
        return go;
    }

    static GameObject At(string name, Transform parent, Vector3 position)
    {
        GameObject go = Make(name, parent);
        go.transform.position = position;
        return go;
    }

    static T Add<T>(string name, Transform parent, bool active = true) where T : Component, new() => Make(name, parent, active).AddComponent<T>();

    /// <summary>Builds scene garage, Home, PlayOne or PlayTwo and wakes its objects; the loop starts them on the first frame.</summary>
    public static PlayManager Build(string scene)
    {
        // The handle is read after LoadScene, so Frames counts this scene as built.
        Loop.Reset();
        SceneManager.LoadScene(scene);
        Built = scene; builtHandle = SceneManager.GetActiveScene().handle;
        // The root stays inactive until every field is set, so no added component wakes on a
        // half-filled PlayManager.
        GameObject root = Make(scene, null, false);
        Transform canvas = Make("Canvas", root.transform).transform;

        GameObject manager = Make("PlayManager", root.transform);
        var pm = manager.AddComponent<PlayManager>();
        pm.TotalRev = manager.AddComponent<TotalRevenueBonus>(); pm.JobBonus = manager.AddComponent<JobMoneyBonus>();
        pm.DistBonus = manager.AddComponent<DistanceBonus>(); pm.TimeBonus = manager.AddComponent<TotalTImeBonus>();
        pm.InCityLimit = 100; pm.OutCityLimit = 110; pm.MaxHealth = 100; pm.ControlColor = new Color(1, 0.6f, 0);
        // ToArray copies, so the game can change its arrays without touching these static tables.
        pm.TruckName = TruckNames.ToArray(); pm.TruckPrice = TruckPrices.ToArray();
        // A price of 0 reads "Free"; 400 reads "$400".
        pm.TruckPriceString = TruckPrices.Select(p => p == 0 ? "Free" : "$" + p).ToArray();
        pm.CurCityName = CityNames.ToArray();

        GameObject camera = Make("Main Camera", root.transform);
        camera.tag = "MainCamera"; camera.AddComponent<Camera>();
        pm.CarSelect = camera.AddComponent<RCCCarCamera>(); pm.CamManager = camera.AddComponent<RCCCamManager>();
        Add<RCCCarChange>("RCCCarChange", root.transform);
        Add<adMobManager>("AdMob", root.transform);
        Add<UnityAdsExample>("UnityAds", root.transform);
        Add<ChartBoostOnE>("Chartboost", root.transform).ActiveCB = true;
        Add<TImerScript>("Timer", root.transform);
        if (scene == "PlayTwo") Add<OffroadManager>("OffroadManager", root.transform);

        var map = Make("MiniMap", canvas).AddComponent<RectTransform>();
        map.anchorMin = new Vector2(0.75f, 0.75f); map.anchorMax = new Vector2(1, 1);
        pm.MiniMap = map.gameObject;
        Add<bl_MiniMap>("MiniMapCamera", root.transform);

        // SpawnPoints share CityNames' index, so city 1 spawns at x 5000.
        pm.SpawnPoints = SpawnPlaces.Select((p, i) => At("SpawnPoint " + i, root.transform, p)).ToArray();
        pm.SpawnPoint = pm.SpawnPoints[0];
        pm.currentMissionTrigger = Make("MissionTrigger", root.transform);
        pm.PickPoints = Enumerable.Range(0, 3).Select(i => { var p = Make("PickPoint " + i, root.transform); Add<bl_MiniMapItem>("MapIcon", p.transform); return p; }).ToArray();
        pm.Mission = Enumerable.Range(0, 3).Select(i => Make("Level " + i, root.transform)).ToArray();
        pm.FreeModeObject = Enumerable.Range(0, 2).Select(i => Make("FreeModeObject " + i, root.transform)).ToArray();
        pm.TrailerSprite = Enumerable.Range(0, Trailers).Select(i => new Sprite { name = "Trailer " + i }).ToArray();
        // One job trailer per city, each with Trailers loaders of which only the first shows.
        pm.PlayerTrailer = Enumerable.Range(0, Cities).Select(i => Trailer("JobTrailer " + CityNames[i], root.transform).gameObject).ToArray();

        // PlayTwo's trucks are prefabs that PlayManager copies into the scene; here they wait under a hidden holder.
        Transform trucks = scene == "PlayTwo" ? Make("Prefabs", root.transform, false).transform : root.transform;
        // A PlayTwo truck is never made under the active root.
        pm.playerTruck = Enumerable.Range(0, Trucks).Select(i => Truck(TruckNames[i], trucks)).ToArray();

        BuildJobs(root.transform);
        GameObject jobPanel = pm.JobPanel = Make("JobPanel", canvas);
        for (int i = 0; i < Jobs; i++) JobButton(i, jobPanel.transform);
        var accept = Make("AcceptButton", jobPanel.transform);
        accept.AddComponent<Button>().interactable = false;
        accept.AddComponent<NewAcceptButtonScript>();
        pm.LoadingScreen = Make("LoadingScreen", canvas);
        // Must come after LoadingScreen is made, since CanvasParts puts Progress_Text and
        // LoadingFill under it.
        CanvasParts(pm, canvas, scene);

        // Set before FillUi, which would otherwise give this array only Jobs (3) buttons.
        pm.PurchaseButton = Enumerable.Range(0, 6).Select(i => Add<Button>("PurchaseButton " + i, canvas)).ToArray();
        // Runs last because it fills only fields that are still null.
        FillUi(pm, canvas);
        // Activation wakes every component at once; the loop starts them on the next frame.
        root.SetActive(true);
        return pm;
    }

    /// <summary>The canvas's animator, fuel and timer parts.</summary>
    static void CanvasParts(PlayManager pm, Transform canvas, string scene)
    {
        var ui = canvas.gameObject.AddComponent<UIAnimation>();
        ui.FadePanel = Add<DOTweenAnimation>("FadePanel", canvas);
        ui.FadeSettingPanel = Add<DOTweenAnimation>("FadeSettingPanel", canvas);
        ui.ExitMenu = Enumerable.Range(0, 2).Select(i => Add<DOTweenAnimation>("ExitMenu " + i, canvas)).ToArray();
        ui.Prev = Add<Button>("Prev", canvas); ui.Next = Add<Button>("Next", canvas);
        ui.ModePanel = Make("ModePanel", canvas, scene == "Home");
        ui.VehicleBars = Enumerable.Range(0, Trucks).Select(i => Make("VehicleBar " + i, canvas)).ToArray();
        ui.Progress_Text = Add<Text>("Progress_Text", pm.LoadingScreen.transform);
        ui.LoadingFill = Add<Image>("LoadingFill", pm.LoadingScreen.transform);
        ui.LoadingFill.fillAmount = 0;
        var fuel = Add<FuelSystem>("FuelSystem", canvas);
        fuel.FuelGameOver = Make("FuelGameOver", canvas, false);
        fuel.FuelFillNotifi = Make("FuelFillNotifi", canvas, false);
    }

    static TrailerManager Trailer(string name, Transform parent)
    {
        var tm = Add<TrailerManager>(name, parent);
        tm.PlayerLoader = Enumerable.Range(0, Trailers).Select(i => Make("Trailer " + i, tm.transform, i == 0)).ToArray();
        return tm;
    }

    static GameObject Truck(string name, Transform parent)
    {
        // A truck is a TrailerManager too, so it carries its own three loaders.
        GameObject truck = Trailer(name, parent).gameObject;
        truck.tag = "mainTruck";
        truck.AddComponent<Rigidbody>(); truck.AddComponent<BoxCollider>(); truck.AddComponent<RCCCarControllerV2>();
        truck.AddComponent<ManagerOnTruck>().Driver = Make("Driver", truck.transform);
        var lights = truck.AddComponent<LightManager>();
        lights.LightLeft = new[] { Add<Light>("LeftFront", truck.transform), Add<Light>("LeftRear", truck.transform) };
        lights.LightRight = new[] { Add<Light>("RightFront", truck.transform), Add<Light>("RightRear", truck.transform) };
        // All lights start off, so the indicators and headlights begin dark.
        foreach (Light l in lights.LightLeft.Concat(lights.LightRight)) l.enabled = false;
        var sound = truck.AddComponent<SoundManager>();
        sound.Horn = Add<AudioSource>("Horn", truck.transform); sound.BGMusic = Add<AudioSource>("BGMusic", truck.transform);
        return truck;
    }

    static void BuildJobs(Transform root)
    {
        var gm = Add<NewGameManager>("NewGameManager", root);
        gm._gmMissionsLevels = Enumerable.Range(0, Cities).Select(c => new NewGameManager.MissionsLevel
        {
            _missions = Enumerable.Range(0, Jobs).Select(j =>
            {
                // x is the city's spawn x and z the job's distance: city 1, job 0 sits at (5000,
                // 0, 600).
                var drop = At("DropPoint " + c + "-" + j, root, new Vector3(SpawnPlaces[c].x, 0, DropDistances[j]));
                // ShowDistance: 600 reads "2.4 km", 1500 "6 km", 200 (under 250) "50 m". Cash runs
                // 100, 200, 300 and timers 120, 240, 360.
                return new NewGameManager.Mission
                {
                    _trailerIndex = j % Trailers, CouriorCompany = "Courier " + (char)('A' + j), CityName = CityNames[c],
                    CouriorType = new[] { "Fuel", "Timber", "Cars" }[j], CouriorCity = CityNames[1 - c],
                    ShowDistance = DropDistances[j] >= 250 ? DropDistances[j] / 250 + " km" : DropDistances[j] / 4 + " m", ShowTime = (j + 2) + " min",
                    _shipMentTitle = "Job " + (j + 1), _cashPoints = 100 * (j + 1), _timers = 120 * (j + 1), _dropPoint = drop.transform,
                };
            }).ToArray(),
        }).ToArray();
    }

    static void JobButton(int index, Transform jobPanel)
    {
        var b = Make("JobButton " + index, jobPanel);
        b.AddComponent<Button>();
        var mb = b.AddComponent<MissionButtonScript>();
        mb._missionIndex = index;
        mb._shipmentTitles = Add<Text>("Title", b.transform);
        mb._costs = Add<Text>("Cost", b.transform);
        mb.LockImage = Add<Image>("LockIcon", b.transform);
        Make("LockOverlay", b.transform);
        mb.UnLock = new Sprite { name = "UnLock" };
    }

    /// <summary>Every panel, text, button, slider, image and sprite field of PlayManager that is still
    /// empty gets its own object on the canvas.</summary>
    static void FillUi(PlayManager pm, Transform canvas)
    {
        foreach (FieldInfo f in typeof(PlayManager).GetFields())
        {
            // playerIns stays null although it is a GameObject field.
            if (f.GetValue(pm) != null || f.Name == "playerIns") continue;
            Type t = f.FieldType;
            if (t == typeof(GameObject)) f.SetValue(pm, Ui(f.Name, canvas));
            else if (t == typeof(Sprite)) f.SetValue(pm, new Sprite { name = f.Name });
            else if (t.IsSubclassOf(typeof(Behaviour)) && t.Namespace == "UnityEngine.UI") f.SetValue(pm, Ui(f.Name, canvas).AddComponent(t));
            else if (t.IsArray && t.GetElementType().Namespace == "UnityEngine.UI")
            {
                // Every UI array gets exactly Jobs entries, named "Field 0", "Field 1" and so on.
                Array a = Array.CreateInstance(t.GetElementType(), Jobs);
                for (int i = 0; i < Jobs; i++) a.SetValue(Ui(f.Name + " " + i, canvas).AddComponent(t.GetElementType()), i);
                f.SetValue(pm, a);
            }
        }
        // Only after the pass that makes these sliders: fuel runs 0 to 100, the two volumes 0 to
        // 1.
        pm.FuelSlider.maxValue = 100; pm.EffectSlider.maxValue = 1; pm.MusicSlider.maxValue = 1;
    }

    static GameObject Ui(string name, Transform canvas)
    {
        // Names in HiddenAtStart, names containing "Prompt" and names ending in "Tut" start
        // inactive.
        GameObject go = Make(name, canvas, !HiddenAtStart.Contains(name) && !name.Contains("Prompt") && !name.EndsWith("Tut"));
        go.AddComponent<Image>().enabled = !ImagesOff.Contains(name);
        return go;
    }

    /// <summary>Runs frames of 0.02 s; when the game has loaded another scene, builds that one.</summary>
    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Loop.Frame(0.02f);
            string active = SceneManager.GetActiveScene().name;
            // Handles rather than names, so the game reloading the same scene still gets a fresh
            // build.
            if (SceneManager.GetActiveScene().handle != builtHandle)
            {
                Debug.Log("-- scene " + active);
                // Build records the new handle, so the next frame does not build again.
                Build(active);
            }
        }
    }

    /// <summary>A press of a UI button: the PlayManager method, with "Name:N" passing N, sent as the button sends it.</summary>
    public static void Press(string press)
    {
        // At most two parts: "PanelSettings:19" gives "PanelSettings" and "19"; later colons stay
        // in the argument.
        string[] parts = press.Split(':', 2);
        MethodInfo m = typeof(PlayManager).GetMethod(parts[0]);
        if (m == null || m.GetParameters().Length > 1) throw new ArgumentException("no button calls PlayManager." + parts[0]);
        // The text is converted to the method's one parameter type; with no ":N" null is sent.
        object arg = parts.Length > 1 ? Convert.ChangeType(parts[1], m.GetParameters()[0].ParameterType) : null;
        // SendMessage reaches every component on the PlayManager object, as a button's call would.
        PlayManager.instance.gameObject.SendMessage(parts[0], arg);
    }

    /// <summary>What the screen shows: the active panels, the truck on show, and each non-empty text by its field name.</summary>
    public static IEnumerable<string> Screen()
    {
        PlayManager pm = PlayManager.instance;
        FieldInfo[] fields = typeof(PlayManager).GetFields();
        // The cast needs every matching field filled, which FillUi sees to.
        yield return "panels: " + string.Join(", ", fields.Where(f => f.FieldType == typeof(GameObject)
            && (f.Name.Contains("Panel") || f.Name.Contains("Prompt") || f.Name.Contains("Screen") || f.Name is "HomeGarage" or "MiniMap" or "NoAdNotifi")
            && ((GameObject)f.GetValue(pm)).activeInHierarchy).Select(f => f.Name));
        if (Built == "garage" || Built == "Home") yield return "truck: " + pm.TruckName[pm.CurrentTruck] + " " + pm.TruckPriceString[pm.CurrentTruck];
        foreach (FieldInfo f in fields)
        {
            // Newlines become " | " so each text stays on one line.
            if (f.GetValue(pm) is Text t && t.text != "") yield return f.Name + ": " + t.text.Replace("\n", " | ");
            if (f.GetValue(pm) is Text[] ts && ts.Any(x => x.text != "")) yield return f.Name + ": " + string.Join(", ", ts.Select(x => x.text));
        }
        if (UIAnimation.instance.Progress_Text.text != "") yield return "Progress_Text: " + UIAnimation.instance.Progress_Text.text;
    }
}
