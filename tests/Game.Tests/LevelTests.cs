extern alias server;

using System;
using Player;
using UnityEngine;
using Xunit;

/// <summary>
/// Challenge level 1-1 (pot ball 1, three misses allowed) played in the Player's room: power and
/// shot through the room view's slider, aim by the game's own cue placing.
/// </summary>
[Collection("Engine")]
public class LevelTests
{
    const string Room = "/GameRoot/UILayer/";
    const string Slider = Room + "PublicPanel/find_rightPanelItem/find_Slider";
    const string View = Room + "RoomStandAloneView(Clone)";

    static void shot(Runner runner, TableControl table, float angle, float power)
    {
        table.setBilliardCuePos(new Vector3(0, 0, angle));
        runner.Execute("slider " + Slider + " " + power);
        runner.Execute("press " + Slider);
        runner.Frame();
        runner.Execute("release " + Slider);
        runner.RunFrames(8);
    }

    [Fact]
    public void MissesLoseTheLevelAndAPotWinsItWithStars()
    {
        using (Session session = new Session(offline: true))
        {
            Runner runner = session.Runner;
            runner.Realtime = false;
            runner.RunFrames(1);
            StandAloneConfig levels = AppController.Instance.XConfig.standAloneConfig;
            if (levels.standAloneStandardDict == null || levels.standAloneStandardDict.Count == 0)
                levels.SetConfig(XmlHelper.Parse(OutResourse.Instance.ResStandAloneConfig));
            levels.setCacheRecord();
            runner.RunFrames(0.2f);
            GameConfig.curSAloneLevelData = levels.standAloneStandardDict[1].levelDataDict[1];
            GameConfig.gamePlace = new GamePlace();
            GameConfig.gamePlace.PlaceType = GameType.Single;
            Application.LoadLevel(2);
            runner.RunFrames(0.2f);
            TableControl table = GameObject.Find("/GameRoot/TableUI").GetComponent<TableControl>();
            Assert.Contains("ball0 [BallView] (60, 0)\n  ball1 [BallView] (230, 95)\n  whiteBallView", runner.Execute("show /GameRoot/Balls"));

            // Three soft shots along the x axis miss ball 1; each costs one of the three chances.
            for (int i = 0; i < 3; i++)
            {
                shot(runner, table, 0, 0.2f);
            }
            string lost = runner.Execute("show " + View);
            Assert.Contains("lifeLabel [UILabel] \"x0\"", lost);
            Assert.Contains("titleLabel [UILabel] \"挑战失败\"", lost);

            // Again: a miss, then the cue ball sent at the point from which 28.1 degrees from the
            // start cuts ball 1 into the top right pocket (the ghost ball, two radii short of it).
            runner.Execute("click " + View + "/RoomStandAloneOverView(Clone)/failItem/failButton");
            runner.RunFrames(0.2f);
            shot(runner, table, 0, 0.2f);
            Vector3 cue = GameObject.Find("/GameRoot/Balls/ball0").transform.localPosition;
            double ux = Math.Cos(28.1 * Math.PI / 180), uy = Math.Sin(28.1 * Math.PI / 180), bx = 230 - 60, by = 95;
            double t = ux * bx + uy * by - Math.Sqrt(Math.Pow(ux * bx + uy * by, 2) - (bx * bx + by * by - 400));
            shot(runner, table, (float)(Math.Atan2(t * uy - cue.y, 60 + t * ux - cue.x) * 180 / Math.PI), 0.4f);
            string balls = runner.Execute("show /GameRoot/Balls");
            Assert.Contains("ball1 [BallView] (0, -215)", balls);
            string won = runner.Execute("show " + View);
            Assert.Contains("titleLabel [UILabel] \"挑战成功\"", won);
            // The miss cost a star: two of the three are drawn. A level limited by shots shows no clock.
            for (int half = 1; half <= 6; half++)
            {
                Assert.Equal(half <= 4, won.Contains("half" + half + " [UISprite]"));
            }
            Assert.DoesNotContain("countDownLabel", won);

            // The network is back: the next online login hands the offline play to the server.
            runner.Execute("click " + View + "/RoomStandAloneOverView(Clone)/backButton");
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Assert.True(session.RunUntil(() => GameObject.Find("/UILayer/SystemOffLineTips(Clone)/otherBtn") != null, 15), runner.Execute("show"));
            runner.Execute("click /UILayer/SystemOffLineTips(Clone)/otherBtn");
            Assert.True(session.RunUntil(() => Application.loadedLevel == 1 && GameObject.Find("HallBaseView") != null, 20), runner.Execute("show"));
            server::Server.Player me = session.Host.World.Find(AppController.Instance.Player.Mid);
            Assert.True(session.RunUntil(() => { lock (session.Host.World.Sync) return me.Singles[1].StartsWith("4_"); }, 5));
        }
    }
}
