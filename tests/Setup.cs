using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a reset engine and its own save folder.</summary>
public abstract class EngineTest : IDisposable
{
    protected readonly string DataDir;

    protected EngineTest()
    {
        DataDir = Path.Combine(Path.GetTempPath(), "program-test-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("PROGRAM_DATA", DataDir);
        EngineLoop.Reset();
        // The same draws each time, so that a run's enemies and power-ups do not vary between runs.
        UnityEngine.Random.InitState(7);
    }

    public void Dispose()
    {
        EngineLoop.Reset();
        if (Directory.Exists(DataDir)) Directory.Delete(DataDir, true);
    }

    /// <summary>Starts the game as the start program does: scene 0 built, one frame run.</summary>
    protected static void Boot() { Launcher.Boot(); }

    /// <summary>Runs the start's commands, one a line.</summary>
    protected static void Do(params string[] commands)
    {
        foreach (string c in commands) Launcher.Execute(c);
    }

    /// <summary>Builds objects as a scene does, so that they wake once their values are set.</summary>
    protected static void Scene(Action build)
    {
        EngineLoop.RegisterScene("test", build);
        EngineLoop.LoadScene("test");
    }
}
