// The battle scene: GameEngine with its HUD, result and popup panels, the joysticks, the aim arrows and the cameras.
using UnityEngine;

public static partial class Scenes
{
	static partial void GameScene()
	{
		// The main camera is a bare root object. Everything the UI draws goes under the separate
		// "Camera" object that carries UICamera.
		new GameObject("Main Camera").AddComponent<Camera>().orthographicSize = 10f;

		var engineObj = new GameObject("GameEngine");
		engineObj.AddComponent<AudioSource>();
		GameEngine ge = engineObj.AddComponent<GameEngine>();

		var cam = new GameObject("Camera");
		cam.AddComponent<Camera>();
		cam.AddComponent<UICamera>();
		Node(cam, "NoticeArea");

		// Index 0 is player one's HUD and index 1 player two's. The second root starts inactive,
		// so its buttons, labels and joystick begin hidden with it.
		ge.Player_UI = new[] { Node(cam, "Player_UI_1"), Node(cam, "Player_UI_2", false) };
		string[] keys = { "Q", "W", "E", "R" };
		ge.Player_1_Skills = new UIButton[4];
		ge.Player_2_Skills = new UIButton[4];
		ge.Player_1_SkillCooltime = new UILabel[4];
		ge.Player_2_SkillCooltime = new UILabel[4];
		// Each index follows the keys order Q, W, E, R, so entry i of both skill arrays and both
		// cooldown arrays is the same skill. Only player one's buttons get SkillButton_Press.
		for (int i = 0; i < 4; i++)
		{
			ge.Player_1_Skills[i] = Button(ge.Player_UI[0], "Player_" + keys[i] + "_Skill");
			ge.Player_1_Skills[i].gameObject.AddComponent<SkillButton_Press>();
			ge.Player_1_SkillCooltime[i] = Add<UILabel>(ge.Player_1_Skills[i].gameObject, "Cooltime", false);
			ge.Player_2_Skills[i] = Button(ge.Player_UI[1], "Player2_" + keys[i] + "_Skill");
			ge.Player_2_SkillCooltime[i] = Add<UILabel>(ge.Player_2_Skills[i].gameObject, "Cooltime", false);
		}
		ge.Joysticks = new[] { Add<UIJoystick>(ge.Player_UI[0], "Joystick_1"), Add<UIJoystick>(ge.Player_UI[1], "Joystick_2") };
		// The aim markers are root objects, not under the UI camera. They start inactive, and
		// GameEngine keeps only their transforms.
		ge.Player_Aim = new[] { Add<SpriteRenderer>(null, "Player_Aim_1", false).transform, Add<SpriteRenderer>(null, "Player_Aim_2", false).transform };
		ge.txt_fps = Add<UILabel>(cam, "txt_fps", false);

		// The victory and defeat panels are inactive popups, each button's label sits under its
		// button, and both exit buttons carry a label named txt_recall.
		ge.Win_Panel = Popup(cam, "Panel_Victory");
		ge.btn_Next = Node(ge.Win_Panel, "btn_Next");
		ge.txt_next = Add<UILabel>(ge.btn_Next, "txt_next");
		ge.btn_Exit_Win = Node(ge.Win_Panel, "btn_Exit_Win");
		ge.txt_recall_1 = Add<UILabel>(ge.btn_Exit_Win, "txt_recall");
		ge.Lose_Panel = Popup(cam, "Panel_Defeat");
		ge.btn_Continue = Node(ge.Lose_Panel, "btn_Continue");
		ge.txt_continue = Add<UILabel>(ge.btn_Continue, "txt_continue");
		ge.btn_Exit_Lose = Node(ge.Lose_Panel, "btn_Exit_Lose");
		ge.txt_recall_2 = Add<UILabel>(ge.btn_Exit_Lose, "txt_recall");

		GameObject reward = ge.Reward_Panel = Popup(cam, "Reward_Panel");
		ge.txt_rewards = Add<UILabel>(reward, "txt_rewards");
		ge.img_portrait = Add<UISprite>(reward, "img_portrait");
		ge.txt_ChampName = Add<UILabel>(reward, "txt_ChampName");
		ge.txt_ChampLevel = Add<UILabel>(reward, "txt_ChampLevel");
		ge.txt_ChampEXP = Add<UILabel>(reward, "txt_ChampEXP");
		ge.img_EXPGuage = Add<UISprite>(reward, "img_EXPGuage");
		ge.LevelUpEffect = Node(reward, "LevelUpEffect", false);
		// txt_ip, Gold_Reward, box_Reward and box_NotReward are children of reward_grid so the
		// grid lays them out. Of these, only txt_ip starts active.
		ge.reward_grid = Add<UIGrid>(reward, "reward_grid");
		ge.txt_ip = Add<UILabel>(ge.reward_grid.gameObject, "txt_ip");
		ge.Gold_Reward = Node(ge.reward_grid.gameObject, "Gold_Reward", false);
		ge.txt_gold = Add<UILabel>(ge.Gold_Reward, "txt_gold");
		ge.box_Reward = Node(ge.reward_grid.gameObject, "box_Reward", false);
		ge.txt_boxName = Add<UILabel>(ge.box_Reward, "txt_boxName");
		ge.img_Box = Add<UISprite>(ge.box_Reward, "img_Box");
		ge.btn_Upgrade = Node(ge.box_Reward, "btn_Upgrade");
		ge.txt_RewardUp = Add<UILabel>(ge.btn_Upgrade, "txt_RewardUp");
		ge.booking_Ad = Node(ge.box_Reward, "booking_Ad", false);
		ge.box_NotReward = Node(ge.reward_grid.gameObject, "box_NotReward", false);
		ge.txt_fullBox = Add<UILabel>(ge.box_NotReward, "txt_fullBox");
		ge.txt_noSlot = Add<UILabel>(ge.box_NotReward, "txt_noSlot");
		ge.notice_grid = Add<UIGrid>(reward, "notice_grid");
		ge.notice = new GameObject[4];
		ge.txt_notice = new UILabel[4];
		// Four inactive rows, notice_0 to notice_3, where notice[i] and txt_notice[i] pair by
		// index.
		for (int i = 0; i < 4; i++)
		{
			ge.notice[i] = Node(ge.notice_grid.gameObject, "notice_" + i, false);
			ge.txt_notice[i] = Add<UILabel>(ge.notice[i], "txt_notice");
		}

		ge.Popup_Pause = Popup(cam, "PausePopup");
		ge.txt_tips = Add<UILabel>(ge.Popup_Pause, "txt_tips");
		ge.Exit_Popup = Popup(cam, "Popup_Exit");
		ge.txt_Exit = Add<UILabel>(ge.Exit_Popup, "txt_Exit");
		ge.txt_Exit_Yes = Add<UILabel>(ge.Exit_Popup, "txt_Exit_Yes");
		ge.txt_Exit_No = Add<UILabel>(ge.Exit_Popup, "txt_Exit_No");

		ge.AI_BattlePanel = Popup(cam, "AI_BattlePanel");
		// Index 0 is the opponent's card (AI_Status) and index 1 the player's own (My_Status).
		ge.AI_Battle_Status = new[] { BStatus<BattlePanel_Status>(ge.AI_BattlePanel, "AI_Status"), BStatus<BattlePanel_Status>(ge.AI_BattlePanel, "My_Status") };
		ge.pvp_loadPanel = Node(cam, "pvp_loadPanel", false);
		// The tween is added disabled so it does not fade the panel until something enables it.
		ge.pvp_loadPanel.AddComponent<TweenAlpha>().enabled = false;
		ge.load_info = new[] { BStatus<PVP_LoadingInfo>(ge.pvp_loadPanel, "load_info_0"), BStatus<PVP_LoadingInfo>(ge.pvp_loadPanel, "load_info_1") };
		ge.NetworkLoading = Node(cam, "NetworkLoading", false);
	}

	// A champion card with six item slots (BattlePanel_Status or PVP_LoadingInfo).
	static T BStatus<T>(GameObject parent, string name) where T : Component
	{
		// The two arrays are set by reflection, so every T must declare public fields named
		// img_items and txt_itemLevel. Otherwise GetField returns null and SetValue throws. Six
		// entries match the six equip slots of a Champion.
		T s = Add<T>(parent, name);
		var items = new UISprite[6];
		var levels = new UILabel[6];
		typeof(T).GetField("img_items").SetValue(s, items);
		typeof(T).GetField("txt_itemLevel").SetValue(s, levels);
		return s;
	}
}
