/*
 * Main-menu controller reached through the static uiManager. It shows currencies, the selected
 * champion and its equipment, box slots, the free-RP timer and upgrade alarms, and it switches
 * tabs and popups. Awake registers the instance and clears global lists, then Start lays the
 * screen out from Global.pData. The champion carousel works through nSelectChampion, which
 * BuyChampion and SelectChampion read; both save the profile. Battle buttons set GameEngine.mode
 * and load the game scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIManager : MonoBehaviour
{
	public static UIManager uiManager;
	public static int nSelectChampion;

	public GameObject[] MainUI;
	public GameObject[] Tabs;
	public int nSelectedTab;

	public UILabel txt_IP;
	public UILabel txt_RP;
	public UILabel txt_GetFreeRP_3;

	public UILabel txt_ChampName;
	public ChampionStatInfo c_info;
	public Champ_EquipSlot[] Champ_Item;

	public RewardBox[] RewardBox;
	public GameObject GetItem_Panel;

	public bool bOpenCharacterList;
	public UIScrollView CharacterScroll;
	public List<SelectScroll_Object> CharacterList;
	public GameObject[] CharacterListButton;
	public GameObject ListArrow_R;
	public GameObject ListArrow_L;
	public GameObject btn_ListClose;
	public GameObject Popup_ChampInfo;

	public GameObject Alarm_Item;
	public GameObject Alarm_Skill;

	public GameObject PVPPopup;
	public GameObject PVP_Friend_Room;
	public GameObject MatchingPanel;
	public GameObject Exit_Popup;
	public UILabel txt_Exit, txt_Exit_Yes, txt_Exit_No;
	public GameObject Loading;
	public GameObject Popup_Daily;
	public GameObject Popup_Settings;

	void Awake()
	{
		// Awake runs before any Start in the scene, so other objects can already reach the
		// instance in their Start.
		uiManager = this;
		Global.current_scene = Global.CurrentScene.Main;
		Global.ListClear();
	}

	void Start()
	{
		// Menu music follows the global mute flag.
		GetComponent<AudioSource>().enabled = !Global.bMute;

		CheckGoods();
		ShowMyChampion();

		for (int i = 0; i < RewardBox.Length; i++)
		{
			RewardBox[i].BoxSetting();
		}

		if (Global.pData.rpCooltime > 0)
		{
			TimeSpan span = TimeSpan.FromTicks(Global.pData.rpCooltime);
			// rpCooltime holds ticks. Only the minute and second components are shown, so 90 s
			// reads 01:30 and any hours are dropped.
			txt_GetFreeRP_3.text = string.Format("{0:D2}:{1:D2}", span.Minutes, span.Seconds);
		}
		else
		{
			// With no cooldown, the button reads the label text followed by 3.
			txt_GetFreeRP_3.text = Global.Strings[7].text + " 3";
		}

		txt_Exit.text = Global.Strings[107].text;
		txt_Exit_Yes.text = Global.Strings[101].text;
		txt_Exit_No.text = Global.Strings[102].text;

		// Back closes the carousel, then MainMenu shows the panel of the first tab.
		Back();
		MainMenu(Tabs[0]);
		CheckAlarm();

		// The daily popup opens at every start until bGet_Daily is set.
		if (!Global.pData.bGet_Daily)
			Global.OpenUI(Popup_Daily);
	}

	public void CheckGoods()
	{
		txt_IP.text = Global.pData.ip.ToString();
		txt_RP.text = Global.pData.rp.ToString();
	}

	// the free-RP button: an ad for 3 RP, once the cooldown is over
	public void GetRP_AD()
	{
		// Does nothing while rpCooltime is above zero.
		if (Global.pData.rpCooltime <= 0)
			Global.ads.ShowReward(1);
	}

	public void MainMenu(GameObject tab)
	{
		// A tab missing from Tabs gives -1, and every main panel is hidden.
		int n = Array.IndexOf(Tabs, tab);
		nSelectedTab = n;
		for (int i = 0; i < MainUI.Length; i++)
		{
			MainUI[i].SetActive(i == n);
		}
	}

	public void Back()
	{
		bOpenCharacterList = false;
		CharacterScroll.gameObject.SetActive(false);
		ListArrow_R.SetActive(false);
		ListArrow_L.SetActive(false);
		btn_ListClose.SetActive(false);
		for (int i = 0; i < CharacterListButton.Length; i++)
		{
			CharacterListButton[i].SetActive(false);
		}
	}

	// the champion button on Home: the carousel opens on the selected champion
	public void OpenCharacterList()
	{
		bOpenCharacterList = true;
		ScrollTo(Global.pData.selected_champ);
		CharacterScroll.gameObject.SetActive(true);
		ListArrow_R.SetActive(true);
		ListArrow_L.SetActive(true);
		btn_ListClose.SetActive(true);
	}

	// ListArrow_L / ListArrow_R: the next champion slides under the SelectCollider (ScrollingSelect)
	public void MoveCharacterList(GameObject pressed)
	{
		// The index is clamped to 0..Count-1. With 7 champions and nSelectChampion 6, the right
		// arrow gives min(6, 7) = 6 and stays put.
		ScrollTo(Mathf.Max(0, Mathf.Min(CharacterList.Count - 1, nSelectChampion + (pressed == ListArrow_R ? 1 : -1))));
	}

	void ScrollTo(int n)
	{
		Vector3 p = CharacterScroll.transform.localPosition;
		// Shifts the scroll view by minus item n's local x, keeping y and z.
		CharacterScroll.transform.localPosition = new Vector3(-CharacterList[n].transform.localPosition.x, p.y, p.z);
	}

	// CharacterListButton[2]: IP price; Vayne and Yasuo are unlocked as Strings[148] and [149] say
	public void BuyChampion()
	{
		int n = nSelectChampion;
		int price = Global.Champion_Base[n].price;
		// Champion 4 needs at least 10 ranked wins and champion 6 a pvp tier of at least 4; any
		// other index counts as unlocked.
		bool unlocked = (n != 4 || Global.pData.pvp_win >= 10) && (n != 6 || Global.pData.pvp_tier >= 4);
		if (!unlocked || Global.pData.ip < price)
		{
			SoundManager.PlaySound(Global.SFX, 6);
			// For champion 4 the text is formatted with the current pvp_win count.
			Global.SetNoticeAlarm(n == 4 ? string.Format(Global.Strings[148].text, Global.pData.pvp_win) : n == 6 ? Global.Strings[149].text : Global.Strings[26].text);
			return;
		}
		SoundManager.PlaySound(Global.SFX, 1);
		Global.UseIP(price);
		Global.pData.Champs.Add(new ChampionInfo(n));
		Global.SetNoticeAlarm(Global.Strings[150].text);
		// The carousel item is refreshed, and the buy button (2) gives way to the select button
		// (0).
		CharacterList[n].Setting();
		CharacterListButton[2].SetActive(false);
		CharacterListButton[0].SetActive(true);
		PlayerData.Save();
	}

	// CharacterListButton[0]: play the owned champion under the SelectCollider
	public void SelectChampion()
	{
		Global.pData.selected_champ = nSelectChampion;
		// GetMySelectedChampion gives null for an index that is not owned.
		Global.MySelectedChampion = Global.pData.GetMySelectedChampion(nSelectChampion);
		Global.SetMyChampion();
		// ShowMyChampion reads MySelectedChampion and MyChampion, so it runs after both lines
		// above.
		ShowMyChampion();
		CheckAlarm();
		// Button 1 takes the place of select for the champion now in play.
		CharacterListButton[0].SetActive(false);
		CharacterListButton[1].SetActive(true);
		PlayerData.Save();
	}

	void ShowMyChampion()
	{
		txt_ChampName.text = Global.ChampName[Global.MySelectedChampion.index].text;
		c_info.champ = Global.MyChampion;
		c_info.CheckChampionStatus();
		CheckChampionsEquipment();
	}

	public void PopupClose(GameObject popup)
	{
		Global.ClosePopup(popup);
	}

	public void OpenSettings()
	{
		Global.OpenUI(Popup_Settings);
	}

	// Exit_Popup "yes"
	public void ExitGame()
	{
		Application.Quit();
	}

	public void CheckChampionsEquipment()
	{
		for (int i = 0; i < Champ_Item.Length; i++)
		{
			Item equip = Global.MySelectedChampion.equip[i];
			// Index 999 is an empty slot and is shown with no item.
			Champ_Item[i].item = equip.index == 999 ? null : Global.PickItemData(equip);
			Champ_Item[i].Setting();
		}
	}

	// red dots: an item or a skill of the selected champion can be upgraded now
	public void CheckAlarm()
	{
		CheckItemGuide();

		ChampionInfo c = Global.MySelectedChampion;
		bool available = false;
		// Stops at the first skill that allows upgrades and has enough cards and IP.
		for (int i = 0; i < Global.Skill_Data[c.index].Count && !available; i++)
		{
			// IP price is 500 per next level, tripled for skill 3. For example, skill 3 at level 1
			// costs 500 × 2 × 3 = 3000.
			int price = 500 * (c.skill_levels[i] + 1) * (i == 3 ? 3 : 1);
			available = Global.Skill_Data[c.index][i].available_upgrade && c.skill_Cards[i] >= c.CheckNeedSkillCards(i) && Global.pData.ip >= price;
		}
		// The light version never shows the skill dot.
		Alarm_Skill.SetActive(available && !Global.global.isLightVersion);
	}

	public void CheckItemGuide()
	{
		bool available = false;
		for (int i = 0; i < Global.AllItem.Count && !available; i++)
		{
			ItemData item = Global.AllItem[i];
			// Tier 3 items are skipped. An item qualifies when its owned cards reach CheckNeedEXP
			// and IP covers SetUpgradePrice.
			available = item.tier != 3 && Global.GetMyItemListInfo(item.type)[item.index].currentCard >= item.CheckNeedEXP() && Global.pData.ip >= item.SetUpgradePrice();
		}
		Alarm_Item.SetActive(available && !Global.global.isLightVersion);
	}

	// the battle button: a solo fight against the saved AI
	public void StartSoloGame()
	{
		GameEngine.mode = GameEngine.GameMode.Solo;
		UnityEngine.SceneManagement.SceneManager.LoadScene("GameScene");
	}

	// the farming toggle, kept in PlayerPrefs "Farming"
	public void FarmingMode()
	{
		Global.bFarmingMode = !Global.bFarmingMode;
		// bool.ToString stores "True" or "False".
		PlayerPrefs.SetString("Farming", Global.bFarmingMode.ToString());
	}

	// the ranked and friend battle buttons of the home screen
	public void OpenPVP()
	{
		Global.OpenUI(PVPPopup);
	}

	public void OpenFriendRoom()
	{
		Global.OpenUI(PVP_Friend_Room);
	}

	// an opponent was found: accept or decline within 10 s
	public void Matching_PVP()
	{
		// The accept countdown is reset to 10 seconds before each showing.
		MatchingPanel.GetComponent<PVP_MatchingPanel>().matchingTime = 10f;
		Global.OpenUI(MatchingPanel);
	}

	// accepted a ranked match against the stored or AI build
	public void AcceptForLoadAI_PVP()
	{
		GameEngine.mode = GameEngine.GameMode.PVP_AI;
		// Searching for a player is ended before the fight loads.
		Global.bSearchingPlayer = false;
		UnityEngine.SceneManagement.SceneManager.LoadScene("GameScene");
	}
}
