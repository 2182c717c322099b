/*
 * Drives the client through its online-room screens by sending UI commands to a Session and
 * checking both the shown UI text and the server world's records. EnterPlace opens a room from the
 * hall list. Seated builds on it: a Rival with its own socket joins the same table and both get
 * ready, so the chat, settlement and full-game tests start with both seats taken. The rival trades
 * numbered messages: Wait blocks for one, Has polls for one, and Send pushes an Out built field by
 * field. Tests that need server state prepared log the player into the world first and then wait
 * for the hall themselves.
 */
extern alias server;

using System.Linq;
using Elvevex.Events;
using Elvevex.Net;
using UnityEngine;
using Xunit;
using Out = server::Server.Out;
using Parser = server::Elvevex.Net.PacketParser;

/// <summary>
/// The online room jobs through the Player against the server stand-in: a place from the battle
/// list, and a game to its end against a rival that speaks the protocol over its own socket.
/// </summary>
[Collection("Engine")]
public class RoomJobsTests
{
    /// <summary>
    /// Scene paths of the room view, the power slider and the cue-turning wheel, used as targets
    /// for the click, press, drag and show commands.
    /// </summary>
    const string Room = "/GameRoot/UILayer/RoomOnlineView(Clone)";
    const string Slider = "/GameRoot/UILayer/PublicPanel/find_rightPanelItem/find_Slider";
    const string Wheel = "/GameRoot/UILayer/PublicPanel/find_leftPanelItem/smallAdjust";

    /// <summary>
    /// Goes from the hall to the room list and picks the level at index. The 1.5 s of frames let
    /// the list view appear before its item is clicked, and the last half second lets the room view
    /// start. On timeout the assertion message is a dump of the whole scene.
    /// </summary>
    static void EnterPlace(Session s, int index)
    {
        s.Do("click /UILayer/HallGameView playOnlineGame");
        s.Runner.RunFrames(1.5f);
        s.Do("click /UILayer/chipsRoomView(Clone)/levelGroupGO/roomLevel_" + index + " onSelectRoom");
        Assert.True(s.RunUntil(() => GameObject.Find(Room) != null, 10), s.Do("show"));
        s.Runner.RunFrames(0.5f);
    }

    [Fact]
    public void J6_APlaceFromTheBattleListSeatsThePlayerInTheRoom()
    {
        using (Session s = Session.ToHall())
        {
            EnterPlace(s, 0);
            string room = s.Do("show " + Room);
            Assert.Contains("baseChipLabel [UILabel] \"100\"", room);
            Assert.Contains("userNameLabel [UILabel] (0, -25) \"等待对手···\"", room);
            // The world holds exactly one table of place id 1 with seat 0 taken, so list index 0
            // leads to place 1 and the Player took the first seat.
            Assert.Single(s.Host.World.Hub.Tables.Values.Where(t => t.Place.Id == 1 && t.Seats[0] != null));
        }
    }

    /// <summary>The Player in a place of the first level, a rival seated beside it and both ready.</summary>
    static Rival Seated(Session s)
    {
        EnterPlace(s, 0);
        Rival b = new Rival(s, "rival-b");
        b.Seat(1);
        // The rival's 258 reply must start with the signed bytes 0 and 1 before the rival sends
        // 262. Waiting for the banner text then confirms that both sides are ready before any test
        // sends game messages.
        Parser login = b.Wait(258);
        Assert.Equal(0, login.ReadSByte());
        Assert.Equal(1, login.ReadSByte());
        b.Send(new Out(262));
        Assert.True(s.RunUntil(() => s.Do("show " + Room).Contains("由您开球"), 10), s.Do("show " + Room));
        return b;
    }

    [Fact]
    public void J10_ChatBothWaysAndTheRivalsInfo()
    {
        using (Session s = Session.ToHall())
        {
            Rival b = Seated(s);
            s.Do("click " + Room + " onEventChat");
            s.Runner.RunFrames(0.5f);
            s.Do("click " + Room + "/ExchangePanel/contentChatTrans/ChatItem_02 onClickItem");
            // Picking the second preset chat item sends its text to the rival with the prefix 2_.
            // Typed text gets the same prefix, and the rival's own line carries it too.
            Assert.Equal("2_祝你好运！", b.Wait(272).ReadString());
            s.Do("type " + Room + "/ExchangePanel/uiInput good game");
            s.Do("key Return");
            Assert.Equal("2_good game", b.Wait(272).ReadString());
            // The rival's line must show in the rival view with the 2_ prefix stripped.
            b.Send(new Out(272).Str("2_hello there"));
            Assert.True(s.RunUntil(() => s.Do("show " + Room + "/rivalUserView").Contains("talkLabel [UILabel] \"hello there\""), 5),
                s.Do("show " + Room + "/rivalUserView"));
            s.Do("click " + Room + "/rivalUserView onLookInfoEvent");
            s.Runner.RunFrames(0.5f);
            Assert.Contains("gameId [UILabel] \"" + b.Mid + "\"", s.Do("show " + Room + "/rivalUserView/InfoPanel"));
            s.Do("click " + Room + "/rivalUserView/InfoPanel onAddFriend");
            // The new friend is checked on the server's record of the player, looked up by the
            // client's mid.
            int self = AppController.Instance.Player.Mid;
            Assert.True(s.RunUntil(() => s.Host.World.Players[self].Friends.Contains(b.Mid), 5));
        }
    }

    [Fact]
    public void J11_ChangeAndRepairTheCueAndTheRoomSettings()
    {
        using (Session s = new Session())
        {
            // The player owns a worn maple cue besides the practice cue.
            var owner = s.Host.World.Login("guest", PlayerCache.UDID, string.Empty, 0, string.Empty);
            // The cue is given to the logged-in record before the client reaches the hall. This
            // test uses a plain Session rather than ToHall, so it waits for the hall itself.
            var maple = s.Host.World.GiveCue(owner, 10001);
            // A durability of 10 out of 100 leaves something for the repair to restore.
            maple.Durable = 10;
            Assert.True(s.RunUntil(() => Application.loadedLevel == 1 && GameObject.Find("HallBaseView") != null, 30));
            s.Runner.RunFrames(0.5f);
            EnterPlace(s, 0);
            s.Do("click /GameRoot/UILayer onShowMyGoods");
            s.Runner.RunFrames(0.5f);
            string item = Room + "/RoomMyGoodsPanel/content/RoomGoodsItemView_1";
            s.Do("click " + item + " onChoise");
            // Choosing the item must make the server dress the maple cue, which is checked by its
            // oid.
            Assert.True(s.RunUntil(() => owner.DressCue == maple.Oid, 5));
            s.Do("click " + item + " onRepair");
            Assert.True(s.RunUntil(() => s.Do("show " + item).Contains("耐久度 100/100"), 5), s.Do("show " + item));
            Assert.Equal(100, maple.Durable);
            // The repair costs 500 chips: the 5000 start less 500 gives 4500.
            Assert.Equal(4500, owner.Money);

            // The menu's settings: the target-ball marking is turned off.
            bool marked = PlayerCache.TargetBall;
            s.Do("click /GameRoot/UILayer onEventMenu");
            s.Runner.RunFrames(0.5f);
            s.Do("click " + Room + "/SettingPanel onSettingSet");
            s.Runner.RunFrames(0.5f);
            s.Do("click " + Room + "/RoomSettingItemView(Clone)/BoxTarget");
            Assert.Equal(!marked, PlayerCache.TargetBall);
        }
    }

    [Fact]
    public void J7_AMatchPlaceShowsTheBracketSeatsTheTwoForTheFinalAndCrownsTheOneWhoStays()
    {
        using (Session s = Session.ToHall())
        {
            s.Do("click /UILayer/HallGameView onClickMatch");
            s.Runner.RunFrames(1);
            s.Do("click /UILayer/MatchRoomView(Clone)/item0 onSelectRoom");
            const string Bracket = "/UILayer/MatchGameView(Clone)";
            // The Player's own name must already sit in the first bracket slot before the rival
            // enters.
            string self = "LbPlayer1Name [UILabel] \"" + AppController.Instance.Player.Name + "\"";
            Assert.True(s.RunUntil(() => GameObject.Find(Bracket) != null && s.Do("show " + Bracket + "/GameItem1").Contains(self), 10), s.Do("show"));

            Rival b = new Rival(s, "rival-b");
            // The rival enters the same match place with a 4138 message and sends it through
            // b.Profile.
            Out enter = new Out(4138).B(11).B(1).I32(1).I32(0).I32(1).I32(1).I32(-1).I32(0).Str(b.Key).Str("rival");
            b.Send(b.Profile(enter));
            // Sub skips the first signed byte of the 4139 reply, so the byte read and expected to
            // be 1 is the second one.
            Assert.Equal(1, Sub(b.Wait(4139), 1).ReadSByte());
            Assert.True(s.RunUntil(() => s.Do("show " + Bracket + "/GameItem3").Contains("LbPlayer1Name [UILabel] \"" + b.Name + "\""), 5),
                s.Do("show " + Bracket));
            // Byes take both up to the final, which starts after the countdowns. Each number of
            // them stays a second: a countdown started on one still running does not speed it up.
            UISprite number = GameObject.Find(Bracket).GetComponent<MatchGameView>().NumSprite;
            string shown = number.spriteName;
            // since marks when the current sprite appeared, and shortest keeps the least display
            // time seen so far. float.MaxValue means nothing has been measured yet.
            float since = Time.time, shortest = float.MaxValue;
            Assert.True(s.RunUntil(() =>
            {
                if (number.spriteName != shown)
                {
                    // On each change the code measures how long the previous sprite stayed. A
                    // change to Num_Blue_5 is skipped, so the gap before a countdown starts is
                    // never counted. Example: changes at 0.0, 1.0 and 2.0 s give shortest = 1.0.
                    if (number.spriteName != "Num_Blue_5") shortest = System.Math.Min(shortest, Time.time - since);
                    shown = number.spriteName;
                    since = Time.time;
                }
                // Polling stops once the rival has received 296, the point after the countdowns.
                return b.Has(296);
            }, 30));
            // The 0.8 s threshold allows for frame timing while still catching a number that a
            // second, overlapping countdown cut short.
            Assert.True(shortest > 0.8f, "a number of the countdown showed for " + shortest + " s");
            const string MatchRoom = "/GameRoot/UILayer/RoomMatchView(Clone)";
            Assert.True(s.RunUntil(() => s.Do("show " + MatchRoom + "/rivalUserView").Contains("\"" + b.Name + "\""), 5), s.Do("show " + MatchRoom));
            // The rival quits the match: the player is the champion and gets the award.
            b.Send(new Out(4144).B(11).I32(1));
            Assert.True(s.RunUntil(() => s.Do("show " + MatchRoom).Contains("centerWTipLabel [UILabel] \"恭喜您赢得冠军！\""), 10), s.Do("show " + MatchRoom));
            Assert.True(s.RunUntil(() => s.Do("show " + MatchRoom).Contains("selfTotalMoneyLabel [UILabel] \"+20000\""), 5), s.Do("show " + MatchRoom));
            // The award is paid into the server record: the 5000 start plus the 20000 shown gives
            // 25000.
            Assert.Equal(25000, s.Host.World.Players[AppController.Instance.Player.Mid].Money);
            // An empty string means the client logged no errors during the whole flow.
            Assert.Equal("", s.ClientErrors());
        }
    }

    [Fact]
    public void J8_AFriendChallengeFromTheLobbyChatSeatsBothAtAPrivateTable()
    {
        using (Session s = Session.ToHall())
        {
            Rival b = new Rival(s, "rival-b");
            // The rival posts a lobby chat line. Clicking that line opens the chat menu, and the
            // challenge is made from there.
            b.Send(new Out(4115).I32(b.Mid).Str(b.Name).B(1).B(1).Str("a game?"));
            s.Runner.RunFrames(1);
            s.Do("click /UILayer/HallChatView/ChatContainer/ChatItem(Clone)");
            s.Runner.RunFrames(0.3f);
            s.Do("click /UILayer/HallChatView/ChatMenu onClickChallenge");
            s.Runner.RunFrames(1.5f);
            s.Do("click /UILayer/challengeRoomView(Clone)/levelGroupGO/roomLevel_0 onSelectRoom");
            // The 4161 invite carries the inviter's mid first, then a string, an int and a string
            // that are skipped. Last comes the place id, which the reply and the table login both
            // reuse.
            Parser invite = b.Wait(4161);
            int self = invite.ReadInt32();
            invite.ReadString();
            invite.ReadInt32();
            invite.ReadString();
            int place = invite.ReadInt32();
            // Echoing the place accepts the challenge. The 4164 allocation starts with a byte of 1
            // and then carries the table id.
            b.Send(new Out(4162).I32(self).I32(b.Mid).Str(b.Name).I32(place).B(1));
            Parser allot = b.Wait(4164);
            Assert.Equal(1, allot.ReadSByte());
            // The rival logs into the allotted table with its mid, the table id and the place.
            b.Send(b.Profile(new Out(306).I32(b.Mid).I32(allot.ReadInt32()).I32(place).B(1).I32(1).I32(0).I32(1).I32(1).I32(0).Str(b.Key).Str(b.Name)));
            Assert.Equal(0, b.Wait(258).ReadSByte());
            Assert.True(s.RunUntil(() => s.Do("show " + Room + "/rivalUserView").Contains("\"" + b.Name + "\""), 10), s.Do("show"));
            // The private table's base stake shows 1000, against the 100 of the first battle
            // place.
            Assert.Contains("baseChipLabel [UILabel] \"1000\"", s.Do("show " + Room));
            Assert.Equal(GameType.Challenge, GameConfig.gamePlace.PlaceType);
        }
    }

    [Fact]
    public void J8_AChallengeAcceptedInTheSecondRoomOfTheSessionSeatsBothAtAPrivateTable()
    {
        using (Session s = Session.ToHall())
        {
            // Entering a room, going back to the hall and entering again makes the challenge
            // arrive while the player is in the session's second room.
            EnterPlace(s, 0);
            s.Do("click /GameRoot/UILayer onEventMenu");
            s.Runner.RunFrames(0.5f);
            s.Do("click " + Room + "/SettingPanel onSettingBackHall");
            Assert.True(s.RunUntil(() => Application.loadedLevel == 1 && GameObject.Find("HallBaseView") != null, 10));
            s.Runner.RunFrames(0.5f);
            EnterPlace(s, 0);
            Rival b = new Rival(s, "rival-b");
            PlayerData self = AppController.Instance.Player;
            // In this test the rival sends the 4161 invite to the player, with place 1.
            b.Send(new Out(4161).I32(b.Mid).Str(b.Name).I32(self.Mid).Str(self.Name).I32(1));
            Assert.True(s.RunUntil(() => GameObject.Find("ChallengeReceiveTips(Clone)") != null, 5), s.Do("show"));
            // The room left before must not answer the allocation as well: one login to the table.
            int logins = 0;
            EventMessage<CmdServer>.MessageHandler count = e => logins++;
            // From the accept until after the rival is seen, the listener counts every login
            // result the client dispatches.
            SocketManager.RegistListener(CmdServer.Cmd_Back_Game_Login_Result, count);
            s.Do("click ChallengeReceiveTips(Clone) onAcceptClick");
            Parser allot = b.Wait(4164);
            Assert.Equal(1, allot.ReadSByte());
            b.Send(b.Profile(new Out(306).I32(b.Mid).I32(allot.ReadInt32()).I32(1).B(1).I32(1).I32(0).I32(1).I32(1).I32(0).Str(b.Key).Str(b.Name)));
            Assert.True(s.RunUntil(() => s.Do("show " + Room + "/rivalUserView").Contains("\"" + b.Name + "\""), 10), s.Do("show"));
            // One more second gives any late duplicate login result time to arrive. The handler is
            // then taken off the shared SocketManager so it does not count events in later tests.
            s.Runner.RunFrames(1);
            SocketManager.RemoveListener(CmdServer.Cmd_Back_Game_Login_Result, count);
            Assert.Equal(1, logins);
            Assert.Equal(GameType.Challenge, GameConfig.gamePlace.PlaceType);
        }
    }

    [Fact]
    public void J12_TheRivalLeavesTheSettlementShowsTheWinAndTheLevelUpAndBackToTheHall()
    {
        using (Session s = new Session())
        {
            // 90 exp: the win's 20 take the player to level 2.
            var owner = s.Host.World.Login("guest", PlayerCache.UDID, string.Empty, 0, string.Empty);
            owner.Exp = 90;
            Assert.True(s.RunUntil(() => Application.loadedLevel == 1 && GameObject.Find("HallBaseView") != null, 30));
            s.Runner.RunFrames(0.5f);
            Rival b = Seated(s);
            b.Send(new Out(276).I32(0));
            Assert.True(s.RunUntil(() => GameObject.Find(Room + "/GameOverPanel") != null, 10), s.Do("show " + Room));
            // Level 2 must show before the money label is checked.
            Assert.True(s.RunUntil(() => s.Do("show").Contains("LbLevel [UILabel] \"当前等级:2"), 10), s.Do("show"));
            // Base 100 times 4 (1, and 3 for the rival's seven balls left); the level's award is paid too.
            Assert.True(s.RunUntil(() => s.Do("show " + Room + "/GameOverPanel").Contains("selfWinLoseMoneyLabel [UILabel] \"+400\""), 5));
            // Server money: 5000 start + 400 won + 1000 level award = 6400, the same figure the
            // hall shows after the return.
            Assert.True(s.RunUntil(() => owner.Money == 5000 + 400 + 1000, 5));
            s.Do("click " + Room + "/GameOverPanel onGameOverBackHall");
            Assert.True(s.RunUntil(() => Application.loadedLevel == 1 && GameObject.Find("HallBaseView") != null, 10));
            s.Runner.RunFrames(1);
            string hall = s.Do("show /UILayer/HallBaseView");
            Assert.Contains("lbLevel [UILabel] \"Lv.2\"", hall);
            Assert.Contains("lbMoney [UILabel] \"6400\"", hall);
            Assert.Equal("", s.ClientErrors());
        }
    }

    [Fact]
    public void J12_ASettlementThatMovesNoChipsStillShowsTheExp()
    {
        using (Session s = Session.ToHall())
        {
            Rival b = Seated(s);
            // The rival has no chips left, so the win moves none.
            lock (s.Host.World.Sync) s.Host.World.Find(b.Mid).Money = 0;
            b.Send(new Out(276).I32(0));
            Assert.True(s.RunUntil(() => GameObject.Find(Room + "/GameOverPanel") != null, 10), s.Do("show " + Room));
            Assert.True(s.RunUntil(() => s.Do("show " + Room + "/GameOverPanel").Contains("selfExpGO"), 5), s.Do("show " + Room + "/GameOverPanel"));
            // The rival ends with no chips: it is the rival that went broke.
            Assert.Contains("rivalBankrupt", s.Do("show " + Room + "/GameOverPanel"));
            // The client also records the bankruptcy as 1 in its own player data.
            Assert.Equal(1, GameConfig.selfPlayerData.MakeBanrupt);
        }
    }

    /// <summary>p after skipping n signed bytes.</summary>
    static Parser Sub(Parser p, int n)
    {
        // Each ReadSByte advances the parser by one byte. The same parser is returned, now
        // positioned after the skipped bytes.
        for (int i = 0; i < n; i++) p.ReadSByte();
        return p;
    }

    [Fact]
    public void TwoPlayersSeatedAtOneTablePlayAGameToItsEnd()
    {
        using (Session s = new Session())
        {
            // The player plays with a maple cue, which each of its shots wears.
            var owner = s.Host.World.Login("guest", PlayerCache.UDID, string.Empty, 0, string.Empty);
            var maple = s.Host.World.GiveCue(owner, 10001);
            // The maple cue is dressed on the server before the client logs in, so the Player's
            // shots wear that cue.
            owner.DressCue = maple.Oid;
            Assert.True(s.RunUntil(() => Application.loadedLevel == 1 && GameObject.Find("HallBaseView") != null, 30));
            s.Runner.RunFrames(0.5f);
            Rival b = Seated(s);
            int self = owner.Mid;

            // The Player breaks; the rival's first shot hits a ball and passes the turn back, its
            // second touches no cushion (a foul: ball in hand), its third pots the 8 early, which loses.
            Parser over = null;
            // over receives the final 278 message. rivalShots both counts the rival's shots and
            // picks its next scripted result. back is set after a rival shot, so the next Player
            // turn checks the banner and turns the cue first.
            int rivalShots = 0;
            bool back = false;
            // At most eight turns: the script needs the break, three rival shots and the Player
            // turns between them. over ends the loop as soon as a 278 arrives.
            for (int turn = 0; turn < 8 && over == null; turn++)
            {
                // The Player shoots on the first turn and whenever the newest 267 starts with 0.
                // Otherwise the rival plays its scripted shot.
                if (turn == 0 || b.Last(267).ReadSByte() == 0)
                {
                    // The turn's banner follows the turn (after a foul: ball in hand); the rival's
                    // shot, played out on this client too, is not shot again as its own; the wheel
                    // turns the cue.
                    string banner = rivalShots == 2 ? "\"您获得自由击球\"" : "\"换您击球\"";
                    if (back)
                        Assert.True(s.RunUntil(() => s.Do("show " + Room).Contains(banner), 5), s.Do("show " + Room));
                    s.Runner.RunFrames(1.5f);
                    if (back)
                    {
                        // No 264 may be waiting at the rival: the replayed rival shot must not be
                        // sent back as the Player's own.
                        Assert.False(b.Has(264));
                        // Press, one frame, a 300-pixel drag and a release turn the cue with the
                        // wheel. The rival must then receive a 273 whose float is non-zero.
                        s.Do("press " + Wheel);
                        s.Runner.Frame();
                        s.Do("drag " + Wheel + " 0 300");
                        s.Do("release " + Wheel);
                        Assert.True(s.RunUntil(() => b.Has(273) && b.Wait(273).ReadFloat() != 0, 5));
                    }
                    // The slider is set to full power, pressed for a tenth of a second and
                    // released, which shoots.
                    s.Do("slider " + Slider + " 1");
                    s.Do("press " + Slider);
                    s.Runner.RunFrames(0.1f);
                    s.Do("release " + Slider);
                    back = false;
                }
                else
                {
                    // The Player's shots were replayed on the rival's side.
                    b.Last(264);
                    b.Send(new Out(290));
                    Parser table = b.Wait(282);
                    Out shot = new Out(264).F64(200).F64(0).F64(0).F64(0).F64(0).F64(0);
                    // The shot carries six doubles, the first being 200. Then, for each of the 16
                    // balls, the int16 and two doubles read from the 282 table are copied in
                    // unchanged.
                    for (int i = 0; i < 16; i++) shot.I16(table.ReadInt16()).F64(table.ReadDouble()).F64(table.ReadDouble());
                    b.Send(shot);
                    Assert.Equal(1, b.Wait(265).ReadSByte());
                    // The three results follow the comment above: a ball hit, no cushion, then the
                    // 8 potted early. rivalShots++ selects the one for this shot.
                    Out[] results = { new Out(268).B(1).B(1).B(0), new Out(268).B(1).B(0).B(0), new Out(268).B(8).B(1).B(1).B(8) };
                    Out result = results[rivalShots++].B(0).B(1).B(255);
                    // All 16 balls are then written as 1, i and 0.
                    for (int i = 0; i < 16; i++) result.I16(1).F64(i).F64(0);
                    b.Send(result);
                    back = true;
                }
                // Waits for either the next 267 or the 278. If neither comes within 30 s, the loop
                // still continues until its eight turns run out.
                s.RunUntil(() => b.Has(267) || b.Has(278), 30);
                if (b.Has(278)) over = b.Wait(278);
            }
            Assert.NotNull(over);
            Assert.Equal(3, rivalShots);
            // The first int of 278 must be the Player's mid, since the rival potted the 8 early.
            Assert.Equal(self, over.ReadInt32());
            Assert.True(s.RunUntil(() => s.Do("show " + Room).Contains("GameOverPanel"), 10), s.Do("show " + Room));
            long mine = s.Host.World.Players[self].Money, rivals = s.Host.World.Players[b.Mid].Money;
            Assert.True(mine > 5000);
            // Both players started with 5000, so the chips that moved between them keep the sum at
            // 10000. The label shows mine less 5000.
            Assert.Equal(10000, mine + rivals);
            string won = "selfWinLoseMoneyLabel [UILabel] \"+" + (mine - 5000) + "\"";
            Assert.True(s.RunUntil(() => s.Do("show " + Room + "/GameOverPanel").Contains(won), 10), s.Do("show " + Room + "/GameOverPanel"));
            // The client knows the wear of its shots as the server counts it.
            Assert.True(maple.Durable < 100);
            // The client's cue durability must equal the server's count after the wear.
            Assert.Equal(maple.Durable, GameConfig.curSelfCue.curDurable);
        }
    }
}
