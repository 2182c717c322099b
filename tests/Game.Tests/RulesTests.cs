using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using error;
using UnityEngine;
using Xunit;

/// <summary>
/// The least of scene 0 the rules below need, in the one engine world: the UI root with its
/// camera (UIManager's container) and AppController (which adds LoaderManager and SocketManager;
/// its Start does not run, no frame is run). PlayerPrefs go to a fresh folder.
/// </summary>
sealed class Scene : IDisposable
{
    public readonly Transform UI;
    readonly GameObject app;

    public Scene()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "rules-test-" + Guid.NewGuid().ToString("N"));
        UI = new GameObject("UILayer").transform;
        GameObject camera = new GameObject("Camera");
        camera.transform.parent = UI;
        camera.AddComponent<Camera>();
        app = new GameObject("AppInitialize");
        app.AddComponent<AppController>();
    }

    public static string ResourceFile(string name)
    {
        return Path.Combine(AppContext.BaseDirectory, "Resources", name);
    }

    public void Dispose()
    {
        UnityEngine.Object.DestroyImmediate(UI.gameObject);
        UnityEngine.Object.DestroyImmediate(app);
    }
}

[Collection("Engine")]
public class RoomEntryTests
{
    /// <summary>
    /// Each row stops at another check of CheckGamePlace; the rows that also fail a later check
    /// show the order (an earn-chip room refuses the rich before anything else).
    /// </summary>
    [Theory]
    [InlineData(GameType.EarnChip, 5000, 1, 100, 5000, 3, 0, 6)]
    [InlineData(GameType.Money, 50, 2, 100, 5000, 3, 0, 4)]
    [InlineData(GameType.Money, 9000, 9, 100, 5000, 3, 8, 5)]
    [InlineData(GameType.Money, 99, 3, 100, 5000, 3, 0, 2)]
    [InlineData(GameType.Money, 5001, 3, 100, 5000, 3, 0, 3)]
    [InlineData(GameType.Money, 5000, 8, 100, 5000, 3, 8, 0)]
    [InlineData(GameType.Money, 900000, 20, 100, 0, 3, 0, 0)]
    public void CheckGamePlaceGivesTheFirstReason(GameType type, long money, int level, int minChips, int maxChips, int minLevel, int maxLevel, int reason)
    {
        using (new Scene())
        {
            PlayerData player = new PlayerData();
            player.Money = money;
            player.Level = level;
            AppController.Instance.Player = player;
            GamePlace place = new GamePlace() { PlaceId = 11, PlaceType = type, MinChips = minChips, MaxChips = maxChips, MinLevel = minLevel, MaxLevel = maxLevel };
            Assert.Equal(reason, new XGameData().CheckGamePlace(place));
        }
    }
}

[Collection("Engine")]
public class BackStackTests
{
    const string Desc = UIManager.UI_ShopViewCueDesc, Quit = "systemDlg/QuitGameDlg";

    [Fact]
    public void GetBackShowsTheScreenBelowAndKeepsTheHallFloor()
    {
        using (Scene scene = new Scene())
        {
            UIManager ui = UIManager.Instance;
            // Whatever earlier sessions left above the floor goes.
            for (int i = 0; i < 100; i++)
                ui.RemovePop();
            Assert.Equal(UIManager.UI_HallGameView, ui.GetCurrentNav());

            ShopCueDescDlg desc = ui.CreateUI<ShopCueDescDlg>(Desc, scene.UI, true, UIManager.UILayer.LayerTips, false);
            // Opening the screen on top again neither makes another nor stacks it twice.
            Assert.Same(desc, ui.CreateUI<ShopCueDescDlg>(Desc, scene.UI, true, UIManager.UILayer.LayerTips, false));
            QuitGameDlg quit = ui.CreateUI<QuitGameDlg>(Quit, scene.UI, true, UIManager.UILayer.LayerDialog, false);
            ui.CreateUI<ShopRepairLackDlg>(UIManager.UI_ShopViewRepairLack, scene.UI, false, UIManager.UILayer.LayerTips, false);
            Assert.Equal(Quit, ui.GetCurrentNav());

            Assert.True(ui.GetBack());
            Assert.False(quit.gameObject.activeSelf);
            Assert.True(desc.gameObject.activeSelf);
            Assert.Equal(Desc, ui.GetCurrentNav());
            Assert.True(ui.GetBack());
            Assert.False(desc.gameObject.activeSelf);
            Assert.Equal(UIManager.UI_HallGameView, ui.GetCurrentNav());
            Assert.False(ui.GetBack());

            // Disposing the top screen pops it and frees its path: the next open makes a new one.
            quit = ui.CreateUI<QuitGameDlg>(Quit, scene.UI, true, UIManager.UILayer.LayerDialog, false);
            ui.CloseAndDispose(Quit);
            Assert.Equal(UIManager.UI_HallGameView, ui.GetCurrentNav());
            Assert.NotSame(quit, ui.CreateUI<QuitGameDlg>(Quit, scene.UI, false, UIManager.UILayer.LayerDialog, false));
        }
    }
}

[Collection("Engine")]
public class ErrorTextTests
{
    static string shown()
    {
        return GameObject.Find("/UILayer/SystemTips(Clone)").GetComponent<SystemTips>().ContentText.text;
    }

    /// <summary>
    /// A code is looked up only in the table of the side that sent it; one unknown there gives the
    /// network error tip.
    /// </summary>
    [Fact]
    public void CodesShowTheirSidesText()
    {
        using (new Scene())
        {
            ErrorManager.showErrorCode((int)ErrorConfig.ERROR_CODE.ERROR_P_ICE_USER, null, null, ErrorManager.ERROR_PLACE.PHP);
            Assert.Equal("你的账号已被封，无法登陆游戏！", shown());
            ErrorManager.showErrorCode((int)ErrorConfig.ERROR_CODE.ERROR_MYKEY_INCORRECT);
            Assert.Equal("你的账户已在别处登陆，请重新登陆游戏", shown());
            ErrorManager.showErrorCode((int)ErrorConfig.ERROR_CODE.ERROR_MYKEY_INCORRECT, null, null, ErrorManager.ERROR_PLACE.PHP);
            Assert.Equal("网络错误，请重新启动游戏", shown());

            // The one server code that asks instead: a dialog whose button answers the caller.
            bool submitted = false;
            ErrorManager.showErrorCode((int)ErrorConfig.ERROR_CODE.ERROR_DIFF_TABLE_INFO_FRAME, () => submitted = true);
            ConfirmDlg dialog = GameObject.Find("/UILayer/ConfirmDlg(Clone)").GetComponent<ConfirmDlg>();
            Assert.Equal("双方球局数据不一致，正在等待服务器重新读取。", dialog.TxtContent.text);
            dialog.gameObject.SendMessage("onClickSubmit");
            Assert.True(submitted);
        }
    }
}

[Collection("Engine")]
public class PlayerCacheTests
{
    /// <summary>
    /// Sound and sight-line switches start on; the money kept for the offline hall is the signed-in
    /// player's, kept per player; the device id is made once and kept.
    /// </summary>
    [Fact]
    public void KeepsSwitchesMoneyPerPlayerAndTheDeviceId()
    {
        using (new Scene())
        {
            Assert.True(PlayerCache.SndMusic && PlayerCache.SndEffect && PlayerCache.SndVoice && PlayerCache.TargetBall && PlayerCache.AutoUpdate);
            PlayerCache.SndEffect = false;
            Assert.True(PlayerCache.SndMusic);
            Assert.False(PlayerCache.SndEffect);

            PlayerCache.UserMid = 7;
            PlayerData me = new PlayerData();
            me.Mid = 7;
            me.Money = 500;
            PlayerData rival = new PlayerData();
            rival.Mid = 8;
            rival.Money = 90;
            Assert.Equal(500, PlayerCache.UserMoney);
            PlayerCache.UserMid = 8;
            Assert.Equal(0, PlayerCache.UserMoney);
            PlayerCache.UserMid = 7;
            Assert.Equal(500, PlayerCache.UserMoney);

            string udid = PlayerCache.UDID;
            Assert.Equal(Helper.MD5(SystemInfo.deviceUniqueIdentifier), udid);
            Assert.Equal(udid, PlayerCache.UDID);
        }
    }
}

[Collection("Engine")]
public class StandAloneRuleTests
{
    static StandAloneConfig load()
    {
        StandAloneConfig config = new StandAloneConfig();
        config.SetConfig(XmlHelper.Parse(File.ReadAllBytes(Scene.ResourceFile("StandAloneConfig.xml"))));
        return config;
    }

    [Fact]
    public void LevelConditionsParse()
    {
        data.StandAloneGroupData group4 = load().standAloneStandardDict[4];
        data.StandAloneLevelData level = group4.levelDataDict[8];
        // "(4,0)@@1(1,9)||1(3,8)@@1(1,2)": all balls within 9 shots, or the 8 within 2.
        Assert.Equal(new[] { "4,0 1,9", "3,8 1,2" },
            level.listWinConditions.Select(g => string.Join(" ", g.Select(c => c.id + "," + c.aim))));
        // Eight balls are placed; the other 23 of the 31 start off the table.
        Assert.Equal(31, level.listBallInfoConditions.Count);
        data.BallInfoData cue = level.listBallInfoConditions[0];
        Assert.Equal(0, cue.ballNum);
        Assert.Equal(-270, cue.xPos);
        Assert.Equal(room.model.LogicalBall.nSTATE_IN_PLAY, cue.ballState);
        Assert.Equal(23, level.listBallInfoConditions.Count(b => b.ballState == room.model.LogicalBall.nSTATE_OUTSIDE_TABLE));

        data.StandAloneLevelData first = load().standAloneStandardDict[1].levelDataDict[1];
        Assert.Equal(new[] { "1,0,0,1,1 2,0,0,1,1" },
            first.listPunishConditions.Select(g => string.Join(" ", g.Select(p => p.id + "," + p.condition + "," + p.aim + "," + p.punishType + "," + p.punish))));
        Assert.Equal(new[] { "1,2,3,6", "1,1,2,4", "1,0,1,2" },
            first.listStarConditions.Select(s => s.id + "," + s.from + "," + s.to + "," + s.starNum));
    }

    /// <summary>
    /// With no saved play only the first group is open; stars the server records open their
    /// groups and are saved for the offline hall, where a new start reads them back; a group
    /// unlocked offline starts with no stars and leaves the others.
    /// </summary>
    [Fact]
    public void ProgressOpensGroupsAndIsKeptOffline()
    {
        using (new Scene())
        {
            PlayerCache.UserMid = 7;
            StandAloneConfig config = load();
            config.setCacheRecord();
            Assert.Equal(new[] { 1, 0, 0, 0 }, config.standAloneStandardDict.Values.Select(g => g.open));
            Assert.Equal(0, config.standAloneStandardDict[1].standAlonePhpData.totalStar);

            config.setPhpRecord(new[] {
                JSONFXControl.getJsonDict("{\"lid\":1,\"record\":\"6_4_2_0_0_0_0_0_0_0\"}"),
                JSONFXControl.getJsonDict("{\"lid\":2,\"record\":\"2_0_0_0_0_0_0_0_0_0\"}") });
            Assert.Equal(new[] { 1, 1, 0, 0 }, config.standAloneStandardDict.Values.Select(g => g.open));
            Assert.Equal(12, config.standAloneStandardDict[1].standAlonePhpData.totalStar);
            Assert.Equal(4, config.standAloneStandardDict[1].standAlonePhpData.levelPhpDict[2].star);

            StandAloneConfig restarted = load();
            restarted.setCacheRecord();
            restarted.setOffLineGroupRecord(3);
            Assert.Equal(new[] { 1, 1, 1, 0 }, restarted.standAloneStandardDict.Values.Select(g => g.open));
            Assert.Equal(12, restarted.standAloneStandardDict[1].standAlonePhpData.totalStar);
            Assert.Equal(2, restarted.standAloneStandardDict[2].standAlonePhpData.totalStar);
            Assert.Equal(0, restarted.standAloneStandardDict[3].standAlonePhpData.totalStar);
            // Another player on this phone starts from nothing.
            PlayerCache.UserMid = 8;
            restarted.setCacheRecord();
            Assert.Equal(new[] { 1, 0, 0, 0 }, restarted.standAloneStandardDict.Values.Select(g => g.open));
        }
    }
}
