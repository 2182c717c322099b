extern alias server;

using System;
using System.Diagnostics;
using System.IO;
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
/// The Player in-process against the server stand-in on free ports: scene 0 as the game finds it,
/// the boot to the hall, and typed commands reaching the hall's chat.
/// </summary>
[Collection("Engine")]
public class PlayerTests
{
    static bool RunUntil(Runner runner, Func<bool> done, float seconds)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (!done())
        {
            if (clock.Elapsed.TotalSeconds > seconds) return false;
            runner.RunFrames(0.2f);
        }
        return true;
    }

    [Fact]
    public void BootsToTheHallAndCommandsReachTheUI()
    {
        ServerHost host = ServerHost.Start(new ServerOptions { HttpPort = 0, TcpPort = 0, Log = null });
        try
        {
            Settings settings = new Settings();
            settings.DataPath = Path.Combine(Path.GetTempPath(), "player-test-" + Guid.NewGuid().ToString("N"));
            settings.HttpUrl = host.BaseUrl;
            settings.Port = host.TcpPort;
            Runner runner = new Runner(settings);
            runner.Start();

            foreach (string name in new[] { "/AppInitialize", "/OutResourse", "/ExtendCallback", "/SoundEffect" })
                Assert.NotNull(GameObject.Find(name));
            Assert.Same(GameObject.Find("/UILayer/Camera").GetComponent<Camera>(), Camera.main);
            Assert.StartsWith("UILayer [UIRoot]\n  Camera [Camera UICamera]\n  LoginView [LoginView]\n", runner.Execute("show"));

            Assert.True(RunUntil(runner, () => Application.loadedLevel == 1, 30), runner.Execute("show"));
            // The chat refuses a line sent within 2 s of game time since the last (at first, since the start).
            runner.RunFrames(2.5f);
            Assert.Contains("  HallBaseView [HallBaseView]\n", runner.Execute("show"));

            Assert.Equal("", runner.Execute("type InputChat \"hello there\""));
            Assert.Equal("", runner.Execute("click /UILayer/HallChatView onClickSend"));
            Assert.True(RunUntil(runner, () => runner.Execute("show /UILayer/HallChatView/ChatContainer").Contains("\"hello there\""), 10),
                runner.Execute("show /UILayer/HallChatView"));

            Assert.Equal("click: no active object /nowhere\n", runner.Execute("click /nowhere"));
            runner.Execute("quit");
            Assert.True(runner.QuitRequested);
        }
        finally
        {
            host.Stop();
        }
    }
}
