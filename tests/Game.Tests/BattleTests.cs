// Solo battle: start from the main screen, move, cast, the AI, hits, the crab, items, pause, exit and the result.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests
{
	static Player Me => GameEngine.Players[0];
	static Player Ai => GameEngine.Players[1];

	static void Battle(int me = 2, int ai = 2)
	{
		Game.Start();
		Game.SoloBattle(me, ai);
	}

	// No items, armour or shields on either side, so the damage rules can be read off exactly.
	static void Bare(Player p)
	{
		foreach (bool[] type in p.bEquipItem)
			Array.Clear(type);
		p.fThrons = 0f;
		p.fReduce_Damage = 0f;
		p.Shield_List.Clear();
		p.ad_Defence = p.ap_Defence = p.ad_Pierce = p.ap_Pierce = 0;
		p.C.ad_pierce_percent = p.C.ap_pierce_percent = 0f;
		p.C.lifesteal = 0f;
		p.C.ad_defence = p.C.ap_defence = p.C.ad_pierce = p.C.ap_pierce = 0;
		p.C.hp = p.MaxHP = p.CurrentHP = 10000;
	}

	[Fact]
	public void BattleButtonStartsSoloFightWithAiCrabAndTimer()
	{
		Game.Start(3);
		Champion ai = Global.pData.AI;
		Game.Call("UIManager.StartSoloGame");
		Game.Wait(1.5f);

		Assert.Equal("GameScene", Game.Scene);
		Assert.Equal(GameEngine.GameMode.Solo, GameEngine.mode);
		Assert.True(GameEngine.engine.bGameStart);
		Assert.False(Me.bAI);
		Assert.Equal(9, Me.gameObject.layer);
		Assert.True(Ai.bAI);
		Assert.Same(ai, Ai.C);
		Assert.Equal(Global.Characters[ai.index].GetComponent<Player>().C_Type, Ai.C_Type);
		Assert.True(GameEngine.engine.Creature.gameObject.activeInHierarchy);
		Assert.Equal(11, GameEngine.engine.Creature.gameObject.layer);
		Assert.Equal("02:58", Game.Label("txt_Timer"));
	}

	[Fact]
	public void KeysAndJoystickPressMoveTheChampionAndTheArrowSweeps()
	{
		Battle();
		float x = Me.transform.position.x;
		float angle = Me.Aim_Arrow.eulerAngles.z;
		Engine.HoldKey(KeyCode.RightArrow, 1f);
		Game.Wait(1f);
		Assert.True(Me.transform.position.x > x + 1f);
		Assert.NotEqual(angle, Me.Aim_Arrow.eulerAngles.z);

		x = Me.transform.position.x;
		Game.Call("Joystick_1.OnPress", true);
		Game.Call("Joystick_1.OnDrag", new Vector2(-5f, 0f));
		Game.Wait(0.5f);
		Assert.True(Me.transform.position.x < x - 1f);
		Game.Call("Joystick_1.OnPress", false);
		x = Me.transform.position.x;
		Game.Wait(0.5f);
		Assert.Equal(x, Me.transform.position.x);

		Engine.HoldKey(KeyCode.RightArrow, 20f);
		Game.Wait(8f);
		Assert.Equal(GameEngine.maxScreenSize, Me.transform.position.x);
	}

	[Fact]
	public void AiWalksAndCastsOnItsOwn()
	{
		Battle(ai: 4);
		float x = Ai.transform.position.x;
		Game.Wait(15f);
		Assert.NotEqual(x, Ai.transform.position.x);
		Assert.NotEmpty(Ai.Q_List.Concat(Ai.W_List));
		// each aim reads my last moves afresh
		Engine.HoldKey(KeyCode.RightArrow, 1f);
		Game.Wait(1f);
		Ai.AI_Aim();
		x = Ai.x;
		Ai.AI_Aim();
		Assert.True(x != 0f && Ai.x == x);
	}

	[Fact]
	public void BulletFliesThroughTriggersAndHitLowersHpOnBarAndLabelAndTheButtonShowsItsCooldown()
	{
		Battle(me: 4);
		Me.transform.position = new Vector3(-15f, -6.5f, 0f);
		Ai.transform.position = new Vector3(-15f, 6.5f, 0f);
		Ai.bRooted = true;
		Ai.fRootTime = 5f;
		GameEngine.engine.Creature.transform.position = new Vector3(15f, 0f, 0f);
		Game.Wait(0.1f);
		int hp = Ai.CurrentHP;
		Game.Call("Player_Q_Skill.OnPress", true);
		GameObject bolt = Me.Q_List[0];
		Assert.True(bolt.GetComponent<Bullet>().bShoot);
		Game.Wait(0.5f);

		Assert.True(Ai.CurrentHP < hp);
		Assert.False(bolt.activeSelf);
		Assert.Equal(Ai.CurrentHP.ToString(), Ai.HP_Bar.txt_HP.text);
		Assert.Equal((hp - Ai.CurrentHP).ToString(), Game.Label("Camera/DamageLabel(Clone)/text"));
		Assert.Equal(Me.SkillCooltime[0].ToString("N1"), Game.Label("Camera/Player_UI_1/Player_Q_Skill/Cooltime"));

		// the pool hands the same bolt out again
		Game.Call("Player_Q_Skill.OnPress", false);
		Game.Wait(Me.SkillCooltime[0] + 0.1f);
		Game.Call("Player_Q_Skill.OnPress", true);
		Assert.Single(Me.Q_List);
		Assert.True(bolt.activeSelf);
	}

	[Fact]
	public void DamageFollowsArmourPierceCritShieldsAndLifesteal()
	{
		Battle();
		Bare(Me);
		Bare(Ai);
		Ai.ad_Defence = 100;
		Me.ad_Pierce = 20;
		Ai.Damaged(100, 0, false, Me);
		Assert.Equal(10000 - 60, Ai.CurrentHP);

		Me.C.ad_pierce_percent = 0.5f;
		Ai.CurrentHP = 10000;
		Ai.Damaged(100, 0, false, Me);
		Assert.Equal(10000 - 85, Ai.CurrentHP);

		Ai.ap_Defence = Ai.C.ap_defence = 100;
		Ai.CurrentHP = 10000;
		Ai.Damaged(150, 1, false, Me);
		Assert.Equal(10000 - 75, Ai.CurrentHP);

		Ai.CurrentHP = 10000;
		Me.Crit_D = 2f;
		Ai.Damaged(100, 2, true, Me);
		Assert.Equal(10000 - 200, Ai.CurrentHP);

		Ai.CurrentHP = 10000;
		Ai.Shield_List.Add(new Shield(50, true, 5f, Shield.ShieldType.Hex));
		Ai.Damaged(30, 2, false, Me);
		Assert.Equal(10000, Ai.CurrentHP);
		Assert.Equal(20, Ai.nSpell_Shield_Current);
		Ai.Damaged(80, 1, false, Me);
		Assert.Equal(10000 - 20, Ai.CurrentHP);
		Assert.Empty(Ai.Shield_List);
		// a broken shield hands the rest of the blow to the next
		Ai.Shield_List.Add(new Shield(30, false, 5f, Shield.ShieldType.Sterak));
		Ai.Shield_List.Add(new Shield(100, false, 5f, Shield.ShieldType.Seraph));
		Ai.Damaged(50, 2, false, Me);
		Assert.Equal(10000 - 20, Ai.CurrentHP);
		Assert.Equal(80, Ai.Shield_List.Single().amount);

		Me.CurrentHP = 1000;
		Me.C.lifesteal = 0.5f;
		Ai.ad_Defence = 100;
		Ai.Damaged(100, 0, false, Me, true);
		Assert.Equal(1000 + 42, Me.CurrentHP);

		// with the blood item, lifesteal past full HP raises the blood shield beside another shield
		Me.bEquipItem[0][26] = true;
		Me.fBloodShieldStat = 300f;
		Me.CurrentHP = Me.MaxHP;
		Me.Shield_List.Add(new Shield(50, false, 5f, Shield.ShieldType.Sterak));
		Ai.Damaged(100, 0, false, Me, true);
		Assert.Contains(Me.Shield_List, sh => sh.type == Shield.ShieldType.Blood);
	}

	[Fact]
	public void KillingTheCrabGivesItsBuffAndItemsWorkInBattle()
	{
		Game.Start();
		Global.MySelectedChampion.equip[0] = new Item { type = 1, index = 22, level = 1 };
		Global.MySelectedChampion.equip[1] = new Item { type = 2, index = 0, level = 1 };
		Game.SoloBattle(0, 2);
		Player crab = GameEngine.engine.Creature.creature;
		Assert.True(crab.isCreature);
		float speed = Me.Speed;
		// the equipped gunblade (AP 22) heals 15% of the damage dealt, the crab's death 10% of the HP missing
		Assert.True(Me.bEquipItem[1][22]);
		Me.CurrentHP = 100;
		int dmg = crab.CurrentHP, hp = 100 + Mathf.CeilToInt(dmg * 0.15f);
		crab.Damaged(dmg, 2, false, Me);
		Game.Wait(0.1f);
		Assert.False(crab.gameObject.activeSelf);
		Assert.Equal(0.3f, Me.fCreatureSpeed);
		Assert.True(Me.Speed > speed);
		Assert.Equal(hp + (int)((Me.MaxHP - hp) * 0.1f), Me.CurrentHP);

		// Doran's Shield (armour 0) heals a tenth of its stat a second after a hit
		Ai.gameObject.SetActive(false);
		Me.Damaged(10, 2, false, Ai);
		hp = Me.CurrentHP;
		Game.Wait(0.5f);
		Assert.Equal(hp + Mathf.CeilToInt(Global.Item_Data[2][0].special_stat / 10), Me.CurrentHP);
	}

	[Fact]
	public void SlowingDraktharrAndLudenProcsHitTheCrabAndTheBoltStopsThere()
	{
		Game.Start();
		// Hextech Gunblade (slows), Draktharr and Luden's Echo
		Global.MySelectedChampion.equip[0] = new Item { type = 1, index = 22, level = 1 };
		Global.MySelectedChampion.equip[1] = new Item { type = 0, index = 18, level = 1 };
		Global.MySelectedChampion.equip[2] = new Item { type = 1, index = 13, level = 1 };
		Game.SoloBattle(0, 2);
		Player crab = GameEngine.engine.Creature.creature;
		// Luden's Echo charges as the champion walks
		Engine.HoldKey(KeyCode.RightArrow, 4f);
		Game.Wait(4f);
		Me.transform.position = new Vector3(-15f, -6.5f, 0f);
		Ai.transform.position = new Vector3(-15f, 6.5f, 0f);
		crab.transform.position = new Vector3(-15f, 0f, 0f);
		Ai.bRooted = crab.bRooted = true;
		Ai.fRootTime = crab.fRootTime = 5f;
		Game.Wait(0.1f);
		int hp = crab.CurrentHP, aiHp = Ai.CurrentHP;
		string log = Game.Printed(() =>
		{
			Game.Call("Player_Q_Skill.OnPress", true);
			Game.Wait(0.5f);
		});
		Assert.DoesNotContain("Exception", log);
		Assert.True(hp - crab.CurrentHP > 275 && crab.item_slow > 0 && Ai.CurrentHP == aiHp && Me.Ruden_Hit_Effect.activeSelf);
	}

	[Fact]
	public void PauseResumesByButtonAndEscapeAndDesertingCostsRating()
	{
		Battle();
		Game.Call("GameEngine.Pause");
		Assert.True(Game.Active("PausePopup"));
		Assert.Equal(0.001f, Time.timeScale);
		Engine.HoldKey(KeyCode.Escape, 0.05f);
		Game.Wait(0.1f);
		Assert.False(Game.Active("PausePopup"));
		Assert.Equal(1f, Time.timeScale);
		Engine.HoldKey(KeyCode.Escape, 0.05f);
		Game.Wait(0.1f);
		Assert.True(GameEngine.engine.bPause);
		Game.Call("GameEngine.ClosePause");
		Assert.False(GameEngine.engine.bPause);

		int rating = Global.pData.ai_rating;
		Game.Call("GameEngine.OpenExitPopup");
		Assert.True(Game.Active("Popup_Exit"));
		Game.Call("GameEngine.Exit_Talzu");
		Game.Wait(0.5f);
		Assert.Equal("MainScene", Game.Scene);
		Assert.Equal(rating - 11, Global.pData.ai_rating);
		Assert.Equal(1, Global.pData.ai_lose);
	}

	[Fact]
	public void WinShowsRewardsAndCollectingPlacesTheBoxAndIp()
	{
		Battle();
		Global.MySelectedChampion.exp = 99;
		int rating = Global.pData.ai_rating, ip = Global.pData.ip;
		Game.Kill(1);

		Assert.True(GameEngine.engine.bGameOver);
		Assert.True(Game.Active("Panel_Victory"));
		Assert.True(Game.Active("Reward_Panel"));
		Assert.Equal((100 + rating / 20).ToString(), Game.Label("txt_ip"));
		Assert.Equal(rating + 10, Global.pData.ai_rating);
		Assert.Equal(1, Global.MySelectedChampion.level);
		Assert.True(Game.Active("box_Reward"));

		// no ad: continue and box upgrade change nothing
		int tier = GameEngine.engine.reward_boxTier;
		Game.Call("GameEngine.BoxUpgrade");
		Assert.Equal(tier, GameEngine.engine.reward_boxTier);

		Game.Call("GameEngine.NextLevel");
		Assert.True(Game.Active("AI_BattlePanel"));
		Assert.Equal(Global.ChampName[Global.pData.AI.index].text, Game.Label("Camera/AI_BattlePanel/AI_Status/txt_champ"));
		Assert.Equal("Lv.1", Game.Label("Camera/AI_BattlePanel/My_Status/txt_level"));
		Game.Call("GameEngine.NextLevel");
		Game.Wait(0.5f);
		Assert.Equal("GameScene", Game.Scene);
		Assert.Equal(ip + 100 + rating / 20, Global.pData.ip);
		Assert.Contains(Global.pData.boxSlot, b => !b.bEmpty && b.tier == tier);
		Assert.Same(Global.pData.AI, Ai.C);
		Assert.Equal(1, Me.C.level);
	}

	[Fact]
	public void TimeRunningOutLosesAndCollectingLeavesWithPenalty()
	{
		Battle();
		int rating = Global.pData.ai_rating, ip = Global.pData.ip;
		GameEngine.engine.limitTime = 2000000;
		Game.Wait(0.5f);
		Assert.True(Me.bDead);
		Assert.True(Game.Active("Panel_Defeat"));
		Assert.Equal(rating, Global.pData.ai_rating);

		Game.Call("GameEngine.ContinueGame");
		Assert.True(Me.bDead);

		Game.Call("GameEngine.TempExit");
		Game.Wait(0.5f);
		Assert.Equal("MainScene", Game.Scene);
		Assert.Equal(rating - 11, Global.pData.ai_rating);
		Assert.Equal(ip + 100 + rating / 20, Global.pData.ip);
		Assert.All(Global.pData.boxSlot, b => Assert.True(b.bEmpty));
	}

	[Fact]
	public void FarmingModeRatesTheChampionNotTheLadder()
	{
		Game.Start();
		Game.Call("UIManager.FarmingMode");
		Assert.Equal("True", PlayerPrefs.GetString("Farming"));
		Game.SoloBattle(2, 2);
		int rating = Global.pData.ai_rating;
		Assert.Equal(Global.MySelectedChampion.level, Ai.C.level);
		Game.Kill(1);
		int mmr = Global.MySelectedChampion.farming_mmr;
		Assert.InRange(mmr, 950 + Global.MySelectedChampion.level * 100, 1050 + Global.MySelectedChampion.level * 100);
		Assert.Equal(rating, Global.pData.ai_rating);
		Assert.False(Game.Active("notice_1"));
		Assert.Equal(Global.Strings[116].text, Game.Label("Camera/Reward_Panel/notice_grid/notice_2/txt_notice"));

		Game.Call("GameEngine.NextLevel");
		Game.Call("GameEngine.NextLevel");
		Game.Wait(0.5f);
		GameEngine.engine.limitTime = 2000000;
		Game.Wait(0.5f);
		Game.Call("GameEngine.TempExit");
		Game.Wait(0.5f);
		Assert.Equal(mmr - 11, Global.MySelectedChampion.farming_mmr);
		Assert.Equal(rating, Global.pData.ai_rating);
	}
}
