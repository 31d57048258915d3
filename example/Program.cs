using System;

/// <summary>
/// dotnet run --project example -- SCENE [PRESS ...]: builds the scene, runs its first second, then
/// presses each button in turn (a PlayManager method, "Name:N" passing N) and prints the screen.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length == 0 || Array.IndexOf(new[] { "garage", "Home", "PlayOne", "PlayTwo" }, args[0]) < 0)
        {
            Console.WriteLine("usage: SCENE [PRESS ...], SCENE one of garage, Home, PlayOne, PlayTwo");
            return 2;
        }
        SceneBuilder.Build(args[0]);
        SceneBuilder.Frames(50);
        Show("start " + args[0]);
        for (int i = 1; i < args.Length; i++)
        {
            SceneBuilder.Press(args[i]);
            SceneBuilder.Frames(5);
            Show(args[i]);
        }
        return 0;
    }

    static void Show(string what)
    {
        Console.WriteLine("> " + what);
        foreach (string line in SceneBuilder.Screen()) Console.WriteLine("  " + line);
    }
}
