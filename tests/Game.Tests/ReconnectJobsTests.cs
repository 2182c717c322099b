extern alias server;

using System.Linq;
using UnityEngine;
using Xunit;
using Out = server::Server.Out;
using Parser = server::Elvevex.Net.PacketParser;

/// <summary>
/// J4 through the Player: a seated player whose link drops during a game comes back to its seat.
/// </summary>
[Collection("Engine")]
public class ReconnectJobsTests
{
    const string Room = "/GameRoot/UILayer/RoomOnlineView(Clone)";

    [Fact]
    public void J4_ALinkLostInAGameIsMendedAndThePlayerIsBackAtItsSeat()
    {
        // The room login data is kept in a static the next session's rooms read: a new run starts without it.
        data.RoomLoginData before = GameConfig.roomLoginData;
        using (Session s = Session.ToHall())
        try
        {
            s.Do("click /UILayer/HallGameView playOnlineGame");
            s.Runner.RunFrames(1.5f);
            s.Do("click /UILayer/chipsRoomView(Clone)/levelGroupGO/roomLevel_0 onSelectRoom");
            Assert.True(s.RunUntil(() => GameObject.Find(Room) != null, 10), s.Do("show"));
            s.Runner.RunFrames(0.5f);
            Rival b = new Rival(s, "rival-b");
            b.Seat(1);
            b.Wait(258);
            b.Send(new Out(262));
            Assert.True(s.RunUntil(() => s.Do("show " + Room).Contains("由您开球"), 10), s.Do("show " + Room));

            int self = AppController.Instance.Player.Mid;
            server::Server.World world = s.Host.World;
            lock (world.Sync) world.Players[self].Link.Close();
            b.Wait(261);
            Assert.True(s.RunUntil(() => b.Has(279), 20), s.Do("show"));
            Assert.True(s.RunUntil(() => GameObject.Find(Room) != null, 5), s.Do("show"));
            Assert.Equal(2, Application.loadedLevel);
            var table = world.Hub.Tables.Values.Single(t => t.Has(self));
            Assert.True(table.Playing);
            Assert.All(table.Seats, seat => Assert.NotNull(seat.L));
            Assert.Equal(new[] { self, b.Mid }, table.Seats.Select(seat => seat.P.Mid));
        }
        finally
        {
            GameConfig.roomLoginData = before;
        }
    }
}
