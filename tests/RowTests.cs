/*
 * Checks each list row component on its own: Prefab builds the row with a child per public field,
 * SetData fills it, and the assertions read what it shows through Shown, whether it is lit, which
 * tip opens and which commands reach the stub game server. xUnit builds a new instance per test,
 * so the field initializer and constructor give every test a fresh scene whose player starts with
 * 100 energy, 50 bag slots and normal stage 104 current; tests lower these to reach each refusal.
 * Only tests that read Sent call Connect.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;
using myth;
using Xunit;
using Tip = TipsUI.TipType;

// The event, mail, battle, sweep and help rows, wired as their lists wire them.
public class RowTests : System.IDisposable
{
	/// <summary>
	/// Field initializers run before the constructor body, so ui and pm are read from this scene.
	/// </summary>
	Globals g = Scene.New();
	GUIListener ui;
	PlayerPropertyMain pm;
	BattleSweepUI sweep;
	StubServer.Servers server;

	// The scene: event, battle and sweep screens; a player with energy and bag room.
	public RowTests()
	{
		ui = g.GUIListener;
		ui.activeUI = Prefab<ActiveUI>();
		ui.battleUI = Prefab<BattleUI>(false);
		ui.battleSweepUI = sweep = Prefab<BattleSweepUI>(false);
		// The sweep list's panel clips 800 wide, the width the sweep test then scales by
		// WidthScale.
		sweep.DraggablePanel.AddComponent<UIPanel>().clipRange = new Vector4(0, 0, 800, 480);
		// Built by the same Prefab helper and used as the template for sweep result rows.
		sweep.ItemBattleSweep = Prefab<ItemBattleSweep>(false).gameObject;
		pm = g.PlayerManager.GetMainPlayer().m_property.m_mainPro;
		pm.m_energy = 100;
		// With 50 slots, setting m_CardCount to 50 fills the bag and brings CardSlotFull.
		pm.m_CardBagSize = 50;
		pm.m_StageInfo.currentNormalStageID = 104;
	}

	// A script that threw during the test fails it.
	public void Dispose()
	{
		NetSender.Instance.Close();
		server?.Dispose();
		Scene.Run(0);
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	// A prefab: each field has a child named after it, its object or holding its widget, atlas (scene art:
	// sprite names only) or m_Slots' 15 slots; Background has a collider.
	static T Prefab<T>(bool active = true) where T : MonoBehaviour
	{
		GameObject go = new GameObject(typeof(T).Name);
		go.SetActive(false);
		T it = go.AddComponent<T>();
		// GetFields with no flags lists public fields only, so private ones stay unset.
		foreach (FieldInfo f in typeof(T).GetFields())
		{
			System.Type t = f.FieldType;
			GameObject c = Child(go, f.Name);
			if (f.Name == "Background") c.AddComponent<BoxCollider>();
			// A GameObject field takes the child itself, an array field 15 slot children, and a
			// component field a component added through reflection, since its type is known only
			// at run time.
			if (t == typeof(GameObject)) f.SetValue(it, c);
			else if (t == typeof(GameObject[])) f.SetValue(it, Enumerable.Range(0, 15).Select(i => Child(c, "Slot" + i)).ToArray());
			else if (t.IsSubclassOf(typeof(Component))) f.SetValue(it, typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(t).Invoke(c, null));
			// The atlas gets sprites named after its field plus 0 to 14, which is why expected
			// names read like m_Atlas2 or MailAtlas4.
			for (int i = 0; i < 15 && t == typeof(UIAtlas); i++) c.GetComponent<UIAtlas>().spriteList.Add(new UIAtlas.Sprite { name = f.Name + i });
		}
		go.SetActive(active);
		return it;
	}

	// The texts and sprite names of the widgets under c.
	static string Shown(Component c)
	{
		// Every widget that is not a label is cast to UISprite, so a row holding another widget
		// type would throw here; empty and null texts are dropped so unset widgets add nothing.
		return string.Join(" ", c.GetComponentsInChildren<UIWidget>().Select(w => w is UILabel ? ((UILabel)w).text : ((UISprite)w).spriteName).Where(t => t != "" && t != null));
	}

	/// <summary>
	/// null when the tips screen is hidden, so an assert can tell no tip from some tip.
	/// </summary>
	Tip? TipShown => ui.tipsUI.gameObject.activeSelf ? ui.tipsUI.m_TipType : null;

	// NGUI delivers taps and button handlers as messages.
	static void Tap(Component row, string handler = "OnClick")
	{
		row.gameObject.SendMessage(handler);
	}

	// Lit: the collider on, the normal background shown, the grey one hidden.
	static void Lit(bool on, MonoBehaviour row)
	{
		Transform t = row.transform;
		Assert.Equal((on, on, !on), (t.FindChild("Background").GetComponent<BoxCollider>().enabled, t.FindChild("m_NormalBackground").gameObject.activeSelf, t.FindChild("m_GrayBackground").gameObject.activeSelf));
	}

	// The servers on two free ports, NetSender connected.
	void Connect()
	{
		TcpListener[] free = { new(IPAddress.Loopback, 0), new(IPAddress.Loopback, 0) };
		// Both listeners are started before either stops, so the OS hands out two different ports.
		int[] port = free.Select(l => { l.Start(); return ((IPEndPoint)l.LocalEndpoint).Port; }).ToArray();
		foreach (TcpListener l in free) l.Stop();
		server = StubServer.Servers.Start(port[0], port[1]);
		// The second port is the game server NetSender talks to.
		Assert.True(NetSender.Instance.Connect("127.0.0.1", port[1]));
	}

	// What the game server got, up to an end mark sent last (TCP keeps the order).
	string Sent()
	{
		NetSender.Instance.SendCheckSessionID("end");
		// Polls up to 100 times at 20 ms, about 2 s; SkipLast(1) drops the end mark itself.
		for (int i = 0; i < 100 && !server.Received.Contains("SendCheckSessionID end"); i++) Thread.Sleep(20);
		return string.Join("|", server.Received.SkipLast(1));
	}

	// A row of event actID at slot 3, stage 101, needing 5 energy.
	ItemActiveChild ChildRow(int type, int sweeps, int state, int actID)
	{
		ItemActiveChild row = Prefab<ItemActiveChild>();
		row.m_ActType = type;
		row.m_ActStage = 101;
		row.sweepLeftTime = sweeps;
		row.SetData("Trial", 5, "9 gold", "Card_1001", 1001, "1/3", state, 3, actID);
		return row;
	}

	ItemBattle BattleRow(int stageID, bool finished, int times)
	{
		ItemBattle row = Prefab<ItemBattle>();
		row.m_StageID = stageID;
		bool big;
		row.SetData(g.StageManager.GetStageData(stageID, out big), finished, times, big);
		return row;
	}

	[Fact]
	public void EventRowShowsEventAndPassesTapsWhileLit()
	{
		ItemActive row = Prefab<ItemActive>();
		List<int> taps = new();
		row.m_OnItemActiveEnter = id => taps.Add(id);
		// The background is disabled first, so lighting the row again is SetData's doing; after
		// SetData with false the tap is ignored and only 7 arrives.
		row.EnabelBackground(false);
		row.SetData(7, "Gift", "Daily", "Act_7", true);
		Assert.Equal("[fff900]Gift Daily Act_7", Shown(row));
		Lit(true, row);
		Tap(row);
		row.SetData(8, "Later", "", "Act_8", false);
		Lit(false, row);
		Tap(row);
		Assert.Equal(new[] { 7 }, taps);
	}

	[Fact]
	public void MailRowShowsItsStatusAndPassesTaps()
	{
		List<long> taps = new();
		string Mail(int status, long id)
		{
			ItemActive row = Prefab<ItemActive>();
			row.m_OnItemMailClick = m => taps.Add(m);
			row.EnabelBackground(false);
			row.SetMailData(new MailBriefInfo { m_mailID = id, m_title = "Mail", m_status = status });
			Lit(true, row);
			Tap(row);
			return Shown(row);
		}
		// Status 0 shows two more sprites than status 1 or 2; the third row, status 2 with id 0,
		// passes no tap though lit, so only 40 and 41 arrive.
		Assert.Equal("Mail MailAtlas4 CommonAtlas10 MailAtlas5", Mail(0, 40));
		Assert.Equal("Mail MailAtlas1", Mail(1, 41));
		Assert.Equal("Mail MailAtlas1", Mail(2, 0));
		Assert.Equal(new long[] { 40, 41 }, taps);
	}

	[Fact]
	public void EventChildRowShowsBadgeSweepButtonAndCard()
	{
		// VIP level 1, current stage 104 past the row's 101 and three sweeps left are what make
		// the sweep button show.
		pm.m_VipInfo.level = 1;
		ItemActiveChild row = ChildRow(0, 3, 0, 0);
		Assert.Equal("[fff900]Trial  [00ff00]9 gold [00ff00]1/3 Card_1001 m_Atlas2", Shown(row));
		// The card id becomes one card head in IconSlot at level 1, with a collider so it can be
		// tapped.
		CardHeadInfo card = row.IconSlot.GetComponentsInChildren<CardHeadInfo>().Single();
		Assert.Equal((1001, 1), (card.m_CardID, card.m_Level));
		Assert.NotNull(card.GetComponent<BoxCollider>());
		Assert.True(row.sweepBtn.activeSelf);

		// Badges: the sprites NGUITools.AddSprite adds to the row.
		string Badge()
		{
			Scene.Run(0.1f);
			return string.Join(" ", row.GetComponentsInChildren<UISprite>().Where(s => s.name == "Sprite").Select(s => s.spriteName));
		}
		string State(int state, int actID)
		{
			row.SetData("Trial", 5, "", "", 0, "", state, 3, actID);
			return Badge();
		}
		// State -1 with actID 5 shows badge 3 on an unlit row, and a card id of 0 leaves IconSlot
		// empty.
		Assert.Equal("m_Atlas3", State(-1, 5));
		Assert.Equal(0, row.IconSlot.transform.childCount);
		Lit(false, row);
		// State 0 shows badge 2 and lights the row; state 1 shows badge 1, except none with actID
		// 1249; state 2 shows none and leaves the row unlit; SetStateTokenFinish switches to badge
		// 3.
		Assert.Equal("m_Atlas2", State(0, 1250));
		Lit(true, row);
		Assert.Equal("", State(1, 1249));
		Assert.Equal("m_Atlas1", State(1, 2));
		Assert.Equal("", State(2, 1));
		Lit(false, row);
		Assert.Equal("m_Atlas1", State(1, 1));
		row.SetStateTokenFinish();
		Assert.Equal("m_Atlas3", Badge());

		// The button also needs type 0, sweeps left, the row's stage already passed (current 101
		// is not enough) and a VIP level above 0.
		Assert.False(ChildRow(1, 1, 0, 0).sweepBtn.activeSelf || ChildRow(0, 0, 0, 0).sweepBtn.activeSelf);
		pm.m_StageInfo.currentNormalStageID = 101;
		Assert.False(ChildRow(0, 1, 0, 0).sweepBtn.activeSelf);
		pm.m_StageInfo.currentNormalStageID = 102;
		pm.m_VipInfo.level = 0;
		Assert.False(ChildRow(0, 1, 0, 0).sweepBtn.activeSelf);
	}

	[Fact]
	public void EventChildRowTapClaimsOrStartsChallenge()
	{
		Connect();
		void Press(int type, int state, int actID) => Tap(ChildRow(type, 0, state, actID));
		// each state 0 press lies between two sends, so a send in the wrong state moves
		Press(-1, 0, 1);
		Press(-1, 1, 0);
		Press(-1, 1, 1);
		Press(-1, 0, 0);
		Press(1, 1, 1250);
		Press(1, 0, 1250);
		Press(0, 1, 1250);
		Press(0, 2, 1250);
		ItemActiveChild slot5 = ChildRow(-1, 0, 1, 0);
		slot5.m_Index = 5;
		Tap(slot5);
		// Only state 1 sends: on type -1, actID 0 sends SendContSignReceiveCmd and actID 1
		// SendVipGiftReceiveCmd with slot 3; types 0 and 1 send the reward claim with actID and
		// slot; slot 5 sends nothing.
		Assert.Equal("SendContSignReceiveCmd 3|SendVipGiftReceiveCmd 3|SendNormalActGetRewardCmd 1250 3|SendNormalActGetRewardCmd 1250 3", Sent());

		// A full bag gives CardSlotFull; with energy 4 as well, the energy tip shows instead, so
		// energy is checked first.
		pm.m_CardCount = 50;
		Press(0, 0, 1250);
		Assert.Equal(Tip.CardSlotFull, TipShown);
		pm.m_energy = 4;
		Press(0, 0, 1250);
		Assert.Equal(Tip.BuyEnergyCost, TipShown);
		Assert.False(ui.battleUI.gameObject.activeSelf);
		pm.m_energy = 5;
		pm.m_CardCount = 0;
		// With 5 energy, exactly the cost, and an empty bag, the battle screen opens for act 1250
		// at slot 3.
		Press(0, 0, 1250);
		Assert.True(ui.battleUI.gameObject.activeSelf);
		Assert.Equal((1250, 3), (ui.battleUI.m_ActID, ui.battleUI.m_ActIndex));
	}

	[Fact]
	public void EnergyPurchaseIsFreeThenPricedThenRefused()
	{
		Connect();
		pm.m_energy = 4;
		pm.m_VipInfo.level = 1;
		// Offer splits the gold so gold1 + gold2 equals the amount given, taps, records the tip
		// shown, then confirms it.
		Tip? Offer(Component row, int count, int gold)
		{
			pm.m_EnergyInfo.count = count;
			pm.m_gold1 = gold - 10;
			pm.m_gold2 = 10;
			Tap(row);
			Tip? shown = TipShown;
			ui.tipsUI.OnConfirmBtnClick();
			return shown;
		}
		foreach (Component row in new Component[] { ChildRow(0, 0, 0, 1250), BattleRow(102, true, 0) })
		{
			Assert.Equal(Tip.BuyEnergyFree, Offer(row, 0, 10));
			// At count 4 the price is 40: 40 gold buys, while 39 still gets the priced offer but
			// confirming raises GoldNotEnough only after a frame; at count 20 no purchases remain.
			Assert.Equal(Tip.BuyEnergyCost, Offer(row, 4, 40));
			Assert.Equal(Tip.BuyEnergyCost, Offer(row, 4, 39));
			Assert.Null(TipShown);
			Scene.Run(0.1f);
			Assert.Equal(Tip.GoldNotEnough, TipShown);
			Assert.Equal(Tip.BuyEnergyNoTimes, Offer(row, 20, 1000));
		}
		// Each row sends for the free and the 40-gold purchase; the analytics count only the
		// priced ones, 2 x 40 = 80.
		Assert.Equal("SendBuyEnergyCmd|SendBuyEnergyCmd|SendBuyEnergyCmd|SendBuyEnergyCmd", Sent());
		Assert.Equal((2, 80), (g.DataAnalysisManager.m_BuyEnergyTimes, g.DataAnalysisManager.m_BuyEnergyCostTotal));
		Assert.Single(Scene.Log, "Umeng.GA.Buy Energy 1 40");
	}

	[Fact]
	public void EventChildRowSweepChecksThenSweeps()
	{
		Connect();
		pm.m_energy = 4;
		pm.m_CardCount = 50;
		ItemActiveChild row = ChildRow(0, 0, 0, 1250);
		Tap(row, "sweepClick");
		// With no sweeps left the tap does nothing.
		Assert.Null(TipShown);
		row.sweepLeftTime = 2;
		Tap(row, "sweepClick");
		// Energy 4, short of 5, gives the energy tip before the full bag is checked.
		Assert.Equal(Tip.BuyEnergyCost, TipShown);
		pm.m_energy = 5;
		Tap(row, "sweepClick");
		Assert.Equal(Tip.CardSlotFull, TipShown);
		Assert.False(sweep.gameObject.activeSelf);
		pm.m_CardCount = 0;
		Tap(row, "sweepClick");
		Assert.Equal((true, 1250), (sweep.gameObject.activeSelf, sweep.activityID));
		// The command carries stage 101, the two sweeps left, act 1250 and slot 3.
		Assert.Equal("SendStageSweepCmd 101 0 2 1250 3", Sent());
	}

	[Fact]
	public void BattleRowShowsCostAttemptsLockAndFinishBadge()
	{
		pm.m_energy = 9;
		ItemBattle row = BattleRow(102, true, 0);
		// With 9 energy the 5-energy cost shows plain and the 10-energy boss cost gets a color
		// tag; the rush button shows on the finished row and not on the unfinished one.
		Assert.Equal("5 energy River Ford Stage_102 BattleAtlas14", Shown(row));
		Assert.True(row.rushBtn.activeSelf);
		row = BattleRow(201, false, 2);
		Assert.Equal("[ff0000]10 energy Bandit Chief Attempts: 2/2 Boss_201", Shown(row));
		Assert.False(row.rushBtn.activeSelf);
		// The times argument is attempts left: 0 shows 0/2 behind a color tag.
		Assert.Equal("Attempts: [ff0000]0/2", BattleRow(201, true, 0).TimesLabel.text);
		// At current stage 103 the boss row is locked and names the stage to clear; at 104 it was
		// open.
		pm.m_StageInfo.currentNormalStageID = 103;
		Assert.Equal("[ff0000]Clear Old Bridge first", BattleRow(201, true, 2).TimesLabel.text);
	}

	[Fact]
	public void BattleRowTapOpensBattleOrStopsAutoBattle()
	{
		AutoBattleManager auto = g.AutoBattleManager;
		// Fight turns auto battle on, taps and reports whether it is still on; only a tap that
		// opens the battle keeps it on.
		bool Fight(ItemBattle row)
		{
			auto.enableAutoBattle(true);
			Tap(row);
			return auto.m_IsAutoBattle;
		}
		ItemBattle battle = BattleRow(102, true, 0);
		Assert.True(Fight(battle));
		Assert.Equal((true, 102, 102), (ui.battleUI.gameObject.activeSelf, ui.battleUI.m_SelectStageID, auto.battleStageID));
		Assert.Equal("River Ford Stage_102", PlayerPrefs.GetString("BossStageName") + " " + PlayerPrefs.GetString("BossStageIcon"));
		int guided = 0;
		battle.m_OnNewGuideClick = () => guided++;
		// With a guide callback set, the tap calls it once and auto battle ends.
		Assert.False(Fight(battle));
		Assert.Equal(1, guided);

		ui.battleUI.gameObject.SetActive(false);
		// With no attempts left nothing opens and no tip shows.
		Assert.False(Fight(BattleRow(201, true, 0)));
		Assert.Null(TipShown);
		pm.m_CardCount = 50;
		Assert.False(Fight(BattleRow(102, true, 0)));
		Assert.Equal(Tip.CardSlotFull, TipShown);
		// Short on energy with a full bag, the energy tip wins again.
		pm.m_energy = 4;
		battle = BattleRow(102, true, 0);
		Assert.False(Fight(battle));
		Assert.Equal(Tip.BuyEnergyCost, TipShown);
		Assert.False(ui.battleUI.gameObject.activeSelf);
		pm.m_energy = 5;
		pm.m_CardCount = 0;
		Assert.True(Fight(battle));
		// The analytics record stage 102 three times and never the stage 201 row.
		Assert.Equal(new[] { 102, 102, 102 }, g.DataAnalysisManager.m_BattleIDs);
	}

	[Fact]
	public void BattleRowSweepChecksInOrderThenSweeps()
	{
		Connect();
		pm.m_energy = 4;
		pm.m_CardCount = 50;
		ItemBattle row = null;
		Tip? Sweep(int stageID, bool finished, int times)
		{
			ui.tipsUI.gameObject.SetActive(false);
			Tap(row = BattleRow(stageID, finished, times), "sweepClick");
			return TipShown;
		}
		// Sweep checks in order: VIP level 0 gives TipsBattleSweep; an unfinished stage then shows
		// nothing; a finished one short on energy offers free energy; with energy, a boss row
		// without attempts shows nothing; only then is the full bag reported.
		Assert.Equal(Tip.TipsBattleSweep, Sweep(102, false, 0));
		pm.m_VipInfo.level = 1;
		Assert.Null(Sweep(102, false, 0));
		Assert.Equal(Tip.BuyEnergyFree, Sweep(102, true, 0));
		ItemBattle low = row;
		pm.m_energy = 10;
		Assert.Null(Sweep(201, true, 0));
		Tap(low, "sweepClick");
		Assert.Equal(Tip.CardSlotFull, TipShown);
		Assert.False(sweep.gameObject.activeSelf);
		pm.m_CardCount = 0;
		Sweep(102, true, 0);
		Sweep(201, true, 2);
		Assert.True(sweep.gameObject.activeSelf);
		// The third field is 10 for stage 102 and 2, the attempts left, for stage 201.
		Assert.Equal("SendStageSweepCmd 102 0 10 0 0|SendStageSweepCmd 201 1 2 0 0", Sent());
	}

	[Fact]
	public void SweepResultsListOneRowPerRoundThenClose()
	{
		// WidthScale 1.5 scales the window and list by 1.5 and widens the 800 clip to 1200.
		g.WidthScale = 1.5f;
		ui.OnBattleSweepUIShow(true);
		Assert.Equal((1.5f, 1.5f, 1200f), (sweep.ParentWnd.transform.localScale.x, sweep.PanelScroll.transform.localScale.x, sweep.DraggablePanel.GetComponent<UIPanel>().clipRange.z));

		sweep.sweepStart(2);
		RewardProto round = new() { energy = 5, experience = 30, gold = 12, silver = 200 };
		// Round one's gold, silver, experience and energy show as labels ahead of its item icons.
		foreach (var (type, id) in new[] { (2, 0), (3, 0), (1, 1002), (1, 2001), (1, 2002), (1, 2003), (1, 2004), (1, 9) })
		{
			round.items.Add(new RewardItemProto { type = type, num = 7, id = id });
		}
		sweep.addSweepReward(round);
		round = new();
		// 16 items for 15 slots: slot 14 holds the item with num 14, the last that fits.
		for (int i = 0; i < 16; i++) round.items.Add(new RewardItemProto { type = 3, num = i });
		sweep.addSweepReward(round);
		sweep.sweepEnd(2);
		Scene.Run(0.2f);
		Transform list = sweep.PanelScroll.transform;
		// Rows appear one at a time: one after 0.2 s, both by 0.7 s, 400 apart from -200, with the
		// scroll bar at 1.
		Assert.Equal(1, list.childCount);
		Scene.Run(0.5f);
		ItemBattleSweep first = list.GetChild(0).GetComponent<ItemBattleSweep>(), second = list.GetChild(1).GetComponent<ItemBattleSweep>();
		Assert.Equal((1f, -200f, -600f), (sweep.m_ScrollBar.scrollValue, first.transform.localPosition.y, second.transform.localPosition.y));
		Assert.Equal("[ffffff]Round 1 12 200 30 5 Item_gold 7 Item_silver 7 Card_1002 Item_potion Equip_sword Equip_armor", Shown(first));
		Assert.Equal("[ffffff]Round 2 Item_silver 14", second.titleLabel.text + " " + Shown(second.m_Slots[14].transform));

		// Closing clears the rows, hides the screen and resets the scroll bar to 0 after a frame.
		sweep.OnClose();
		Scene.Run(0.1f);
		Assert.Equal((0, false, 0f), (list.childCount, sweep.gameObject.activeSelf, sweep.m_ScrollBar.scrollValue));
	}

	[Fact]
	public void HelpRowPassesItsTopicOnceFilled()
	{
		ItemHelp row = Prefab<ItemHelp>();
		List<int> taps = new();
		row.m_OnItemClick = id => taps.Add(id);
		// A tap before SetData passes nothing; after it topic 4 arrives once and the read-help
		// count rises to 1.
		Tap(row);
		row.SetData(new HelpData { m_id = 4, m_title = "Energy", m_icon = "Help_4" });
		Tap(row);
		Assert.Equal("Help_4 Energy", Shown(row));
		Assert.Equal((4, 1, 1), (taps[0], taps.Count, g.DataAnalysisManager.m_ReadHelpTimes));
	}

	[Fact]
	public void CardDrawInfoCopiesTimesAndEachCard()
	{
		CardDrawAddCardProto proto = new() { startTime = 1000, endTime = 2000, cardItems =
		{
			new CardDrawAddCardItemProto { cardID = 1001, addRate = 5 },
			new CardDrawAddCardItemProto { cardID = 1003, addRate = 10 }
		} };
		CardDrawAddCardInfo info = new();
		// SetCardInfo copies the start and end times and one entry per card, in order.
		info.SetCardInfo(proto);
		Assert.Equal("1000-2000 1001:5 1003:10", info.startTime + "-" + info.endTime + " " + string.Join(" ", info.items.Select(i => i.cardID + ":" + i.addRate)));
	}
}
