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

            // Again; then the cue ball sent at 28.1 degrees cuts ball 1 into the top right pocket.
            runner.Execute("click " + View + "/RoomStandAloneOverView(Clone)/failItem/failButton");
            runner.RunFrames(0.2f);
            shot(runner, table, 28.1f, 0.4f);
            string balls = runner.Execute("show /GameRoot/Balls");
            Assert.Contains("ball1 [BallView] (0, -215)", balls);
            Assert.DoesNotContain("ball0 [BallView] (60, 0)", balls);
            string won = runner.Execute("show " + View);
            Assert.Contains("titleLabel [UILabel] \"挑战成功\"", won);
            for (int half = 1; half <= 6; half++)
            {
                Assert.Contains("half" + half + " [UISprite]", won);
            }
        }
    }
}
