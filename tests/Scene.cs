using System.Linq;
using ChartboostSDK;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a new player: no saved keys, no one signed in, nothing asked of the ads, and an
/// empty stand-in engine; then it builds its objects, or a scene through the example, and runs frames.
/// </summary>
public abstract class Scene
{
    bool sceneBuilt;

    protected Scene()
    {
        Loop.Reset();
        PlayerPrefs.DeleteAll();
        Debug.lines.Clear();
        Social.localUser = new LocalUser();
        Social.reported.Clear();
        Social.achievementsShown = 0;
        Chartboost.cached.Clear();
        Chartboost.shown = 0;
        Application.openedURL = null;
        Application.quitAsked = false;
        bl_MiniMap.isFullScreen = false;
    }

    /// <summary>Builds the scene as the example does and runs its first second.</summary>
    protected PlayManager Start(string scene)
    {
        sceneBuilt = true;
        PlayManager pm = SceneBuilder.Build(scene);
        Frames(50);
        return pm;
    }

    /// <summary>Frames of 0.02 s; in a built scene, a scene the game loads is built in turn.</summary>
    protected void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            if (sceneBuilt) SceneBuilder.Frames(1);
            else Loop.Frame(0.02f);
    }

    protected void Seconds(float seconds) => Frames((int)System.Math.Round(seconds / 0.02f));

    protected static void Press(params string[] presses)
    {
        foreach (string p in presses) SceneBuilder.Press(p);
    }

    protected static MissionButtonScript[] JobButtons(PlayManager pm) =>
        pm.JobPanel.transform.Cast<Transform>().Select(t => t.gameObject.GetComponent<MissionButtonScript>()).Where(b => b).ToArray();

    /// <summary>Opens the job page, presses the job's button, then accept.</summary>
    protected void Accept(int job)
    {
        Press("MissionPanelActivate");
        JobButtons(PlayManager.instance)[job].gameObject.SendMessage("SelectMission");
        Press("AcceptMission");
        Frames(1);
    }

    protected static GameObject Make(string name, Vector3 position = default, Transform parent = null)
    {
        var go = new GameObject(name);
        go.transform.position = position;
        go.transform.parent = parent;
        return go;
    }
}
