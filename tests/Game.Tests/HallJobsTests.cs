extern alias server;

using System.Linq;
using server::Server;
using Xunit;

/// <summary>
/// The hall's jobs through the Player against the server stand-in: one short run per job, from
/// the hall a fresh guest reaches.
/// </summary>
[Collection("Engine")]
public class HallJobsTests
{
	static server::Server.Player Me(Session s)
	{
		lock (s.Host.World.Sync) return s.Host.World.Players.Values.Single();
	}

	// J17: a chip pack from the shop's chip tab → PaymentDlg → a pay mode → createOrder; the
	// phone side answers unpaid, so a tip shows and nothing is credited.
	[Fact]
	public void BuyChipsEndsUnpaid()
	{
		using (Session s = Session.ToHall())
		{
			s.Do("click /UILayer/HallBaseView onClickShop");
			s.Runner.RunFrames(0.2f);
			s.Do("click /UILayer/ShopView(Clone)/chipBtn");
			Assert.True(s.RunUntil(() => s.Do("show /UILayer/ShopView(Clone)/chipShopView").Contains("\"120000\""), 10));
			s.Do("click /UILayer/ShopView(Clone)/chipShopView/Container/item1 onClickBuy");
			s.Runner.RunFrames(0.2f);
			Assert.Contains("LbName [UILabel] \"12万筹码\"", s.Do("show /UILayer/PaymentDlg(Clone)"));
			s.Do("click /UILayer/PaymentDlg(Clone)/Contain/PayItem(Clone) onClickPay");
			Assert.True(s.RunUntil(() => s.Do("show").Contains("\"支付失败，请稍后重试!\""), 10), s.Do("show"));
			lock (s.Host.World.Sync)
			{
				Assert.False((bool)s.Host.World.Orders.Single()["paid"]);
				Assert.Equal(5000, Me(s).Money);
			}
		}
	}

	// J18: the benefits list offers the first purchase and today's sign-in; the first-purchase
	// button leads to the first-purchase offer.
	[Fact]
	public void BenefitsListLeadsToTheFirstPurchase()
	{
		using (Session s = Session.ToHall())
		{
			s.Do("click /UILayer/HallBaseView onClickChips");
			s.Runner.RunFrames(0.2f);
			string list = s.Do("show /UILayer/ChipListView(Clone)");
			Assert.Contains("BtnFirstpayLabel [UILabel] \"领取\"", list);
			Assert.Contains("BtnDailyLabel [UILabel] \"领取\"", list);
			Assert.Contains("LbNextLevelAward [UILabel] \"1000\"", list);
			s.Do("click /UILayer/ChipListView(Clone)/BtnGetChip1");
			s.Runner.RunFrames(0.2f);
			Assert.Contains("LbNewChips [UILabel] \"80000\"", s.Do("show /UILayer/FirstPayView(Clone)"));
		}
	}

	// J19: buy a cue with chips, equip it, recycle it.
	[Fact]
	public void BuyEquipAndRecycleACue()
	{
		using (Session s = Session.ToHall())
		{
			const string shop = "/UILayer/ShopView(Clone)/cueShopView";
			s.Do("click /UILayer/HallBaseView onClickShop");
			s.Runner.RunFrames(0.2f);
			Assert.Contains("\"枫木球杆\"", s.Do("show " + shop + "/Container/item0"));
			s.Do("click " + shop + "/Container/item0 clickBuyChipCue");
			s.Runner.RunFrames(0.2f);
			s.Do("click /UILayer/ShopBuyConfirmDlg(Clone) clickBuy");
			Assert.True(s.RunUntil(() => GameObjectGone("/UILayer/ShopBuyConfirmDlg(Clone)"), 10));
			int oid;
			lock (s.Host.World.Sync)
			{
				Assert.Equal(0, Me(s).Money);
				oid = Me(s).Cues.Values.Single(c => c.Pnid == 10001).Oid;
			}
			s.Do("click " + shop + "/myCueBtn");
			s.Runner.RunFrames(0.2f);
			Assert.Contains("\"[52DB64]耐久度 100/100[-]\"", s.Do("show " + shop + "/Container/item1"));
			s.Do("click " + shop + "/Container/item1 setPlayerCue");
			Assert.True(s.RunUntil(() => { lock (s.Host.World.Sync) return Me(s).DressCue == oid; }, 10));
			Assert.True(s.RunUntil(() => s.Do("show " + shop + "/Container/item1").Contains("myPropsPartUsingTag"), 5));
			s.Do("click " + shop + "/Container/item1 clickDestoryCue");
			s.Runner.RunFrames(0.2f);
			s.Do("click /UILayer/ShopCueDestroyDlg(Clone) clickBuy");
			Assert.True(s.RunUntil(() => s.Do("show /UILayer/HallBaseView/lbMoney").Contains("\"1000\""), 10));
			lock (s.Host.World.Sync) Assert.False(Me(s).Cues.ContainsKey(oid));
		}
	}

	// J21: sign in from the benefits list → the server's player has the first day's chips and
	// the hall shows them.
	[Fact]
	public void SignInAddsChips()
	{
		using (Session s = Session.ToHall())
		{
			s.Do("click /UILayer/HallBaseView onClickChips");
			s.Runner.RunFrames(0.2f);
			s.Do("click /UILayer/ChipListView(Clone)/BtnGetChip2");
			s.Runner.RunFrames(0.2f);
			Assert.Contains("LbDay [UILabel] \"今日奖励\"", s.Do("show /UILayer/SignInView(Clone)/Day1"));
			s.Do("click /UILayer/SignInView(Clone)/BtnSignIn");
			Assert.True(s.RunUntil(() => s.Do("show /UILayer/HallBaseView/lbMoney").Contains("\"5500\""), 10));
			lock (s.Host.World.Sync) Assert.Equal(5500, Me(s).Money);
			Assert.Contains("BtnLabel [UILabel] \"[763f0f]开始游戏[-]\"", s.Do("show /UILayer/SignInView(Clone)"));
		}
	}

	// J22: the online gift counts down from the login's awardNext (here 2 s of server data); once
	// due, a click claims it: the server pays the gift and the countdown starts again.
	[Fact]
	public void OnlineGiftIsClaimedWhenDue()
	{
		using (Session s = Session.ToHall(w => w.Data.Dict("activeAward")["seconds"] = 2))
		{
			Assert.True(s.RunUntil(() => !s.Do("show /UILayer/OfflineAwardView").Contains("TimeLabel"), 10));
			s.Do("click /UILayer/OfflineAwardView");
			Assert.True(s.RunUntil(() => s.Do("show /UILayer/HallBaseView/lbMoney").Contains("\"5200\""), 10));
			lock (s.Host.World.Sync) Assert.Equal(5200, Me(s).Money);
			Assert.Contains("TimeLabel [UILabel] \"00:0", s.Do("show /UILayer/OfflineAwardView"));
		}
	}

	// J2: from Settings, switch to a phone account: register with the code the server sends,
	// then the game logs in again as the phone account's player.
	[Fact]
	public void SwitchToANewPhoneAccount()
	{
		using (Session s = Session.ToHall())
		{
			const string form = "/UILayer/LoginItemView(Clone)/phoneRegistView";
			s.Do("click /UILayer/HallBaseView onSetterView");
			s.Runner.RunFrames(0.2f);
			s.Do("click /UILayer/AboutGameView(Clone)/ViewSetter onClickAccount");
			s.Runner.RunFrames(0.2f);
			Assert.Contains("当前为游客模式", s.Do("show /UILayer/SwitchAccountView(Clone)"));
			s.Do("click /UILayer/SwitchAccountView(Clone) onClickPhone");
			s.Runner.RunFrames(0.2f);
			s.Do("click /UILayer/LoginItemView(Clone)/phoneLoginView onPhoneRegist");
			s.Do("type " + form + "/phoneRegistNumInput 13800000001");
			s.Do("click " + form + " onClickVer");
			string code = null;
			Assert.True(s.RunUntil(() => { lock (s.Host.World.Sync) return s.Host.World.PhoneCodes.TryGetValue("13800000001", out code); }, 10));
			s.Runner.RunFrames(0.5f);
			s.Do("type " + form + "/phoneRegistPasswordInput abc123");
			s.Do("type " + form + "/phoneRegistAgainPasswordInput abc123");
			s.Do("type " + form + "/phoneRegistVerPasswordInput " + code);
			s.Do("click " + form + " onPhoneRegistLogin");
			Assert.True(s.RunUntil(() => s.Do("show /UILayer/HallBaseView/lbName").Contains("\"球友10002\""), 20), s.Do("show"));
			lock (s.Host.World.Sync) Assert.Equal("phone", s.Host.World.Find(10002).Ltype);
		}
	}

	// J3: the lobby names a newer, forced version: the boot stops at the update dialog without a
	// close button, and downloading quits the game.
	[Fact]
	public void ForcedUpdateStopsTheBoot()
	{
		using (Session s = new Session(false, w => { w.Data.Dict("update")["forceFlag"] = 1; w.Data.Dict("update")["version"] = 2; }))
		{
			Assert.True(s.RunUntil(() => UnityEngine.GameObject.Find("/UILayer/UpdateDlg(Clone)") != null, 30), s.Do("show"));
			s.Runner.RunFrames(0.2f);
			Assert.DoesNotContain("BtnClose", s.Do("show /UILayer/UpdateDlg(Clone)"));
			Assert.Equal(0, UnityEngine.Application.loadedLevel);
			s.Do("click /UILayer/UpdateDlg(Clone) onClickDownload");
			Assert.True(s.Runner.QuitRequested);
		}
	}

	// J5: the hall's profile bar shows the server's player; Escape asks to quit, and cancel quits.
	[Fact]
	public void HallHomeShowsTheProfileAndEscapeAsksToQuit()
	{
		using (Session s = Session.ToHall())
		{
			string hall = s.Do("show /UILayer/HallBaseView");
			Assert.Contains("lbMoney [UILabel] \"5000\"", hall);
			Assert.Contains("lbName [UILabel] \"球友10001\"", hall);
			Assert.Contains("lbLevel [UILabel] \"Lv.1\"", hall);
			s.Do("key Escape");
			Assert.NotNull(UnityEngine.GameObject.Find("/UILayer/QuitGameView(Clone)"));
			s.Do("click /UILayer/QuitGameView(Clone) onClickCancel");
			Assert.True(s.Runner.QuitRequested);
		}
	}

	// J4: the server stops: the heartbeat's link breaks, three reconnects fail (a second apart)
	// and the game goes to the offline hall.
	[Fact]
	public void LostServerLeadsToTheOfflineHall()
	{
		using (Session s = Session.ToHall())
		{
			s.Host.Stop();
			Assert.True(s.RunUntil(() => UnityEngine.Application.loadedLevel == 3, 20), s.Do("show"));
			s.Runner.RunFrames(0.5f);
			Assert.Contains("lbName [UILabel] \"球友10001\"", s.Do("show /UILayer/OffLineHallBaseView"));
		}
	}

	// J4: the same player logs in on another client: this one is kicked (260), says why and logs
	// in no more, so the other keeps its session.
	[Fact]
	public void ALoginElsewhereKicksThisClientForGood()
	{
		using (Session s = Session.ToHall())
		{
			Rival other = new Rival(s, PlayerCache.UDID);
			Assert.Equal(AppController.Instance.Player.Mid, other.Mid);
			Assert.True(s.RunUntil(() => UnityEngine.GameObject.Find("/UILayer/KickUserDlg(Clone)") != null, 5), s.Do("show"));
			// Well past three unanswered heartbeats (6 s each) and the reconnects after them.
			s.Runner.Realtime = false;
			s.Runner.RunFrames(40);
			s.Runner.Realtime = true;
			s.Runner.RunFrames(1);
			Assert.False(other.Has(260));
			Assert.Equal(1, UnityEngine.Application.loadedLevel);
		}
	}

	// J20: a place the player's chips don't reach opens the not-enough-chips offer with the
	// fitting pack; switching steps to the next pack, and buying opens its payment.
	[Fact]
	public void TooFewChipsOpenTheOffer()
	{
		using (Session s = Session.ToHall())
		{
			const string offer = "/UILayer/BankruptView(Clone)";
			s.Do("click /UILayer/HallGameView playOnlineGame");
			s.Runner.RunFrames(1.5f);
			s.Do("click /UILayer/chipsRoomView(Clone)/levelGroupGO/roomLevel_1 onSelectRoom");
			s.Runner.RunFrames(0.2f);
			string view = s.Do("show " + offer);
			Assert.Contains("LbDescript [UILabel] \"您至少需要[ffee31]10000[-]筹码才能进入[ffee31]初级场[-]!\"", view);
			Assert.Contains("LbChipsLabel [UILabel] \"60000\"", view);
			s.Do("click " + offer + " onClickSwitchPrice");
			Assert.Contains("LbChipsLabel [UILabel] \"120000\"", s.Do("show " + offer));
			s.Do("click " + offer + " onClickBuy");
			Assert.Contains("LbName [UILabel] \"12万筹码\"", s.Do("show /UILayer/PaymentDlg(Clone)"));
		}
	}

	static bool GameObjectGone(string path)
	{
		return UnityEngine.GameObject.Find(path) == null;
	}
}
