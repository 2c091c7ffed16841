using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the example's scene anew and drives it with the host's commands.</summary>
public abstract class SceneTest
{
    protected const string M = "Canvas/MainMenu/";

    protected SceneTest() => Host.Start();

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines) Host.Run(line);
    }

    protected static T Get<T>(string path) => Host.Find(path).GetComponent<T>();

    protected static bool Active(string path) => Host.Find(path).activeSelf;

    protected static void Login() => Run("click Canvas/LoadMenu/BtnStart", "type Canvas/LoadPanel/inputName admin",
        "type Canvas/LoadPanel/inputPassword 123", "click Canvas/LoadPanel/BtnLoad");

    /// <summary>Turns cloning on and taps the terrain at each point (x, z).</summary>
    protected static void Place(params (int x, int z)[] points)
    {
        Run("click " + M + "CGQItem/FGKZ/BtnClone");
        foreach (var (x, z) in points) Run($"tap {x} {z}");
        Run("wait 1");
    }
}
