// The main menu scene and the UI prefabs it uses: what MainScene.unity and the UI prefab files would hold.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static GameObject MsObj(Transform parent, string name, bool active = true)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		go.SetActive(active);
		return go;
	}

	static T MsAdd<T>(Transform parent, string name, bool active = true) where T : Component => MsObj(parent, name, active).AddComponent<T>();

	// A button NGUI can tint: UIButton with its UISprite.
	static UIButton MsButton(Transform parent, string name)
	{
		var b = MsAdd<UIButton>(parent, name);
		b.gameObject.AddComponent<UISprite>();
		return b;
	}

	// A popup Global.OpenUI can open: inactive, with a UIPanel.
	static GameObject MsPopup(Transform parent, string name)
	{
		var go = MsObj(parent, name, false);
		go.AddComponent<UIPanel>();
		return go;
	}

	static partial void MainScene()
	{
		var mainCam = MsObj(null, "Main Camera");
		mainCam.AddComponent<Camera>();
		mainCam.AddComponent<UICamera_Scaler>();

		var root = MsObj(null, "UI Root");
		var camGo = MsObj(root.transform, "Camera");
		var cam = camGo.AddComponent<Camera>();
		cam.orthographicSize = 1f;
		camGo.AddComponent<UICamera>();
		var scaler = root.AddComponent<ScalableCamera>();
		scaler.cam = cam;
		scaler.UI_Camera = true;
		scaler.baseWidth = 1280;
		scaler.baseHeight = 720;
		Transform ui = camGo.transform;
		MsObj(ui, "NoticeArea");

		var ui_go = MsObj(ui, "UIManager");
		var m = ui_go.AddComponent<UIManager>();
		ui_go.AddComponent<AudioSource>();

		// bottom menu: tab buttons and their panels
		var menu = MsObj(ui, "Menu").transform;
		string[] tabs = { "Home", "Items", "Skills", "Shop" };
		m.Tabs = new GameObject[4];
		m.MainUI = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			m.Tabs[i] = MsObj(menu, "btn_" + tabs[i]);
			m.MainUI[i] = MsObj(ui, tabs[i], i == 0);
		}

		// home: champion, stats, equipped items, reward boxes, champion carousel
		Transform home = m.MainUI[0].transform;
		m.c_info = MsAdd<ChampionStatInfo>(ui, "ChampionStat");
		m.Champ_Item = new Champ_EquipSlot[6];
		for (int i = 0; i < 6; i++)
		{
			m.Champ_Item[i] = MsAdd<Champ_EquipSlot>(ui, "ItemSlot_" + i);
			m.Champ_Item[i].index = i;
			m.Champ_Item[i].Empty = MsAdd<UISprite>(m.Champ_Item[i].transform, "Empty").gameObject;
			m.Champ_Item[i].ItemSlot = MsObj(m.Champ_Item[i].transform, "ItemSlot");
			m.Champ_Item[i].img_Item = MsAdd<UISprite>(m.Champ_Item[i].ItemSlot.transform, "img_Item");
			m.Champ_Item[i].txt_Level = MsAdd<UILabel>(MsObj(m.Champ_Item[i].ItemSlot.transform, "img_Level").transform, "txt_Level");
		}
		m.RewardBox = new RewardBox[4];
		for (int i = 0; i < 4; i++)
		{
			m.RewardBox[i] = MsAdd<RewardBox>(home, "RewardBox_" + i);
			m.RewardBox[i].index = i;
			m.RewardBox[i].gameObject.AddComponent<UIButton>();
			m.RewardBox[i].gameObject.AddComponent<UISprite>();
		}
		m.CharacterScroll = MsAdd<UIScrollView>(home, "CharacterScroll", false);
		m.CharacterList = new List<SelectScroll_Object>();
		for (int i = 0; i < 7; i++)
		{
			var c = MsAdd<SelectScroll_Object>(m.CharacterScroll.transform, "Champ_" + i);
			c.index = i;
			c.transform.localPosition = new Vector3(i * 250, 0, 0);
			c.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(200, 200);
			m.CharacterList.Add(c);
		}
		string[] listButtons = { "btn_SelectChamp", "btn_SelectedChamp", "btn_BuyChamp" };
		m.CharacterListButton = new GameObject[3];
		for (int i = 0; i < 3; i++)
			m.CharacterListButton[i] = MsObj(home, listButtons[i], false);
		MsAdd<UILabel>(m.CharacterListButton[0].transform, "txt_Select").text = Global.Strings[35].text;
		MsAdd<UILabel>(m.CharacterListButton[1].transform, "txt_Selected").text = Global.Strings[36].text;
		var select = MsAdd<ScrollingSelect>(home, "SelectCollider");
		select.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(50, 200);
		select.txt_CharacterPrice = MsAdd<UILabel>(m.CharacterListButton[2].transform, "txt_CharacterPrice");
		select.txt_Get = MsAdd<UILabel>(m.CharacterListButton[2].transform, "txt_Get");
		m.ListArrow_R = MsObj(home, "ListArrow_R", false);
		m.ListArrow_L = MsObj(home, "ListArrow_L", false);
		m.btn_ListClose = MsObj(home, "btn_ListClose", false);

		// items tab
		var equip = m.MainUI[1].AddComponent<EquipmentUI>();
		string[] equipTabs = { "btn_All", "btn_AD", "btn_AP", "btn_Armor", "btn_Acc" };
		equip.Tabs = new GameObject[5];
		for (int i = 0; i < 5; i++)
			equip.Tabs[i] = MsObj(m.MainUI[1].transform, equipTabs[i]);
		equip.btn_Equip = MsButton(m.MainUI[1].transform, "btn_Equip");
		equip.btn_Upgrade = MsButton(m.MainUI[1].transform, "btn_Upgrade");

		// skills tab
		for (int i = 0; i < 4; i++)
			MsAdd<SkillUpgrade>(m.MainUI[2].transform, "Skill_" + i).index = i;

		// shop tab
		var shop = m.MainUI[3].AddComponent<Shop>();
		shop.txt_BoxName = new UILabel[4];
		shop.img_ItemList = new UISprite[4];
		shop.txt_ItemListName = new UILabel[4];
		shop.txt_ItemListPrice = new UILabel[4];
		shop.btn_ItemList = new UIButton[4];
		for (int i = 0; i < 4; i++)
		{
			MsObj(m.MainUI[3].transform, "HextechBox_" + (i + 1));
			shop.btn_ItemList[i] = MsButton(m.MainUI[3].transform, i.ToString());
			shop.btn_ItemList[i].gameObject.AddComponent<UIButtonScale>();
		}

		// popups
		m.GetItem_Panel = MsPopup(ui, "GetItem_Panel");
		var getItem = m.GetItem_Panel.AddComponent<GetItemPanel>();
		getItem.btn_Open = MsButton(m.GetItem_Panel.transform, "btn_Open").gameObject;
		getItem.txt_Open = MsAdd<UILabel>(getItem.btn_Open.transform, "txt_Open");
		getItem.txt_Price = MsAdd<UILabel>(getItem.btn_Open.transform, "txt_Price");
		getItem.btn_AD = MsButton(m.GetItem_Panel.transform, "btn_AD").gameObject;
		m.Popup_ChampInfo = MsPopup(ui, "ChampInfo");
		m.Popup_ChampInfo.AddComponent<Champion_Info>().illust_sprite = new Sprite[7];

		m.MatchingPanel = MsPopup(ui, "Popup_MatchingPVP");
		var matching = m.MatchingPanel.AddComponent<PVP_MatchingPanel>();
		matching.btn_Accept = MsButton(m.MatchingPanel.transform, "btn_Accept");
		matching.btn_Decline = MsButton(m.MatchingPanel.transform, "btn_Decline");
		m.PVPPopup = MsPopup(ui, "Popup_PVP");
		var pvp = m.PVPPopup.AddComponent<PVP_Popup>();
		pvp.btn_Accept = matching.btn_Accept;
		pvp.btn_Decline = matching.btn_Decline;
		pvp.btn_Search = MsObj(m.PVPPopup.transform, "btn_Search");
		pvp.lightver = MsObj(pvp.btn_Search.transform, "lightver", false);
		pvp.txt_Search_lightver = MsAdd<UILabel>(pvp.lightver.transform, "txt_Search_lightver");
		pvp.txt_price = MsAdd<UILabel>(pvp.lightver.transform, "txt_price");
		pvp.btn_Cancel = MsObj(m.PVPPopup.transform, "btn_Cancel", false);
		pvp.txt_Cancel = MsAdd<UILabel>(pvp.btn_Cancel.transform, "txt_Cancel");
		pvp.txt_SearchingTimer = MsAdd<UILabel>(m.PVPPopup.transform, "txt_SearchingTimer", false);
		m.PVP_Friend_Room = MsPopup(ui, "PVP_Friend_Room");
		var friend = m.PVP_Friend_Room.AddComponent<PVP_Friend>();
		friend.friend_buttons = MsObj(m.PVP_Friend_Room.transform, "friend_buttons");
		friend.txt_join = MsAdd<UILabel>(MsObj(friend.friend_buttons.transform, "btn_Join").transform, "txt_join");
		friend.txt_create = MsAdd<UILabel>(MsObj(friend.friend_buttons.transform, "btn_Create").transform, "txt_create");
		friend.btn_Cancel = MsObj(m.PVP_Friend_Room.transform, "btn_Cancel", false);
		friend.txt_cancel = MsAdd<UILabel>(friend.btn_Cancel.transform, "txt_cancel");

		m.Exit_Popup = MsPopup(ui, "Exit_Popup");
		m.txt_Exit = MsAdd<UILabel>(m.Exit_Popup.transform, "txt_Exit");
		m.txt_Exit_Yes = MsAdd<UILabel>(MsObj(m.Exit_Popup.transform, "btn_Yes").transform, "txt_Exit_Yes");
		m.txt_Exit_No = MsAdd<UILabel>(MsObj(m.Exit_Popup.transform, "btn_No").transform, "txt_Exit_No");
		m.Loading = MsPopup(ui, "Loading");

		m.Popup_Daily = MsPopup(ui, "DailyReward");
		m.Popup_Daily.AddComponent<DailyReward>();

		m.Popup_Settings = MsPopup(ui, "Settings");
		var settings = m.Popup_Settings.AddComponent<Settings>();
		settings.txt_Settings = new UILabel[10];
		settings.BGM = MsButton(m.Popup_Settings.transform, "btn_Sound").GetComponent<UISprite>();
		settings.Notify = MsButton(m.Popup_Settings.transform, "btn_Notify").GetComponent<UISprite>();
		settings.LanguagePanel = MsPopup(m.Popup_Settings.transform, "LanguagePanel");
		MsObj(settings.LanguagePanel.transform, "ko");
		MsObj(settings.LanguagePanel.transform, "en");
		var grid = MsAdd<UIGrid>(m.Popup_Settings.transform, "RecommendGrid");
		int[] recommendRP = { 30, 20, 20, 20, 20 };
		for (int i = 0; i < 5; i++)
		{
			var r = MsAdd<RecommendGame>(grid.transform, "Recommend_" + i);
			r.index = i;
			r.rp = recommendRP[i];
			r.grid = grid;
		}
	}

	static partial void RegisterUIPrefabs()
	{
		Engine.Prefabs["Prefabs/UI_Prefabs/Notice"] = () =>
		{
			var go = new GameObject("Notice");
			go.AddComponent<NoticeAlarm>();
			return go;
		};
		Engine.Prefabs["Prefabs/UI_Prefabs/Popup_Warning"] = () =>
		{
			var go = new GameObject("Popup_Warning");
			go.AddComponent<UIPanel>();
			MsAdd<UILabel>(go.transform, "txt_warning").text = "Your save data has been tampered with. The game cannot continue.";
			return go;
		};
		Engine.Prefabs["Prefabs/UI_Prefabs/Item"] = () =>
		{
			var go = new GameObject("Item");
			go.AddComponent<Equip_ItemList_Slot>();
			return go;
		};
		// one reward of an opened box: its picture, name and amount
		Engine.Prefabs["Prefabs/UI_Prefabs/BoxReward"] = () =>
		{
			var go = new GameObject("BoxReward");
			go.AddComponent<UISprite>();
			MsAdd<UILabel>(go.transform, "txt_Name");
			MsAdd<UILabel>(go.transform, "txt_Amount");
			return go;
		};
	}
}
