// The champion carousel, champion info, buying and selecting champions, the item tab and the skill tab, driven as the host does.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test calls Game.Start, which loads the game into a new data folder, so IP, owned champions
/// and items set by one test do not carry into the next.
/// </summary>
public class ChampionTests
{
	/// <summary>
	/// Reads UIManager.uiManager on every use, so after Game.Start loads a new scene it follows the
	/// current instance rather than one kept from an earlier test.
	/// </summary>
	static UIManager UI => UIManager.uiManager;

	/// <summary>
	/// The EquipmentUI on MainUI[1], fetched anew on each use; listItem and btn_Equip are read
	/// through it once the item screen is open.
	/// </summary>
	static EquipmentUI Items => UI.MainUI[1].GetComponent<EquipmentUI>();

	/// <summary>
	/// Game.Label matches either the whole path or the bare name and returns the first active label
	/// that fits, so labels repeated under Skill_0, Skill_1 and so on need this full prefix.
	/// </summary>
	const string Skills = "UI Root/Camera/Skills/";

	static void Open()
	{
		// Opens the champion list, then runs 0.1 s of engine time so the list is on screen before
		// the caller asserts on it.
		Game.Call("UIManager.OpenCharacterList");
		Game.Wait(0.1f);
	}

	static void Tab(string tab)
	{
		// The tab arrives as an "@Name" string, which Game.Call swaps for the GameObject of that
		// name.
		Game.Call("Items.SelectTab", tab);
		Game.Wait(0.1f);
	}

	static void Arrow(int times)
	{
		// Waits 0.1 s after each press so one move settles before the next; a count of zero
		// presses nothing.
		for (int i = 0; i < times; i++)
		{
			Game.Call("UIManager.MoveCharacterList", "@ListArrow_R");
			Game.Wait(0.1f);
		}
	}

	static void Equip(string slot)
	{
		// The click selects the item and the equip button then acts on that selection, as the
		// refusals asserted below show.
		Game.Call(slot + ".OnClick");
		Game.Call("btn_Equip.EquipItem");
		Game.Wait(0.1f);
	}

	[Fact]
	public void TheCarouselBringsEachChampionUnderTheSelectColliderWithItsPriceOrUnlockText()
	{
		Game.Start();
		Open();
		// The list opens on champion 0, which the save already owns, so the selected-state button
		// shows instead of a buy button.
		Assert.Equal(0, UIManager.nSelectChampion);
		Assert.True(Game.Active("btn_SelectedChamp"));
		Arrow(1);
		Assert.Equal(1, UIManager.nSelectChampion);
		Assert.Equal("3000", Game.Label("txt_CharacterPrice"));
		Assert.True(Game.Active("btn_BuyChamp"));
		// The champion under the collider tweens to full scale and the one just left tweens to
		// 0.8.
		Assert.Equal(Vector3.one, UI.CharacterList[1].tween.to);
		Assert.Equal(new Vector3(0.8f, 0.8f, 0.8f), UI.CharacterList[0].tween.to);
		Arrow(3);
		// Three more presses from index 1 land on index 4, whose unlock text counts ranked wins: 0
		// of 10 on a new save.
		Assert.Equal("Unlocked by winning 10 ranked PVP games (0/10)", Game.Label("txt_Get"));
		Arrow(5);
		// From index 4, five presses would reach 9, yet the index reads 6: presses past the last
		// champion leave it in place.
		Assert.Equal(6, UIManager.nSelectChampion);
		Assert.Equal("Unlocked by reaching Gold tier in ranked PVP", Game.Label("txt_Get"));
		Game.Call("UIManager.Back");
		Assert.False(Game.Active("CharacterScroll"));
		Assert.False(Game.Active("btn_BuyChamp"));
	}

	[Fact]
	public void ChampionInfoOpensOverTheCarouselAndClosesBackToIt()
	{
		Game.Start();
		Open();
		Arrow(1);
		Game.Call("Champ_1.ViewChampInfo");
		Game.Wait(0.1f);
		Assert.Equal("Leblanc", Game.Label("UI Root/Camera/ChampInfo/txt_Name"));
		Assert.Equal(0.6f, UI.Popup_ChampInfo.GetComponent<Champion_Info>().range_guage.fillAmount);
		// While the info popup is open the list counts as closed and its champions and arrow are
		// hidden; CloseInfo brings both back.
		Assert.False(UI.bOpenCharacterList);
		Assert.False(Game.Active("Champ_0"));
		Assert.False(Game.Active("ListArrow_R"));
		Game.Call("ChampInfo.CloseInfo");
		Assert.False(Game.Active("ChampInfo"));
		Assert.True(UI.bOpenCharacterList);
		Assert.True(Game.Active("Champ_0") && Game.Active("ListArrow_R"));
	}

	[Fact]
	public void BuyingAChampionForItsPriceThenSelectingItMakesItTheBattleChampion()
	{
		Game.Start();
		// 3000 IP is exactly champion 1's price, so the purchase leaves 0.
		Global.GetIP(3000);
		Open();
		Arrow(1);
		Game.Call("UIManager.BuyChampion");
		Assert.Equal(0, Global.pData.ip);
		Assert.True(Global.pData.CheckOwnChampion(1));
		Assert.True(Game.Active("btn_SelectChamp"));
		// Selecting sets the saved choice and Global.MyChampion, and the main screen's name and AP
		// labels follow it.
		Game.Call("UIManager.SelectChampion");
		Assert.Equal(1, Global.pData.selected_champ);
		Assert.Equal(1, Global.MyChampion.index);
		Assert.Equal("Leblanc", Game.Label("txt_ChampName"));
		Assert.Equal(Global.MyChampion.ap.ToString(), Game.Label("txt_champ_ap"));
		Assert.True(Game.Active("btn_SelectedChamp"));
	}

	[Fact]
	public void BuyingIsRefusedWithoutTheIPOrTheUnlockConditionItsTextStates()
	{
		Game.Start();
		// 2999 is one short of the 3000 price, so the first buy is refused.
		Global.GetIP(2999);
		Open();
		Arrow(1);
		Game.Call("UIManager.BuyChampion");
		Assert.Contains("Not enough IP.", Game.Notices());
		Arrow(3);
		// Index 4 is unlocked through wins: 9 of 10 is refused with the count in the text, and 10
		// succeeds.
		Global.pData.pvp_win = 9;
		Game.Call("UIManager.BuyChampion");
		Assert.Contains("Unlocked by winning 10 ranked PVP games (9/10)", Game.Notices());
		Global.pData.pvp_win = 10;
		Game.Call("UIManager.BuyChampion");
		// Two presses from index 4 reach index 6; tier 3 is refused with the Gold-tier text and
		// tier 4 is accepted.
		Arrow(2);
		Global.pData.pvp_tier = 3;
		Game.Call("UIManager.BuyChampion");
		Assert.Contains("Unlocked by reaching Gold tier in ranked PVP", Game.Notices());
		Global.pData.pvp_tier = 4;
		Game.Call("UIManager.BuyChampion");
		// Both unlocks were added while the IP stayed at 2999, so buying through an unlock
		// condition costs nothing.
		Assert.Equal(new[] { 0, 4, 6 }, Global.pData.Champs.Select(c => c.index));
		Assert.Equal(2999, Global.pData.ip);
	}

	[Fact]
	public void TheItemTabListsATypeAndShowsTheClickedItem()
	{
		Game.Start();
		Game.Call("UIManager.MainMenu", "@btn_Items");
		Game.Wait(0.1f);
		Tab("@btn_Acc");
		// The accessory tab lists one entry for each item in Item_Data[3].
		Assert.Equal(Global.Item_Data[3].Count, Items.listItem.Count);
		Game.Call("0_01.OnClick");
		Assert.Equal("Boots of Speed", Game.Label("txt_ItemName"));
		Assert.Equal("Lv.1", Game.Label("txt_ItemLevel"));
		Assert.Equal("50", Game.Label("txt_BuyPrice"));
		Assert.True(Items.btn_Equip.enabled);
		// 1_00 is not owned, so pressing equip while it is selected leaves the 1000 IP untouched.
		Game.Call("1_00.OnClick");
		Assert.Equal("Not owned", Game.Label("txt_ItemLevel"));
		Global.GetIP(1000);
		Game.Call("btn_Equip.EquipItem");
		Assert.Equal(1000, Global.pData.ip);
	}

	[Fact]
	public void EquippingPaysThePriceFillsASlotAndRaisesStatsUnequippingRefunds()
	{
		Game.Start();
		// 50 IP is the boots' price, so equipping them empties it and unequipping restores it.
		Global.GetIP(50);
		Game.Call("ItemSlot_0.OnClick");
		// Clicking an empty slot on the main screen opens the item screen on tab 1.
		Assert.Equal(1, UI.nSelectedTab);
		Game.Wait(0.1f);
		Tab("@btn_Acc");
		Equip("0_01");
		Assert.Equal(0, Global.pData.ip);
		Assert.Same(Global.pData.Items_Acc[0], Global.MySelectedChampion.equip[0]);
		Assert.True(Game.Active("ItemSlot"));
		// Speed goes from 330 to 355 with the boots on, and back to 330 once they are removed.
		Assert.Equal("355.0", Game.Label("txt_champ_speed"));
		Game.Call("ItemSlot_0.OnClick");
		Assert.Equal(50, Global.pData.ip);
		// Clicking the filled slot refunds the price and leaves index 999 in it, and ItemSlot is
		// no longer shown.
		Assert.Equal(999, Global.MySelectedChampion.equip[0].index);
		Assert.False(Game.Active("ItemSlot"));
		Assert.Equal("330.0", Game.Label("txt_champ_speed"));
	}

	[Fact]
	public void EquippingIsRefusedWithoutIPForASecondPairOfBootsAndWithoutAFreeSlot()
	{
		Game.Start();
		// One card lets the unowned 1_00 be upgraded to level 1, making it a second pair of boots
		// that can be offered for equipping.
		Global.pData.Items_Acc[1].currentCard = 1;
		Game.Call("UIManager.MainMenu", "@btn_Items");
		Game.Wait(0.1f);
		Tab("@btn_Acc");
		Game.Call("1_00.OnClick");
		Game.Call("btn_Upgrade.Upgrade");
		Assert.Equal(1, Global.pData.Items_Acc[1].level);
		// With 0 IP the 50-IP boots are refused.
		Equip("0_01");
		Assert.Contains("Not enough IP.", Game.Notices());
		Global.GetIP(1000);
		Equip("0_01");
		Equip("1_00");
		Assert.Contains("You can equip only one pair of boots.", Game.Notices());
		Tab("@btn_AD");
		// After the boots, the first five AD items fill the remaining slots and the sixth is
		// refused.
		foreach (string slot in new[] { "0_01", "0_02", "0_03", "0_05", "0_06", "0_08" })
			Equip(slot);
		Assert.Contains("All item slots are full.", Game.Notices());
		// 1000 less 50 for the boots and 50, 60, 50, 70 and 70 for five AD items leaves 650;
		// refused items cost nothing.
		Assert.Equal(1000 - 50 - 50 - 60 - 50 - 70 - 70, Global.pData.ip);
	}

	[Fact]
	public void UpgradingAnItemSpendsCardsAndIPAndStopsAtMaxLevel()
	{
		Game.Start();
		// Two cards and 25 IP are exactly what level 2 takes, so both drop to 0 and the counter
		// shows 0 of the 4 cards the next level needs.
		Global.pData.Items_Acc[0].currentCard = 2;
		Global.GetIP(25);
		Game.Call("UIManager.MainMenu", "@btn_Items");
		Game.Wait(0.1f);
		Tab("@btn_Acc");
		Game.Call("0_01.OnClick");
		Game.Call("btn_Upgrade.Upgrade");
		Assert.Equal(2, Global.pData.Items_Acc[0].level);
		Assert.Equal(0, Global.pData.ip);
		Assert.Equal("Lv.2", Game.Label("txt_ItemLevel"));
		Assert.Equal("0/4", Game.Label("txt_ItemCards"));
		// At level 30 the label reads Lv.Max and Upgrade changes nothing, even with cards and IP
		// to spare.
		Global.pData.Items_Acc[0].level = 30;
		Global.pData.Items_Acc[0].currentCard = 1000;
		Global.GetIP(100000);
		Tab("@btn_Acc");
		Game.Call("0_01.OnClick");
		Assert.Equal("Lv.Max", Game.Label("txt_ItemLevel"));
		Game.Call("btn_Upgrade.Upgrade");
		Assert.Equal(30, Global.pData.Items_Acc[0].level);
	}

	[Fact]
	public void UpgradingASkillSpendsCardsAndIPAndRaisesItsDamage()
	{
		Game.Start();
		// Five cards and 500 IP pay for level 1, which raises the damage from 40 to 48 as the
		// preview shows.
		Global.MySelectedChampion.skill_Cards[0] = 5;
		Global.GetIP(500);
		Game.Call("UIManager.MainMenu", "@btn_Skills");
		Game.Wait(0.1f);
		Assert.Equal("40 -> 48", Game.Label(Skills + "Skill_0/txt_SkillUpstat"));
		Game.Call("Skill_0.Upgrade");
		Assert.Equal(1, Global.MySelectedChampion.skill_levels[0]);
		Assert.Equal(0, Global.pData.ip);
		Assert.Equal("Lv.1", Game.Label(Skills + "Skill_0/txt_SkillLevel"));
		Assert.StartsWith("Fires a bolt that deals 48 ", Game.Label(Skills + "Skill_0/txt_SkillDescription"));
		// The second upgrade fails on IP first; with IP restored it fails on cards, and the level
		// stays at 1.
		Game.Call("Skill_0.Upgrade");
		Assert.Contains("Not enough IP.", Game.Notices());
		Global.GetIP(1000);
		Game.Call("Skill_0.Upgrade");
		Assert.Contains("Not enough skill cards.", Game.Notices());
		Assert.Equal(1, Global.MySelectedChampion.skill_levels[0]);
	}

	[Fact]
	public void ASkillThatCannotBeUpgradedShowsNoUpgradeButton()
	{
		Game.Start();
		Global.GetIP(3000);
		Open();
		Arrow(1);
		Game.Call("UIManager.BuyChampion");
		Game.Call("UIManager.SelectChampion");
		Game.Call("UIManager.MainMenu", "@btn_Skills");
		Game.Wait(0.1f);
		// After Leblanc is bought and selected, skill 1 can be upgraded, while skill 2 has no
		// button and no active level label, so Label returns null.
		Assert.True(Game.Active(Skills + "Skill_1/btn_Upgrade"));
		Assert.False(Game.Active(Skills + "Skill_2/btn_Upgrade"));
		Assert.Null(Game.Label(Skills + "Skill_2/txt_SkillLevel"));
	}
}
