// The battle scene: GameEngine with its HUD, result and popup panels, the joysticks, the aim arrows and the cameras.
using UnityEngine;

public static partial class Scenes
{
	static T BAdd<T>(GameObject parent, string name, bool active = true) where T : Component
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		go.SetActive(active);
		return typeof(T) == typeof(Transform) ? (T)(Component)go.transform : go.AddComponent<T>();
	}

	static GameObject BNode(GameObject parent, string name, bool active = true) => BAdd<Transform>(parent, name, active).gameObject;

	static GameObject BPopup(GameObject parent, string name) => BAdd<UIPanel>(parent, name, false).gameObject;

	static partial void GameScene()
	{
		new GameObject("Main Camera").AddComponent<Camera>().orthographicSize = 10f;

		var engineObj = new GameObject("GameEngine");
		engineObj.AddComponent<AudioSource>();
		GameEngine ge = engineObj.AddComponent<GameEngine>();

		var cam = new GameObject("Camera");
		cam.AddComponent<Camera>();
		cam.AddComponent<UICamera>();
		BNode(cam, "NoticeArea");

		ge.Player_UI = new[] { BNode(cam, "Player_UI_1"), BNode(cam, "Player_UI_2", false) };
		string[] keys = { "Q", "W", "E", "R" };
		ge.Player_1_Skills = new UIButton[4];
		ge.Player_2_Skills = new UIButton[4];
		ge.Player_1_SkillCooltime = new UILabel[4];
		ge.Player_2_SkillCooltime = new UILabel[4];
		for (int i = 0; i < 4; i++)
		{
			ge.Player_1_Skills[i] = BAdd<UIButton>(ge.Player_UI[0], "Player_" + keys[i] + "_Skill");
			ge.Player_1_Skills[i].gameObject.AddComponent<UISprite>();
			ge.Player_1_Skills[i].gameObject.AddComponent<SkillButton_Press>();
			ge.Player_1_SkillCooltime[i] = BAdd<UILabel>(ge.Player_1_Skills[i].gameObject, "Cooltime", false);
			ge.Player_2_Skills[i] = BAdd<UIButton>(ge.Player_UI[1], "Player2_" + keys[i] + "_Skill");
			ge.Player_2_Skills[i].gameObject.AddComponent<UISprite>();
			ge.Player_2_SkillCooltime[i] = BAdd<UILabel>(ge.Player_2_Skills[i].gameObject, "Cooltime", false);
		}
		ge.Joysticks = new[] { BAdd<UIJoystick>(ge.Player_UI[0], "Joystick_1"), BAdd<UIJoystick>(ge.Player_UI[1], "Joystick_2") };
		ge.Player_Aim = new Transform[2];
		for (int i = 0; i < 2; i++)
		{
			var aim = new GameObject("Player_Aim_" + (i + 1));
			aim.AddComponent<SpriteRenderer>();
			aim.SetActive(false);
			ge.Player_Aim[i] = aim.transform;
		}
		ge.txt_Timer = BAdd<UILabel>(cam, "txt_Timer");
		ge.txt_fps = BAdd<UILabel>(cam, "txt_fps", false);

		ge.Win_Panel = BPopup(cam, "Panel_Victory");
		ge.btn_Next = BNode(ge.Win_Panel, "btn_Next");
		ge.txt_next = BAdd<UILabel>(ge.btn_Next, "txt_next");
		ge.btn_Exit_Win = BNode(ge.Win_Panel, "btn_Exit_Win");
		ge.txt_recall_1 = BAdd<UILabel>(ge.btn_Exit_Win, "txt_recall");
		ge.Lose_Panel = BPopup(cam, "Panel_Defeat");
		ge.btn_Continue = BNode(ge.Lose_Panel, "btn_Continue");
		ge.txt_continue = BAdd<UILabel>(ge.btn_Continue, "txt_continue");
		ge.btn_Exit_Lose = BNode(ge.Lose_Panel, "btn_Exit_Lose");
		ge.txt_recall_2 = BAdd<UILabel>(ge.btn_Exit_Lose, "txt_recall");

		GameObject reward = ge.Reward_Panel = BPopup(cam, "Reward_Panel");
		ge.txt_rewards = BAdd<UILabel>(reward, "txt_rewards");
		ge.img_portrait = BAdd<UISprite>(reward, "img_portrait");
		ge.txt_ChampName = BAdd<UILabel>(reward, "txt_ChampName");
		ge.txt_ChampLevel = BAdd<UILabel>(reward, "txt_ChampLevel");
		ge.txt_ChampEXP = BAdd<UILabel>(reward, "txt_ChampEXP");
		ge.img_EXPGuage = BAdd<UISprite>(reward, "img_EXPGuage");
		ge.LevelUpEffect = BNode(reward, "LevelUpEffect", false);
		ge.reward_grid = BAdd<UIGrid>(reward, "reward_grid");
		ge.txt_ip = BAdd<UILabel>(ge.reward_grid.gameObject, "txt_ip");
		ge.Gold_Reward = BNode(ge.reward_grid.gameObject, "Gold_Reward", false);
		ge.txt_gold = BAdd<UILabel>(ge.Gold_Reward, "txt_gold");
		ge.box_Reward = BNode(ge.reward_grid.gameObject, "box_Reward", false);
		ge.txt_boxName = BAdd<UILabel>(ge.box_Reward, "txt_boxName");
		ge.img_Box = BAdd<UISprite>(ge.box_Reward, "img_Box");
		ge.btn_Upgrade = BNode(ge.box_Reward, "btn_Upgrade");
		ge.txt_RewardUp = BAdd<UILabel>(ge.btn_Upgrade, "txt_RewardUp");
		ge.booking_Ad = BNode(ge.box_Reward, "booking_Ad", false);
		ge.box_NotReward = BNode(ge.reward_grid.gameObject, "box_NotReward", false);
		ge.txt_fullBox = BAdd<UILabel>(ge.box_NotReward, "txt_fullBox");
		ge.txt_noSlot = BAdd<UILabel>(ge.box_NotReward, "txt_noSlot");
		ge.notice_grid = BAdd<UIGrid>(reward, "notice_grid");
		ge.notice = new GameObject[4];
		ge.txt_notice = new UILabel[4];
		for (int i = 0; i < 4; i++)
		{
			ge.notice[i] = BNode(ge.notice_grid.gameObject, "notice_" + i, false);
			ge.txt_notice[i] = BAdd<UILabel>(ge.notice[i], "txt_notice");
		}

		ge.Popup_Pause = BPopup(cam, "PausePopup");
		ge.txt_tips = BAdd<UILabel>(ge.Popup_Pause, "txt_tips");
		ge.Exit_Popup = BPopup(cam, "Popup_Exit");
		ge.txt_Exit = BAdd<UILabel>(ge.Exit_Popup, "txt_Exit");
		ge.txt_Exit_Yes = BAdd<UILabel>(ge.Exit_Popup, "txt_Exit_Yes");
		ge.txt_Exit_No = BAdd<UILabel>(ge.Exit_Popup, "txt_Exit_No");

		ge.AI_BattlePanel = BPopup(cam, "AI_BattlePanel");
		ge.AI_Battle_Status = new[] { BStatus<BattlePanel_Status>(ge.AI_BattlePanel, "AI_Status"), BStatus<BattlePanel_Status>(ge.AI_BattlePanel, "My_Status") };
		ge.pvp_loadPanel = BNode(cam, "pvp_loadPanel", false);
		ge.pvp_loadPanel.AddComponent<TweenAlpha>().enabled = false;
		ge.load_info = new[] { BStatus<PVP_LoadingInfo>(ge.pvp_loadPanel, "load_info_0"), BStatus<PVP_LoadingInfo>(ge.pvp_loadPanel, "load_info_1") };
		ge.NetworkLoading = BNode(cam, "NetworkLoading", false);
	}

	// A champion card with six item slots (BattlePanel_Status or PVP_LoadingInfo).
	static T BStatus<T>(GameObject parent, string name) where T : Component
	{
		T s = BAdd<T>(parent, name);
		var items = new UISprite[6];
		var levels = new UILabel[6];
		typeof(T).GetField("img_items").SetValue(s, items);
		typeof(T).GetField("txt_itemLevel").SetValue(s, levels);
		return s;
	}
}
