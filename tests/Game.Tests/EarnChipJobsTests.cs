/*
 * Drives the client from the hall into the earn-chip place, seats a second protocol client beside
 * it, trades the opening packets, then has that client leave and checks the payout both on screen
 * and in the server's world. Each wait passes a scene dump as its failure message.
 */
extern alias server;

using System.Linq;
using UnityEngine;
using Xunit;
using Out = server::Server.Out;
using Parser = server::Elvevex.Net.PacketParser;

/// <summary>
/// The earn-chip place through the Player against the server stand-in, with a rival that speaks
/// the protocol over its own socket.
/// </summary>
[Collection("Engine")]
public class EarnChipJobsTests
{
    const string Room = "/GameRoot/UILayer/RoomEarnChipView(Clone)";

    [Fact]
    public void J6_TheEarnChipPlaceSeatsThePlayerAndItsEndPaysChipsForEnergy()
    {
        using (Session s = Session.ToHall())
        {
            s.Do("click /UILayer/HallGameView playOnlineGame");
            s.Runner.RunFrames(1.5f);
            const string Item = "/UILayer/chipsRoomView(Clone)/levelGroupGO/roomLevel_4";
            string item = s.Do("show " + Item);
            Assert.Contains("nameTxt [UILabel] \"赚筹码场\"", item);
            Assert.Contains("baseChip [UILabel] \"500\"", item);
            s.Do("click " + Item + " onSelectRoom");
            Assert.True(s.RunUntil(() => GameObject.Find(Room) != null, 10), s.Do("show"));
            s.Runner.RunFrames(0.5f);
            Assert.Contains("canEarnChipLabel [UILabel] \"500\"", s.Do("show " + Room));

            Rival b = new Rival(s, "rival-b");
            b.Seat(21);
            // Wait blocks until the rival gets a packet of that command; Sub skips its first byte,
            // so the next signed byte is the one read.
            Assert.Equal(1, Sub(b.Wait(258), 1).ReadSByte());
            b.Send(new Out(262));
            Assert.True(s.RunUntil(() => s.Do("show " + Room).Contains("由您开球"), 10), s.Do("show " + Room));
            Parser hit = b.Wait(266);
            // Two leading bytes are skipped before the Int32 field is read.
            Assert.Equal(10, Sub(hit, 2).ReadInt32());

            // The rival leaves the game: the Player wins the place's 500 chips, both spend 2 energy.
            b.Send(new Out(276).I32(0));
            string over = Room + "/EarnChipGameOverPanel";
            Assert.True(s.RunUntil(() => s.Do("show " + over).Contains("恭喜您赚取500筹码"), 10), s.Do("show " + Room));
            Assert.True(s.RunUntil(() => s.Do("show " + over).Contains("selfWinLoseMoneyLabel [UILabel] \"+500\""), 5), s.Do("show " + over));
            var self = s.Host.World.Players[AppController.Instance.Player.Mid];
            // 5500 is the fresh guest's 5000 plus the 500 won; 8 energy is what is left on each
            // side after the 2 spent.
            Assert.Equal(5500, self.Money);
            Assert.Equal(8, self.Power);
            Assert.Equal(8, s.Host.World.Players[b.Mid].Power);
        }
    }

    /// <summary>p after skipping n signed bytes.</summary>
    static Parser Sub(Parser p, int n)
    {
        // Reads advance the parser itself, so callers keep reading right after the skipped bytes;
        // n of 0 returns it as it was.
        for (int i = 0; i < n; i++) p.ReadSByte();
        return p;
    }
}
