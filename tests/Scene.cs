using System.Linq;
using ChartboostSDK;
using UnityEngine;

/// <summary>
/// Each test starts a new player: no saved keys, no one signed in, nothing asked of the ads, and an
/// empty stand-in engine; then it builds its objects and runs frames.
/// </summary>
public abstract class Scene
{
    protected Scene()
    {
        Loop.Reset();
        PlayerPrefs.DeleteAll();
        Debug.lines.Clear();
        Social.localUser = new LocalUser();
        Social.reported.Clear();
        Chartboost.cached.Clear();
        Chartboost.shown = 0;
        Application.openedURL = null;
        Application.quitAsked = false;
    }

    protected static void Frames(int count, float deltaTime = 0.02f)
    {
        for (int i = 0; i < count; i++) Loop.Frame(deltaTime);
    }

    protected static void Seconds(float seconds) => Frames((int)System.Math.Round(seconds / 0.02f));

    protected static GameObject Make(string name, Vector3 position = default, Transform parent = null)
    {
        var go = new GameObject(name);
        go.transform.position = position;
        go.transform.parent = parent;
        return go;
    }
}

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
