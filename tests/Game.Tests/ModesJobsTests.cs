/*
 * Runs the single-player modes through UI commands in a live session: a challenge level won from
 * the hall and recorded on the server, the practice table's undo, the tutorial's aiming lessons
 * and the offline hall's reconnect. Helpers turn the aim wheel with a vertical drag, fire with the
 * power slider, and wait for the room scene before any input.
 */
extern alias server;

using UnityEngine;
using Xunit;

/// <summary>
/// The single-player modes through the Player: a challenge level won from the hall (J13), the
/// practice table (J14), the tutorial (J15) and the offline hall (J16).
/// </summary>
[Collection("Engine")]
public class ModesJobsTests
{
    const string Room = "/GameRoot/UILayer/";
    const string Wheel = Room + "PublicPanel/find_leftPanelItem/smallAdjust";
    const string Slider = Room + "PublicPanel/find_rightPanelItem/find_Slider";

    /// <summary>
    /// Positive pixels turn the cue up and negative pixels turn it down, as the tests' angles show;
    /// the frames after press and after release let each input take effect.
    /// </summary>
    static void turn(Session s, int pixels)
    {
        s.Do("press " + Wheel);
        s.Runner.Frame();
        s.Do("drag " + Wheel + " 0 " + pixels);
        s.Do("release " + Wheel);
        s.Runner.Frame();
    }

    /// <summary>
    /// Sets the power first, then presses and releases a frame apart; no frame runs after release,
    /// so callers wait themselves.
    /// </summary>
    static void shoot(Session s, float power)
    {
        s.Do("slider " + Slider + " " + power);
        s.Do("press " + Slider);
        s.Runner.Frame();
        s.Do("release " + Slider);
    }

    /// <summary>
    /// Waits up to 10 s for level 2 with its panel, then half a second more before any input.
    /// </summary>
    static void toRoom(Session s)
    {
        Assert.True(s.RunUntil(() => Application.loadedLevel == 2 && GameObject.Find("/GameRoot/UILayer/PublicPanel") != null, 10));
        s.Runner.RunFrames(0.5f);
    }

    [Fact]
    public void J13_LevelWonFromTheHallIsRecordedOnTheServer()
    {
        using (Session s = Session.ToHall())
        {
            s.Do("click /UILayer/HallGameView/Single");
            Assert.True(s.RunUntil(() => GameObject.Find("/UILayer/StandAloneView(Clone)") != null, 5));
            // A group still locked says why.
            s.Do("click /UILayer/StandAloneView(Clone)/content/group2");
            s.Runner.RunFrames(0.5f);
            Assert.Contains("titleLabel [UILabel] \"解锁关卡\"", s.Do("show"));
            s.Do("click /UILayer/StandAloneView(Clone)/content/group1");
            s.Runner.RunFrames(0.5f);
            s.Do("click /UILayer/StandAloneGroupItemView(Clone)/level1");
            toRoom(s);
            string view = Room + "RoomStandAloneView(Clone)";
            s.Do("click " + view + "/RoomStandAloneTargetView(Clone)/beginButton");
            s.Runner.RunFrames(0.3f);

            // The wheel turned up and then down by as much leaves the cue as it was.
            Transform cue = ((BilliardCueControl)Object.FindObjectOfType(typeof(BilliardCueControl))).transform;
            // eulerAngles.z lies in 0 to 360, hence the wrapped compare below.
            float before = cue.eulerAngles.z;
            turn(s, 300);
            Assert.NotEqual(before, cue.eulerAngles.z);
            turn(s, -300);
            // Shifts the difference into -180 to 180: before 359.98 and after 0.01 gives (0.01 -
            // 359.98 + 540) % 360 - 180 = 0.03, inside the band.
            Assert.InRange((cue.eulerAngles.z - before + 540f) % 360f - 180f, -0.05f, 0.05f);
            // 28 degrees up cuts ball 1 into the top right pocket.
            turn(s, 790);
            shoot(s, 0.4f);
            Assert.True(s.RunUntil(() => GameObject.Find(view + "/RoomStandAloneOverView(Clone)") != null, 10));
            Assert.Contains("titleLabel [UILabel] \"挑战成功\"", s.Do("show " + view));
            server::Server.Player me = s.Host.World.Find(AppController.Instance.Player.Mid);
            // The record reaches the server after the win, so it is polled for up to 5 s under the
            // world's Sync lock.
            Assert.True(s.RunUntil(() => { lock (s.Host.World.Sync) return me.Singles[1].StartsWith("6_"); }, 5));
        }
    }

    [Fact]
    public void J14_PracticeFromTheHallUndoesABreak()
    {
        using (Session s = Session.ToHall())
        {
            s.Do("click /UILayer/HallGameView/Single");
            Assert.True(s.RunUntil(() => GameObject.Find("/UILayer/StandAloneView(Clone)") != null, 5));
            s.Do("click /UILayer/StandAloneView(Clone)/aloneButton");
            toRoom(s);
            string rack = s.Do("show /GameRoot/Balls");
            // This rack text is the baseline the undo must restore exactly.
            Assert.Contains("ball0 [BallView] (-175, 0)\n  ball1 [BallView] (120, 0)", rack);

            shoot(s, 1f);
            // The first wait proves the shot began; the next, up to 15 s, lets the balls stop
            // before comparing.
            Assert.True(s.RunUntil(() => GameConfig.isShutBall, 2));
            Assert.True(s.RunUntil(() => !GameConfig.isShutBall, 15));
            Assert.NotEqual(rack, s.Do("show /GameRoot/Balls"));
            // One frame after the undo click, the rack text must equal the baseline.
            s.Do("click " + Room + "RoomSingleView(Clone)/singleLastStepGO");
            s.Runner.Frame();
            Assert.Equal(rack, s.Do("show /GameRoot/Balls"));
        }
    }

    [Fact]
    public void J15_TutorialStartsAndTheWheelLeadsToItsThirdLesson()
    {
        using (Session s = Session.ToHall())
        {
            // The tutorial opens through newHand's onClickPay handler.
            s.Do("click /UILayer/newHand(Clone) onClickPay");
            toRoom(s);
            string view = Room + "RoomNewhandView(Clone)/LbTitle";
            Assert.Contains("\"快速定位瞄准线\"", s.Do("show " + view));
            // Ball 1 sits at (1000, 1000) until the third lesson moves it to (275, -125).
            Assert.Contains("ball1 [BallView] (1000, 1000)", s.Do("show /GameRoot/Balls"));

            // Steps 1 and 2: the cue turned about 15 degrees down, then about 10 up.
            turn(s, -460);
            turn(s, 740);
            Assert.Contains("\"移动瞄准线\"", s.Do("show " + view));
            Assert.Contains("ball1 [BallView] (275, -125)", s.Do("show /GameRoot/Balls"));
        }
    }

    [Fact]
    public void J16_OfflineHallOffersReconnectAndReconnects()
    {
        using (Session s = new Session(offline: true))
        {
            const string tips = "/UILayer/SystemOffLineTips(Clone)/otherBtn";
            Assert.True(s.RunUntil(() => GameObject.Find(tips) != null, 5));
            string hall = s.Do("show");
            Assert.Contains("lbName [UILabel] \"新手球友\"", hall);
            Assert.Contains("\"已连接到网络，请尝试重新连接\"", hall);

            // The network is back: the reconnect boots the game again, to the online hall.
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            // The click comes after reachability is set; the hall must then load as level 1 within
            // 20 s.
            s.Do("click " + tips);
            Assert.True(s.RunUntil(() => Application.loadedLevel == 1 && GameObject.Find("HallBaseView") != null, 20));
        }
    }
}
