// The main menu scene and the UI prefabs it uses: what MainScene.unity and the UI prefab files would hold.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Builds two cameras: a root Main Camera with UICamera_Scaler, and a UI camera under "UI Root"
	/// with orthographic size 1. ScalableCamera on the root scales the UI camera against a 1280 by
	/// 720 base.
	/// </summary>
	static partial void MainScene()
	{
		var mainCam = Node(null, "Main Camera");
		mainCam.AddComponent<Camera>();
		mainCam.AddComponent<UICamera_Scaler>();

		var root = Node(null, "UI Root");
		var ui = Node(root, "Camera");
		var cam = ui.AddComponent<Camera>();
		cam.orthographicSize = 1f;
		ui.AddComponent<UICamera>();
		var scaler = root.AddComponent<ScalableCamera>();
		scaler.cam = cam;
		scaler.UI_Camera = true;
		scaler.baseWidth = 1280;
		scaler.baseHeight = 720;
		Node(ui, "NoticeArea");

		var ui_go = Node(ui, "UIManager");
		var m = ui_go.AddComponent<UIManager>();
		ui_go.AddComponent<AudioSource>();

		// bottom menu: tab buttons and their panels
		var menu = Node(ui, "Menu");
		// Tabs[i] is the button under Menu, and MainUI[i] is its panel directly under the UI
		// camera. Only MainUI[0] (Home) starts active, so Home is the panel shown first.
		string[] tabs = { "Home", "Items", "Skills", "Shop" };
		m.Tabs = new GameObject[4];
		m.MainUI = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			m.Tabs[i] = Node(menu, "btn_" + tabs[i]);
			m.MainUI[i] = Node(ui, tabs[i], i == 0);
		}

		// home: champion, stats, equipped items, reward boxes, champion carousel
		GameObject home = m.MainUI[0];
		// The stat panel and item slots hang off the UI camera, not the Home panel, so
		// deactivating a MainUI panel does not hide them.
		m.c_info = Add<ChampionStatInfo>(ui, "ChampionStat");
		m.Champ_Item = new Champ_EquipSlot[6];
		// Slot i gets index i, matching the six entries of Champion.equip. Its level label sits
		// under an img_Level node inside ItemSlot.
		for (int i = 0; i < 6; i++)
		{
			m.Champ_Item[i] = Add<Champ_EquipSlot>(ui, "ItemSlot_" + i);
			m.Champ_Item[i].index = i;
			m.Champ_Item[i].Empty = Add<UISprite>(m.Champ_Item[i].gameObject, "Empty").gameObject;
			m.Champ_Item[i].ItemSlot = Node(m.Champ_Item[i].gameObject, "ItemSlot");
			m.Champ_Item[i].img_Item = Add<UISprite>(m.Champ_Item[i].ItemSlot, "img_Item");
			m.Champ_Item[i].txt_Level = Add<UILabel>(Node(m.Champ_Item[i].ItemSlot, "img_Level"), "txt_Level");
		}
		m.RewardBox = new RewardBox[4];
		// Each reward box carries its own index, plus a UIButton and UISprite on the same object.
		for (int i = 0; i < 4; i++)
		{
			m.RewardBox[i] = Add<RewardBox>(home, "RewardBox_" + i);
			m.RewardBox[i].index = i;
			m.RewardBox[i].gameObject.AddComponent<UIButton>();
			m.RewardBox[i].gameObject.AddComponent<UISprite>();
		}
		m.CharacterScroll = Add<UIScrollView>(home, "CharacterScroll", false);
		m.CharacterList = new List<SelectScroll_Object>();
		// Seven entries, 250 units apart on x, so Champ_3 sits at x = 750. Each 200-wide collider
		// leaves a 50-unit gap to its neighbour.
		for (int i = 0; i < 7; i++)
		{
			var c = Add<SelectScroll_Object>(m.CharacterScroll.gameObject, "Champ_" + i);
			c.index = i;
			c.transform.localPosition = new Vector3(i * 250, 0, 0);
			c.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(200, 200);
			m.CharacterList.Add(c);
		}
		// Index 0 selects a champion, 1 marks the selected one and 2 buys one. All start inactive,
		// and the price and Get labels are built under the buy button.
		string[] listButtons = { "btn_SelectChamp", "btn_SelectedChamp", "btn_BuyChamp" };
		m.CharacterListButton = new GameObject[3];
		for (int i = 0; i < 3; i++)
			m.CharacterListButton[i] = Node(home, listButtons[i], false);
		var select = Add<ScrollingSelect>(home, "SelectCollider");
		select.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(50, 200);
		select.txt_CharacterPrice = Add<UILabel>(m.CharacterListButton[2], "txt_CharacterPrice");
		select.txt_Get = Add<UILabel>(m.CharacterListButton[2], "txt_Get");
		m.ListArrow_R = Node(home, "ListArrow_R", false);
		m.ListArrow_L = Node(home, "ListArrow_L", false);
		m.btn_ListClose = Node(home, "btn_ListClose", false);

		// items tab
		var equip = m.MainUI[1].AddComponent<EquipmentUI>();
		// Equipment filter tabs, in this order, as equip.Tabs[0] to [4].
		string[] equipTabs = { "btn_All", "btn_AD", "btn_AP", "btn_Armor", "btn_Acc" };
		equip.Tabs = new GameObject[5];
		for (int i = 0; i < 5; i++)
			equip.Tabs[i] = Node(m.MainUI[1], equipTabs[i]);
		equip.btn_Equip = Button(m.MainUI[1], "btn_Equip");
		equip.btn_Upgrade = Button(m.MainUI[1], "btn_Upgrade");

		// skills tab
		for (int i = 0; i < 4; i++)
			Add<SkillUpgrade>(m.MainUI[2], "Skill_" + i).index = i;

		// shop tab
		var shop = m.MainUI[3].AddComponent<Shop>();
		// Four entries per array, but only btn_ItemList is filled here. Its buttons are named "0"
		// to "3", while the HextechBox nodes count from 1 to 4.
		shop.txt_BoxName = new UILabel[4];
		shop.img_ItemList = new UISprite[4];
		shop.txt_ItemListName = new UILabel[4];
		shop.txt_ItemListPrice = new UILabel[4];
		shop.btn_ItemList = new UIButton[4];
		for (int i = 0; i < 4; i++)
		{
			Node(m.MainUI[3], "HextechBox_" + (i + 1));
			shop.btn_ItemList[i] = Button(m.MainUI[3], i.ToString());
			shop.btn_ItemList[i].gameObject.AddComponent<UIButtonScale>();
		}

		// popups
		m.GetItem_Panel = Popup(ui, "GetItem_Panel");
		var getItem = m.GetItem_Panel.AddComponent<GetItemPanel>();
		getItem.btn_Open = Button(m.GetItem_Panel, "btn_Open").gameObject;
		getItem.txt_Open = Add<UILabel>(getItem.btn_Open, "txt_Open");
		getItem.txt_Price = Add<UILabel>(getItem.btn_Open, "txt_Price");
		getItem.btn_AD = Button(m.GetItem_Panel, "btn_AD").gameObject;
		m.Popup_ChampInfo = Popup(ui, "ChampInfo");
		// Seven illustration slots, the same count as the champion carousel entries.
		m.Popup_ChampInfo.AddComponent<Champion_Info>().illust_sprite = new Sprite[7];

		m.MatchingPanel = Popup(ui, "Popup_MatchingPVP");
		var matching = m.MatchingPanel.AddComponent<PVP_MatchingPanel>();
		matching.btn_Accept = Button(m.MatchingPanel, "btn_Accept");
		matching.btn_Decline = Button(m.MatchingPanel, "btn_Decline");
		m.PVPPopup = Popup(ui, "Popup_PVP");
		var pvp = m.PVPPopup.AddComponent<PVP_Popup>();
		// The PVP popup shares the very same Accept and Decline buttons that live under the
		// matching panel, so both components act on one pair of objects.
		pvp.btn_Accept = matching.btn_Accept;
		pvp.btn_Decline = matching.btn_Decline;
		pvp.btn_Search = Node(m.PVPPopup, "btn_Search");
		// lightver starts inactive under btn_Search and holds the search and price labels. The
		// cancel button and the timer also start hidden.
		pvp.lightver = Node(pvp.btn_Search, "lightver", false);
		pvp.txt_Search_lightver = Add<UILabel>(pvp.lightver, "txt_Search_lightver");
		pvp.txt_price = Add<UILabel>(pvp.lightver, "txt_price");
		pvp.btn_Cancel = Node(m.PVPPopup, "btn_Cancel", false);
		pvp.txt_Cancel = Add<UILabel>(pvp.btn_Cancel, "txt_Cancel");
		pvp.txt_SearchingTimer = Add<UILabel>(m.PVPPopup, "txt_SearchingTimer", false);
		m.PVP_Friend_Room = Popup(ui, "PVP_Friend_Room");
		var friend = m.PVP_Friend_Room.AddComponent<PVP_Friend>();
		friend.friend_buttons = Node(m.PVP_Friend_Room, "friend_buttons");
		friend.txt_join = Add<UILabel>(Node(friend.friend_buttons, "btn_Join"), "txt_join");
		friend.txt_create = Add<UILabel>(Node(friend.friend_buttons, "btn_Create"), "txt_create");
		friend.btn_Cancel = Node(m.PVP_Friend_Room, "btn_Cancel", false);
		friend.txt_cancel = Add<UILabel>(friend.btn_Cancel, "txt_cancel");

		m.Exit_Popup = Popup(ui, "Exit_Popup");
		m.txt_Exit = Add<UILabel>(m.Exit_Popup, "txt_Exit");
		m.txt_Exit_Yes = Add<UILabel>(Node(m.Exit_Popup, "btn_Yes"), "txt_Exit_Yes");
		m.txt_Exit_No = Add<UILabel>(Node(m.Exit_Popup, "btn_No"), "txt_Exit_No");
		m.Loading = Popup(ui, "Loading");

		m.Popup_Daily = Popup(ui, "DailyReward");
		m.Popup_Daily.AddComponent<DailyReward>();

		m.Popup_Settings = Popup(ui, "Settings");
		var settings = m.Popup_Settings.AddComponent<Settings>();
		settings.txt_Settings = new UILabel[10];
		// Button adds a UISprite beside the UIButton, which is what GetComponent<UISprite> finds
		// for BGM and Notify.
		settings.BGM = Button(m.Popup_Settings, "btn_Sound").GetComponent<UISprite>();
		settings.Notify = Button(m.Popup_Settings, "btn_Notify").GetComponent<UISprite>();
		settings.LanguagePanel = Popup(m.Popup_Settings, "LanguagePanel");
		Node(settings.LanguagePanel, "ko");
		Node(settings.LanguagePanel, "en");
		var grid = Add<UIGrid>(m.Popup_Settings, "RecommendGrid");
		// Recommend_0 gets 30 RP and Recommend_1 to 4 get 20 each. Every entry keeps a reference
		// to the shared grid.
		int[] recommendRP = { 30, 20, 20, 20, 20 };
		for (int i = 0; i < 5; i++)
		{
			var r = Add<RecommendGame>(grid.gameObject, "Recommend_" + i);
			r.index = i;
			r.rp = recommendRP[i];
			r.grid = grid;
		}
	}

	/// <summary>
	/// Each prefab is a function keyed by its resource path, so every lookup that invokes it builds
	/// a fresh object.
	/// </summary>
	static partial void RegisterUIPrefabs()
	{
		Engine.Prefabs["Prefabs/UI_Prefabs/Notice"] = () => Add<NoticeAlarm>(null, "Notice").gameObject;
		// the warning the integrity check shows: its text is part of the prefab
		Engine.Prefabs["Prefabs/UI_Prefabs/Popup_Warning"] = () =>
		{
			var go = new GameObject("Popup_Warning");
			Add<UILabel>(go, "txt_warning").text = "Your save data has been tampered with. The game cannot continue.";
			return go;
		};
		Engine.Prefabs["Prefabs/UI_Prefabs/Item"] = () => Add<Equip_ItemList_Slot>(null, "Item").gameObject;
		// one reward of an opened box: its picture, name and amount
		Engine.Prefabs["Prefabs/UI_Prefabs/BoxReward"] = () =>
		{
			// The BoxReward root carries the picture sprite, with the name and amount labels as
			// its children.
			var go = Add<UISprite>(null, "BoxReward").gameObject;
			Add<UILabel>(go, "txt_Name");
			Add<UILabel>(go, "txt_Amount");
			return go;
		};
	}
}
