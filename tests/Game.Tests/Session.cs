extern alias server;

using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Player;
using server::Server;
using UnityEngine;
using Xunit;

// The engine is one per process: tests that run frames run alone.
[CollectionDefinition("Engine", DisableParallelization = true)]
public class EngineCollection
{
}

/// <summary>
/// One run of the Player, in-process, against the server stand-in on free ports: Start builds
/// scene 0 as the Player does; ToHall runs the boot until the hall is up. Dispose stops the server
/// and destroys every object, the kept ones too, so the next session starts from an empty world.
/// </summary>
public sealed class Session : IDisposable
{
    public readonly ServerHost Host;
    public readonly Runner Runner;
    readonly StringWriter m_Log = new StringWriter();

    // prepare, if given, changes the server's world (e.g. its data) before the Player starts.
    public Session(bool offline = false, Action<World> prepare = null)
    {
        // A test that ran the engine without a session may have left its objects.
        Clear();
        // The server stand-in runs in this process: its HTTP handlers, the engine's WWW fetches and
        // the test thread share one thread pool, which must not make a request wait for a thread.
        System.Threading.ThreadPool.SetMinThreads(64, 64);
        Host = ServerHost.Start(new ServerOptions { HttpPort = 0, TcpPort = 0, Log = m_Log });
        if (prepare != null) prepare(Host.World);
        Settings settings = new Settings();
        settings.DataPath = Path.Combine(Path.GetTempPath(), "player-test-" + Guid.NewGuid().ToString("N"));
        settings.HttpUrl = Host.BaseUrl;
        settings.Port = Host.TcpPort;
        settings.FEEDBACK_URL = Host.BaseUrl + "api/api.php";
        settings.Offline = offline;
        Runner = new Runner(settings);
        Runner.Start();
    }

    public static Session ToHall(Action<World> prepare = null)
    {
        Session s = new Session(false, prepare);
        if (!s.RunUntil(() => Application.loadedLevel == 1 && GameObject.Find("HallBaseView") != null, 30))
            throw new Exception("no hall:\n" + s.Do("show"));
        s.Runner.RunFrames(0.5f);
        return s;
    }

    /// <summary>The errors the game's log hook reported to the server (bugCount).</summary>
    public string ClientErrors()
    {
        lock (m_Log) return string.Join("\n", m_Log.ToString().Split('\n').Where(line => line.Contains("client error")));
    }

    public string Do(string command)
    {
        return Runner.Execute(command);
    }

    public bool RunUntil(Func<bool> done, float seconds)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (!done())
        {
            if (clock.Elapsed.TotalSeconds > seconds) return false;
            Runner.RunFrames(0.1f);
        }
        return true;
    }

    public void Dispose()
    {
        Host.Stop();
        Clear();
        // The game's plain singletons live as long as the process: the next session starts them anew,
        // as a new run of the program does.
        typeof(UIManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(data.RoomManager).GetField("Instance", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static).SetValue(null, null);
    }

    static void Clear()
    {
        foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
        {
            Transform t = (Transform)o;
            if (t.parent == null) UnityEngine.Object.Destroy(t.gameObject);
        }
        Engine.Frame(0f);
    }
}
