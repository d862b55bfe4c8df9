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
	public UILabel txt_ChampLevel;
	public UISprite img_ChampPortrait;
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
		uiManager = this;
		Global.current_scene = Global.CurrentScene.Main;
		Global.ListClear();
	}

	void Start()
	{
		GetComponent<AudioSource>().enabled = !Global.bMute;

		CheckGoods();

		txt_ChampName.text = Global.ChampName[Global.MySelectedChampion.index].text;
		txt_ChampLevel.text = "Lv." + Global.MySelectedChampion.level;
		img_ChampPortrait.spriteName = "portrait_" + Global.MySelectedChampion.index;
		c_info.champ = Global.MyChampion;
		c_info.CheckChampionStatus();
		CheckChampionsEquipment();

		for (int i = 0; i < RewardBox.Length; i++)
		{
			RewardBox[i].BoxSetting();
		}

		if (Global.pData.rpCooltime > 0)
		{
			TimeSpan span = TimeSpan.FromTicks(Global.pData.rpCooltime);
			txt_GetFreeRP_3.text = string.Format("{0:D2}:{1:D2}", span.Minutes, span.Seconds);
		}
		else
		{
			txt_GetFreeRP_3.text = Global.Strings[7].text + " 3";
		}

		txt_Exit.text = Global.Strings[107].text;
		txt_Exit_Yes.text = Global.Strings[101].text;
		txt_Exit_No.text = Global.Strings[102].text;

		Back();
		MainMenu(Tabs[0]);
		CheckAlarm();

		if (!Global.pData.bGet_Daily)
			Global.OpenUI(Popup_Daily);
	}

	public void CheckGoods()
	{
		txt_IP.text = Global.pData.ip.ToString();
		txt_RP.text = Global.pData.rp.ToString();
	}

	public void MainMenu(GameObject tab)
	{
		int n = Array.IndexOf(Tabs, tab);
		if (n < 0)
			return;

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
			Champ_Item[i].item = (equip == null || equip.index == 999) ? null : Global.PickItemData(equip);
			Champ_Item[i].Setting();
		}
	}

	// red dots: an item or a skill of the selected champion can be upgraded now
	public void CheckAlarm()
	{
		CheckItemGuide();

		ChampionInfo c = Global.MySelectedChampion;
		bool available = false;
		for (int i = 0; i < Global.Skill_Data[c.index].Count && !available; i++)
		{
			int price = 500 * (c.skill_levels[i] + 1) * (i == 3 ? 3 : 1);
			available = Global.Skill_Data[c.index][i].available_upgrade && c.skill_Cards[i] >= c.CheckNeedSkillCards(i) && Global.pData.ip >= price;
		}
		Alarm_Skill.SetActive(available && !Global.global.isLightVersion);
	}

	public void CheckItemGuide()
	{
		bool available = false;
		for (int i = 0; i < Global.AllItem.Count && !available; i++)
		{
			ItemData item = Global.AllItem[i];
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
		PlayerPrefs.SetString("Farming", Global.bFarmingMode.ToString());
	}

	public void Matching_PVP()
	{
		throw new NotImplementedException("issue 9");
	}

	public void AcceptForLoadAI_PVP()
	{
		throw new NotImplementedException("issue 9");
	}
}
