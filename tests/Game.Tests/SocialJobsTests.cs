/*
 * Exercises the hall's side screens by driving the client with Session commands and checking the
 * shown UI text against the server world's records. Do pairs each command with 0.3 s of frames so
 * that the views it opens can start. Me reads the server record of the client's own player, and
 * SecondPlayer logs an extra account straight into the world for the friend, chat and rank cases.
 * Tests edit world state under its Sync lock and poll with RunUntil until results appear.
 */
extern alias server;

using System.Linq;
using System.Net.Sockets;
using UnityEngine;
using Xunit;
using Out = server::Server.Out;
using ServerPlayer = server::Server.Player;

/// <summary>
/// The hall's task, exchange, friend, chat, profile, rank, information, settings and feedback
/// screens, each opened from the hall in the Player and used against the server stand-in.
/// </summary>
[Collection("Engine")]
public class SocialJobsTests
{
    const string Hall = "/UILayer/HallBaseView";

    // A command, then the frames a touch is followed by (views made by it wake and start).
    static string Do(Session s, string command)
    {
        string shown = s.Do(command);
        s.Runner.RunFrames(0.3f);
        return shown;
    }

    /// <summary>
    /// Looks up the server record of the client's player by mid, so tests can check money, name,
    /// friends and photo as the server holds them.
    /// </summary>
    static ServerPlayer Me(Session s)
    {
        return s.Host.World.Find(AppController.Instance.Player.Mid);
    }

    /// <summary>
    /// Logs in an extra guest under the world's Sync lock, with a device id built from the name.
    /// The test then has a player to search for, befriend and rank against, with no client attached
    /// unless the test opens a socket for it.
    /// </summary>
    static ServerPlayer SecondPlayer(Session s, string name)
    {
        lock (s.Host.World.Sync)
        {
            return s.Host.World.Login("guest", "device-" + name, name, 1, "");
        }
    }

    [Fact]
    public void J23_EditedProfileTaskIsClaimed()
    {
        using (Session s = Session.ToHall())
        {
            const string Profile = "/UILayer/PlayerView(Clone)";
            Do(s, "click " + Hall + " onPlayerView");
            // The first onClickModify starts editing. The second, after typing, submits the new
            // name.
            Do(s, "click " + Profile + " onClickModify");
            Do(s, "type " + Profile + "/NameInput Alice");
            Do(s, "click " + Profile + " onClickModify");
            Assert.True(s.RunUntil(() => Me(s).Name == "Alice", 10));
            Do(s, "click " + Profile + " closeView");

            const string List = "/UILayer/TaskView(Clone)/proView/listView/Container/";
            Do(s, "click " + Hall + " onClickTask");
            Do(s, "click /UILayer/TaskView(Clone)/proView/levelView/Container/item0 onClickTaskList");
            // Item 3 of the first task group must show as finished after the profile edit.
            Assert.Contains("finishItem", s.Do("show " + List + "item3"));
            Do(s, "click " + List + "item3 onClickGet");
            Assert.True(s.RunUntil(() => s.Do("show " + List + "item3").Contains("hasGetItem"), 10), s.Do("show " + List + "item3"));
            // Claiming pays 500: the 5000 start rises to 5500 on the server and in the hall label.
            Assert.Equal(5500, Me(s).Money);
            Assert.Contains("lbMoney [UILabel] \"5500\"", s.Do("show " + Hall));
        }
    }

    [Fact]
    public void J24_ChipsAreExchangedForTickets()
    {
        using (Session s = Session.ToHall())
        {
            const string View = "/UILayer/ExchangeView(Clone)";
            Do(s, "click " + Hall + " onExchangeCenterView");
            Assert.True(s.RunUntil(() => s.Do("show " + View).Contains("LbItemName [UILabel] \"5000筹码\""), 10), s.Do("show " + View));
            // 5 tickets are too few for the 20000 chips, which cost 10.
            Do(s, "click " + View + "/ItemContainer/item1 onClickExchange");
            // The shortfall opens a confirm dialog, which must be cancelled before the next
            // exchange.
            Assert.Contains("星河币不足", s.Do("show /UILayer/ConfirmDlg(Clone)"));
            Do(s, "click /UILayer/ConfirmDlg(Clone) onClickCancel");
            Do(s, "click " + View + "/ItemContainer/item0 onClickExchange");
            // item0 costs 3 of the 5 tickets, leaving 2. It adds its 5000 chips to the 5000 start,
            // for 10000.
            Assert.True(s.RunUntil(() => s.Do("show " + View).Contains("当前星河币：2"), 10), s.Do("show " + View));
            Assert.Equal(2, Me(s).Coupon);
            Assert.Equal(10000, Me(s).Money);
        }
    }

    [Fact]
    public void J25_SearchedPlayerIsAddedAndListed()
    {
        using (Session s = Session.ToHall())
        {
            ServerPlayer bob = SecondPlayer(s, "Bob");
            const string View = "/UILayer/FriendView(Clone)";
            Do(s, "click " + Hall + " onClickFriend");
            Do(s, "click " + View + "/addBtn");
            Do(s, "click " + View + "/addView onInputMidClick");
            // Bob is searched for by his mid.
            Do(s, "type " + View + "/addView/NameInput " + bob.Mid);
            Do(s, "click " + View + "/addView onInputEnd");
            Assert.True(s.RunUntil(() => s.Do("show " + View + "/addView").Contains("\"Bob\""), 10), s.Do("show " + View));
            Do(s, "click " + View + "/addView/item onClickAdd");
            Assert.True(s.RunUntil(() => Me(s).Friends.Contains(bob.Mid), 10));
            Do(s, "click " + View + "/friendBtn");
            // Bob has no client connected at this point, so he is listed as an offline friend.
            Assert.True(s.RunUntil(() => s.Do("show " + View + "/friendView").Contains("offlineItem"), 10), s.Do("show " + View));
            Assert.Contains("nameTxt [UILabel] \"Bob\"", s.Do("show " + View + "/friendView"));
        }
    }

    [Fact]
    public void J26_ChatLineIsReportedAndShielded()
    {
        using (Session s = Session.ToHall())
        {
            ServerPlayer bob = SecondPlayer(s, "Bob");
            // A raw TCP socket to the host's port acts as Bob's client. It logs in with 4098 so
            // the server links Bob before his chat is sent.
            using (TcpClient tcp = new TcpClient("127.0.0.1", s.Host.TcpPort))
            {
                NetworkStream stream = tcp.GetStream();
                byte[] login = new Out(4098).I32(bob.Mid).B(1).I32(1).I32(1).I32(2).I32(1).I32(1).I64(5000).I32(0).I32(0).B(0).Build();
                stream.Write(login, 0, login.Length);
                Assert.True(s.RunUntil(() => bob.Link != null, 10));
                // The chat is sent as a player message carrying Bob's mid and name.
                byte[] chat = new Out(4115).I32(bob.Mid).Str("Bob").B(0).B((int)SenderType.PlayerMessage).Str("hello from Bob").Build();
                stream.Write(chat, 0, chat.Length);

                const string Chat = "/UILayer/HallChatView";
                const string Line = Chat + "/ChatContainer/ChatItem(Clone)";
                Assert.True(s.RunUntil(() => s.Do("show " + Chat).Contains("\"hello from Bob\""), 10), s.Do("show " + Chat));
                Do(s, "click " + Line);
                Assert.Contains("LbName [UILabel] \"Bob\"", s.Do("show " + Chat + "/ChatMenu"));
                Do(s, "click " + Chat + "/ChatMenu onClickReport");
                // The report is checked in the world's report text, which must name Bob's mid and
                // the reported line.
                Assert.True(s.RunUntil(() => s.Host.World.Reports.Any(r => r.Contains("reports " + bob.Mid + ": hello from Bob")), 10));
                // The line is clicked again to open its menu for shielding.
                Do(s, "click " + Line);
                Do(s, "click " + Chat + "/ChatMenu onClickShield");
                Assert.Contains(bob.Mid, AppController.Instance.XData.LstShield);
                Assert.Contains("您已屏蔽玩家", s.Do("show " + Chat));
            }
        }
    }

    [Fact]
    public void J27_CareerPageAndUploadedPhoto()
    {
        using (Session s = Session.ToHall())
        {
            const string View = "/UILayer/PlayerView(Clone)";
            Do(s, "click " + Hall + " onPlayerView");
            // The right tab switches to the career page, which shows matchInfo and no baseInfo.
            Do(s, "click " + View + "/right");
            string career = s.Do("show " + View);
            Assert.Contains("matchInfo", career);
            Assert.DoesNotContain("baseInfo", career);
            Do(s, "click " + View + " onClickUploadPhoto");
            // The upload must first store a photo on the server. The client's icon must then match
            // the server's icon path.
            Assert.True(s.RunUntil(() => Me(s).Photo != null, 10));
            Assert.True(s.RunUntil(() => AppController.Instance.Player.Icon == Me(s).Icon, 10));
            Assert.Contains("/icon/", Me(s).Icon);
        }
    }

    [Fact]
    public void J28_RankListsTheLeaderFirst()
    {
        using (Session s = Session.ToHall())
        {
            ServerPlayer bob = SecondPlayer(s, "Bob");
            lock (s.Host.World.Sync)
            {
                // With 30 points Bob ranks first and the new player second.
                bob.Point = 30;
            }
            const string View = "/UILayer/PointRankView(Clone)";
            Do(s, "click " + Hall + " onRankView");
            Assert.True(s.RunUntil(() => s.Do("show " + View).Contains("top_2"), 10), s.Do("show " + View));
            string shown = s.Do("show " + View);
            Assert.Contains("top_1 [PlayerRankItem]\n    bg [UISprite]\n    LbRank [UILabel] \"1\"\n    LbName [UILabel] \"Bob\"\n    LbPoint [UILabel] \"30\"", shown);
            Assert.Contains("myItem [PlayerRankItem]\n    LbRank [UILabel] \"2\"", shown);
        }
    }

    [Fact]
    public void J29_NoticeAndRulesComeFromTheServer()
    {
        using (Session s = Session.ToHall())
        {
            // The expected bulletin and rules are matched with their line breaks written as
            // backslash-n, the form the show text compares against.
            string bulletin = s.Host.World.Data.Text("bulletin").Replace("\n", "\\n");
            Do(s, "click " + Hall + " onClickNotice");
            Assert.True(s.RunUntil(() => s.Do("show /UILayer/NoticeView(Clone)").Contains(bulletin), 10), s.Do("show /UILayer/NoticeView(Clone)"));
            const string About = "/UILayer/AboutGameView(Clone)";
            Do(s, "click " + Hall + " onHelpView");
            string rules = s.Host.World.Data.Text("rules").Replace("\n", "\\n");
            Assert.True(s.RunUntil(() => s.Do("show " + About + "/ViewRole").Contains(rules), 10), s.Do("show " + About));
        }
    }

    [Fact]
    public void J30_SwitchesAreKept()
    {
        using (Session s = Session.ToHall())
        {
            const string Setter = "/UILayer/AboutGameView(Clone)/ViewSetter";
            Do(s, "click " + Hall + " onSetterView");
            Do(s, "click " + Setter + "/BoxMusic");
            Do(s, "click " + Setter + "/BoxTarget");
            // Both reads default to 1, so a 0 can only come from the switches having been stored
            // off.
            Assert.Equal(0, PlayerPrefs.GetInt("Player_Music", 1));
            Assert.Equal(0, PlayerPrefs.GetInt("Target_Ball", 1));
            Assert.False(SoundEffect.Instance.EnabledMusic);
            Assert.Contains("BoxMusic [Tabbox UIEventListener]\n    SpriteOff", s.Do("show " + Setter));
        }
    }

    [Fact]
    public void J31_FeedbackReachesTheServer()
    {
        using (Session s = Session.ToHall())
        {
            const string View = "/UILayer/AboutGameView(Clone)";
            Do(s, "click " + Hall + " onSetterView");
            Do(s, "click " + View + " onClickFeedback");
            Do(s, "type " + View + "/ViewFeedback/InputContent \"the cue feels slow\"");
            Do(s, "click " + View + "/ViewFeedback onClickFeedback");
            int mid = AppController.Instance.Player.Mid;
            // Feedback is kept per mid. ContainsKey is checked first so the index only runs once
            // an entry exists.
            Assert.True(s.RunUntil(() => s.Host.World.Feedback.ContainsKey(mid) && s.Host.World.Feedback[mid].Contains("the cue feels slow"), 10));
            // Sending must clear the input, and the sent question must then appear in the view
            // with its prefix.
            Assert.True(s.RunUntil(() => s.Do("show " + View + "/ViewFeedback").Contains("InputContent [UIInput] input=\"\""), 10));
            Assert.Contains("问题：the cue feels slow", s.Do("show " + View + "/ViewFeedback"));
        }
    }
}
