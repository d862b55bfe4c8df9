// Shop offers, the paid and timed refresh, shop boxes, reward-box slots and the ad offers.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests
{
	/// <summary>
	/// Hierarchy paths passed to Game.Label to reach labels inside the item panel and inside the
	/// first reward box on the home screen.
	/// </summary>
	const string Panel = "UI Root/Camera/GetItem_Panel/";
	const string Home = "UI Root/Camera/Home/RewardBox_0/";

	/// <summary>
	/// Total card count over the four item lists. Comparing it before and after a purchase or
	/// opening measures how many item cards were granted, without knowing which items received
	/// them.
	/// </summary>
	static int ItemCards => new[] { Global.pData.Items_AD, Global.pData.Items_AP, Global.pData.Items_Armors, Global.pData.Items_Acc }.Sum(l => l.Sum(i => i.currentCard));

	/// <summary>
	/// Count of reward entries now shown. Null and hidden entries are skipped, so 0 means nothing
	/// was granted or displayed.
	/// </summary>
	static int Rewards => Global.GetBoxRewards.Count(r => r != null && r.activeInHierarchy);

	static void OpenShop()
	{
		// Closes the daily reward popup shown at start before switching to the shop tab.
		Game.Call("UIManager.PopupClose", "@DailyReward");
		Game.Call("UIManager.MainMenu", "@btn_Shop");
		Game.Wait(0.1f);
	}

	// A win against the AI; leave collects the rewards with the home button.
	static void WinBattle(bool leave)
	{
		Game.Call("UIManager.StartSoloGame");
		Game.Wait(0.5f);
		Game.Kill(1);
		// With leave false the result screen stays open, so a test can inspect it before leaving
		// itself.
		if (!leave) return;
		Game.Call("GameEngine.TempExit");
		Game.Wait(0.5f);
	}

	[Fact]
	public void BuyingAnOfferPaysItGivesFiveCardsSellsItOutUntilTheTimedRefresh()
	{
		Game.Start();
		// Slot 0 is replaced by a known offer priced 500, which fixes the arithmetic. With 0 IP
		// the buy fails; after 3000 IP is added, 500 remains. Its five cards are expected in
		// skill_Cards[1] of the selected champion.
		Global.pData.ShopList[0] = new ShopItem(0, 1, true) { price = 500 };
		OpenShop();
		Game.Call("Shop.BuyItem", "@0");
		Assert.Equal("Not enough IP.", Game.Label("txt_notice"));
		Assert.False(Global.pData.ShopList[0].bSoldout);

		Global.GetIP(3000);
		Game.Call("Shop.BuyItem", "@0");
		Assert.Equal(500, Global.pData.ip);
		Assert.Equal(5, Global.MySelectedChampion.skill_Cards[1]);
		Assert.Equal("Sold out", Game.Label("txt_ItemListPrice0"));
		Assert.False(UIManager.uiManager.MainUI[3].GetComponent<Shop>().btn_ItemList[0].enabled);
		Global.GetIP(2500);
		// Buying the sold-out slot again must not charge, so IP stays at 500 + 2500 = 3000 for the
		// next purchase.
		Game.Call("Shop.BuyItem", "@0");

		int cards = ItemCards, price = Global.pData.ShopList[1].price;
		Game.Call("Shop.BuyItem", "@1");
		Assert.Equal(3000 - price, Global.pData.ip);
		Assert.Equal(cards + 5, ItemCards);

		// refreshShopList counts ticks. Half a second left lets the timed refresh happen inside
		// the one-second wait. The refresh is expected to clear every sold-out flag and restart a
		// 30-minute countdown, which reads 29:59.
		Global.pData.refreshShopList = TimeSpan.TicksPerSecond / 2;
		Game.Wait(1f);
		Assert.DoesNotContain(Global.pData.ShopList, s => s.bSoldout);
		Assert.NotEqual("Sold out", Game.Label("txt_ItemListPrice0"));
		Assert.StartsWith("29:59", Game.Label("txt_refreshTimer"));
	}

	[Fact]
	public void PaidRefreshCostsMoreEachTimeAndNeedsTheIp()
	{
		Game.Start();
		OpenShop();
		Global.GetIP(2000);
		var before = Global.pData.ShopList.Select(s => s.type + "_" + s.index + s.bSkill).ToArray();
		Global.pData.ShopList[0].bSoldout = true;
		// The first paid refresh takes 1000 of the 2000 IP, rerolls the offers and clears sold-out
		// flags. The next price shown is 1500.
		Game.Call("Shop.RefreshItem");
		Assert.Equal(1000, Global.pData.ip);
		Assert.NotEqual(before, Global.pData.ShopList.Select(s => s.type + "_" + s.index + s.bSkill).ToArray());
		Assert.False(Global.pData.ShopList[0].bSoldout);
		Assert.Equal("1500", Game.Label("txt_refresch_price"));

		var list = Global.pData.ShopList.Select(s => s.index).ToArray();
		// With 1000 IP the 1500 refresh fails and the offer indices stay unchanged.
		Game.Call("Shop.RefreshItem");
		Assert.Equal("Not enough IP.", Game.Label("txt_notice"));
		Assert.Equal(1000, Global.pData.ip);
		Assert.Equal(list, Global.pData.ShopList.Select(s => s.index).ToArray());
	}

	[Fact]
	public void AShopBoxCostsItsRpPriceAndOpensIntoGoldAndCards()
	{
		Game.Start();
		OpenShop();
		// This shop box costs 500 RP, while a fresh start has only 3, so the first open attempt
		// fails.
		Game.Call("Shop.OpenBox", "@HextechBox_2");
		Assert.Equal("Hextech Box", Game.Label(Panel + "txt_BoxName"));
		Assert.Equal("Buy", Game.Label(Panel + "btn_Open/txt_Open"));
		Assert.Equal("500", Game.Label(Panel + "btn_Open/txt_Price"));
		Game.Call("GetItem_Panel.OpenBox");
		Assert.Equal("Not enough RP.", Game.Label("txt_notice"));
		Assert.Equal(3, Global.pData.rp);
		Assert.Equal(0, Rewards);

		// Adding 497 brings RP to exactly 500.
		Global.GetRP(497);
		int cards = ItemCards;
		Game.Call("GetItem_Panel.OpenBox");
		// The box takes all 500 RP. The asserts accept 0 or 3 left, 400 to 800 gold and 10 to 17
		// item cards. The first reward row is IP, with the same amount as the total IP, since IP
		// was 0 before.
		Assert.Contains(Global.pData.rp, new[] { 0, 3 });
		Assert.Equal(500, Global.pData.pvp_total);
		Assert.InRange(Global.pData.ip, 400, 800);
		Assert.InRange(ItemCards - cards, 10, 17);
		Assert.Equal("IP", Game.Label(Panel + "RewardGrid/BoxReward(Clone)/txt_Name"));
		Assert.Equal("x" + Global.pData.ip, Game.Label(Panel + "RewardGrid/BoxReward(Clone)/txt_Amount"));
		Assert.False(Game.Active("btn_Open"));
		// A shop box opens at once and occupies no reward slot.
		Assert.All(Global.pData.boxSlot, b => Assert.True(b.bEmpty));
	}

	[Fact]
	public void AWonBoxTakesASlotCountsDownAndOpensWhenReady()
	{
		Game.Start();
		Game.Call("DailyReward.Yes");
		WinBattle(true);
		BoxSlot slot = Global.pData.boxSlot[0];
		Assert.False(slot.bEmpty);
		// A won box starts with its tier's timer in seconds, converted to ticks. The range allows
		// up to one second to have elapsed already.
		Assert.InRange(slot.remainTime, (Global.Box_Data[slot.tier].timer - 1) * TimeSpan.TicksPerSecond, Global.Box_Data[slot.tier].timer * TimeSpan.TicksPerSecond);

		Game.Call("RewardBox_0.OpenBox");
		Assert.Equal(Global.BoxName[slot.tier].text, Game.Label(Panel + "txt_BoxName"));
		Assert.Equal("Open now", Game.Label(Panel + "btn_Open/txt_Open"));
		Assert.True(Game.Active("btn_AD"));

		// With one second left and 1.5 seconds of waiting, the box becomes ready. The ad button
		// hides, and both the panel and the home slot read Open!.
		slot.remainTime = TimeSpan.TicksPerSecond;
		Game.Wait(1.5f);
		Assert.Equal("Open!", Game.Label(Panel + "btn_Open/txt_Open"));
		Assert.False(Game.Active("btn_AD"));
		Assert.Equal("Open!", Game.Label(Home + "OpenText"));

		int ip = Global.pData.ip, cards = ItemCards;
		Game.Call("GetItem_Panel.OpenBox");
		Assert.Equal(0, Global.pData.pvp_total);
		// Gold must fall within the tier's min_gold and max_gold, and at least tier_0_amount item
		// cards are granted. The slot then empties.
		Assert.InRange(Global.pData.ip - ip, Global.Box_Data[slot.tier].min_gold, Global.Box_Data[slot.tier].max_gold);
		Assert.True(ItemCards - cards >= Global.Box_Data[slot.tier].tier_0_amount);
		Assert.True(Global.pData.boxSlot[0].bEmpty);
		Assert.Equal("Empty slot", Game.Label(Home + "txt_State"));
	}

	[Fact]
	public void ALockedBoxOpensEarlyOnlyForItsRpPriceAndAShopBoxLeavesNoShopFlag()
	{
		Game.Start();
		OpenShop();
		Global.GetRP(497);
		Game.Call("Shop.OpenBox", "@HextechBox_2");
		Game.Call("GetItem_Panel.OpenBox");
		Game.Call("UIManager.PopupClose", "@GetItem_Panel");

		// The asserts treat the PlaceBox argument as a box tier: in the full-slots test, calls
		// with 0 to 3 give slot tiers 0 to 3.
		Global.pData.PlaceBox(1);
		// BoxSetting redraws the home slot after its data was changed directly.
		UIManager.uiManager.RewardBox[0].BoxSetting();
		// Sets RP to exactly 199, one short of the 200 early-open price, whatever the shop box
		// left.
		Global.GetRP(199 - Global.pData.rp);
		Game.Call("UIManager.MainMenu", "@btn_Home");
		Game.Call("RewardBox_0.OpenBox");
		Assert.Equal("Open now", Game.Label(Panel + "btn_Open/txt_Open"));
		Assert.Equal("200", Game.Label(Panel + "btn_Open/txt_Price"));
		Game.Call("GetItem_Panel.OpenBox");
		Assert.Equal("Not enough RP.", Game.Label("txt_notice"));
		Assert.False(Global.pData.boxSlot[0].bEmpty);
		Assert.Equal(0, Rewards);

		// The 200th RP lets the early open succeed. At most 3 RP remain, the slot empties with its
		// timer zeroed, and at least two rewards show.
		Global.GetRP(1);
		Game.Call("GetItem_Panel.OpenBox");
		Assert.True(Global.pData.rp <= 3);
		Assert.True(Global.pData.boxSlot[0].bEmpty);
		Assert.Equal(0, Global.pData.boxSlot[0].remainTime);
		Assert.True(Rewards >= 2);
	}

	[Fact]
	public void WithEverySlotFullAWinPlacesNoBox()
	{
		Game.Start();
		Game.Call("DailyReward.Yes");
		// Fills all four slots with tiers 0 to 3, so the win has nowhere to put its box.
		for (int i = 0; i < 4; i++)
			Global.pData.PlaceBox(i);
		WinBattle(false);
		Assert.True(Game.Active("box_NotReward"));
		Assert.Equal(999, GameEngine.engine.reward_boxTier);
		Game.Call("GameEngine.TempExit");
		Game.Wait(0.5f);
		// After leaving, the slots keep exactly the tiers placed before the battle.
		Assert.Equal(new[] { 0, 1, 2, 3 }, Global.pData.boxSlot.Select(b => b.tier).ToArray());
	}

	[Fact]
	public void AdOffersFindNoAdAndGrantNothing()
	{
		// Every step runs inside Game.Printed so the ads messages can be counted afterwards.
		string output = Game.Printed(() =>
		{
			Game.Start();
			Game.Call("DailyReward.GetAD");
			Global.pData.PlaceBox(0);
			UIManager.uiManager.RewardBox[0].BoxSetting();
			OpenShop();
			Game.Call("Shop.GetIP_AD");
			Game.Call("UIManager.GetRP_AD");
			// Five ad calls are made in total, with the RP ad tried both without and with a
			// 600-second cooldown. Only four "no ad" lines are expected, so one call never reaches
			// an ad request.
			Global.pData.rpCooltime = 600 * TimeSpan.TicksPerSecond;
			Game.Call("UIManager.GetRP_AD");
			Game.Call("UIManager.MainMenu", "@btn_Home");
			Game.Call("RewardBox_0.OpenBox");
			Game.Call("GetItem_Panel.OpenBox_AD");
			Game.Wait(0.5f);
		});
		Assert.Equal(4, output.Split('\n').Count(l => l.StartsWith("ads: no ad is available (reward")));
		Assert.Equal(0, Global.pData.ip);
		Assert.Equal(3, Global.pData.rp);
		Assert.False(Global.pData.boxSlot[0].bEmpty);
		// No ad time is granted. The 15-minute box timer is still above 899 seconds, and IP, RP
		// and rewards are unchanged.
		Assert.True(Global.pData.boxSlot[0].remainTime > 899 * TimeSpan.TicksPerSecond);
		Assert.Equal(0, Rewards);
	}
}
