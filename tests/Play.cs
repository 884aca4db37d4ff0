// Plays the game through the example's host, each run in its own temporary data folder.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play : IDisposable
{
    readonly StringWriter output = new StringWriter();
    public readonly string Data;
    readonly bool own;

    /// The offline mirror of the web, found above the test binary.
    public static string Mirror
    {
        get
        {
            DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory);
            while (!Directory.Exists(Path.Combine(d.FullName, "stubs", "www"))) d = d.Parent;
            return Path.Combine(d.FullName, "stubs", "www");
        }
    }

    /// Starts the game at the home screen (or the scene given) with the game's progress and, when
    /// given, a mirror, a seed and the data folder of an earlier run.
    public Play(int progress = 0, string www = null, int seed = 1, string data = null, string scene = "Home")
    {
        own = data == null;
        Data = data ?? Directory.CreateTempSubdirectory("play").FullName;
        Environment.SetEnvironmentVariable("UNITY_DATA_PATH", Data);
        Environment.SetEnvironmentVariable("UNITY_WWW_ROOT", www);
        MyCommon._CreatedGlobalOBJ = false;
        MyCommon.playingGame = 0;
        MyUtils._ChanceToShowAd = 0;
        UnityEngine.Random.InitState(seed);
        Engine.Out = output;
        Engine.Reset();
        if (progress > 0) MyUtils.UpdateSaveInt(MyUtils._ProgressOfGame, progress);
        Host.Start(scene);
    }

    /// Runs the commands and returns what they printed.
    public string Do(params string[] commands)
    {
        int start = output.GetStringBuilder().Length;
        foreach (string c in commands) Host.Do(c);
        return output.ToString().Substring(start);
    }

    public void Dispose()
    {
        Engine.Out = Console.Out;
        Environment.SetEnvironmentVariable("UNITY_WWW_ROOT", null);
        if (own) Directory.Delete(Data, true);
    }
}
