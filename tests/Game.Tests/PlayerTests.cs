using System.IO;
using Player;
using UnityEngine;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void SceneZeroHasTheRootsTheGameFindsAndCommandsReachTheUI()
    {
        Settings settings = new Settings();
        settings.DataPath = Path.Combine(Path.GetTempPath(), "player-test-" + System.Guid.NewGuid().ToString("N"));
        settings.HttpUrl = "http://127.0.0.1:1/";
        settings.Port = 1;
        Runner runner = new Runner(settings);
        runner.Realtime = false;
        runner.Start();

        foreach (string name in new[] { "/AppInitialize", "/OutResourse", "/ExtendCallback", "/SoundEffect" })
            Assert.NotNull(GameObject.Find(name));
        Assert.Same(GameObject.Find("/UILayer/Camera").GetComponent<Camera>(), Camera.main);
        Assert.StartsWith("UILayer [UIRoot]\n  Camera [Camera UICamera]\n", runner.Execute("show"));

        GameObject button = GameObject.CreateWith("Button", GameObject.Find("/UILayer").transform, typeof(UIInput));
        bool clicked = false;
        UIEventListener.Get(button).onClick = go => clicked = true;
        Assert.Equal("", runner.Execute("click /UILayer/Button"));
        Assert.True(clicked);
        runner.Execute("type Button \"two words\"");
        Assert.Equal("two words", button.GetComponent<UIInput>().text);
        Assert.Contains("input=\"two words\"", runner.Execute("show"));
        Assert.Equal("click: no active object /nowhere\n", runner.Execute("click /nowhere"));

        runner.Execute("quit");
        Assert.True(runner.QuitRequested);
    }
}
