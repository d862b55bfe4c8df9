/*
 * Runs one combatant in a two-sided duel: a champion driven by touch or keyboard, by one of two AI
 * modes, or by Photon network updates, plus illusion copies and a creature that reuse the same
 * class through the bIllusion and isCreature flags. OnEnable wires mode-specific network
 * components and UI, then StartSetting copies stats from C and starts the item and AI coroutines.
 * Update ticks crowd-control and item timers, then movement, aim, shield expiry and skill
 * cooldowns. Hits enter through Damaged, pass crit, item and armor math in Get_DamageReduce, then
 * Get_Damage_CalculateHP spends shields, lowers HP and lets CheckHP call Dead. StatSetting
 * rebuilds derived stats and is re-run after every buff, slow, stack or shield change; the enemy
 * field links both players, and many methods read or write the other side's state directly.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Photon.Pun;

/// <summary>
/// Derives from Photon's MonoBehaviourPunCallbacks, so OnEnable is an override; nearly every field
/// is public because character scripts, bullets, the HP bar and GameEngine read and write this
/// state directly.
/// </summary>
public class Player : MonoBehaviourPunCallbacks {
	
	/// <summary>
	/// Assigned only in PVP mode in OnEnable; ChargingItem and the crowd-control methods send RPCs
	/// through it, so those PVP paths need it set.
	/// </summary>
	public PhotonView p_view;

	public Player_Network p_network;

	/// <summary>
	/// When true, OnEnable runs CreatureSetting and returns early, and Update stops right after
	/// CheckRemainCoolTimes, so a creature has timers and HP but no input, AI, shields or
	/// cooldowns.
	/// </summary>
	public bool isCreature = false;

		//캐릭터
	public Champion C;

	/// <summary>
	/// Selects the per-character branches in this class; PVP_Skill switches on C.index instead of
	/// this field.
	/// </summary>
	public Player.CharacterType C_Type;

	/// <summary>
	/// No switch in this class has a Graves case, so a character of that type takes none of the
	/// character-specific paths here.
	/// </summary>
	public enum CharacterType
	{
		Ezreal, Leblanc, Lucian, Kennen, Vayne, Ahri, Graves, Yasuo
	}
	
	//Player
	public List<SpriteRenderer> sprites = new List<SpriteRenderer> ();

	/// <summary>
	/// Decides which skill bar is used outside PVP, whether the aim arrow sits above or below the
	/// character, how bullets are mirrored and how this player looks while invisible.
	/// </summary>
	public bool downSide;

	/// <summary>
	/// The opposing Player; aiming, AI, damage, thorns and item effects all read or change it
	/// directly, so it must be set before Update runs.
	/// </summary>
	public Player enemy;

	/// <summary>
	/// Switches Update from Move to the AI movement methods; in PVP_AI mode it also gates
	/// AI_Skill_Algorithm.
	/// </summary>
	public bool bAI;

	/// <summary>
	/// Indexes GameEngine.engine.Player_Aim and player_network and picks the screen quadrant in
	/// Joystick; when this player dies, GameResult receives the enemy's index.
	/// </summary>
	public int Player_Index;

	//player move
	public bool[] skill_shoot = new bool[4];
	public UIJoystick joystick;
	/// <summary>
	/// Recorded in OnEnable so the joystick can snap back here when its touch ends.
	/// </summary>
	Vector3 joystick_originPos;

	public Animator anim;

	//hp bar
	public HP_Status HP_Bar;
	/// <summary>
	/// Fetched from GameEngine.engine.Player_Aim when unset; its z rotation is the aim angle read
	/// by CalcShootDir and Calc_AI_ShootDir.
	/// </summary>
	public Transform Aim_Arrow;

	//Ability stat
	public int nBasicShield_Current, nSpell_Shield_Current;

	/// <summary>
	/// Cap for the blood shield before shieldUp scaling; set in CheckItemPassive from the
	/// special_stat of equipment type 0, index 26.
	/// </summary>
	public float fBloodShieldStat;

	/// <summary>
	/// CheckHP clamps CurrentHP to this value, and StatSetting recomputes it from C.hp plus stacked
	/// bonuses.
	/// </summary>
	public int MaxHP;
	public int CurrentHP;
	public int ap, ad;
	/// <summary>
	/// World units per second used by Translate and MoveTowards; StatSetting scales raw speed by
	/// 0.025 for champions and 0.03 for creatures.
	/// </summary>
	public float Speed;
	public int ad_Defence, ap_Defence;
	public int Crit;
	public float Crit_D;
	public int ad_Pierce, ap_Pierce;
	public float LifeSteal;
	/// <summary>
	/// Fractions that shorten cooldowns in SkillCooldown: cooldown = base * (1 - cooltime), with
	/// attackspeed used instead for skill 0 of Vayne and Yasuo.
	/// </summary>
	public float cooltime, attackspeed;
	/// <summary>
	/// Multiplies champion speed in StatSetting as (1 + kennen_DashSpeed).
	/// </summary>
	public float kennen_DashSpeed;

	//Passive Reporter
	public float passiveUp_Speed;
	
	//Move stop
	public bool bStopMove;
	/// <summary>
	/// Counts down in Update_StopMoving; bStopMove stays true while it is positive.
	/// </summary>
	public float fStopMoveTimer;
	
	/// <summary>
	/// While true AI_Attack skips every skill, and StopSkill also disables the skill buttons.
	/// </summary>
	public bool bStopSkill;
	public float fStopSkillTimer;
	
	/// <summary>
	/// While true ArrowAim stops sweeping the arrow; Update_StopAiming clears it when
	/// fStopAimingTimer runs out.
	/// </summary>
	public bool bStopAiming;
	public float fStopAimingTimer;

	/// <summary>
	/// Set once by Dead; Damaged, Heal, Move and the AI movement then ignore this player.
	/// </summary>
	public bool bDead;
	/// <summary>
	/// Toggled only by Flip, which also mirrors localScale.x; changing the scale any other way puts
	/// the two out of step.
	/// </summary>
	public bool lookRight;

	/// <summary>
	/// Root of the sprite tree collected by SetSpriteRenderer; its local position is also raised
	/// and lowered during airborne.
	/// </summary>
	public Transform character_images;
	/// <summary>
	/// Moved to x 9999 and turned off when this player is hidden from the viewer, then reset to the
	/// origin when visible again.
	/// </summary>
	public GameObject effect_images;
	public GameObject[] HandEffects;

	//cooltime Data
	public float[] SkillCooltime;
	/// <summary>
	/// One cooldown label per skill; OnEnable sizes SkillCooltime to this array, so it needs at
	/// least four entries because skills 0 to 3 are read by index.
	/// </summary>
	public UILabel[] SkillCooltimer;
	/// <summary>
	/// Taken from the Player 1 or Player 2 UI set in OnEnable; StopSkill and AvailableSkill change
	/// the alpha and enabled state of every entry.
	/// </summary>
	public UIButton[] SkillButtons;

	//Skill Effect
	public GameObject Q_Bullet, W_Bullet, E_Bullet, R_Bullet;
	/// <summary>
	/// Rebuilt by StatSetting with four slots, holding each skill's level-scaled damage plus its ad
	/// and ap ratios.
	/// </summary>
	public int[] base_skillDamage;
	public int[] second_skillDamage;
	/// <summary>
	/// Per-skill pools of reusable bullet and hit-effect objects; this class only declares them,
	/// and the character scripts fill and read them.
	/// </summary>
	public List<GameObject> Q_List = new List<GameObject> ();
	public List<GameObject> W_List = new List<GameObject> ();
	public List<GameObject> E_List = new List<GameObject> ();
	public List<GameObject> R_List = new List<GameObject> ();
	public List<GameObject> Leblanc_Q_Hit_Pool = new List<GameObject> ();
	public List<GameObject> Leblanc_Q_Hit_R_Pool = new List<GameObject> ();
	public List<GameObject> Leblanc_W_Hit_Pool = new List<GameObject> ();
	public List<GameObject> Leblanc_W_Hit_R_Pool = new List<GameObject> ();
	public List<GameObject> Ezreal_Q_Hit_Pool= new List<GameObject> ();
	public List<GameObject> Ezreal_W_Hit_Pool= new List<GameObject> ();
	public List<GameObject> Ezreal_R_Hit_Pool= new List<GameObject> ();
	public List<GameObject> Kennen_Skill_Hit_Pool = new List<GameObject> ();
	public List<GameObject> Kennen_R_Hit_Pool = new List<GameObject> ();
	public List<GameObject> Lucian_Q_Hit_Pool = new List<GameObject> ();
	public List<GameObject> Lucian_Passive_Hit_Pool = new List<GameObject> ();
	public List<GameObject> Lucian_R_Hit_Pool = new List<GameObject> ();
	public List<GameObject> Ahri_Q_Hit_Pool = new List<GameObject> ();
	public List<GameObject> Ahri_W_Hit_Pool = new List<GameObject> ();
	public List<GameObject> Ahri_E_Hit_Pool = new List<GameObject> ();
	public List<GameObject> Vayne_Q_Hit_Pool = new List<GameObject> ();
	public List<GameObject> Vayne_W_Hit_Pool = new List<GameObject> ();
	public List<GameObject> Vayne_QStack_Hit_Pool = new List<GameObject> ();
	public List<GameObject> Yasuo_Q_Hit_Pool = new List<GameObject> ();

	//Item stat
	public bool[][] bEquipItem;

	/// <summary>
	/// Order matters: Calc_Shield spends shields in list order, and StatSetting sums them into
	/// nBasicShield_Current and nSpell_Shield_Current by the bMagic flag.
	/// </summary>
	public List<Shield> Shield_List = new List<Shield> ();

	/// <summary>
	/// Fraction removed from non-true damage before armor in Get_DamageReduce; set to 0.03 by
	/// equipment type 3, index 1.
	/// </summary>
	public float fReduce_Damage;
	/// <summary>
	/// Charge meters from 0 to 100 filled by ChargingItem; an on-hit item effect fires once its
	/// meter reaches 100 and then resets it to 0.
	/// </summary>
	public float fStatik_Charge;
	public float fRuden_Charge;
	public float fDeadman_Charge;
	public float fStormClaw_Charge;
	
	/// <summary>
	/// Each stack lowers this player's effective armor by 4% in Get_DamageReduce;
	/// CheckRemainCoolTimes clears it when fCleaver_Remain runs out.
	/// </summary>
	public int nCleaverStack;
	/// <summary>
	/// While true, the next Damaged call is absorbed entirely and clears this flag;
	/// CheckItemPassive sets it for equipment type 1, index 15.
	/// </summary>
	public bool bBanshee;
	
	/// <summary>
	/// Remaining seconds of the heal-reduction mark; while positive Heal keeps 60% of each heal.
	/// </summary>
	public float fDeadlyWonds_Remain;
	public float fSpeedUp_Remain;
	public float fCleaver_Remain;
	public float fLiandry_Remain;
	public int nStromClaw_Cooltime;
	public int nBanshee_Cooltime;
	/// <summary>
	/// Raised by every SkillCooldown call except the start-up one; MagicSwordEffect fires once it
	/// is above 1 and resets it.
	/// </summary>
	public int nSheanStack;
	/// <summary>
	/// Counts up to 10 in RoaPassive_Effect; the _Ap and _Hp fields hold the bonus that StatSetting
	/// adds to C.ap and C.hp.
	/// </summary>
	public int nROA_Stack;
	public int nROA_Stack_Ap, nROA_Stack_Hp;
	/// <summary>
	/// Up to five stacks from MaskPassive_Effect, each adding 2% to ap and ad in StatSetting.
	/// </summary>
	public int nMaskStack;
	public float fMaskDamageUp;

	/// <summary>
	/// Once-per-life flags for the emergency shields in Check_CreateShield; this class never clears
	/// them, and any lifeline shield also sets bUse_LifeLine, which blocks the rest.
	/// </summary>
	public bool bUse_AngelStaffShield;
	public bool bUse_Sterak;
	public bool bUse_SpellShield;
	public bool bUse_GhostShield;
	public bool bUse_LifeLine;
	public bool bSoulReaper;
	/// <summary>
	/// Fraction taken off incoming slows in SlowDebuff and off the DebuffDrakthar slow;
	/// CheckItemPassive sets it to 0.25 for equipment type 3, index 2.
	/// </summary>
	public float bReduceSlow;
	/// <summary>
	/// Remaining seconds of a mark set to 2 by Ez_W_Hit; the Ezreal AI uses skill 2 while the
	/// enemy's value is positive.
	/// </summary>
	public float b_Ez_W_Hit;
	
	/// <summary>
	/// CheckKennenPassive turns on this many Kennen_PassiveEffect objects, so the value must not
	/// exceed that array's length.
	/// </summary>
	public int nKennenStack;
	public int nKennen_UltimateStack;
	
	public int nStunTimes;
	
	public int Vayne_Q_Stack;

	
	//다양한 이펙트들 배열로 관리
	public GameObject Leblanc_W_RangeEffect;
	/// <summary>
	/// Markers toggled by this class: the Ez_W effect follows b_Ez_W_Hit, the root effects turn off
	/// when fRootTime expires, and Lelanc_Q_Effect shows during Leblanc_Sigil.
	/// </summary>
	public GameObject Ez_W_Effect, Ez_W_Hit_Effect, Lelanc_Q_Effect, Lelanc_W_RootEffect, Lelanc_W_RootEffect_R;
	public GameObject[] Kennen_PassiveEffect;
	public GameObject Ahri_E_Effect;
	public GameObject Yasuo_R;

	public GameObject Liandry_Effect;
	/// <summary>
	/// Shield visuals turned on when a shield is added and off by RemoveShield or the Banshee
	/// block.
	/// </summary>
	public GameObject Shield_Angel, Shield_Sterak, Shield_Spell, Shield_Blood, Shield_Ghost, Shield_Banshee;
	public GameObject Slow_Effect;
	public GameObject Speed_Effect;
	public GameObject[] SheenEffect;
	/// <summary>
	/// Shown when a charge meter reaches 100 outside PVP and hidden when the Statik on-hit effect
	/// fires.
	/// </summary>
	public GameObject[] Stattik_ReadyEffect;
	/// <summary>
	/// Shown whenever fDraktharCooltime is at 0, and hidden again by Damaged and by the Drakthar
	/// on-hit effect.
	/// </summary>
	public GameObject[] Draktharr_ReadyEffect;
	public GameObject DeadlyWoundsEffect;
	public GameObject Deadman_Effect, Deadman_Hit_Effect;
	public GameObject Ruden_Hit_Effect, Stattik_Hit_Effect, Stormrazor_Hit_Effect, Draktharr_Hit_Effect, Frozen_Hit_Effect, Gunblade_Hit_Effect;
	
	//Creature Reporter
	public float fCreatureSpeed;
	/// <summary>
	/// Creature rewards: when a creature dies, Damaged gives its killer 0.3 in fCreatureSpeed (a
	/// 30% speed multiplier), bCreatureDotdamage, or 0.1 in this field (10% shorter cooldowns),
	/// depending on the creature's index.
	/// </summary>
	public float fCreatureCooltime;
	public bool bCreatureDotdamage;
	/// <summary>
	/// Set in CreatureSetting from the two players' levels; drives the creature's HP and defences.
	/// </summary>
	public int nCreatureLevel;
	
	//Healing, Shield, Illusion Value
	public float healUp, shieldUp;
	/// <summary>
	/// An illusion returns early from OnEnable and Update, and its death deactivates it instead of
	/// ending the game.
	/// </summary>
	public bool bIllusion, bIllusion_Active;
	
	public bool bContinue;
	/// <summary>
	/// Flags set and read by the character scripts.
	/// </summary>
	public bool bUsingSkill_base, bUsingSkill_Ultimate;

	//CrowdControll
	
	public bool bCharmed;
	/// <summary>
	/// While positive the charmed player walks toward the enemy in CheckRemainCoolTimes; bCharmed
	/// counts as crowd control in CheckCrowdControl.
	/// </summary>
	public float fCharmTime;
	
	public bool bStuned;
	/// <summary>
	/// Counts down in CheckRemainCoolTimes; bStuned is cleared when it reaches zero.
	/// </summary>
	public float fStunTime;
	
	public bool bAirborne;
	/// <summary>
	/// fAirborning is set to five times the airborne duration and serves both as the rise height
	/// and as the speed of the rise and fall.
	/// </summary>
	public float fAirborne_Time, fAirborning;
	
	public bool bRooted;
	/// <summary>
	/// Root blocks movement but is not part of CheckCrowdControl, so callers test bRooted
	/// separately.
	/// </summary>
	public float fRootTime;
	
	//투명 상태 캐릭터 생성 방지
	public bool bInvisible;
	
	/// <summary>
	/// Decremented every frame in CheckRemainCoolTimes without being clamped at zero.
	/// </summary>
	public float fFoxfire_hit_cooltime;
	
	public GameObject temp_chase;
	
	/// <summary>
	/// Index of the touch that owns the joystick while bTouch is true.
	/// </summary>
	int touchNum;
	bool bTouch;
	
	/// <summary>
	/// Index (0 to 2) of the item with the largest sheen proc, or 999 when none is equipped, which
	/// turns CheckSheenEffect off.
	/// </summary>
	int mostSheenDamage;
	
	/// <summary>
	/// nDeathDance_Damage holds damage still owed by the delayed-damage item; the other field is
	/// the one-third slice paid each second.
	/// </summary>
	int nDeathDance_Damage, nSeparateDeathDanceDamage;
	
	/// <summary>
	/// Seconds left on the burn from RedBuffDotDamage; every qualifying hit resets it to 2.
	/// </summary>
	float redbuffTime;
	bool bRedDebuff;
	
	/// <summary>
	/// Seconds of regeneration left for DoranShield; every hit taken resets it to 10.
	/// </summary>
	int doranTime;
	
	/// <summary>
	/// Added to C.ad before the mask multiplier in StatSetting.
	/// </summary>
	public int Add_Skill_Ad;

	public Vector2 vShoot_Dir;

	public override void OnEnable(){

		// Runs on every enable, whatever the character, so each enable creates another Yasuo_R hit
		// object.
		Yasuo_R = Instantiate(Global.Yasuo_R_Hit);

		// In PVP the network components are cached first, and nothing else is set up while the
		// game has not started.
		if (GameEngine.mode == GameEngine.GameMode.PVP) {
			p_view = this.GetComponent<PhotonView>();
			p_network = this.GetComponent<Player_Network>();

			if(!GameEngine.engine.bGameStart)
				return;
		}else{
			// Outside PVP the Photon components are switched off so they do not try to sync.
			if(this.GetComponent<PhotonView>() != null)
				this.GetComponent<PhotonView>().enabled = false;
			
			if(this.GetComponent<PhotonTransformView>() != null)
				this.GetComponent<PhotonTransformView>().enabled = false;

			if(this.GetComponent<Player_Network>() != null)
				this.GetComponent<Player_Network>().enabled = false;
		}

		// Creatures take their stats from CreatureSetting and get their own HP bar, then return
		// before items, joystick, aim arrow and skill UI.
		if (isCreature) {

			CreatureSetting ();
			this.GetComponent<Creatures> ().SetDirection ();

			if(HP_Bar == null){
				GameObject hp = Instantiate(Resources.Load<GameObject>("Prefabs/UI_Prefabs/HP_Bar"));
				hp.transform.SetParent(UICamera.mainCamera.transform);
				hp.transform.localScale = Vector3.one;
				
				HP_Bar = hp.GetComponent<HP_Status>();
				HP_Bar.p = this;
			}
			return;
		}
		
		// Built once as four jagged rows, sized by the item count of each category in
		// Global.Item_Data; every item effect in this class tests a fixed [type][index] entry.
		if(bEquipItem == null){
			bEquipItem = new bool[4][];
			for(int n = 0 ; n < bEquipItem.Length; n++){
				bEquipItem[n] = new bool[Global.Item_Data[n].Count];
			}
			CheckChampionItems();
		}
		
		if(anim == null){
			anim = this.GetComponent<Animator>();
		}

		// Illusions keep their items and animator but skip the input, aim and skill-bar setup and
		// StartSetting below.
		if (bIllusion)
			return;

		if (joystick != null) {
			joystick_originPos = joystick.transform.localPosition;
		}

		if (Aim_Arrow == null) {
			Aim_Arrow = GameEngine.engine.Player_Aim[Player_Index];
		}
		
		// In PVP the locally owned player always uses the Player 1 bar whatever its side; offline,
		// downSide decides.
		if(GameEngine.mode == GameEngine.GameMode.PVP){
			if(GameEngine.engine.player_network[Player_Index].IsMine){
				SkillButtons = GameEngine.engine.Player_1_Skills;
				SkillCooltimer = GameEngine.engine.Player_1_SkillCooltime;
			}else{
				SkillButtons = GameEngine.engine.Player_2_Skills;
				SkillCooltimer = GameEngine.engine.Player_2_SkillCooltime;
			}
		}
		else if(downSide){
			SkillButtons = GameEngine.engine.Player_1_Skills;
			SkillCooltimer = GameEngine.engine.Player_1_SkillCooltime;
		}else{
			SkillButtons = GameEngine.engine.Player_2_Skills;
			SkillCooltimer = GameEngine.engine.Player_2_SkillCooltime;
		}

		// Cooldowns are sized to the label count; in PVP and PVP_AI every skill then starts with a
		// 3 s lockout.
		SkillCooltime = new float[SkillCooltimer.Length];

			if(GameEngine.mode == GameEngine.GameMode.PVP || GameEngine.mode == GameEngine.GameMode.PVP_AI){
			for(int i = 0 ; i < SkillCooltime.Length; i++){
				SkillCooltime[i] = 3;
			}
		}

		// StatSetting inside StartSetting needs SkillButtons set first; the ultimate is then put
		// on its full cooldown without counting a sheen stack (bStart), and halved.
		StartSetting ();
		SkillCooldown (3, true);
		// Example: base cooldown 60 with cooltime 0.2 gives 48, so the ultimate opens 24 s into
		// the match; this replaces the 3 s set above for index 3.
		SkillCooltime [3] = SkillCooltime [3] * 0.5f;

	}

	/// <summary>
	/// Clears every flag, then marks each equipped item; a slot with index 999 counts as empty, and
	/// any other type and index must be inside the arrays built in OnEnable.
	/// </summary>
	void CheckChampionItems(){
		for (int type = 0; type < bEquipItem.Length; type++) {
			for (int index = 0; index < bEquipItem[type].Length; index++) {
				bEquipItem[type][index] = false;
			}
		}
		
		for(int i = 0 ; i < C.equip.Length; i++){
			if(C.equip[i] != null && C.equip[i].index != 999){
				bEquipItem[C.equip[i].type][C.equip[i].index] = true;
			}
		}
	}

	void CreatureSetting(){
		// Integer average of both players' levels, for example 5 and 8 give 6; in PVP_AI it is
		// raised to at least the local pvp_tier.
		nCreatureLevel = (GameEngine.Players [0].C.level + GameEngine.Players [1].C.level) / 2;
		if (GameEngine.mode == GameEngine.GameMode.PVP_AI && nCreatureLevel < Global.pData.pvp_tier) {
			nCreatureLevel = Global.pData.pvp_tier;
		}
		// At level 6: MaxHP 1200 and both defences 120.
		MaxHP = 600 + (100 * nCreatureLevel);
		CurrentHP = MaxHP;
		ad_Defence = 60 + (10 * nCreatureLevel);
		ap_Defence = 60 + (10 * nCreatureLevel);
		Speed = 4.65f;
	}
	
	//Start Data Setting (캐릭터 정보, 캐릭터 모습)
	public void StartSetting () {
		// Straight copy of C's stats; for champions StatSetting below recomputes most of them with
		// bonuses added, and the HP bar must exist before it because CheckHP refreshes the bar.
		ap = C.ap;
		ad = C.ad;
		MaxHP = C.hp;
		CurrentHP = MaxHP;
		Speed = C.speed * 0.025f;
		ad_Defence = C.ad_defence;
		ap_Defence = C.ap_defence;
		Crit = C.crit;
		Crit_D = 1f + C.crit_d;
		ad_Pierce = C.ad_pierce;
		ap_Pierce = C.ap_pierce;
		LifeSteal = C.lifesteal;
		cooltime = C.cooltime;
		attackspeed = C.attackspeed;

		// The HP bar is created under the UI camera only when none is assigned, so a later
		// StartSetting call reuses it.
		if(HP_Bar == null){
			GameObject hp = Instantiate(Resources.Load<GameObject>("Prefabs/UI_Prefabs/HP_Bar"));
			hp.transform.SetParent(UICamera.mainCamera.transform);
			hp.transform.localScale = Vector3.one;

			HP_Bar = hp.GetComponent<HP_Status>();
			HP_Bar.p = this;
		}

		// The root sprite is added here because SetSpriteRenderer only walks children; calling
		// StartSetting again appends duplicate entries to sprites.
		if (character_images.GetComponent<SpriteRenderer> () != null) {
			sprites.Add(character_images.GetComponent<SpriteRenderer>());
		}
		
		if(this.GetComponent<Yasuo>() != null){
			this.GetComponent<Yasuo>().bUsingSkill = false;
		}
		
		// Must run before any Invisible call, because Invisible only changes renderers listed in
		// sprites.
		SetSpriteRenderer (character_images);

		// StatSetting reads item stack fields, and CheckItemPassive then sets the multipliers and
		// starts the passive coroutines.
		StatSetting ();
		CheckItemPassive ();
		
		// Each button gets the sprite name "skill_" + C.index + "_" + slot, set for every button
		// state.
		if(!bIllusion){
			for(int i = 0 ; i < SkillButtons.Length; i++){
				SetButtonSprite(i);
			}
		}

		// PVP_AI bots start the six-coroutine AI after the game begins and keep an alpha-0 arrow
		// so its angle can still steer aim; the other AI wanders at random, starts one AttackTimer
		// per skill and hides the arrow.
		if (bAI) {
			if(GameEngine.mode == GameEngine.GameMode.PVP_AI){
				StartCoroutine(Start_AI_PVPGame());
				Aim_Arrow.gameObject.SetActive(true);
				Aim_Arrow.GetComponent<SpriteRenderer>().color = new Color(0,0,0, 0f);
			}else{
				StartCoroutine (AI_StartMove ());
				for(int i = 0 ; i < SkillButtons.Length; i++){
					StartCoroutine (AttackTimer (i));
				}
				
				Aim_Arrow.gameObject.SetActive (false);
			}
		}
	}
	
	bool bStart_PVP_AIMove;
	/// <summary>
	/// Waits for bGameStart and a random 0 to 1 s, so the two sides do not act on the same frame.
	/// </summary>
	IEnumerator Start_AI_PVPGame(){
		while(!GameEngine.engine.bGameStart){
			yield return null;
		}
		
		yield return new WaitForSeconds(Random.Range(0,1f));
		
		// Opens the gate that AI_PVPMove checks before moving.
		bStart_PVP_AIMove = true;
		
		StartCoroutine(AI_Skill_Algorithm());
		StartCoroutine(AI_StartMove_PVP());
		StartCoroutine(Chasing_Move_PVPAI());
		StartCoroutine(AI_DirChasingMove_PVP());
		StartCoroutine(AI_PVP_DashSkill_Algorithm());
		StartCoroutine(SkillChasing());
	}

	//Basic Stat Data Setting
	public void StatSetting () {

		// Creature speed: (200 + item_speedUp) * (1 - item_slow) * 0.03, so with no buffs it
		// becomes 6, replacing the 4.65 set by CreatureSetting.
		if (isCreature) {
			Speed = ((200f + (item_speedUp)) * (1f- item_slow)) * 0.03f;
		} else {
			// Mask stacks scale the flat total: C.ap 100 with 3 stacks gives (int)(100 * 1.06) =
			// 106.
			ap = (int)((C.ap + nROA_Stack_Ap) * (1f + (nMaskStack * 0.02f)));
			ad = (int)((C.ad + Add_Skill_Ad) * (1f + (nMaskStack * 0.02f)));
			// MaxHP may fall below CurrentHP here; CheckHP at the end clamps it.
			MaxHP = C.hp + nROA_Stack_Hp;
			// Raw speed sums base, passive, item bonus and 0.6 of the Deadman charge, then applies
			// the creature, slow, Drakthar and dash multipliers and the 0.025 scale; C.speed 300
			// with a 0.3 slow gives 300 * 0.7 * 0.025 = 5.25.
			Speed = ((C.speed + passiveUp_Speed + item_speedUp + (fDeadman_Charge * 0.6f)) * (1f + fCreatureSpeed) * (1f- item_slow) * (1f - drakthar_debuffSpeed) * (1f+kennen_DashSpeed)) * 0.025f;
			ad_Defence = C.ad_defence;
			ap_Defence = C.ap_defence;
			Crit = C.crit;
			Crit_D = 1f + C.crit_d;
			ad_Pierce = C.ad_pierce;
			ap_Pierce = C.ap_pierce;
			LifeSteal = C.lifesteal;
			attackspeed = C.attackspeed;
			// The creature reward adds straight onto the cooldown reduction fraction.
			cooltime = C.cooltime + fCreatureCooltime;			

			// Damage = damage + increase * skillLevel + ad * ad_add + ap * ap_add, truncated; 50 +
			// 20 * 2 + 100 * 0.5 = 140; the array has four slots, so each character needs at most
			// four Skill_Data entries.
			base_skillDamage = new int[4];
			for(int i = 0 ; i < Global.Skill_Data[C.index].Count; i++){
				base_skillDamage[i] = Global.Skill_Data[C.index][i].damage + (Global.Skill_Data[C.index][i].increase * C.skillLevel[i]);
				base_skillDamage[i] = (int)(base_skillDamage[i] + (ad * Global.Skill_Data[C.index][i].ad_add)  +  (ap * Global.Skill_Data[C.index][i].ap_add));
			}
		
			// Same formula with the second_* columns, for a skill's second damage value.
			second_skillDamage = new int[4];
			for(int i = 0 ; i < Global.Skill_Data[C.index].Count; i++){
				second_skillDamage[i] = Global.Skill_Data[C.index][i].second_damage + (Global.Skill_Data[C.index][i].second_increase * C.skillLevel[i]);
				second_skillDamage[i] = (int)(second_skillDamage[i] + (ad * Global.Skill_Data[C.index][i].second_ad_add)  +  (ap * Global.Skill_Data[C.index][i].second_ap_add));
			}
			
			// Shield totals are recomputed from scratch on each call, split by the bMagic flag.
			nBasicShield_Current = 0;
			if(Shield_List.Count > 0){
				for(int i = 0 ; i < Shield_List.Count; i++){
					if(!Shield_List[i].bMagic){
						nBasicShield_Current += Shield_List[i].amount;
					}
				}
			}
			nSpell_Shield_Current = 0;
			if(Shield_List.Count > 0){
				for(int i = 0 ; i < Shield_List.Count; i++){
					if(Shield_List[i].bMagic){
						nSpell_Shield_Current += Shield_List[i].amount;
					}
				}
			}
		}

		// Runs for creatures and champions alike, clamping HP and possibly triggering death.
		CheckHP ();
	}

	//Set Skill button sprite
	void SetButtonSprite(int skill){
		// Uses one sprite name for normal, disabled, hover and pressed, so the button art does not
		// change between states.
		string str = "skill_"+ C.index + "_"+skill;
		SkillButtons[skill].GetComponent<UISprite>().spriteName = str;
		SkillButtons[skill].normalSprite = str;
		SkillButtons[skill].disabledSprite = str;
		SkillButtons[skill].hoverSprite = str;
		SkillButtons[skill].pressedSprite = str;
	}

	//Character Sprite renderer setting (SpriteRenderer 붙어있는 child찾기
	public void SetSpriteRenderer(Transform t){
		// Recursion only enters children that carry a SpriteRenderer themselves, so a child
		// without one hides its whole subtree from sprites.
		for (int i = 0; i < t.childCount; i++) {
			Transform child = t.GetChild (i);
			if (child.GetComponent<SpriteRenderer> () != null) {
				sprites.Add(child.GetComponent<SpriteRenderer> ());
				SetSpriteRenderer(child);
			}
		}
	}

	void Update () {

		// Nothing ticks before bGameStart, including crowd-control and cooldown timers.
		if (!GameEngine.engine.bGameStart)
			return;

		// Timers run before the creature and illusion returns, so those objects still lose crowd
		// control and item timers over time.
		CheckRemainCoolTimes ();
		
		if (isCreature) {
			return;
		}
		
		if (bIllusion) {
			return;
		}

		// A human uses Move and ArrowAim; a PVP_AI bot also evades; every AI records the enemy's
		// positions for aiming.
		if (!bAI) {
			Move ();		//Control Move
			ArrowAim();
		} else {
			if(GameEngine.mode == GameEngine.GameMode.PVP_AI){
				AI_PVPMove();
				ArrowAim();
				CheckEvade();
			}else{
				AI_Move();
			}
			
			AI_ChasingPlayer();
		}

		// Only shields with a positive duration expire by time; one created with 0 stays until
		// damage uses it up.
		if (Shield_List.Count > 0) {
			for (int i = 0; i < Shield_List.Count; i++) {
				if (Shield_List[i].duration > 0) {
					Shield_List[i].duration -= Time.deltaTime;
					
					// The index steps back after removal so the next shield is not skipped, and
					// StatSetting refreshes the shield totals.
					if (Shield_List[i].duration <= 0) {
						RemoveShield(Shield_List[i].type);
						Shield_List.Remove(Shield_List[i]);
						i--;
						StatSetting();
					}
				}
			}
		}

		// Stop timers run after movement, so a lock that ends this frame only frees movement on
		// the next frame.
		Update_StopSkill();
		Update_StopAiming();
		Update_StopMoving();
		
		// Skills 0 to 3 are ticked one after another; each call also shows or hides that skill's
		// label.
		CheckSkillCooldown (0);
		CheckSkillCooldown (1);
		CheckSkillCooldown (2);
		CheckSkillCooldown (3);

	}

	/// <summary>
	/// Only hides the visual; the caller removes the shield from Shield_List, and the Banshee
	/// visual is handled in Damaged.
	/// </summary>
	void RemoveShield(Shield.ShieldType type){
		switch (type) {
		case Shield.ShieldType.Blood:
				Shield_Blood.SetActive(false);
				break;
			case Shield.ShieldType.Sterak:
				Shield_Sterak.SetActive(false);
				break;
			case Shield.ShieldType.Seraph:
				Shield_Angel.SetActive(false);
				break;
			case Shield.ShieldType.Hex:
				Shield_Spell.SetActive(false);
				break;
			case Shield.ShieldType.Ghost:
				Shield_Ghost.SetActive(false);
				break;
			case Shield.ShieldType.Yasuo:
				this.GetComponent<Yasuo>().Shield_Passive.SetActive(false);
				break;
		}
	}

	/// <summary>
	/// A touch that begins in this player's quadrant takes the joystick: world x and y both below 0
	/// for index 0, both above 0 for index 1.
	/// </summary>
	void Joystick() {
		if (Input.touchCount > 0) {
			for (int i = 0; i < Input.touchCount; i++) {
				Touch touch = Input.GetTouch (i);
				// Only one touch can own the joystick; further touches are ignored until touch
				// touchNum ends.
				if (!bTouch) {
					if (touch.phase == TouchPhase.Began) {
						Vector2 t = Input.GetTouch (i).position;
						Vector3 pos = Camera.main.ScreenToWorldPoint (new Vector3 (t.x, t.y, 0));
						if (Player_Index == 0) {
							if (pos.x < 0 && pos.y < 0) {
								bTouch = true;
								touchNum = i;
								joystick.transform.position = new Vector3 (pos.x, pos.y, 0f);
							}
						} else if (Player_Index == 1) {
							if (pos.x > 0 && pos.y > 0) {
								bTouch = true;
								touchNum = i;
								joystick.transform.position = new Vector3 (pos.x, pos.y, 0f);
							}
						}
					}
				} else {
					// When the owning touch ends, the joystick returns to its saved place and
					// resets its direction.
					if (Input.GetTouch (touchNum).phase == TouchPhase.Ended) {
						joystick.transform.localPosition = joystick_originPos;
						joystick.JoystickReset ();
						bTouch = false;
					}
				}
			}
		}else{
			bTouch = false;
		}
	}
	
	/// <summary>
	/// Runs while equipment type 0, index 27 is equipped: every second one slice of the deferred
	/// damage is taken as true damage, going straight to Get_Damage_CalculateHP so it is not
	/// deferred again.
	/// </summary>
	IEnumerator DeathDance_Effect(){
		while(bEquipItem[0][27]){
			if(!GameEngine.engine.bGameOver){
				// Example: a 100-damage hit stores 30 with slices of 10, so the next three seconds
				// each take 10; stored damage at or below zero is reset to 0.
				if(nDeathDance_Damage > 0){
					yield return new WaitForSeconds(1);
					Get_Damage_CalculateHP(nSeparateDeathDanceDamage, 2, false);
					nDeathDance_Damage -= nSeparateDeathDanceDamage;
				}else{
					nDeathDance_Damage = 0;
				}
			}
			yield return null;
		}
	}
	
	/// <summary>
	/// Each second applies a 20% slow for 1.5 s and half of dmg as true damage; the attacker at
	/// level 6 passes 60, so 30 per second.
	/// </summary>
	IEnumerator RedBuffDotDamage(int dmg){
		bRedDebuff = true;
		while(redbuffTime > 0){
			// The loop runs until redbuffTime is used up; because new hits reset it to 2, a steady
			// stream of hits keeps the burn going.
			SlowDebuff(0.2f, 1.5f);
			Get_Damage_CalculateHP((int)(dmg * 0.5f), 2, false);
			yield return new WaitForSeconds(1);
			redbuffTime -= 1;
		}
		bRedDebuff = false;
	}
	
	//데미지를 입을 때
	bool bAvailableDashing, bEnemyEz_UseUlt;
	/// <summary>
	/// dmgType 0 is reduced by ad_Defence, 1 by ap_Defence, 2 skips both; e is the player dealing
	/// the damage, and itemEffect marks hits from item procs so that thorns and the Liandry effect
	/// do not trigger again from them.
	/// </summary>
	public void Damaged(int dmg, int dmgType, bool bCrit, Player e, bool isBaseSkill = false, bool itemEffect = false, bool noneLabel = false){		//사용자 입장에서
		
		if(bDead || GameEngine.engine.bGameOver){
			return;
		}
		
		// The Banshee block absorbs the whole call, so none of the side effects below happen for
		// that hit.
		if(bBanshee){
			Shield_Banshee.SetActive(false);
			bBanshee = false;
			return;
		}
		
		// Every hit resets the no-damage timer WarmogEffect waits on, restarts this player's
		// Drakthar cooldown at 6 s and refills the regeneration window to 10 s.
		fNoneDamageTime = 0;
		
		fDraktharCooltime = 6;
		for(int i = 0 ; i < Draktharr_ReadyEffect.Length; i++){
			Draktharr_ReadyEffect[i].SetActive(false);
		}
		
		doranTime = 10;
		
		// Lets the creature script react before the damage is applied.
		if(isCreature){
			
			this.GetComponent<Creatures>().Damaged();
		}
		
		// An attacker holding the creature burn reward starts or refreshes a 2 s burn on
		// base-skill hits; one coroutine is shared because bRedDebuff blocks a second one.
		if(e.bCreatureDotdamage && isBaseSkill){
			redbuffTime = 2;
			if(!bRedDebuff)
				StartCoroutine(RedBuffDotDamage(e.C.level * 10));
		}
		
		// The attacker's equipment type 1, index 17 applies the Liandry burn on every non-item
		// hit.
		if(e.bEquipItem[1][17] && !itemEffect){
			GetLiandry_Effect(e);
		}
		
		// Crit scales by the attacker's Crit_D and this player's crit reduction: 100 * 1.5 * (1 -
		// 0.1) = 135.
		if(bCrit){
			dmg = (int)(dmg * e.Crit_D * (1f - fReduceCritical));
		}
		
		// Magic damage is raised or lowered by two of the attacker's type 2 items before armor.
		if(dmgType == 1){
			if(e.bEquipItem[2][17]){
				dmg = (int)(dmg * (1f + Global.Item_Data[2][17].special_stat));
			}
			if(e.bEquipItem[2][16]){
				dmg = (int)(dmg * (1f - Global.Item_Data[2][16].special_stat));
			}
		}
		
		// Armor, pierce and deferred damage are applied before healing is worked out, so healing
		// scales with damage after mitigation.
		dmg = Get_DamageReduce(dmg, dmgType, e, bCrit);
		
		// Only physical base-skill hits count for lifesteal.
		if(dmgType == 0 && isBaseSkill){
			e.Item_LifeSteal(dmg);
		}
		
		// The attacker heals 15% of the damage after mitigation, rounded up: 47 damage heals 8.
		if(e.bEquipItem[1][22]){
			int t = Mathf.CeilToInt(dmg * 0.15f);
			e.Heal(t);
		}
		
		// Thorns returns magic damage of 3 (25 with type 2, index 13) plus fThrons times bonus
		// armor, and is sent as an item hit so the two players do not keep returning damage to
		// each other.
		if(fThrons > 0 && dmgType == 0 && !itemEffect){
			// Bonus armor is current armor minus base armor grown 5% per level: 150 - 80 * 1.25 =
			// 50, so fThrons 0.1 adds 5.
			float baseAD = ad_Defence - (Global.Champion_Base[C.index].ad_defence * (1f + (C.level * 0.05f)));
			int thornsBaseDamage = 3;
			if(bEquipItem[2][13])
				thornsBaseDamage = 25;
			e.Damaged((int)(thornsBaseDamage + (baseAD * fThrons)), 1, false, this, false, true, false);
			e.GetDeadlyWound(1f);
		}
		
		// The label, emergency shields, shield absorption and death check all happen inside this
		// call.
		Get_Damage_CalculateHP (dmg, dmgType, bCrit, noneLabel);

		// When a creature dies, its killer heals 10% of missing HP and gains the reward for that
		// creature's index, then StatSetting applies it.
		if (isCreature) {
			if (CurrentHP <= 0) {
				int term = e.MaxHP - e.CurrentHP;
				e.Heal ((int)(term * 0.1f));
				switch(this.GetComponent<Creatures>().creatureIndex){
				case 0:
					e.fCreatureSpeed = 0.3f;
					break;
				case 1:
					e.bCreatureDotdamage = true;
					break;
				case 2:
					e.fCreatureCooltime = 0.1f;
					break;
				}
				e.StatSetting();
			}
		}
	}
	
	/// <summary>
	/// Keeps whichever is longer, the remaining time or the new one, so a short mark never cuts a
	/// longer one short.
	/// </summary>
	public void GetDeadlyWound(float time){
		if(fDeadlyWonds_Remain < time){
			DeadlyWoundsEffect.SetActive(true);
			fDeadlyWonds_Remain = time;
		}
	}

	//Calc Magic, Physical Defence
	int Get_DamageReduce(int dmg, int dmgType, Player e, bool bCrit) {
		// Zero damage returns at once, so deferred damage is not touched.
		if(dmg == 0)
			return 0;

		float per = 0;

		// True damage keeps its full value after the fReduce_Damage step, which is skipped for it.
		if (dmgType == 2) {
			per = 1;
		}else{
			if(fReduce_Damage > 0){
				dmg = (int)(dmg * (1f - fReduce_Damage));
			}
			
			// per = (armor * (1 - pierce%) * (1 - 0.04 * cleaver stacks) - flat pierce) / (armor +
			// 100), and damage keeps 1 - per; armor 100 with flat pierce 10 gives 90 / 200 = 0.45,
			// so 55% remains.
			if (dmgType == 0) {
				if(e.C_Type == Player.CharacterType.Yasuo){
					// A Yasuo crit while Ult_prentation is positive halves the armor term before
					// flat pierce is taken off.
					if(bCrit && e.GetComponent<Yasuo>().Ult_prentation > 0){
						per = ((ad_Defence * (1- e.C.ad_pierce_percent) * (1 - (0.04f * nCleaverStack)) * 0.5f) - e.ad_Pierce)
						/ (ad_Defence + 100);
					}else{
						per = ((ad_Defence * (1- e.C.ad_pierce_percent) * (1 - (0.04f * nCleaverStack))) - e.ad_Pierce) 
						/ (ad_Defence + 100);
					}
				}else{
					per = ((ad_Defence * (1- e.C.ad_pierce_percent) * (1 - (0.04f * nCleaverStack))) - e.ad_Pierce) 
					/ (ad_Defence + 100);
				}
				// When flat pierce is larger than the armor term, per goes negative and damage
				// ends up above its input.
				per = 1f - per;
				
			} else if(dmgType == 1) {
				// Magic uses the same shape with ap_Defence and magic pierce but has no cleaver
				// term.
				per = ((ap_Defence * (1- e.C.ap_pierce_percent)) - e.ap_Pierce) / (ap_Defence + 100);
				per = 1f - per;
			}
		}
		
		dmg = (int)( dmg * per);
		
		// With equipment type 0, index 27, 30% of each hit after mitigation is deferred to
		// DeathDance_Effect and 70% is dealt now; the slice is re-split as one third of the whole
		// stored total.
		if(bEquipItem != null && bEquipItem [0][27]) {
			nDeathDance_Damage += (int)(dmg * 0.3f);
			nSeparateDeathDanceDamage = nDeathDance_Damage / 3;
			dmg = (int)(dmg * 0.7f);
		}
		
		return dmg;
	}

	/// <summary>
	/// Returns the part of dmg that reaches HP; with no shields it returns dmg unchanged.
	/// </summary>
	int Calc_Shield(int dmg, int dmgType){

		int temp = dmg;
		
		if (Shield_List.Count > 0) {
			// Magic damage first drains magic shields; the rest then drains every shield in list
			// order, magic ones included.
			if (dmgType == 1) {
				for (int i = 0; i < Shield_List.Count; i++) {
					if (Shield_List [i].bMagic) {
						if (Shield_List [i].amount > dmg) {
							Shield_List [i].amount -= dmg;
							dmg = 0;
						} else {
							dmg -= Shield_List [i].amount;

							RemoveShield(Shield_List [i].type);

							Shield_List.Remove (Shield_List [i]);
							i--;
						}
					}
				}
			}
			
			// Example: shields [magic 30, basic 50] against 100 magic: the magic shield breaks
			// leaving 70, then the basic shield absorbs 50 and 20 reaches HP.
			temp = dmg;
			for (int i = 0; i < Shield_List.Count; i++) {
				if (Shield_List [i].amount > temp) {
					Shield_List [i].amount -= temp;
					temp = 0;
					break;
				} else {
					temp -= Shield_List [i].amount;

					RemoveShield(Shield_List [i].type);

					Shield_List.Remove (Shield_List [i]);
					i--;
				}
			}

			// Runs only when shields existed, to refresh the shield totals after some were used
			// up.
			StatSetting ();
		}

		return temp;
	}

	//Calc Hp (dmg, heal)
	void Get_Damage_CalculateHP(int dmg, int dmgType, bool bcrit, bool noneLabel = false){

		// A dead player or a finished game takes no further damage, labels or shields.
		if (bDead || GameEngine.engine.bGameOver) {
			return;
		}

		bool bMagic = false;
		if (dmgType == 1) {
			bMagic = true;
		}

		bool bTrue = false;
		if (dmgType == 2) {
			bTrue = true;
		}

		// The label is hidden for an invisible player unless it is on layer 9, the layer the AI
		// code places at y = -6.5.
		if (!noneLabel) {
			if (!bInvisible || this.gameObject.layer == 9) {
				//데미지 표시 라벨
				Global.ShowDamageLabel (dmg, bcrit, false, bMagic, bTrue, this.transform.position);
			}
		}

		// Emergency shields are created before shields are spent, so a shield triggered by this
		// hit already absorbs it.
		Check_CreateShield (dmg, dmgType);

		// Only the part left after shields is taken from CurrentHP, and CheckHP then clamps the
		// value and handles death.
		int temp = Calc_Shield (dmg, dmgType);

		//Damage
		CurrentHP -= temp;

		//체력이 없을 때
		CheckHP();
	}
	
	/// <summary>
	/// Creatures never get item shields.
	/// </summary>
	public void Check_CreateShield(int dmg, int dmgType){
		//아이템 쉴드 관련 처리
		if(isCreature)
			return;
		
		// A full Yasuo passive gauge becomes a 1 s shield of 100 + 30 * level on the next hit and
		// empties the gauge.
		if(C_Type == Player.CharacterType.Yasuo){
			Yasuo y = this.GetComponent<Yasuo>();
			if(y.Yasuo_PassiveGuage >= 100){
				y.Yasuo_PassiveGuage = 0;
				HP_Bar.Yasuo_Guage_Bar.fillAmount = 0;
				Shield_List.Add (new Shield(100 + (30 * C.level), false, 1f, Shield.ShieldType.Yasuo));
				SoundManager.PlaySound (Global.SFX, 86);
				y.Shield_Passive.SetActive(true);
			}
		}
		
		
		// Item lifelines check HP after this hit against 30% of MaxHP: MaxHP 1000, HP 400, hit 150
		// gives 250 < 300, so it triggers.
		if (CurrentHP - dmg < (int)(MaxHP * 0.3f)) {
			int[] type = new int[3];
			for (int i = 0; i < type.Length; i++) {
				type [i] = 0;
			}
			
			int maxValue = 0;
			int maxType = 0;
			// Candidate 0 is 75% of bonus HP, meaning MaxHP minus base HP grown 10% per level.
			if (bEquipItem [0][22] && !bUse_Sterak && !bUse_LifeLine) {
				//단단한 손톱
				type [0] = (int)((MaxHP - (Global.Champion_Base [C.index].hp * (1+(C.level * 0.1f)))) * 0.75f);
			}
			// Candidate 2 is a flat amount from the item table.
			if (bEquipItem [0][30] && !bUse_GhostShield && !bUse_LifeLine) {
				//대천사의 지팡이(유령방패) : 일반 방패로 설정해도 되는 데이터
				type [2] = (int)Global.Item_Data [0][30].special_stat;
			}
			// Candidate 1 applies only to magic hits; index 24 takes priority over index 11 when
			// both are equipped.
			if(dmgType == 1 && !bUse_SpellShield && !bUse_LifeLine){
				if (bEquipItem [0][11] || bEquipItem[0][24]) {
					//헥스테크 걸리드 : 마쟀가
					int t = 0;
					if(bEquipItem[0][24])
						t = (int)Global.Item_Data [0][24].special_stat;
					else
						t = (int)Global.Item_Data [0][11].special_stat;
					type [1] = t;
				}
			}
			
			// Picks the largest candidate, ties going to the lower index; when all are zero
			// maxType stays 0.
			for (int i = 0; i < type.Length; i++) {
				if (type [i] > maxValue) {
					maxValue = type [i];
					maxType = i;
				}
			}
			// Only the chosen lifeline is added, scaled by shieldUp and rounded up, and it sets
			// bUse_LifeLine, which blocks the others for the rest of the life.
			switch (maxType) {
			case 0:
				// The Sterak shield lasts 3 s and also raises tenacity through Use_SterakEffect.
				if (bEquipItem [0][22] && !bUse_Sterak && !bUse_LifeLine) {
					bUse_LifeLine = true;
					bUse_Sterak = true;
					Shield_List.Add (new Shield(Mathf.CeilToInt(type [maxType] * shieldUp), false, 3f, Shield.ShieldType.Sterak));
					SoundManager.PlaySound (Global.SFX, 55);
					Shield_Sterak.SetActive(true);
					Use_SterakEffect();
				}
				break;
			case 1:
				if (bEquipItem [0][11] || bEquipItem[0][24]) {
					if (!bUse_SpellShield && !bUse_LifeLine) {
						bUse_LifeLine = true;
						bUse_SpellShield = true;
						SoundManager.PlaySound (Global.SFX, 52);
						Shield_Spell.SetActive (true);

						Shield_List.Add(new Shield(Mathf.CeilToInt(type [maxType] * shieldUp), true, 5f, Shield.ShieldType.Hex));
					}
				}
				break;
			case 2:
				if (bEquipItem [0][30] && !bUse_GhostShield && !bUse_LifeLine) {
					bUse_LifeLine = true;
					bUse_GhostShield = true;
					SoundManager.PlaySound(Global.SFX, 52);
					Shield_Ghost.SetActive(true);
					
					Shield_List.Add(new Shield(Mathf.CeilToInt(type [maxType] * shieldUp), true, 2f, Shield.ShieldType.Ghost));
				}
				break;
			}
			// The type 1, index 21 shield is separate from the lifelines: MaxHP * special_stat *
			// shieldUp for 3 s, once per life.
			if (bEquipItem [1][21] && !bUse_AngelStaffShield) {
				bUse_AngelStaffShield = true;
				SoundManager.PlaySound (Global.SFX, 7);
				Shield_Angel.SetActive(true);
				Shield_List.Add(new Shield(Mathf.CeilToInt(MaxHP * Global.Item_Data [1][21].special_stat * shieldUp), false, 3f, Shield.ShieldType.Seraph));
			}
			
			StatSetting ();
		}
	}
	
	//Sterak Effect setting
	void Use_SterakEffect(){
		// StartCoroutine cannot run on an inactive object, so the tenacity boost is skipped if the
		// player is disabled.
		if(this.gameObject.activeInHierarchy)
			StartCoroutine(Sterak());
	}
	
	/// <summary>
	/// Raises tenacity by 30% for 8 s, then writes back the saved value, so any other change to
	/// C.tenacity made in those 8 s is lost.
	/// </summary>
	IEnumerator Sterak(){
		float prevTenacity = C.tenacity;
		C.tenacity *= 1.3f;
		yield return new WaitForSeconds(8f);
		C.tenacity = prevTenacity;
	}
	
	/// <summary>
	/// While equipment type 2, index 0 is equipped, heals once per second for up to 10 s after the
	/// last hit taken, ceil(special_stat * healUp / 10) each time.
	/// </summary>
	IEnumerator DoranShield(){
		while(bEquipItem[2][0]){
			if(doranTime > 0){
				int heal = Mathf.CeilToInt(Global.Item_Data[2][0].special_stat * healUp / 10); 
				doranTime--;
				Heal(heal);
				yield return new WaitForSeconds(1);
			}
			yield return null;
		}
	}
	
	/// <summary>
	/// Outside PVP the arrow sits 2 units above a downSide player and 2 below the other, and is
	/// turned back on if hidden; in PVP it always sits above and keeps a unit scale.
	/// </summary>
	void ArrowAim(){
		if (GameEngine.mode != GameEngine.GameMode.PVP) {
			if(!Aim_Arrow.gameObject.activeInHierarchy){
				Aim_Arrow.gameObject.SetActive (true);
			}
			if(downSide){
				Aim_Arrow.position = new Vector3 (this.transform.position.x, this.transform.position.y + 2f, 1f);
			}else{
				Aim_Arrow.position = new Vector3 (this.transform.position.x, this.transform.position.y - 2f, 1f);
			}
		} else {
			if(Aim_Arrow == null)
				return;

			Aim_Arrow.position = new Vector3(this.transform.position.x, this.transform.position.y + 2f, 1f);
			Aim_Arrow.transform.localScale = Vector3.one;
		}

		// A rooted or crowd-controlled enemy locks the arrow on them; the -90 and +90 offsets are
		// undone by CalcShootDir, so an enemy straight above a downSide player gives 90 - 90 = 0.
		if (enemy.bRooted || enemy.CheckCrowdControl()) {
			Vector3 diff = enemy.transform.position - this.transform.position;
			if (GameEngine.mode != GameEngine.GameMode.PVP) {
				if (downSide) {
					fArrowAngle = Mathf.Atan2 (diff.y, diff.x) * Mathf.Rad2Deg - 90f;
				} else {
					fArrowAngle = Mathf.Atan2 (diff.y, diff.x) * Mathf.Rad2Deg + 90f;
				}
			} else {
				if (downSide) {
					fArrowAngle = Mathf.Atan2 (diff.y, diff.x) * Mathf.Rad2Deg - 90f;
				} else {
					fArrowAngle = Mathf.Atan2 (diff.y, diff.x) * Mathf.Rad2Deg + 90f;
				}
			}
			Aim_Arrow.eulerAngles = new Vector3 (0f, 0f, fArrowAngle);
		}else if(!bStopAiming){
			if (bArrowMoveRight) {
				if (fArrowAngle > -65f) {
					fArrowAngle -= 100 * Time.deltaTime;
				} else {
					bArrowMoveRight = false;
				}
			} else {
				if (fArrowAngle < 65f) {
					fArrowAngle += 100 * Time.deltaTime;
				} else {
					bArrowMoveRight = true;
				}
			}
			Aim_Arrow.eulerAngles = new Vector3 (0f, 0f, fArrowAngle);
		}
	}
	
	/// <summary>
	/// Shared with AI_Skill_Algorithm through the arrow angle; bArrowMoveRight also tells
	/// CheckDash_Available which way the sweep is moving.
	/// </summary>
	float fArrowAngle = 0;
	bool bArrowMoveRight = false;
	
	/// <summary>
	/// Every 1 to 5 s, if a dash opening has been flagged, rolls a 1 in (11 - pvp_tier) chance, for
	/// example 1 in 8 at tier 3, then faces the enemy and chains a character's skills with small
	/// delays.
	/// </summary>
	IEnumerator AI_PVP_DashSkill_Algorithm(){
		float ran_interval = Random.Range(1f, 5f);
		yield return new WaitForSeconds(ran_interval);

		int ran = Random.Range(0,(11 - Global.pData.pvp_tier));
		// Firing consumes bAvailableDashing; only CheckDash_Available sets it again.
		if(bAvailableDashing && !GameEngine.engine.bGameOver && ran == 0){
			switch(C_Type){
			case Player.CharacterType.Ezreal:
				if(SkillCooltime[2] <= 0 && SkillCooltime[0] <= 0){
					bAvailableDashing = false;
					if(this.transform.position.x < enemy.transform.position.x){
						if(!lookRight)
							Flip();
					}else{
						if(lookRight)
							Flip();
					}
					StartCoroutine(Attack_PVP_AI(2, 0, false));
					StartCoroutine(Attack_PVP_AI(1, Random.Range(0.3f, 0.5f), true));
					StartCoroutine(Attack_PVP_AI(0, Random.Range(0.5f, 0.7f), true));
					
				}
				break;
			case Player.CharacterType.Leblanc:
				if(SkillCooltime[2] <= 0 && SkillCooltime[1] <= 0){
					bAvailableDashing = false;
					if(this.transform.position.x < enemy.transform.position.x){
						if(!lookRight)
							Flip();
					}else{
						if(lookRight)
							Flip();
					}
					StartCoroutine(Attack_PVP_AI(2, 0, false));
					StartCoroutine(Attack_PVP_AI(1, Random.Range(0.1f, 0.3f), true));
				}
				break;
			case Player.CharacterType.Lucian:
				if(SkillCooltime[2] <= 0){
					bAvailableDashing = false;
					if(this.transform.position.x < enemy.transform.position.x){
						if(!lookRight)
							Flip();
					}else{
						if(lookRight)
							Flip();
					}
					StartCoroutine(Attack_PVP_AI(2, 0, false));
				}
				break;
			case Player.CharacterType.Ahri:
				if(SkillCooltime[3] <= 0 && SkillCooltime[2] <= 0){
					bAvailableDashing = false;
					if(this.transform.position.x < enemy.transform.position.x){
						if(!lookRight)
							Flip();
					}else{
						if(lookRight)
							Flip();
					}
					StartCoroutine(Attack_PVP_AI(3, 0, false));
					StartCoroutine(Attack_PVP_AI(2, Random.Range(0.1f, 0.3f), true));
				}
				break;
			case Player.CharacterType.Vayne:
				if(SkillCooltime[2] <= 0){
					bAvailableDashing = false;
					if(this.transform.position.x < enemy.transform.position.x){
						if(!lookRight)
							Flip();
					}else{
						if(lookRight)
							Flip();
					}
					StartCoroutine(Attack_PVP_AI(2, 0, false));
					
					StartCoroutine(Attack_PVP_AI(0, Random.Range(0.1f, 0.3f), false));
				}
				break;
			case Player.CharacterType.Yasuo:
				if(SkillCooltime[2] <= 0 && SkillCooltime[0] <= 0){
					bAvailableDashing = false;
					if(this.transform.position.x < enemy.transform.position.x){
						if(!lookRight)
							Flip();
					}else{
						if(lookRight)
							Flip();
					}
					StartCoroutine(Attack_PVP_AI(2, 0, false));
					StartCoroutine(Attack_PVP_AI(0, Random.Range(0f, 0.1f), false));
				}
				break;
			}
		}

		// Restarts itself instead of looping, so one chain keeps running for the life of the
		// object.
		StartCoroutine(AI_PVP_DashSkill_Algorithm());
	}
	
	//PVP 스킬을 맞을 수 있는 상황인지, 평타를 쓸 수 있는 상황인지에 따른 처리
	void CheckDash_Available(float enemyAngle, float aimAngle){
		// Flags a dash opening when the enemy is 9 to 11 units away horizontally and the sweeping
		// arrow trails the enemy's angle by 30 to 35 degrees in the direction it is moving.
		float diff = enemyAngle - aimAngle;
		float x_diff = this.transform.position.x - enemy.transform.position.x;
		
		if(x_diff < 11 && x_diff > 9){
			if(diff < -30 && diff > -35 && !bArrowMoveRight){
				bAvailableDashing = true;
			}
		}else if(x_diff < -9 && x_diff > -11){
			if(diff > 30 && diff < 35 && bArrowMoveRight){
				bAvailableDashing = true;
			}
		}
	}
	
	//흡혈시 상황
	void LifeSteal_Algorithm(float dist){
		
		// Aims skill 0 at the creature when the angle gap passes ShootAccuracy; the other
		// characters have no branch here.
		switch(C_Type){
		case Player.CharacterType.Ezreal:
			if(ShootAccuracy(dist) && SkillCooltime[0] <= 0){
				StartCoroutine(Attack_PVP_AI(0, 0, false));
			}
			break;
		case Player.CharacterType.Lucian:
			if(ShootAccuracy(dist) && SkillCooltime[0] <= 0){
				StartCoroutine(Attack_PVP_AI(0, 0, false));
			}
			break;
		case Player.CharacterType.Vayne:
			if(ShootAccuracy(dist) && SkillCooltime[0] <= 0){
				StartCoroutine(Attack_PVP_AI(0, 0, false));
			}
			break;
		case Player.CharacterType.Yasuo:
			if(ShootAccuracy(dist) && SkillCooltime[0] <= 0){
				StartCoroutine(Attack_PVP_AI(0, 0, false));
			}
			break;
		}
	}
	
	/// <summary>
	/// dist is an angle gap in degrees; tolerance is (15 - difficulty) / (1 + rating * 0.00025), so
	/// difficulty 5 at rating 2000 allows 10 / 1.5 = 6.67 degrees.
	/// </summary>
	bool ShootAccuracy(float dist){
		bool b = false;
		//높을 수록 좋음 실제 거리와의 차를 비교하여 일정 범위 이내의 값일 경우 스킬 사용
		float maxDist = (15 - GameEngine.engine.nSetEnemyDifficulty) / (1f + (Global.pData.pvp_rating * 0.00025f)); 
		// A slowed enemy narrows the tolerance by the slow fraction.
		if(enemy.fSlow_Remain > 0){
			maxDist *= 1-enemy.item_slow;
		}
		
		// An idle, stopped, rooted or crowd-controlled enemy sets the tolerance to 1 degree, which
		// is also the floor.
		if(enemy.anim.GetCurrentAnimatorStateInfo(0).fullPathHash == Animator.StringToHash("Base Layer.Idle") || enemy.bStopMove 
		   || enemy.bRooted || enemy.CheckCrowdControl()){
			maxDist = 1;
		}
		
		//최소 행동 보장
		if(maxDist < 1)
			maxDist = 1;
		
		if(dist <= maxDist){
			b = true;
		}
		
		return b;
	}
	
	//상대의 스킬 사용에 따른 회피 함수 및 보정 함수
	void CheckEvade(){
		//회피
		switch(C_Type){
		// Each character answers a detected incoming shot with its movement skill after 0.3 to 0.7
		// s; Leblanc falls back to her ultimate right after skill 2, and Yasuo tries skill 1, then
		// skill 2 with a 3 in 5 chance of following with skill 0.
		case Player.CharacterType.Ezreal:
			if(CheckAttackSkill() && SkillCooltime[2] <= 0){
				StartCoroutine(Attack_PVP_AI(2, Random.Range(0.3f, 0.7f), false));
			}
			break;
		case Player.CharacterType.Leblanc:
			if(CheckAttackSkill()){
				if(SkillCooltime[2] <= 0){
					StartCoroutine(Attack_PVP_AI(2, Random.Range(0.3f, 0.7f), false));
				}else if(this.GetComponent<Leblanc>().prevSkill == 2 && SkillCooltime[3] <= 0){
					StartCoroutine(Attack_PVP_AI(3, Random.Range(0.3f, 0.7f), false));
				}
			}
			break;
		case Player.CharacterType.Lucian:
			if(CheckAttackSkill() && SkillCooltime[2] <= 0){
				StartCoroutine(Attack_PVP_AI(2, Random.Range(0.3f, 0.7f), false));
			}
			break;
		case Player.CharacterType.Kennen:
			if(CheckAttackSkill() && this.GetComponent<Kennen>().bKennenDash == false && SkillCooltime[2] <= 0){
				StartCoroutine(Attack_PVP_AI(2, Random.Range(0.3f, 0.7f), false));
			}
			break;
		case Player.CharacterType.Vayne:
			if(CheckAttackSkill() || this.GetComponent<Vayne>().bUltimating){
				if(SkillCooltime[2] <= 0){
					StartCoroutine(Attack_PVP_AI(2, Random.Range(0.3f, 0.7f), false));
				}
			}
			break;
		case Player.CharacterType.Ahri:
			if(CheckAttackSkill() && SkillCooltime[3] <= 0){
				StartCoroutine(Attack_PVP_AI(3, Random.Range(0.3f, 0.7f), false));
			}
			break;
		case Player.CharacterType.Yasuo:
			if(CheckAttackSkill()){
				if(SkillCooltime[1] <= 0){
					StartCoroutine(Attack_PVP_AI(1, Random.Range(0.3f, 0.7f), false));
				}else if(SkillCooltime[2] <= 0){
					StartCoroutine(Attack_PVP_AI(2, Random.Range(0.3f, 0.7f), false));
					int ran = Random.Range(0, 5);
					if(ran < 3 && SkillCooltime[0] <= 0){
						StartCoroutine(Attack_PVP_AI(0, 0, false));
					}
				}
			}
			break;
		}
	}
	//지속 실행되며 몇 단계 이내의 차이에서는 해당되는 스킬을 쓰기 전에 자동으로 회피하는 함수
	//때에 가정 피격 상황에는 아군 쪽을 향해 스킬을 사용, 적 쪽을 향해 스킬을 사용할 시에만 회피를 시도하도록 함(대각선일 경우 무시)
	IEnumerator AI_Skill_Algorithm(){
		// Runs every frame for the bot's lifetime; the waits inside the switch pause the whole
		// loop, spacing out the chained casts.
		while(true){
			if(bAI && !GameEngine.engine.bGameOver){
				//체크해야 하는 것 : 거리차와 적의 자세
				Vector2 dir = Calc_AI_ShootDir();
				//Aim_Arrow
				Vector2 chase = chase_player();//chase Arrow1
				//적과 자신의 각도 차이(조준 전 각도)
				float enemyAngle = Mathf.Atan2(chase.normalized.y, chase.normalized.x) * Mathf.Rad2Deg;
				//적과 자신의 각도 차이(조준 후 각도)
				float aimAngle = Mathf.Atan2(dir.normalized.y, dir.normalized.x) * Mathf.Rad2Deg;
				
				// Angle to the enemy and current arrow angle, both in degrees from Atan2, feed the
				// dash check and the accuracy gap below.
				CheckDash_Available(enemyAngle, aimAngle);
				
				// chase_creature is only refreshed by chase_player while the creature is alive and
				// HP is under 40%, so otherwise it keeps its last value.
				float creatureAngle = Mathf.Atan2(chase_creature.normalized.y, chase_creature.normalized.x) * Mathf.Rad2Deg;
				float mirrorAngle = Mathf.Atan2(chase_mirrorpassive.normalized.y, chase_mirrorpassive.normalized.x) * Mathf.Rad2Deg;
				
				//Creature Set Life steal
				if(GameEngine.engine.Creature.gameObject.activeInHierarchy && LifeSteal > 0 && CurrentHP < MaxHP * 0.4f){
					// Compares absolute angles, so directions mirrored across the horizontal axis
					// count as a match.
					float dist_creature = Mathf.Abs(Mathf.Abs(creatureAngle) - Mathf.Abs(aimAngle));
					LifeSteal_Algorithm(dist_creature);
				}
				
				float dist = Mathf.Abs(enemyAngle - aimAngle);
				float x_dist = Mathf.Abs(this.transform.position.x - enemy.transform.position.x);
				
				// An invisible enemy gets a fixed 10-degree gap, which only passes when the
				// tolerance is at least 10.
				if(enemy.bInvisible){
					dist = 10f;
				}
				
				switch(C_Type){
				case Player.CharacterType.Ezreal:
					// A marked enemy draws Ezreal's skill 2 before the normal rotation.
					if(enemy.b_Ez_W_Hit > 0 && SkillCooltime[2] <= 0){
						StartCoroutine(Attack_PVP_AI(2, 0, false));
						yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));
					}
					if(ShootAccuracy(dist)){
						if(AttackChance()){
							if(SkillCooltime[1] <= 0){
								StartCoroutine(Attack_PVP_AI(1, 0, false));
								yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));

								if(AttackChance() && SkillCooltime[0] <= 0){
									StartCoroutine(Attack_PVP_AI(0, 0, false));
									yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));
								}
							}else if(SkillCooltime[0] <= 0){
								StartCoroutine(Attack_PVP_AI(0, 0, false));
								yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));
							}
						}else if(SkillCooltime[0] <= 0){
							StartCoroutine(Attack_PVP_AI(0, 0, false));
							yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));
						}
						if(SkillCooltime[3] <= 0){
							StartCoroutine(Attack_PVP_AI(3, 0, false));
						}
						
					}
					break;
				case Player.CharacterType.Leblanc:
					// A rooted enemy draws Leblanc's skill 0, then her ultimate unless the last
					// skill used was 2.
					if(enemy.bRooted){
						if(SkillCooltime[0] <= 0){
							yield return new WaitForSeconds(Random.Range(0.3f, 0.6f));
							StartCoroutine(Attack_PVP_AI(0, 0, false));
						}
						
						if(this.GetComponent<Leblanc>().prevSkill != 2 && SkillCooltime[3] <= 0){
							yield return new WaitForSeconds(Random.Range(0.2f, 0.5f));
							StartCoroutine(Attack_PVP_AI(3, 0, false));
						}
					}
					if(ShootAccuracy(dist)){
						if(AttackChance()){
							if(SkillCooltime[1] <= 0){
								StartCoroutine(Attack_PVP_AI(1, 0, false));
								yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));
							}
							else if(SkillCooltime[0] <= 0){
								StartCoroutine(Attack_PVP_AI(0, 0, false));
								yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));
							}
						}else if(SkillCooltime[0] <= 0){
							StartCoroutine(Attack_PVP_AI(0, 0, false));
							yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));
						}
						
						if(this.GetComponent<Leblanc>().prevSkill == 0){
							if(SkillCooltime[3] <= 0 && enemy.f_Leblanc_Q_Time > 0){
								StartCoroutine(Attack_PVP_AI(3, 0, false));
								yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));
							}
						}else if(this.GetComponent<Leblanc>().prevSkill == 1)  {
							if(AttackChance() && SkillCooltime[3] <= 0){
								StartCoroutine(Attack_PVP_AI(3, 0, false));
								yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));
							}
						}
					}
					break;
				case Player.CharacterType.Lucian:
					if(ShootAccuracy(dist)){
						if(this.GetComponent<Lucian>().bUltimating == false){
							if(AttackChance()){
								if(SkillCooltime[1] <= 0){
									StartCoroutine(Attack_PVP_AI(1, 0, false));
									yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));
								}else if(SkillCooltime[0] <= 0){
									StartCoroutine(Attack_PVP_AI(0, 0, false));
									yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));
								}
							}else if(SkillCooltime[0] <= 0){
								StartCoroutine(Attack_PVP_AI(0, 0, false));
								yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));
							}
						}
						if(SkillCooltime[3] <= 0 && this.GetComponent<Lucian>().bUltimating == false){
							StartCoroutine(Attack_PVP_AI(3, 0, false));
							yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));
						}
					}
					// During Lucian's ultimate, skill 2 closes the gap when the enemy is more than
					// 3 units ahead in the ultimate's direction, taken from the sign of
					// fUltDistance.
					if(this.GetComponent<Lucian>().bUltimating && bSkillChasing){
						if(this.GetComponent<Lucian>().fUltDistance > 0){
							if(enemy.transform.position.x - this.transform.position.x > 3f && SkillCooltime[2] <= 0){
								StartCoroutine(Attack_PVP_AI(2, Random.Range(0.2f, 0.5f), false));
							}
						}else{
							if(enemy.transform.position.x - this.transform.position.x < -3f && SkillCooltime[2] <= 0){
								StartCoroutine(Attack_PVP_AI(2, Random.Range(0.2f, 0.5f), false));
							}
						}
					}
					break;
				case Player.CharacterType.Kennen:
					// Kennen spends skills 0, 1 and 3 on a crowd-controlled enemy, and his
					// ultimate plus dash when within 1 unit horizontally.
					if(enemy.CheckCrowdControl()){
						if(SkillCooltime[0] <= 0){
							yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));
							StartCoroutine(Attack_PVP_AI(0, 0, false));
						}
						if(SkillCooltime[1] <= 0){
							yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));
							StartCoroutine(Attack_PVP_AI(1, 0, false));
						}
						if(SkillCooltime[3] <= 0){
							StartCoroutine(Attack_PVP_AI(3, 0, false));
						}
					}
					
					//Block
					if(ShootAccuracy(dist) && SkillCooltime[0] <= 0){
						StartCoroutine(Attack_PVP_AI(0, 0, false));
						yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));
					}
					
					if(x_dist <= 1f && SkillCooltime[3] <= 0){
						StartCoroutine(Attack_PVP_AI(3, Random.Range(0f, 1f), false));
						if(this.GetComponent<Kennen>().bKennenDash == false){
							StartCoroutine(Attack_PVP_AI(2, Random.Range(0f, 0.3f), false));
						}
					}
					
					if(enemy.nKennenStack > 0 && SkillCooltime[1] <= 0){
						StartCoroutine(Attack_PVP_AI(1, Random.Range(0.2f, 2.8f), false));
					}
					break;
				case Player.CharacterType.Vayne:
					if(enemy.CheckCrowdControl() && SkillCooltime[0] <= 0){
						yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));
						StartCoroutine(Attack_PVP_AI(0, 0, false));
					}
					
					if(ShootAccuracy(dist)){
						if(AttackChance()){
							if(SkillCooltime[1] <= 0){
								StartCoroutine(Attack_PVP_AI(1, 0, false));
								yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));
							}else if(SkillCooltime[0] <= 0){
								StartCoroutine(Attack_PVP_AI(0, 0, false));
								yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));
							}
						}else if(SkillCooltime[0] <= 0){
							StartCoroutine(Attack_PVP_AI(0, 0, false));
							yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));
						}
					}
					
					// Vayne casts her ultimate whenever it is ready, after a random 0 to 5 s
					// delay.
					if(SkillCooltime[3] <= 0){
						StartCoroutine(Attack_PVP_AI(3, Random.Range(0f, 5f), false));
					}
					break;
				case Player.CharacterType.Ahri:
					if(enemy.CheckCrowdControl()){
						if(SkillCooltime[0] <= 0){
							yield return new WaitForSeconds(Random.Range(0.4f, 0.7f));
							StartCoroutine(Attack_PVP_AI(0, 0, false));
						}
						if(SkillCooltime[1] <= 0){
							StartCoroutine(Attack_PVP_AI(1, Random.Range(0.3f, 0.7f), false));
						}
					}
					if(ShootAccuracy(dist)){
						if(AttackChance()){
							if(SkillCooltime[2] <= 0){
								StartCoroutine(Attack_PVP_AI(2, 0, false));
								yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));
							}else if(SkillCooltime[0] <= 0){
								StartCoroutine(Attack_PVP_AI(0, 0, false));
								yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));
							}
						}else if(SkillCooltime[0] <= 0){
							StartCoroutine(Attack_PVP_AI(0, 0, false));
							yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));
						}
					}
					
					// Ahri uses skill 1 when the enemy is within 3 units horizontally.
					if(x_dist <= 3f && SkillCooltime[1] <= 0){
						StartCoroutine(Attack_PVP_AI(1, Random.Range(0f, 1f), false));
					}
					break;
				case Player.CharacterType.Yasuo:
					if(enemy.CheckCrowdControl()){
						if(SkillCooltime[3] <= 0){
							StartCoroutine(Attack_PVP_AI(3, Random.Range(0.4f, 1f), false));
						}
						if(SkillCooltime[0] <= 0){
							yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));
							StartCoroutine(Attack_PVP_AI(0, 0, false));
							yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));
						}
					}
					
					if(ShootAccuracy(dist) && SkillCooltime[0] <= 0){
						StartCoroutine(Attack_PVP_AI(0, 0, false));
						yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));
					}
					break;
				}
				
			}
			yield return null;
		}
	}
	
	/// <summary>
	/// True two times in three.
	/// </summary>
	bool AttackChance(){
		bool b = false;
		
		int ran = Random.Range(0,3);
		if(ran == 0){
			b = false;
		}else{
			b = true;
		}
		return b;
	}
	
	/// <summary>
	/// Reads the opponent's skill_shoot flags, which SkillCooldown sets when a human casts in
	/// PVP_AI, to decide whether to dodge this frame.
	/// </summary>
	bool CheckAttackSkill(){
		bool b = false;
		//상황에 따른 회피
		
		if(enemy.C_Type == Player.CharacterType.Ezreal && enemy.skill_shoot [3]) {
			bEnemyEz_UseUlt = true;
		}
		
		// Dodge chance is 1 in (5 - ceil(tier * 0.33)): tier 6 gives ceil(1.98) = 2, so 1 in 3; a
		// seen Ezreal ultimate raises it to 1 in 2.
		int dodge_rand = Random.Range(0, 5 - Mathf.CeilToInt(Global.pData.pvp_tier * 0.33f));
		if(bEnemyEz_UseUlt){
			dodge_rand = Random.Range(0, 2);
		}
		
		// Flags are cleared only on a successful roll, so the same cast is re-rolled every frame
		// until a dodge fires.
		if(dodge_rand < 1){
			switch(enemy.C_Type){
			case Player.CharacterType.Ezreal:
			case Player.CharacterType.Leblanc:
			case Player.CharacterType.Lucian:
			case Player.CharacterType.Kennen:
			case Player.CharacterType.Vayne:
			case Player.CharacterType.Yasuo:
				// For most enemies skills 0, 1 and 3 count as threats; against Ahri it is 0, 1 and
				// 2.
				if(enemy.skill_shoot[0] || enemy.skill_shoot[1] || enemy.skill_shoot[3]){
					b = true;
					for(int i = 0 ; i < enemy.skill_shoot.Length; i++){
						enemy.skill_shoot[i] = false;
					}
				}
				break;
			case Player.CharacterType.Ahri:
				if(enemy.skill_shoot[0] || enemy.skill_shoot[1] || enemy.skill_shoot[2]){
					b = true;
					for(int i = 0 ; i < enemy.skill_shoot.Length; i++){
						enemy.skill_shoot[i] = false;
					}
				}
				break;
			}
		}
		
		return b;
	}
	
	/// <summary>
	/// Set while a threat is active; Chasing_Move_PVPAI yields to the evade target while it is
	/// true.
	/// </summary>
	bool bEvadeStart;
	void SkillEvade(){
		//-3.8 ~ +3.8
		if(Leblanc_W_RangeEffect.activeInHierarchy){
			// While this player's Leblanc_W_RangeEffect is active, heads for the screen edge on
			// the side away from the enemy, in this player's lane.
			if(enemy.transform.position.x > 0){
				if(this.gameObject.layer == 9)
					ai_pos = new Vector3(GameEngine.minScreenSize, -6.5f, this.transform.position.z);
				else
					ai_pos = new Vector3(GameEngine.minScreenSize, 6.5f, this.transform.position.z);
			}else{
				if(this.gameObject.layer == 9)
					ai_pos = new Vector3(GameEngine.maxScreenSize, -6.5f, this.transform.position.z);
				else
					ai_pos = new Vector3(GameEngine.maxScreenSize, 6.5f, this.transform.position.z);
			}
			bEvadeStart = true;
		}else{
			bEvadeStart = false;
		}
		
		//skill
		if(enemy.C_Type == Player.CharacterType.Kennen){
			// Same retreat while an enemy Kennen's ultimate is active; later checks overwrite
			// bEvadeStart from earlier ones.
			if(enemy.GetComponent<Kennen>().Kennen_Ultimate.activeInHierarchy){
				
				if(enemy.transform.position.x > 0){
					if(this.gameObject.layer == 9)
						ai_pos = new Vector3(GameEngine.minScreenSize, -6.5f, this.transform.position.z);
					else
						ai_pos = new Vector3(GameEngine.minScreenSize, 6.5f, this.transform.position.z);
				}else{
					if(this.gameObject.layer == 9)
						ai_pos = new Vector3(GameEngine.maxScreenSize, -6.5f, this.transform.position.z);
					else
						ai_pos = new Vector3(GameEngine.maxScreenSize, 6.5f, this.transform.position.z);
				}
				bEvadeStart = true;
			}else{
				bEvadeStart = false;
			}
		}
		
		//skill
		if(enemy.C_Type == Player.CharacterType.Lucian){
			// During an enemy Lucian ultimate, runs to the screen edge on the enemy's own side.
			if(enemy.GetComponent<Lucian>().bUltimating){
				if(enemy.transform.position.x < 0){
					if(this.gameObject.layer == 9)
						ai_pos = new Vector3(GameEngine.minScreenSize, -6.5f, this.transform.position.z);
					else
						ai_pos = new Vector3(GameEngine.minScreenSize, 6.5f, this.transform.position.z);
				}else{
					if(this.gameObject.layer == 9)
						ai_pos = new Vector3(GameEngine.maxScreenSize, -6.5f, this.transform.position.z);
					else
						ai_pos = new Vector3(GameEngine.maxScreenSize, 6.5f, this.transform.position.z);
				}
				bEvadeStart = true;
			}else{
				bEvadeStart = false;
			}
		}
	}
	
	/// <summary>
	/// Read by AI_StartMove_PVP and AI_PVPMove so roaming and evasion do not override a chase.
	/// </summary>
	bool bSkillChasing;
	IEnumerator SkillChasing(){
		while(true){
			// Reset each frame, then set by a threat this character can exploit: its own Kennen or
			// Lucian ultimate, or the enemy's Leblanc_W_RangeEffect.
			bSkillChasing = false;

			switch(C_Type){
			case Player.CharacterType.Kennen:
				if(this.GetComponent<Kennen>().Kennen_Ultimate.activeInHierarchy){
					bSkillChasing = true;
				}
				break;
			case Player.CharacterType.Leblanc:
				if(enemy.Leblanc_W_RangeEffect.activeInHierarchy){
					bSkillChasing = true;
				}
				break;
			case Player.CharacterType.Lucian:
				if(this.GetComponent<Lucian>().bUltimating){
					bSkillChasing = true;
				}
				break;
			}
			
			yield return null;

			// After a one-frame yield, moves to the enemy's x offset by fUltDistance when a Lucian
			// component exists, otherwise by a random unit either way, then waits up to 0.5 s.
			if(bSkillChasing){
				float dest_x = 0;
				if(this.GetComponent<Lucian>() != null){
					dest_x = enemy.transform.position.x + this.GetComponent<Lucian>().fUltDistance;
				}else{
					dest_x = enemy.transform.position.x + Random.Range(-1f, 1f);
				}
				if(this.gameObject.layer == 9)
					ai_pos = new Vector3(dest_x, -6.5f, this.transform.position.z);
				else
					ai_pos = new Vector3(dest_x, 6.5f, this.transform.position.z);

				float interval = Random.Range(0,.5f);
				yield return new WaitForSeconds(interval);
			}
		}
	}

	//Character HP setting(sprite, label)
	public void CheckHP(bool bRPC = false){
		// A player whose MaxHP is not yet set is skipped, so nothing runs before stats exist.
		if(MaxHP <= 0)
			return;

		if (CurrentHP >= MaxHP) {
			CurrentHP = MaxHP;
		}

		// Death and passives are only checked after the game starts; HP is still clamped before
		// that.
		if (GameEngine.engine.bGameStart) {

			if(!isCreature){
				// Leblanc's passive is called on every CheckHP below 40% HP.
				if (C_Type == CharacterType.Leblanc) {
					if (CurrentHP < (int)(MaxHP * 0.4f)) {
						this.GetComponent<Leblanc>().Passive();
					}
				}
			}

			if (CurrentHP <= 0) {
				CurrentHP = 0;
				nBasicShield_Current = 0;
				nSpell_Shield_Current = 0;
				
				// In PVP only a call with bRPC set runs Dead, so a local HP drop alone does not
				// end the match.
				if (GameEngine.mode != GameEngine.GameMode.PVP) {
					Dead ();
				} else {
					if (bRPC) {
						Dead ();
					}
				}
			}
		}

		// The HP bar is refreshed on every call, including before the game starts.
		if (HP_Bar != null) {
			HP_Bar.HPStatus(bRPC);
		}
	}

	//death animation, data setting
	public void Dead(){
		// Guarded so death runs once and never after game over; clearing bDashing and bStopMove
		// stops movement state from leaking into the result screen.
		if(!bDead && !GameEngine.engine.bGameOver){
			bDead = true;
			bDashing = false;
			bStopMove = false;

			if (!isCreature) {
				switch (C_Type) {
				case CharacterType.Ezreal:
					SoundManager.PlaySound (Global.SFX, 18);
					this.GetComponent<Ezreal> ().bUltimating = false;
					this.GetComponent<Ezreal> ().Ezreal_R_PrepareEffect.SetActive (false);
					break;
				case CharacterType.Leblanc:
					SoundManager.PlaySound (Global.SFX, 30);
					if (!bIllusion) {
						if (this.GetComponent<Leblanc> ().MirrorPassive != null) {
							this.GetComponent<Leblanc> ().MirrorPassive.Dead ();
						}
						this.GetComponent<Leblanc> ().ReturnDash ();
						this.GetComponent<Leblanc> ().ReturnCopyDash ();
					}
					break;
				case CharacterType.Lucian:
					SoundManager.PlaySound (Global.SFX, 41);
					this.GetComponent<Lucian> ().bUltimating = false;
					this.GetComponent<Lucian> ().bUsingSkill = false;
					this.GetComponent<Lucian> ().DashEffect.SetActive (false);
					break;
				case CharacterType.Kennen:
					SoundManager.PlaySound (Global.SFX, 21);
					this.GetComponent<Kennen> ().Kennen_Ultimate.SetActive (false);
					if (this.GetComponent<Kennen>().bKennenDash == true) {
						this.GetComponent<Kennen>().ReturnDash();
					}
					break;
				case CharacterType.Ahri:
					SoundManager.PlaySound (Global.SFX, 68);
					Ahri ah = this.GetComponent<Ahri> ();
					ah.Ball.SetActive (false);
					for (int i = 0; i < ah.Fire_Fox.Length; i++) {
						ah.Fire_Fox [i].SetActive (false);
					}
					break;
				case CharacterType.Vayne:
					SoundManager.PlaySound (Global.SFX, 77);
					break;
				case CharacterType.Yasuo:
					SoundManager.PlaySound (Global.SFX, 84);
					break;
				}

				// The animator is turned back on because airborne disables it, and the death
				// trigger is skipped if already in the Dead state.
				if(this.anim != null){
					this.anim.enabled = true;
					if (this.anim.GetCurrentAnimatorStateInfo (0).fullPathHash != Animator.StringToHash ("Base Layer.Dead")) {
						this.anim.SetTrigger ("isDead");
					}
				}
			}
			// Invisible(true) makes the player visible again so the death shows even if it
			// happened while hidden.
			Invisible(true);
			// Only a main champion's death ends the match, with the enemy's index as winner;
			// illusions and creatures deactivate with their HP bar.
			if (!bIllusion && !isCreature) {
				GameEngine.engine.GameResult (enemy.Player_Index);
			}else{
				HP_Bar.gameObject.SetActive(false);
				this.gameObject.SetActive(false);
			}
		}
	}
	
	//Basic movement
	public void Move () {

		// In PVP only the owning client moves this player; the other copy is moved by PVP_Move.
		if (GameEngine.mode == GameEngine.GameMode.PVP) {
			if (!GameEngine.engine.player_network [Player_Index].IsMine) {
				return;
			} 
		}

		if(anim == null)
			return;
		
		if (bDead) {
			return;
		}

		// Joystick or keyboard input moves the player only when no stop, root or crowd control
		// applies, and each moving frame also fills the item charges.
		if ((joystick.isPressed || joystick.isKeyboardInput) && !bStopMove && !bRooted && !CheckCrowdControl()) {
			if (this.anim.GetCurrentAnimatorStateInfo (0).fullPathHash != Animator.StringToHash ("Base Layer.Walk")) {
				this.anim.SetTrigger ("isWalk");
			}
			ChargingItem(false);

			// Only the sign of the joystick's x is used; speed is constant and the x position is
			// then clamped to the screen bounds.
			if (joystick.dir.x > 0) {
				transform.Translate (Speed * Time.deltaTime, 0f, 0f);
				if (!lookRight) {
					Flip ();
				}
			} else if (joystick.dir.x < 0) {
				transform.Translate (-Speed * Time.deltaTime, 0f, 0f);
				if (lookRight) {
					Flip ();
				}
			}
			this.transform.position = new Vector3 (MoveLimit(this.transform.position.x, GameEngine.minScreenSize, GameEngine.maxScreenSize), this.transform.position.y, this.transform.position.z);
		} else {
			// Idle is not forced while stopped or charmed, leaving the animation those states set.
			if (this.anim.GetCurrentAnimatorStateInfo (0).fullPathHash != Animator.StringToHash ("Base Layer.Idle") && !bStopMove && !bCharmed) {
				this.anim.SetTrigger ("isIdle");
			}
		}
	}
	
	/// <summary>
	/// Clamps current into [min, max].
	/// </summary>
	public float MoveLimit(float current, float min, float max){
		if(current <= min)
			return min;
		else if(current >= max)
			return max;
		return current;
	}
	
	//캐릭터 방향 반전
	public void Flip () {
		// Mirrors the whole transform, children included, and keeps lookRight in step.
		lookRight = !lookRight;

		this.transform.localScale = new Vector3 (this.transform.localScale.x * -1f, this.transform.localScale.y, this.transform.localScale.z);
	}

	public void Shoot (GameObject bullet, Vector2 dir, bool bCrit, int skillNum, Vector3 startpos) {
		// Vector3.zero means spawn at the aim arrow, so a bullet cannot be asked to start exactly
		// at the world origin.
		if (startpos == Vector3.zero)
			bullet.transform.position = Aim_Arrow.transform.position;
		else
			bullet.transform.position = startpos;

		// Bullets from the upper player are mirrored on both axes to match the flipped view.
		if (downSide) {
			bullet.transform.localScale = new Vector3 (1f, 1f, 1f);
		} else {
			bullet.transform.localScale = new Vector3 (-1f, -1f, 1f);//캐릭터와 방향 90도 차이
		}

		// Owner and target are only filled when empty, so a reused bullet keeps the ones it was
		// first given.
		if (bullet.GetComponent<Bullet> ().p == null) {
			bullet.GetComponent<Bullet> ().p = this;
		}

		if (bullet.GetComponent<Bullet> ().e == null) {
			bullet.GetComponent<Bullet> ().e = enemy;
		}

		bullet.GetComponent<Bullet> ().champNum = C.index;
		bullet.GetComponent<Bullet> ().skillNum = skillNum;
		bullet.GetComponent<Bullet> ().bShoot = true;
		bullet.GetComponent<Bullet> ().Dir = dir;
		bullet.GetComponent<Bullet> ().bCrit = bCrit;
		bullet.GetComponent<Bullet> ().angle = Mathf.Atan2 (dir.y, dir.x) * Mathf.Rad2Deg;
		// Turned on only after every field is set.
		bullet.SetActive (true);
	}

	/// <summary>
	/// While the timer runs a human's arrow is drawn at half alpha; full alpha returns when it
	/// expires.
	/// </summary>
	public void Update_StopAiming(){
		if (fStopAimingTimer > 0) {
			if(!bStopAiming)
				bStopAiming = true;
			
			if(!bAI){
				if(Aim_Arrow.GetComponent<SpriteRenderer>().color.a != 0.5f){
					Aim_Arrow.GetComponent<SpriteRenderer>().color = new Color(1,1,1, 0.5f);
				}
			}
			
			fStopAimingTimer -= Time.deltaTime;

			if(fStopAimingTimer <= 0){
				bStopAiming = false;
				if(!bAI){
					Aim_Arrow.GetComponent<SpriteRenderer>().color = new Color(1,1,1, 1);
				}
			}
		}
	}
	
	/// <summary>
	/// Overwrites any running timer, even a longer one.
	/// </summary>
	public void StopAiming(float time){
		fStopAimingTimer = time;
		bStopAiming = true;
		if(!bAI){
			Aim_Arrow.GetComponent<SpriteRenderer>().color = new Color(1,1,1, 0.5f);
		}
	}
	
	/// <summary>
	/// Keeps bStopMove true while the timer is positive and clears it on expiry.
	/// </summary>
	public void Update_StopMoving(){
		if (fStopMoveTimer > 0) {
			if(!bStopMove)
				bStopMove = true;
			
			fStopMoveTimer -= Time.deltaTime;
			
			if(fStopMoveTimer <= 0){
				bStopMove = false;
			}
		}
	}

	/// <summary>
	/// Overwrites any running stop, even a longer one.
	/// </summary>
	public void StopMove(float time){
		fStopMoveTimer = time;
		bStopMove = true;
	}

	/// <summary>
	/// On expiry, AvailableSkill restores the buttons and the flag.
	/// </summary>
	public void Update_StopSkill(){
		if (fStopSkillTimer > 0) {
			fStopSkillTimer -= Time.deltaTime;
			
			if(fStopSkillTimer <= 0){
				AvailableSkill();
			}
		}
	}

	/// <summary>
	/// Clears the timer too, so it can also end a skill lock early.
	/// </summary>
	public void AvailableSkill(){
		fStopSkillTimer = 0f;
		bStopSkill = false;
		
		for (int i = 0; i < SkillButtons.Length; i++) {
			SkillButtons[i].GetComponent<UISprite>().alpha = 1;
			SkillButtons[i].enabled = true;
		}

	}

	/// <summary>
	/// Dims and disables every skill button; AI_Attack checks bStopSkill instead of the buttons.
	/// </summary>
	public void StopSkill(float time){
		fStopSkillTimer = time;
		bStopSkill = true;
		
		for (int i = 0; i < SkillButtons.Length; i++) {
			SkillButtons[i].GetComponent<UISprite>().alpha = 0.5f;
			SkillButtons[i].enabled = false;
		}
	}

	//Calc Crit chance
	public bool CalcCritChance(int crit){
		
		// crit is a percent: Random.Range(0, 100) gives 0 to 99, so 25 means a 25% chance, 100 or
		// more always crits and 0 or less never does.
		int randcrit = Random.Range (0, 100);
		if (randcrit < crit) {
			return true;
		}
		
		return false;
	}

	public void CheckItemPassive(){

		// Multipliers reset to 1 here so a repeat call does not stack them; items then add 0.3 or
		// 0.12.
		healUp = 1;
		shieldUp = 1;
		
		// Empty slots are null here, while CheckChampionItems also treats index 999 as empty.
		for (int i = 0; i < C.equip.Length; i++) {
			if (C.equip [i] != null) {
				if (C.equip [i].type == 0 && C.equip [i].index == 26) {
					//흡혈의 낫
					fBloodShieldStat = C.equip [i].special_stat;
				}
				
				if (C.equip [i].type == 1 && C.equip [i].index == 15) {
					bBanshee = true;
					Shield_Banshee.SetActive(true);
				}
				
				// Thorns keeps the largest value among equipment type 2, indices 8 and 13.
				if (C.equip [i].type == 2) {
					if (C.equip [i].index == 8 || C.equip [i].index == 13) {
						if(fThrons <= C.equip[i].special_stat){
							fThrons = C.equip [i].special_stat;
						}
					}
				}
				
				if (C.equip [i].type == 2 && C.equip [i].index == 12) {
					fReduceCritical = C.equip [i].special_stat;
				}
				
				if (C.equip [i].type == 3 && C.equip [i].index == 2) {
					bReduceSlow = 0.25f;
				}
				
				if (C.equip [i].type == 3 && C.equip [i].index == 1) {
					fReduce_Damage = 0.03f;
				}
				
				if (C.equip [i].type == 2 && C.equip [i].index == 15) {
					healUp += 0.3f;
				}
				
				if (C.equip [i].type == 1 && C.equip [i].index == 10) {
					//가시고리
					shieldUp += (0.12f);
					healUp += (0.12f);
				}
			}
		}
		
		//WarmogEffect && DeathDance
		if(this.gameObject.activeInHierarchy)
			StartCoroutine(WarmogEffect());
		
		// Each passive coroutine loops only while its item is equipped, and each call to this
		// method starts another copy of all five.
		if(this.gameObject.activeInHierarchy)
			StartCoroutine(DeathDance_Effect());
		
		if(this.gameObject.activeInHierarchy)
			StartCoroutine(DoranShield());
		
		if(this.gameObject.activeInHierarchy)
			StartCoroutine(RoaPassive_Effect());
		
		if(this.gameObject.activeInHierarchy)
			StartCoroutine(MaskPassive_Effect());

		// Done last, once the equipment scan has finished.
		mostSheenDamage = CheckMostDamagedSheen ();
	}
	
	//Set skill cooltime (cooltime - cooltimeDown (item or passive))
	public void SkillCooldown (int skillType, bool bStart = false) {
		// Every real cast adds a sheen stack; the start-up call in OnEnable passes bStart to skip
		// it.
		if(!bStart)
			CheckSheenEffect();
		
		// In PVP_AI a human's cast is flagged in skill_shoot so the bot's CheckAttackSkill can
		// react.
		if (GameEngine.mode == GameEngine.GameMode.PVP_AI) {
			if (!bAI) {
				skill_shoot [skillType] = true;
			}
		}
		
		// Vayne's and Yasuo's skill 0 scales with attackspeed, every other skill with cooltime:
		// base 10 with 0.3 gives 7 s.
		if (C_Type == CharacterType.Vayne || C_Type == CharacterType.Yasuo) {
			if (skillType == 0) {
				SkillCooltime [skillType] = Global.Skill_Data [C.index] [skillType].cooltime * (1 - attackspeed);
			} else {
				if (C_Type == CharacterType.Vayne) {
					SkillCooltime [skillType] = Global.Skill_Data [C.index] [skillType].cooltime * (1 - cooltime);
				} else {
					SkillCooltime [skillType] = Global.Skill_Data [C.index] [skillType].cooltime * (1 - cooltime);
				}
			}
			// Vayne's skill 2 cooldown is halved while her ultimate is active.
			if (skillType == 2 && C_Type == CharacterType.Vayne && this.GetComponent<Vayne>().bUltimating) {
				SkillCooltime [skillType] = Global.Skill_Data [C.index] [skillType].cooltime * (1 - cooltime) * 0.5f;
			}
		} else {
			SkillCooltime [skillType] = Global.Skill_Data [C.index] [skillType].cooltime * (1 - cooltime);
		}
	}
	
	void CheckSheenEffect(){
		// With no sheen item (999) stacks are not counted at all.
		if(mostSheenDamage > 2)
			return;
		
		// The effect only turns on at the first stack, tinted by which item has the largest proc.
		nSheanStack++;
		if(nSheanStack == 1){
			switch(mostSheenDamage){
			case 0:
				for(int i = 0 ; i < SheenEffect.Length; i++){
					SheenEffect[i].GetComponent<SpriteRenderer>().color = Color.red;
					SheenEffect[i].SetActive(true);
				}
				break;
			case 1:
				for(int i = 0 ; i < SheenEffect.Length; i++){
					SheenEffect[i].GetComponent<SpriteRenderer>().color = new Color(150f/255f, 0f, 1f);
					SheenEffect[i].SetActive(true);
				}
				break;
			case 2:
				for(int i = 0 ; i < SheenEffect.Length; i++){
					SheenEffect[i].GetComponent<SpriteRenderer>().color = new Color(30f/255f, 100f/255f, 1f);
					SheenEffect[i].SetActive(true);
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// A positive value counts down and shows on the label to one decimal ("N1"); at zero or below
	/// it is clamped to 0 and the label hides.
	/// </summary>
	void CheckSkillCooldown(int skill){
		if (SkillCooltime [skill] > 0) {
			if(!SkillCooltimer[skill].gameObject.activeInHierarchy){
				SkillCooltimer[skill].gameObject.SetActive(true);
			}
			SkillCooltime [skill] -= Time.deltaTime;
			SkillCooltimer [skill].text = SkillCooltime [skill].ToString ("N1");
			
			if (SkillCooltime [skill] <= 0) {
				SkillCooltime [skill] = 0;
				
				if(SkillCooltimer[skill].gameObject.activeInHierarchy){
					SkillCooltimer[skill].gameObject.SetActive(false);
				}
			}
		}else{
			SkillCooltime[skill] = 0;
			
			if(SkillCooltimer[skill].gameObject.activeInHierarchy){
				SkillCooltimer[skill].gameObject.SetActive(false);
			}
		}
	}
	
	IEnumerator WarmogEffect(){
		// Runs while equipment type 2, index 18 is equipped and MaxHP is at least 3000; once
		// either fails the loop ends for good.
		while (bEquipItem[2][18] && MaxHP >= 3000) {
			if(!GameEngine.engine.bGameOver){
				// After 10 s without damage, heals MaxHP * special_stat each second: 4000 * 0.02 =
				// 80.
				if(fNoneDamageTime >= 10){
					int heal = (int)(MaxHP * Global.Item_Data [2] [18].special_stat);
					Heal (heal);
					yield return new WaitForSeconds(1);
				}
			}
			yield return null;
		}
	}
	
	public void DebuffDrakthar(){
		// A 99% slow reduced by bReduceSlow: 0.99 * 0.75 = 0.7425 with the 0.25 reduction.
		drakthar_debuffSpeed = 0.99f * (1 - bReduceSlow);
		StatSetting();
		
		if(this.gameObject.activeInHierarchy)
			StartCoroutine(Drakthar_DebuffRemain());
	}
	
	IEnumerator Drakthar_DebuffRemain(){
		// Lasts 0.25 s scaled by tenacity, then the slow is cleared and stats rebuilt; a new
		// debuff starts a second timer.
		float debuffTime = 0.25f * (1f - C.tenacity);
		yield return new WaitForSeconds(debuffTime);
		drakthar_debuffSpeed = 0;
		StatSetting();
	}
	
	IEnumerator RoaPassive_Effect(){
		if (bEquipItem [1] [14]) {
			int roa_amount = 0;
			// Each copy of equipment type 1, index 14 in C.equip multiplies the bonus.
			for (int i = 0; i < C.equip.Length; i++) {
				if (C.equip [i] != null && C.equip [i].type == 1 && C.equip [i].index == 14) {
					roa_amount++;
				}
			}
			// Adds one stack every 10 s up to 10; after the cap it keeps looping and checking each
			// frame.
			while (roa_amount > 0) {
				if(!GameEngine.engine.bGameOver){
					if (nROA_Stack < 10) {
						yield return new WaitForSeconds(10);
						nROA_Stack++;
						// Bonus = table value * special_stat * stacks * copies: ap 60, stat 0.1, 3
						// stacks, 1 copy gives 18.
						nROA_Stack_Ap = (int)(Global.Item_Data [1] [14].ap * Global.Item_Data [1] [14].special_stat * nROA_Stack) * roa_amount;
						nROA_Stack_Hp = (int)(Global.Item_Data [1] [14].hp * Global.Item_Data [1] [14].special_stat * nROA_Stack) * roa_amount;
						// Each stack also heals CurrentHP by one stack's worth of HP, not scaled
						// by copies.
						CurrentHP += (int)(Global.Item_Data [1] [14].hp * Global.Item_Data [1] [14].special_stat);
						StatSetting();
					}
				}
				yield return null;
			}
		}
	}

	IEnumerator MaskPassive_Effect(){
		while (bEquipItem [1] [9] || bEquipItem [1] [17]) {
			if(!GameEngine.engine.bGameOver){
				// Adds a stack every 5 s up to 5, so at most +10% ap and ad.
				if (nMaskStack < 5) {

					yield return new WaitForSeconds(5);

					nMaskStack++;
					StatSetting();
				}
			}
			yield return null;
		}
	}
	
	//해당 장비 패시브
	public void SoulReaper_Effect(){
		if (bSoulReaper) {
			// Length - 1 leaves out the last slot, the ultimate; each other skill's remaining
			// cooldown drops by special_stat, so 8 s with 0.1 becomes 7.2.
			for(int i = 0 ; i < SkillCooltime.Length - 1; i++){
				SkillCooltime [i] -= SkillCooltime [i] * Global.Item_Data[0][21].special_stat;
			}
		}
	}
	
	//해당 장비 패시브
	public void SlowDebuff(float slow, float time){
		// A raw slow at least as large as the stored one replaces it; what is stored is reduced by
		// bReduceSlow and tenacity, so 0.4 becomes 0.4 * 0.75 * 0.8 = 0.24.
		if (slow >= item_slow) {
			item_slow = slow * (1f - bReduceSlow) * (1 - C.tenacity);
			fSlow_Remain = time;
			if(!Slow_Effect.activeInHierarchy){
				Slow_Effect.SetActive(true);
			}
		}
		// StatSetting runs even when a weaker slow is ignored.
		StatSetting ();
	}
	
	/// <summary>
	/// Each hit refreshes the burn to 3 s; bActiveLiandry keeps a second coroutine from dealing
	/// damage.
	/// </summary>
	public void GetLiandry_Effect(Player e){
		Liandry_Effect.SetActive (true);
		fLiandryEffect = 3;
		
		if(this.gameObject.activeInHierarchy)
			StartCoroutine(Liandry_Damage(e));
	}
	
	IEnumerator Liandry_Damage(Player e){
		// Every 0.5 s deals magic damage of half of MaxHP * special_stat, doubled while slowed,
		// for six ticks over 3 s.
		if (!bActiveLiandry){
			bActiveLiandry = true;

			while(bActiveLiandry){

				if(!GameEngine.engine.bGameOver){
					// Damage is based on this player's own MaxHP.
					int dmg = (int)(MaxHP * Global.Item_Data[1][17].special_stat * 0.5f);
					if(drakthar_debuffSpeed + item_slow > 0){
						dmg *= 2;
					}

					// Armor is applied against the attacker e, then Get_Damage_CalculateHP is
					// called directly, skipping Damaged's crit, thorns and Banshee steps.
					dmg = Get_DamageReduce (dmg, 1, e, false);
					Get_Damage_CalculateHP (dmg, 1, false);
					yield return new WaitForSeconds (0.5f);
					fLiandryEffect -= 0.5f;

					if (fLiandryEffect <= 0)
					{
						bActiveLiandry = false;
						Liandry_Effect.SetActive (false);
					}
					
				}
				yield return null;
			}
		}
	}
	
	/// <summary>
	/// Called every frame before any early return in Update, so it also runs for creatures and
	/// illusions.
	/// </summary>
	void CheckRemainCoolTimes () {

		// Counts up every frame; Damaged resets it, and WarmogEffect waits for 10.
		fNoneDamageTime += Time.deltaTime;
		
		//Crowd Controll
		if (fRootTime > 0) {
			fRootTime -= Time.deltaTime;
			if(fRootTime <= 0){
				fRootTime = 0;
				bRooted = false;
				//remove root effect
				if(Lelanc_W_RootEffect.activeInHierarchy){
					Lelanc_W_RootEffect.SetActive(false);
				}
				
				if(Lelanc_W_RootEffect_R.activeInHierarchy){
					Lelanc_W_RootEffect_R.SetActive(false);
				}
			}
		}
		
		// A charmed champion walks toward the enemy's x at 10% of Speed, facing them.
		if(fCharmTime > 0){
			fCharmTime -= Time.deltaTime;
			if(!isCreature){
				if (this.anim.GetCurrentAnimatorStateInfo (0).fullPathHash != Animator.StringToHash ("Base Layer.Walk")) {
					this.anim.SetTrigger ("isWalk");
				}
				
				if (enemy.transform.position.x > this.transform.position.x) {
					if (!lookRight)
						Flip ();
				} else {
					if (lookRight)
						Flip ();
				}
				// Creatures skip the walk but their charm still counts down.
				this.transform.position = Vector3.MoveTowards(this.transform.position, new Vector3(enemy.transform.position.x, this.transform.position.y, this.transform.position.z), Speed * Time.deltaTime * 0.1f);
			}
			if(fCharmTime <= 0){
				fCharmTime = 0;
				bCharmed = false;
				Ahri_E_Effect.SetActive(false);
			}
		}
		
		if(fAirborne_Time > 0){
			if(!bDead){
				// Rises during the first half and falls in the second: for a 1 s airborne,
				// fAirborning is 5, so it climbs at 5 units/s for 0.5 s to 2.5, then drops back to
				// 0.
				if(fAirborne_Time > (fAirborning / 5f * 0.5f)){
					character_images.localPosition = Vector3.MoveTowards(character_images.localPosition, new Vector3(character_images.localPosition.x, fAirborning, character_images.localPosition.z),Time.deltaTime * fAirborning);
				}else{
					character_images.localPosition = Vector3.MoveTowards(character_images.localPosition, Vector3.zero , Time.deltaTime * fAirborning);
				}
				
				fAirborne_Time -= Time.deltaTime;
				
				// On landing the offset snaps to zero and the animator, disabled in AirBorne, is
				// turned back on.
				if(fAirborne_Time <= 0){
					if(character_images.localPosition != Vector3.zero){
						character_images.localPosition = Vector3.zero;
					}
					
					fAirborne_Time = 0;
					bAirborne = false;
					if(this.anim != null){
						this.anim.enabled = true;
					}
				}
			}
		}
		
		//Item Cool
		if (!isCreature) {
			
			if(bEquipItem != null){
				// The gunblade cooldown only ticks while that item is equipped.
				if (bEquipItem [1] [22] && gunbladeCooltime > 0) {
					gunbladeCooltime -= Time.deltaTime;
					if (gunbladeCooltime <= 0) {
						gunbladeCooltime = 0;
					}
				}
			}
		}
		
		if (fStunTime > 0) {
			fStunTime -= Time.deltaTime;
			if(fStunTime <= 0){
				fStunTime = 0;
				bStuned = false;
			}
		}
		
		// Each stun opens a 2 s window; when it lapses, stunTime, the count of stuns in that
		// window, resets to 0.
		if(reduceStunTimer > 0 ){
			reduceStunTimer -= Time.deltaTime;
			
			if(reduceStunTimer < 0){
				reduceStunTimer = 0;
				stunTime = 0;
			}
		}
		
		// Expiring buffs and debuffs reset their value and call StatSetting so Speed drops back.
		if (fSpeedUp_Remain > 0) {
			fSpeedUp_Remain -= Time.deltaTime;
			if(fSpeedUp_Remain <= 0){
				fSpeedUp_Remain = 0;
				item_speedUp = 0;
				StatSetting();
			}
		}
		
		if(fCleaver_Remain > 0){
			fCleaver_Remain -= Time.deltaTime;
			if(fCleaver_Remain <= 0){
				fCleaver_Remain = 0;
				nCleaverStack = 0;
				StatSetting();
			}
		}
		
		if(fSlow_Remain > 0){
			fSlow_Remain -= Time.deltaTime;
			if(fSlow_Remain <= 0){
				fSlow_Remain = 0;
				item_slow = 0;
				StatSetting ();
				Slow_Effect.SetActive(false);
			}
		}
		
		if(fDeadlyWonds_Remain > 0){
			fDeadlyWonds_Remain -= Time.deltaTime;
			if(fDeadlyWonds_Remain <= 0){
				fDeadlyWonds_Remain = 0;
				DeadlyWoundsEffect.SetActive(false);
			}
		}
		
		// The Drakthar ready effect shows whenever the cooldown is at zero, and is forced on again
		// each frame while it stays there.
		if(!isCreature){
			if(bEquipItem != null){
				if (bEquipItem [0] [18]) {
					if(fDraktharCooltime > 0){
						fDraktharCooltime -= Time.deltaTime;
						if(fDraktharCooltime <= 0){
							fDraktharCooltime = 0;
							for(int i = 0 ; i < Draktharr_ReadyEffect.Length; i++){
								Draktharr_ReadyEffect[i].SetActive(true);
							}
						}
					}else{
						for(int i = 0 ; i < Draktharr_ReadyEffect.Length; i++){
							Draktharr_ReadyEffect[i].SetActive(true);
						}
					}
				}
			}
		}
		if (fFoxfire_hit_cooltime > 0) {
			fFoxfire_hit_cooltime -= Time.deltaTime;
		}
	}

	//해당 장비 패시브
	public void SpeedUp(float up, float time){
		// Same rule as SlowDebuff: an equal or stronger boost replaces the current one and
		// restarts its timer; no tenacity applies.
		if (up >= item_speedUp) {
			item_speedUp = up;
			fSpeedUp_Remain = time;
			if(!Speed_Effect.activeInHierarchy){
				Speed_Effect.SetActive(true);
			}
		}
		StatSetting ();
	}
	
	public void Heal (int heal) {
		if(bDead)
			return;

		// Zero or negative heals do nothing.
		if(heal > 0){
			if(fDeadlyWonds_Remain > 0){
				heal = Mathf.CeilToInt(heal * 0.6f);
			}
			
			//Heal up
			heal = Mathf.CeilToInt(heal * healUp);
			
			//Label
			if(!bInvisible || this.gameObject.layer == 9)
			Global.ShowDamageLabel(heal, false, true, false, false, this.transform.position);
			
			// Heal reduction keeps 60%, rounded up, then healUp applies: 50 under the mark with
			// healUp 1.12 gives ceil(30 * 1.12) = 34; CheckHP caps the result at MaxHP.
			CurrentHP += heal;
			CheckHP(false);
		}
	}

	public void ChargingItem(bool bShoot = false){
		//충전하여 사용해야 하는 장비 : 스태틱, 루덴, 주르반, 폭풍
		if(bEquipItem[0][29] && fStatik_Charge < 100){
			// Statik, Ruden and StormClaw charge 30 per second of movement and 8 more per shot, so
			// about 3.3 s of walking fills one.
			fStatik_Charge += 30 * Time.deltaTime;
			if(bShoot){
				fStatik_Charge += 8;
			}
			// The charge is only added while below 100, so reaching 100 announces readiness once
			// per cycle: over RPC to all clients in PVP, or directly with sound and effect
			// offline.
			if(fStatik_Charge >= 100){
				if (GameEngine.mode == GameEngine.GameMode.PVP) {
					p_view.RPC ("ChargingItem", RpcTarget.AllViaServer, Player_Index, 0, 29);
				} else {
					SoundManager.PlaySound (Global.SFX, 54);
					for (int i = 0; i < Stattik_ReadyEffect.Length; i++) {
						Stattik_ReadyEffect [i].SetActive (true);
					}
				}
			}
		}
		
		//스태틱과 루덴의 충전 시간은 동일
		if(bEquipItem[1][13] && fRuden_Charge < 100){
			fRuden_Charge += 30 * Time.deltaTime;
			if(bShoot){
				fRuden_Charge += 8;
			}
		
			if(fRuden_Charge >= 100){
				if (GameEngine.mode == GameEngine.GameMode.PVP) {
					p_view.RPC ("ChargingItem", RpcTarget.AllViaServer, Player_Index, 1, 13);
				}
			}
		}
		
		// Deadman charges 25 per second and adds charge * 0.6 to raw speed, so a full meter gives
		// 60 raw, which is 1.5 units/s.
		if(bEquipItem[2][14] && fDeadman_Charge < 100){
			fDeadman_Charge += 25 * Time.deltaTime;
			StatSetting();
			if(fDeadman_Charge >= 100){
				if (GameEngine.mode == GameEngine.GameMode.PVP) {
					p_view.RPC ("ChargingItem", RpcTarget.AllViaServer, Player_Index, 2, 14);
				} else {
					Deadman_Effect.SetActive (true);
				}
			}
		}
		
		if(bEquipItem[0][15] && fStormClaw_Charge < 100){
			fStormClaw_Charge += 30 * Time.deltaTime;
			if(bShoot){
				fStormClaw_Charge += 8;
			}
		
			if(fStormClaw_Charge >= 100){
				if (GameEngine.mode == GameEngine.GameMode.PVP) {
					p_view.RPC ("ChargingItem", RpcTarget.AllViaServer, Player_Index, 0, 29);
				} else {
					SoundManager.PlaySound (Global.SFX, 54);
					for (int i = 0; i < Stattik_ReadyEffect.Length; i++) {
						Stattik_ReadyEffect [i].SetActive (true);
					}
				}
			}
		}

		// Yasuo's gauge fills by Speed per second while moving, not when shooting, and stops while
		// the passive shield is up; in PVP each change is sent over RPC.
		if (C_Type == CharacterType.Yasuo && !bShoot) {
			if (this.GetComponent<Yasuo> ().Yasuo_PassiveGuage < 100 &&
			   !this.GetComponent<Yasuo> ().Shield_Passive.activeInHierarchy) {
				this.GetComponent<Yasuo> ().Yasuo_PassiveGuage += Time.deltaTime * Speed;
				HP_Bar.Yasuo_Guage_Bar.fillAmount = this.GetComponent<Yasuo> ().Yasuo_PassiveGuage / 100;

				if (GameEngine.mode == GameEngine.GameMode.PVP) {
					p_view.RPC ("ChargingYasuoPassive", RpcTarget.AllViaServer, Player_Index, this.GetComponent<Yasuo> ().Yasuo_PassiveGuage);
				}
			}
		}
	}
	
	//Ai algorithm
	public Vector3 aimPos;
	public float x, y;
	public Vector3 avg;
	public int randomType;
	/// <summary>
	/// accuracy is the random lead multiplier from AI_Aim; ai_aim_dir is the direction the solo AI
	/// fires along.
	/// </summary>
	public float accuracy;
	public Vector2 chase_creature;
	public Vector2 chase_mirrorpassive;
	public Vector2 ai_aim_dir;
	/// <summary>
	/// Target position for AI movement; the y is always -6.5 for layer 9 and 6.5 otherwise, so a
	/// bot only moves along its own lane.
	/// </summary>
	public Vector3 ai_pos;
	float moveInterval;
	/// <summary>
	/// playerPos keeps the last 30 enemy positions, one per frame.
	/// </summary>
	int QueueStack = 30;
	List<Vector3> playerPos = new List<Vector3> ();

	void AI_ChasingPlayer () {
		// Sampling runs only in Solo and PVP_AI and pauses while the enemy is invisible; the
		// oldest sample is dropped past 30.
		if ((GameEngine.mode == GameEngine.GameMode.Solo || GameEngine.mode == GameEngine.GameMode.PVP_AI)) {
			if (GameEngine.engine.bGameStart && !enemy.bInvisible) {
				playerPos.Add (enemy.transform.position);
				if (playerPos.Count > QueueStack) {
					playerPos.Remove (playerPos [0]);
				}
			}
		}
	}

	//AI8
	public void AI_Aim () {
		x = y = 0;
		// Sums the 29 frame-to-frame steps; with fewer than 30 samples the average stays zero, so
		// the aim has no lead.
		if (playerPos.Count >= QueueStack) {
			for (int i = QueueStack - 1; i > 0; i--) {
				x += playerPos [i].x - playerPos [i - 1].x;
				y += playerPos [i].y - playerPos [i - 1].y;
			}
		}
		avg = new Vector3 (x / (QueueStack - 1), y / (QueueStack - 1), 0);
	
		//y값 제어
		randomType = Random.Range (0, 2);
		//x값 제어
		accuracy = Random.Range(-10f, 10f);
		// Only the x lead is randomised, from 10 frames behind to 10 ahead: 0.1 units per frame
		// times 5 aims 0.5 units ahead.
		avg.x *= accuracy;
		
		aimPos = new Vector3 (enemy.transform.position.x + (avg.x ), enemy.transform.position.y, 0);
		ai_aim_dir.x = aimPos.x - this.transform.position.x;
		ai_aim_dir.y = aimPos.y - this.transform.position.y;
		ai_aim_dir.Normalize ();
		
	}

	//Aim
	public Vector2 chase_player () {
		
		// Normalized direction to the enemy; the AI uses it as the reference angle for accuracy
		// checks.
		Vector2 dir = Vector2.zero;
		aimPos = new Vector3 (enemy.transform.position.x, enemy.transform.position.y, 0);
        dir.x = aimPos.x - this.transform.position.x;
        dir.y = aimPos.y - this.transform.position.y;
        dir.Normalize();
        
        // The creature direction is refreshed only while the creature is alive and this player is
        // under 40% HP.
        if(!GameEngine.engine.Creature.creature.bDead && CurrentHP < (int)(MaxHP * 0.4f)){
        	chase_creature.x = GameEngine.engine.Creature.transform.position.x - this.transform.position.x;
        	chase_creature.y = GameEngine.engine.Creature.transform.position.y - this.transform.position.y;
        	chase_creature.Normalize();
        }
		
		return dir;
	}
	
	/// <summary>
	/// Returns the normalized direction to the enemy and refreshes chase_creature under the same
	/// rule as chase_player.
	/// </summary>
	public Vector2 aim_player_AIPVP () {

		Vector2 dir = Vector2.zero;

		float randomRad = 10f / (Global.pData.pvp_rating * 0.00025f + GameEngine.engine.nSetEnemyDifficulty);
        float randomDir = Random.Range(-randomRad, randomRad);

		if(enemy.anim.GetCurrentAnimatorStateInfo(0).fullPathHash != Animator.StringToHash("Base Layer.Idle")
			|| enemy.bStopMove || enemy.bRooted || enemy.CheckCrowdControl()){
			randomDir = 0;
		}

		aimPos = new Vector3 (enemy.transform.position.x, enemy.transform.position.y, 0);

		dir.x = aimPos.x - this.transform.position.x;
		dir.y = aimPos.y - this.transform.position.y;
		dir.Normalize();

		if(!GameEngine.engine.Creature.creature.bDead && CurrentHP < (int)(MaxHP * 0.4f)){
			chase_creature.x = GameEngine.engine.Creature.transform.position.x - this.transform.position.x;
			chase_creature.y = GameEngine.engine.Creature.transform.position.y - this.transform.position.y;
			chase_creature.Normalize();
		}
		return dir;
	}
	
	//AI Moving
	public IEnumerator AI_StartMove () {
		
		// Waits while the game is over, then picks a random x in this player's lane.
		while (GameEngine.engine.bGameOver) {
			yield return null;
		}

		yield return new WaitForSeconds (moveInterval);
		
		float pos_X = Random.Range(GameEngine.minScreenSize, GameEngine.maxScreenSize);
		
		if(this.gameObject.layer == 9){
			ai_pos = new Vector3 (pos_X, -6.5f, this.transform.position.z);
		}else{
			ai_pos = new Vector3 (pos_X, 6.5f, this.transform.position.z);
		}

		// Difficulty is (rating - 1000) * 0.0005 capped at 3.5: rating 3000 gives 1, so the next
		// move comes after 1 to 4 s; a rating below 1000 makes the wait longer.
		float difficult = (C.rating - 1000f) * 0.0005f;
		if(difficult > 3.5f){
			difficult = 3.5f;
		}
		
		// The next pick is clamped to at least 1 s, and the coroutine restarts itself.
		moveInterval = Random.Range (1f, (5f - difficult));

		if (moveInterval < 1f) {
			moveInterval = 1f;
		}
		
		StartCoroutine (AI_StartMove ());
	}

	public bool bDirChasingMove;
	/// <summary>
	/// While bDash or bDashing is set, both AI movement methods stop before moving, leaving control
	/// to the dash; Dead clears bDashing.
	/// </summary>
	public bool bDashing;
	public bool bDash;
	
	/// <summary>
	/// After 1 to 5 s (1 to 2 s for Ahri and Yasuo when more than 8 units away), chase mode stays
	/// on for 1 to 3 s, then the cycle repeats.
	/// </summary>
	public IEnumerator AI_DirChasingMove_PVP(){
		float interval = Random.Range(1f, 5f);
		
		if(C_Type == Player.CharacterType.Ahri || C_Type == Player.CharacterType.Yasuo){
			float x_dist = Mathf.Abs(this.transform.position.x - enemy.transform.position.x);
			if(x_dist > 8){
				interval = Random.Range(1f, 2f);
			}
		}
		yield return new WaitForSeconds(interval);
		bDirChasingMove = true;
		interval = Random.Range(1f, 3f);
		yield return new WaitForSeconds(interval);
		bDirChasingMove = false;
		
		StartCoroutine(AI_DirChasingMove_PVP());
		
	}

	IEnumerator Chasing_Move_PVPAI(){
		while(true){
			// Chase targets apply only while chase mode is on and no evade is active, and are
			// re-picked every 0.3 to 0.6 s.
			if(bDirChasingMove && !bEvadeStart){
				// Ahri and Yasuo close in when more than 8 units away, and otherwise run to the
				// edge behind their current facing.
				if(C_Type == Player.CharacterType.Ahri
				  || C_Type == Player.CharacterType.Yasuo){

					float posX = 0;
					float x_dist = Mathf.Abs(this.transform.position.x - enemy.transform.position.x);
					if(x_dist > 8){
						if(enemy.transform.position.x > this.transform.position.x){
							posX = GameEngine.maxScreenSize;
						}else{
							posX = GameEngine.minScreenSize;
						}
					}else{
						if(lookRight)
							posX = GameEngine.minScreenSize;
						else
							posX = GameEngine.maxScreenSize;
					}
					if(this.gameObject.layer == 9)
						ai_pos = new Vector3(posX, -6.5f, this.transform.position.z);
					else
						ai_pos = new Vector3(posX, 6.5f, this.transform.position.z);
				}else{
					// Other characters head for the screen edge on the enemy's side.
					if(enemy.transform.position.x > this.transform.position.x){
						if(this.gameObject.layer == 9)
							ai_pos = new Vector3(GameEngine.maxScreenSize, -6.5f, this.transform.position.z);
						else
							ai_pos = new Vector3(GameEngine.maxScreenSize, 6.5f, this.transform.position.z);
					}else{
						if(this.gameObject.layer == 9)
							ai_pos = new Vector3(GameEngine.minScreenSize, -6.5f, this.transform.position.z);
						else
							ai_pos = new Vector3(GameEngine.minScreenSize, 6.5f, this.transform.position.z);
					}
				}
				
				yield return new WaitForSeconds(Random.Range(0.3f, 0.6f));
			}
			yield return null;
		}
		
	}

	public IEnumerator AI_StartMove_PVP () {
		
		while (GameEngine.engine.bGameOver) {
			yield return null;
		}
		
		// Every 0.3 to 1 s, unless chasing, targets the screen edge behind the current facing.
		yield return new WaitForSeconds (moveInterval);

		//돌진 회피 코루틴이 실행 중이지 않을 때 스폰 위치로 야스오 본인의 스킬키가 조준함;
		//방향 랜덤과 스킬 사용 중 스킬의 방향을 변경하지 못하게 하는 기능을 넣는다면 해결 가능
		if( !bSkillChasing ){

			float pos_X = 0;
			
			if(lookRight)
				pos_X = GameEngine.minScreenSize;
			else
				pos_X = GameEngine.maxScreenSize;
			
			if(this.gameObject.layer == 9)
				ai_pos = new Vector3 (pos_X, -6.5f, this.transform.position.z);
			else
				ai_pos = new Vector3 (pos_X, 6.5f, this.transform.position.z);
		}
		
		moveInterval = Random.Range (0.3f, 1f);
		
		StartCoroutine (AI_StartMove_PVP ());
	}

	/// <summary>
	/// Drives the solo AI: the arrow sits 2 units below, and the bot faces and walks toward ai_pos.
	/// </summary>
	void AI_Move () {

		if(bDead || !GameEngine.engine.bGameStart)
			return;

		if (GameEngine.mode == GameEngine.GameMode.PVP) {
			if(!GameEngine.engine.player_network[Player_Index].IsMine){
				return;
			}
		}

		// The arrow is placed before the dash checks, so it follows even while dashing.
		Aim_Arrow.position = new Vector3 (this.transform.position.x, this.transform.position.y - 2f, 1f);

		if(bDash)
			return;
		
		if(bDashing)
			return;

		if (!GameEngine.engine.bGameOver && !GameEngine.engine.bPause && !bStopMove && !bRooted && !CheckCrowdControl()) {
			if (ai_pos.x > this.transform.position.x) {
				if (!lookRight)
					Flip ();
			} else {
				if (lookRight)
					Flip ();
			}

			// MoveTowards lands exactly on the target once within one step, so the equality test
			// below is reached.
			if (this.transform.position != ai_pos) {
				ChargingItem(false);
				if (this.anim.GetCurrentAnimatorStateInfo(0).fullPathHash != Animator.StringToHash("Base Layer.Walk"))
				{
					this.anim.SetTrigger("isWalk");
				}

				this.transform.position = Vector3.MoveTowards (this.transform.position, ai_pos, Speed * Time.deltaTime);
			} else if (this.transform.position == ai_pos) {
				// In PVP_AI a new random x is picked on arrival; in other modes the bot idles
				// until AI_StartMove picks again.
				if (GameEngine.mode == GameEngine.GameMode.PVP_AI) {
					float pos_X = Random.Range(GameEngine.minScreenSize, GameEngine.maxScreenSize);
					if(this.gameObject.layer == 9){
						ai_pos = new Vector3 (pos_X, -6.5f, this.transform.position.z);
					}else{
						ai_pos = new Vector3 (pos_X, 6.5f, this.transform.position.z);
					}
					
				} else {
					if (this.anim.GetCurrentAnimatorStateInfo(0).fullPathHash != Animator.StringToHash("Base Layer.Idle"))
					{
						this.anim.SetTrigger("isIdle");
					}
				}
			}
		}

	}
	
	void AI_PVPMove () {

		// Waits for Start_AI_PVPGame to open bStart_PVP_AIMove, and for network loading to finish
		// below.
		if(bDead || !GameEngine.engine.bGameStart || !bStart_PVP_AIMove)
			return;

		Aim_Arrow.position = new Vector3 (this.transform.position.x, this.transform.position.y - 2f, 1f);
		
		if(bDash)
			return;
		
		if(bDashing)
			return;

		if(GameEngine.engine.bLoadNetworkLoading)
			return;
		
		//스킬 회피기동 알고리즘
		if(!bSkillChasing)
			SkillEvade ();

		if (!GameEngine.engine.bGameOver && !bStopMove && !bRooted && !CheckCrowdControl()) {
			if (ai_pos.x > this.transform.position.x) {
				if (!lookRight)
					Flip ();
			} else {
				if (lookRight)
					Flip ();
			}

			if (this.transform.position != ai_pos) {
				ChargingItem(false);
				if (this.anim.GetCurrentAnimatorStateInfo(0).fullPathHash != Animator.StringToHash("Base Layer.Walk"))
				{
					this.anim.SetTrigger("isWalk");
				}
				
				this.transform.position = Vector3.MoveTowards (this.transform.position, ai_pos, Speed * Time.deltaTime);
			} else if (this.transform.position == ai_pos) {
				// On arrival the bot crosses to the far screen edge, picked from the sign of its x
				// position.
				if (GameEngine.mode == GameEngine.GameMode.PVP_AI) {
					float posX = 0;
					
					if(this.transform.position.x > 0){
						posX = GameEngine.minScreenSize;
					}else{
						posX = GameEngine.maxScreenSize;
					}
					if(this.gameObject.layer == 9){
						ai_pos = new Vector3 (posX, -6.5f, this.transform.position.z);
					}else{
						ai_pos = new Vector3 (posX, 6.5f, this.transform.position.z);
					}
				}
			}
		}
	}

	public IEnumerator AttackTimer (int skill) {
		
		// Waits while the game is over, then 1 s; a dead or paused bot skips the attack and simply
		// restarts.
		while (GameEngine.engine.bGameOver) {
			yield return null;
		}

		yield return new WaitForSeconds (1f);

		if (!bDead && !GameEngine.engine.bGameOver && !GameEngine.engine.bPause) {
			// Waits out the cooldown plus up to half of it again.
			float add_time = Random.Range (0f, SkillCooltime [skill] * 0.5f);

			yield return new WaitForSeconds (SkillCooltime [skill] + add_time);

			// Difficulty (rating - 1000) * 0.001 capped at 6; rating 3000 gives 2, so a 0 to 6 s
			// delay after aiming.
			float difficult = (C.rating - 1000f) * 0.001f;
			if (difficult > 6f) {
				difficult = 6f;
			}

			// The aim is taken before the random delay, so it reflects where the enemy was at that
			// point.
			AI_Aim ();

			float delay = Random.Range (0f, 8f - difficult);
			yield return new WaitForSeconds (delay);
			AI_Attack (skill);
		}

		StartCoroutine (AttackTimer (skill));
	}

	public void Invisible (bool visible) {
		if(isCreature)
			return;

		// bInvisible is the opposite of the argument; creatures are never hidden.
		bInvisible = !visible;
		if (visible) {
			for(int i = 0 ; i < sprites.Count; i++){
				//alpha set
				sprites[i].color = new Color(sprites[i].color.r, sprites[i].color.g, sprites[i].color.b, 1);
				sprites[i].enabled = true;
			}
			for(int i = 0 ; i < HandEffects.Length; i++){
				HandEffects[i].SetActive(true);
			}
			effect_images.transform.localPosition = new Vector3(0, 0, 0);
			effect_images.SetActive(true);
			HP_Bar.hp_bar_images.SetActive (true);
		}else{
			// In PVP the owner sees their own character at half alpha while the other client hides
			// it fully; the effects are moved to x 9999 as well as turned off.
			if(GameEngine.mode == GameEngine.GameMode.PVP){
				if(GameEngine.engine.player_network[Player_Index].IsMine){
					for(int i = 0 ; i < sprites.Count; i++){
						//alpha set
						sprites[i].color = new Color(sprites[i].color.r, sprites[i].color.g, sprites[i].color.b, 0.5f);
					}
				}else{
					for(int i = 0 ; i < sprites.Count; i++){
						sprites[i].enabled = false;
					}
					for(int i = 0 ; i < HandEffects.Length; i++){
						HandEffects[i].SetActive(false);
					}
					effect_images.transform.localPosition = new Vector3(9999f, 0, 0);
					effect_images.SetActive(false);
					HP_Bar.hp_bar_images.SetActive (false);
				}
			}else if(!downSide){
				// Offline, the upper player is hidden completely and a downSide player is drawn at
				// half alpha.
				for(int i = 0 ; i < sprites.Count; i++){
					sprites[i].enabled = false;
				}
				for(int i = 0 ; i < HandEffects.Length; i++){
					HandEffects[i].SetActive(false);
				}
				effect_images.transform.localPosition = new Vector3(9999f, 0, 0);
				HP_Bar.hp_bar_images.SetActive (false);
			}else{
				for(int i = 0 ; i < sprites.Count; i++){
					//alpha set
					sprites[i].color = new Color(sprites[i].color.r, sprites[i].color.g, sprites[i].color.b, 0.5f);
				}
			}
		}
	}

	//PVP일 때만 스킬 쓰기
	IEnumerator Attack_PVP_AI(int skillNum, float time, bool bDashCombo = false){

		// A skill 2 cast in answer to an enemy Ezreal ultimate gets 0.3 to 1 s of extra delay and
		// uses up that flag.
		if(bEnemyEz_UseUlt && skillNum == 2){
			bEnemyEz_UseUlt = false;
			time += Random.Range(0.3f, 1f);
		}
		//사정 거리 내에 오기 전 사용 딜레이
		if(time > 0){
			// Delays shrink with rating: 0.5 s at rating 2000 becomes 0.5 / 1.2 = 0.417 s; the
			// realtime wait ignores Time.timeScale.
			float dmgup = 1 + (Global.pData.pvp_rating * 0.0001f);
			time = time / dmgup;
		}
		
		yield return new WaitForSecondsRealtime(time);
		
		AI_Attack(skillNum);
	}

	void AI_Attack (int skillNum) {

		// Routes a skill index to the matching character component; every cast is skipped while
		// bStopSkill is set.
		switch(C_Type){
		case CharacterType.Ezreal:

			switch(skillNum){
			case 0:
				if(!bStopSkill)
				this.GetComponent<Ezreal>().Q(false);
				break;
			case 1:
				if(!bStopSkill)
				this.GetComponent<Ezreal>().W();
				break;
			case 2:
				if(!bStopSkill)
				this.GetComponent<Ezreal>().E();
				break;
			case 3:
				if(!bStopSkill)
				this.GetComponent<Ezreal>().R();
				break;
			}
			break;
			
		case CharacterType.Leblanc:
			switch(skillNum){
			case 0:
				if(!bStopSkill)
				this.GetComponent<Leblanc>().Q(false);
				break;
			case 1:
				if(!bStopSkill)
				this.GetComponent<Leblanc>().W(false);
				break;
			case 2:
				if(!bStopSkill)
				this.GetComponent<Leblanc>().E(false);
				break;
			case 3:
				if(!bStopSkill)
				this.GetComponent<Leblanc>().R();
				break;
			}
			break;
		case CharacterType.Lucian:
			switch(skillNum){
			case 0:
				if(!bStopSkill)
				this.GetComponent<Lucian>().Q();
				break;
			case 1:
				if(!bStopSkill)
				this.GetComponent<Lucian>().W();
				break;
			case 2:
				if(!bStopSkill)
				this.GetComponent<Lucian>().E();
				break;
			case 3:
				if(!bStopSkill)
				this.GetComponent<Lucian>().R();
				break;
			}
			break;
		case CharacterType.Kennen:
			switch(skillNum){
			case 0:
				if(!bStopSkill)
				this.GetComponent<Kennen>().Q(false);
				break;
			case 1:
				if(!bStopSkill)
				this.GetComponent<Kennen>().W(false);
				break;
			case 2:
				if(!bStopSkill)
				this.GetComponent<Kennen>().E(false);
				break;
			case 3:
				if(!bStopSkill)
				this.GetComponent<Kennen>().R(false);
				break;
			}
			break;
		case CharacterType.Ahri:
			switch(skillNum){
			case 0:
				if(!bStopSkill)
				this.GetComponent<Ahri>().Q(false);
				break;
			case 1:
				if(!bStopSkill)
				this.GetComponent<Ahri>().W();
				break;
			case 2:
				if(!bStopSkill)
				this.GetComponent<Ahri>().E(false);
				break;
			case 3:
				if(!bStopSkill)
				this.GetComponent<Ahri>().R();
				break;
			}
			break;
		case CharacterType.Vayne:
			switch(skillNum){
			case 0:
				if(!bStopSkill)
				this.GetComponent<Vayne>().Q();
				break;
			case 1:
				if(!bStopSkill)
				this.GetComponent<Vayne>().W();
				break;
			case 2:
				if(!bStopSkill)
				this.GetComponent<Vayne>().E();
				break;
			case 3:
				if(!bStopSkill)
				this.GetComponent<Vayne>().R();
				break;
			}
			break;
		case CharacterType.Yasuo:
			switch(skillNum){
			case 0:
				if(!bStopSkill)
				this.GetComponent<Yasuo>().Q();
				break;
			case 1:
				if(!bStopSkill)
				this.GetComponent<Yasuo>().W();
				break;
			case 2:
				if(!bStopSkill)
				this.GetComponent<Yasuo>().E();
				break;
			case 3:
				if(!bStopSkill)
				this.GetComponent<Yasuo>().R();
				break;
			}
			break;
		}
	}

	//CC Control
	public void Charmed (float time, bool RPC = false) {

		// In PVP a direct call only broadcasts through the master client, so other clients ignore
		// it; the effect is applied on the RPC = true path or outside PVP.
		if (GameEngine.mode == GameEngine.GameMode.PVP && !RPC) {
			if (PhotonNetwork.IsMasterClient) {
				p_view.RPC ("Charming", RpcTarget.AllViaServer, p_view.ViewID, time);
			}
		} else {
			bCharmed = true;
			
			Ahri_E_Effect.SetActive(true);
			
			// Tenacity shortens the duration for champions: 2 s with 0.3 tenacity gives 1.4 s; a
			// longer remaining charm is kept, but the flag and effect turn on regardless.
			float durationRate = 1;
			if(!isCreature)
				durationRate = 1f - C.tenacity;
			
			if (fCharmTime < (time * durationRate)) {
				fCharmTime = time * durationRate;
				
				if(HP_Bar != null){
					HP_Bar.GetCrowdControl(fCharmTime, Global.Strings[139].text);
				}
			}
		}
	}

	public void Stuned (float time, bool RPC = false) {
		if (GameEngine.mode == GameEngine.GameMode.PVP && !RPC) {
			if (PhotonNetwork.IsMasterClient) {
				p_view.RPC ("Stun", RpcTarget.AllViaServer, p_view.ViewID, time);
			}
		} else {
			bStuned = true;

			float durationRate = 1;
			if(!isCreature)
				durationRate = 1f - C.tenacity;

			if (fStunTime < (time * durationRate)) {
				fStunTime = time * durationRate;
				
				if(HP_Bar != null){
					HP_Bar.GetCrowdControl(fStunTime, Global.Strings[93].text);
				}
			}
			// Every applied stun opens a 2 s window and counts into stunTime, even when its
			// duration does not replace the current one.
			reduceStunTimer = 2;
			stunTime ++;
		}
	}
	
	public void AirBorne (float time, bool RPC = false) {
		if (GameEngine.mode == GameEngine.GameMode.PVP && !RPC) {
			if (PhotonNetwork.IsMasterClient) {
				p_view.RPC ("Airborne", RpcTarget.AllViaServer, p_view.ViewID, time);
			}
		} else {
			// The animator is turned off so it does not override the rise and fall offset set in
			// CheckRemainCoolTimes.
			bAirborne = true;
			if(!bDead){
				if(this.anim != null){
					this.anim.enabled = false;
				}
			}
			
			float durationRate = 1;
			if(!isCreature)
				durationRate = 1f - C.tenacity;
			
			if (fAirborne_Time < (time * durationRate)) {
				fAirborne_Time = time * durationRate;
				
				// Height and climb speed are both five times the duration, which sets the
				// rise-and-fall curve described in CheckRemainCoolTimes.
				fAirborning = fAirborne_Time * 5f;
				
				
				if(HP_Bar != null){
					HP_Bar.GetCrowdControl(fAirborne_Time, Global.Strings[140].text);
				}
			}
		}
	}

	public void Rooted (float time, bool RPC = false) {

		if (GameEngine.mode == GameEngine.GameMode.PVP && !RPC) {
			if (PhotonNetwork.IsMasterClient) {
				p_view.RPC ("Root", RpcTarget.AllViaServer, p_view.ViewID, time);
			}
		} else {
			bRooted = true;
			
			float durationRate = 1;
			if(!isCreature)
				durationRate = 1f - C.tenacity;
			
			if (fRootTime < (time * durationRate)) {
				fRootTime = time * durationRate;
				
				if(HP_Bar != null){
					HP_Bar.GetCrowdControl(fRootTime, Global.Strings[92].text);
				}
			}
		}
	}

	/// <summary>
	/// Thorns ratio, crit reduction fraction and the Drakthar timers; CheckItemPassive and the
	/// on-hit code set them.
	/// </summary>
	public float fThrons;
	public float fReduceCritical;
	public float fDraktharCooltime;
	public float drakthar_debuffSpeed;
	/// <summary>
	/// fSlow_Remain times item_slow, the current slow fraction; ShootAccuracy also reads them on
	/// the enemy.
	/// </summary>
	public float fSlow_Remain;
	public float item_slow;
	
	/// <summary>
	/// Liandry burn state: the flag keeps one coroutine running and fLiandryEffect counts down its
	/// seconds.
	/// </summary>
	public bool bActiveLiandry;
	public float fLiandryEffect;
	public float gunbladeCooltime;

	/// <summary>
	/// Stun window and count, ticked in CheckRemainCoolTimes.
	/// </summary>
	public float reduceStunTimer;
	public int stunTime;
	/// <summary>
	/// Seconds since the last hit; item_speedUp is the current speed bonus fed into StatSetting.
	/// </summary>
	public float fNoneDamageTime;
	public float item_speedUp;

	/// <summary>
	/// Marks this player for 2 s and runs a countdown that keeps Ez_W_Effect visible until it
	/// reaches zero.
	/// </summary>
	public void Ez_W_Hit(){
		b_Ez_W_Hit = 2f;
		StartCoroutine (Ez_W_Hit_Timer ());
	}
	public IEnumerator Ez_W_Hit_Timer(){
		Ez_W_Effect.SetActive (true);
		while (b_Ez_W_Hit > 0) {
			b_Ez_W_Hit -= Time.deltaTime;
			yield return null;
		}
		Ez_W_Effect.SetActive (false);
	}

	/// <summary>
	/// Hides every marker, then shows the first nKennenStack, so the display matches the count.
	/// </summary>
	public void CheckKennenPassive(){
		for (int i = 0; i < Kennen_PassiveEffect.Length; i++) {
			Kennen_PassiveEffect [i].SetActive (false);
		}
		for (int i = 0; i < nKennenStack; i++) {
			Kennen_PassiveEffect [i].SetActive (true);
		}
	}

	public Vector2 CalcShootDir()
	{
		// AI directions come from the arrow in PVP_AI and from AI_Aim's ai_aim_dir in Solo.
		if (bAI) {
			
			if(GameEngine.mode == GameEngine.GameMode.PVP_AI){
				return Calc_AI_ShootDir();
			}else{
				return ai_aim_dir;
			}
		}else {
			// A human fires along the arrow's angle, with the ±90 offset ArrowAim added undone:
			// +90 in PVP or for downSide, -90 for the upper player.
			float ang = Aim_Arrow.eulerAngles.z;

			if (GameEngine.mode == GameEngine.GameMode.PVP) {
				ang += 90f;
			} else if (downSide) {
				ang += 90f;
			} else {
				ang -= 90f;
			}

			return Global.DegreeToVector2(ang);
		}
	}
	
	/// <summary>
	/// Same conversion as a downSide or upper human, without the PVP case.
	/// </summary>
	public Vector2 Calc_AI_ShootDir(){
		float ang = Aim_Arrow.eulerAngles.z;

		if (downSide) {
			ang += 90f;
		} else {
			ang -= 90f;
		}
		
		return Global.DegreeToVector2(ang);
	}
	
	public float pvp_pos_x, pvp_pos_y;
	/// <summary>
	/// Moves the remote copy toward the last synced position, facing the way it moves, and idles on
	/// arrival or when locked.
	/// </summary>
	public void PVP_Move(){
		Vector3 pos = new Vector3 (pvp_pos_x, pvp_pos_y, this.transform.position.z);

		if (!GameEngine.engine.bGameOver && !GameEngine.engine.bPause && !bStopMove && !bRooted && !CheckCrowdControl()) {
			if (this.transform.position.x < pvp_pos_x) {
				if (!lookRight)
					Flip ();
			} else if(this.transform.position.x > pvp_pos_x) {
				if (lookRight)
					Flip ();
			}
			
			if (this.transform.position != pos) {	
				if (this.anim.GetCurrentAnimatorStateInfo(0).fullPathHash != Animator.StringToHash("Base Layer.Walk"))
				{
					this.anim.SetTrigger("isWalk");
				}

				ChargingItem(false);
				this.transform.position = Vector3.MoveTowards (this.transform.position, pos, Speed * Time.deltaTime);
			} else  {
				if (this.anim.GetCurrentAnimatorStateInfo(0).fullPathHash != Animator.StringToHash("Base Layer.Idle"))
				{
					this.anim.SetTrigger("isIdle");
				}
			}
		} else {
			if (this.anim.GetCurrentAnimatorStateInfo(0).fullPathHash != Animator.StringToHash("Base Layer.Idle") && !bCharmed) {
				this.anim.SetTrigger ("isIdle");
			}
		}
	}
	
	public Vector2 pvp_Dir;
	public bool bPVP_Crit;
	
	/// <summary>
	/// Stores the synced direction and crit (1 means a crit) for the character scripts, then
	/// dispatches on C.index without checking bStopSkill.
	/// </summary>
	public void PVP_Skill(int skillNum, Vector2 dir, int crit){
		
		pvp_Dir = dir;
		if(crit == 1){
			bPVP_Crit = true;
		}else{
			bPVP_Crit = false;
		}
		
		switch(C.index){
		case 0:
			switch(skillNum){
			case 0:
				this.GetComponent<Ezreal>().Q(false);
				break;
			case 1:
				this.GetComponent<Ezreal>().W();
				break;
			case 2:
				this.GetComponent<Ezreal>().E();
				break;
			case 3:
				this.GetComponent<Ezreal>().R();
				break;
			}
			break;
		case 1:
			switch(skillNum){
			case 0:
				this.GetComponent<Leblanc>().Q(false);
				break;
			case 1:
				this.GetComponent<Leblanc>().W(false);
				break;
			case 2:
				this.GetComponent<Leblanc>().E(false);
				break;
			case 3:
				this.GetComponent<Leblanc>().R();
				break;
			}
			break;
		case 2:
			switch(skillNum){
			case 0:
				this.GetComponent<Lucian>().Q();
				break;
			case 1:
				this.GetComponent<Lucian>().W();
				break;
			case 2:
				this.GetComponent<Lucian>().E();
				break;
			case 3:
				this.GetComponent<Lucian>().R();
				break;
			}
			break;
		case 3:
			switch(skillNum){
			case 0:
				this.GetComponent<Kennen>().Q(false);
				break;
			case 1:
				this.GetComponent<Kennen>().W(false);
				break;
			case 2:
				this.GetComponent<Kennen>().E(false);
				break;
			case 3:
				this.GetComponent<Kennen>().R(false);
				break;
			}
			break;
		case 4:
			switch(skillNum){
			case 0:
				this.GetComponent<Vayne>().Q();
				break;
			case 1:
				this.GetComponent<Vayne>().W();
				break;
			case 2:
				this.GetComponent<Vayne>().E();
				break;
			case 3:
				this.GetComponent<Vayne>().R();
				break;
			}
			break;
		case 5:
			switch(skillNum){
			case 0:
				this.GetComponent<Ahri>().Q(false);
				break;
			case 1:
				this.GetComponent<Ahri>().W();
				break;
			case 2:
				this.GetComponent<Ahri>().E(false);
				break;
			case 3:
				this.GetComponent<Ahri>().R();
				break;
			}
			break;
		case 6:
			switch(skillNum){
			case 0:
				this.GetComponent<Yasuo>().Q();
				break;
			case 1:
				this.GetComponent<Yasuo>().W();
				break;
			case 2:
				this.GetComponent<Yasuo>().E();
				break;
			case 3:
				this.GetComponent<Yasuo>().R();
				break;
			}
			break;
		}
	}

	public float f_Leblanc_Q_Time;
	public bool isCopySkill;
	
	public void LeblancSigil(float time, bool bCopy){
		// The mark always lasts 3.5 s whatever time is passed.
		f_Leblanc_Q_Time = 3.5f;
		
		if(this.gameObject.activeInHierarchy)
			StartCoroutine(Leblanc_Sigil(bCopy));
	}
	
	/// <summary>
	/// Copy marks get a purple tint; isCopySkill is cleared when the mark ends.
	/// </summary>
	public IEnumerator Leblanc_Sigil(bool bCopy){
		isCopySkill = bCopy;
		
		Lelanc_Q_Effect.SetActive(true);
		if(bCopy){
			Lelanc_Q_Effect.GetComponent<SpriteRenderer>().color = new Color(200f/255f, 90f/255f, 1f, 1);
		}else{
			Lelanc_Q_Effect.GetComponent<SpriteRenderer>().color = Color.white;
		}
		while (f_Leblanc_Q_Time > 0) {
			f_Leblanc_Q_Time -= Time.deltaTime;
			yield return null;
		}
		isCopySkill = false;
		Lelanc_Q_Effect.SetActive (false);
	}

	public void Item_OnHit (Player hit, bool bCrit) {
		// Goes through every equipped slot, so two copies of an item trigger twice; every proc
		// hits with itemEffect set, so thorns and Liandry do not trigger again.
		for (int i = 0; i < C.equip.Length; i++) {
			if (C.equip [i] != null) {
				if (C.equip[i].type == 0) {
					//대포화기
					if(C.equip[i].index == 3 || C.equip[i].index == 19){
						// Heal-reduction marks: 5 s for index 19, 3 s for index 3.
						if(C.equip[i].index == 19){
							hit.GetDeadlyWound(5);
						}else if(C.equip[i].index == 3){
							hit.GetDeadlyWound(3);
						}
					}
					
					//방탄조끼
					if(C.equip[i].index == 9){
						// Several items grant a 2 s speed boost on hit; SpeedUp keeps only the
						// strongest.
						SpeedUp(C.equip[i].special_stat, 2);
					}
					
					//드락타르의 냉기전쟁도끼
					if(C.equip[i].index == 18 && fDraktharCooltime <= 0){
						
						SoundManager.PlaySound (Global.SFX, 9);
						// Hit effects are created lazily from Resources on first use and then
						// moved and reused.
						if(Draktharr_Hit_Effect == null){
							Draktharr_Hit_Effect = Instantiate(Resources.Load("Prefabs/Effects/Dragtharr_Hit_Effect") as GameObject);
						}
						Draktharr_Hit_Effect.transform.position = hit.transform.position;
						Draktharr_Hit_Effect.SetActive(true);
						
						// Drakthar deals its special_stat as physical damage, at least 1, slows
						// the target and goes on a 6 s cooldown.
						int dmg = (int)C.equip[i].special_stat;
						if (dmg < 1)
							dmg = 1;
						hit.Damaged (dmg, 0, false, this, false, true);
						hit.DebuffDrakthar();
						
						fDraktharCooltime = 6;
						for(int a = 0 ; a < Draktharr_ReadyEffect.Length; a++){
							Draktharr_ReadyEffect[a].SetActive(false);
						}
					}
					
					//갈삼퀴
					if(C.equip[i].index == 19){
						// Each hit adds a cleaver stack to the target and restarts its 6 s timer.
						hit.nCleaverStack ++;
						hit.fCleaver_Remain = 6;
						
						SpeedUp(C.equip[i].special_stat, 2);
					}
					
					//서리서각궁
					if(C.equip[i].index == 20){
						hit.SlowDebuff(C.equip[i].special_stat, 1.5f);
					}
					
					//라바돈 먹낫
					if(C.equip[i].index == 23){
						// Deals a share of the target's current HP, at least 1.
						int dmg = (int)(hit.CurrentHP * C.equip[i].special_stat);
						if(dmg < 1){
							dmg = 1;
						}
						hit.Damaged(dmg, 0, false, this, false, true);
					}
					
					if(C.equip[i].index == 28){
						MagicSwordEffect(hit);
						SpeedUp(C.equip[i].special_stat, 2);
					}

					// A full StormClaw charge deals magic damage that can crit, slows 40% for 1.5
					// s and empties the meter.
					if (C.equip [i].index == 15 && fStormClaw_Charge >= 100) {
						SoundManager.PlaySound (Global.SFX, 53);
						int dmg = (int)C.equip [i].special_stat;
						
						//몰락한 왕의 검 판토스의 효과
						if(bEquipItem[0][15]){
							// The 1.35 multiplier applies when equipment type 0, index 15 is
							// equipped.
							dmg = (int)(dmg * 1.35f);
						}
						if (dmg < 1)
							dmg = 1;
						hit.Damaged (dmg, 1, bCrit, this, false, true);
						fStormClaw_Charge = 0;
						hit.SlowDebuff(0.4f, 1.5f);
						
						if(Stormrazor_Hit_Effect == null){
							Stormrazor_Hit_Effect = Instantiate(Resources.Load("Prefabs/Effects/Stormrazor_Hit_Effect") as GameObject);
						}
						Stormrazor_Hit_Effect.transform.position = hit.transform.position;
						Stormrazor_Hit_Effect.SetActive(true);
						
						SoundManager.PlaySound (Global.SFX, 53);
					}
					
					// A full Statik charge deals magic damage, empties the meter and hides the
					// ready effects.
					if (C.equip [i].index == 29 && fStatik_Charge >= 100) {
						SoundManager.PlaySound (Global.SFX, 53);
						int dmg = (int)C.equip[i].special_stat;
						
						//몰락한 왕의 검 판토스의 효과
						if(bEquipItem[0][15]){
							dmg = (int)(dmg * 1.35f);
						}
						if (dmg < 1)
							dmg = 1;
						hit.Damaged (dmg, 1, bCrit, this, false, true);
						fStatik_Charge = 0;
						
						if(Stattik_Hit_Effect == null){
							Stattik_Hit_Effect = Instantiate(Resources.Load("Prefabs/Effects/Stattik_Hit_Effect") as GameObject);
						}
						Stattik_Hit_Effect.transform.position = hit.transform.position;
						Stattik_Hit_Effect.SetActive(true);
						
						
						for(int i1 = 0 ; i1 < Stattik_ReadyEffect.Length; i1++){
							Stattik_ReadyEffect[i1].SetActive(false);
						}
						SoundManager.PlaySound (Global.SFX, 53);
					}
					
					//다뇌리 근력아령
					if(C.equip[i].index == 32){
						// Deals a share of this player's ad as physical damage, at least 1.
						int dmg = (int)(ad * C.equip[i].special_stat);
						if(dmg < 1){
							dmg = 1;
						}
						hit.Damaged(dmg, 0, false, this, false, true);
					}
				}
				
				if (C.equip [i].type == 1) {
					if(C.equip[i].index == 19){
						MagicSwordEffect(hit);
					}
				}
				
				if (C.equip [i].type == 2) {
					//데드맨의 흉갑
					if (C.equip [i].index == 14 && fDeadman_Charge >= 100) {
						SoundManager.PlaySound (Global.SFX, 8);

						// Deadman deals its charge (100 at full) as magic damage, then StatSetting
						// removes the speed bonus; toggling the effect off and on restarts it.
						int dmg = (int)fDeadman_Charge;
						hit.Damaged (dmg, 1, false, this, false, true);
						fDeadman_Charge = 0;
						StatSetting();
						
						if(Deadman_Hit_Effect == null){
							Deadman_Hit_Effect = Instantiate(Resources.Load("Prefabs/Effects/Deadman_Hit_Effect") as GameObject);
						}
						Deadman_Hit_Effect.transform.position = hit.transform.position;
						Deadman_Hit_Effect.SetActive(false);
						Deadman_Hit_Effect.SetActive(true);
						
						Deadman_Effect.SetActive(false);
					}
					
					if(C.equip[i].index == 19){
						MagicSwordEffect(hit);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// On-hit effects from ap items (equipment type 1) for skills that call it.
	/// </summary>
	public void AP_Item_Passive(Player hit){
		for (int i = 0; i < C.equip.Length; i++) {
			if (C.equip [i] != null && C.equip[i].type == 1) {
				
				if (C.equip[i].index == 16) {
					//리안드리
					hit.GetDeadlyWound(3);
				}
				
				if (C.equip[i].index == 11) {
					//몰락한 자들의 는흐
					hit.SlowDebuff(C.equip[i].special_stat, 1);
				}
				
				// The gunblade deals 175 + ap * special_stat magic damage, slows 40% for 2 s and
				// then waits 20 s.
				if (C.equip[i].index == 22 && gunbladeCooltime <= 0) {
					//말라싶
					hit.SlowDebuff(0.4f, 2);
					int dmg = (int)(175f + ap * C.equip [i].special_stat);
					if(dmg < 1){
						dmg = 1;
					}
					hit.Damaged (dmg, 1, false, this, false, true);
					
					if(Gunblade_Hit_Effect == null){
						Gunblade_Hit_Effect = Instantiate(Resources.Load("Prefabs/Effects/Gunblade_Hit_Effect") as GameObject);
					}
					Gunblade_Hit_Effect.transform.position = hit.transform.position;
					Gunblade_Hit_Effect.SetActive(true);
					SoundManager.PlaySound (Global.SFX, 53);
					gunbladeCooltime = 20;
				}

				// A full Ruden charge deals 100 + ap * special_stat magic damage and empties the
				// meter.
				if (C.equip[i].index == 13 && fRuden_Charge >= 100) {
					SoundManager.PlaySound (Global.SFX, 51);

					int dmg = (int)(100f + ap * C.equip[i].special_stat);

					if (dmg < 1) {
						dmg = 1;
					}
					hit.Damaged (dmg, 1, false, this, false, true);
					fRuden_Charge = 0;
					
					if(Ruden_Hit_Effect == null){
						Ruden_Hit_Effect = Instantiate(Resources.Load("Prefabs/Effects/Ruden_Effect") as GameObject);
					}
					Ruden_Hit_Effect.transform.position = hit.transform.position;
					Ruden_Hit_Effect.SetActive(true);
					SoundManager.PlaySound (Global.SFX, 51);
				}
			}
		}
	}

	/// <summary>
	/// Works out each sheen item's proc from base ad grown 10% per level or from C.ap: base ad 60
	/// at level 5 gives 90, and with special_stat 1 the index 28 item gives 180.
	/// </summary>
	int CheckMostDamagedSheen(){
		int[] damage = new int[3];
		for(int i = 0 ; i < damage.Length; i++){
			damage[i] = 0;
		}
		
		// 999 is returned when nothing is equipped; ties keep the lower index.
		int mostType = 999;
		int mostValue = 0;
		
		for(int i = 0 ; i < C.equip.Length; i++){
			if(C.equip[i] != null){
				if(C.equip[i].type == 0 && C.equip[i].index == 28){
					damage[0] = (int)(Global.Champion_Base[C.index].ad * (1f + (C.level * 0.1f)) * (1f + C.equip[i].special_stat));
				}
				if(C.equip[i].type == 1 && C.equip[i].index == 19){
					damage[1] = (int)(C.ap * (1f + C.equip[i].special_stat));
				}
				if(C.equip[i].type == 2 && C.equip[i].index == 19){
					damage[2] = (int)(Global.Champion_Base[C.index].ad * (1f + (C.level * 0.1f)));
				}
			}
		}
		
		for(int i = 0 ; i < damage.Length; i++){
			if(damage[i] > mostValue){
				mostType = i;
				mostValue = damage[i];
			}
		}
		
		return mostType;
	}
	
	void MagicSwordEffect(Player hit){
		// Procs only once nSheanStack has passed 1, and resets it to 0, so another slot calling
		// this on the same hit does nothing.
		if(nSheanStack > 1){
			int[] damage = new int[3];
			for(int i = 0 ; i < damage.Length; i++){
				damage[i] = 0;
			}
			
			int mostType = 0;
			int mostValue = 0;
			
			for(int i = 0 ; i < C.equip.Length; i++){
				if(C.equip[i] != null){
					if(C.equip[i].type == 0 && C.equip[i].index == 28){
						damage[0] = (int)(Global.Champion_Base[C.index].ad * (1f + (C.level * 0.1f)) * (1f + C.equip[i].special_stat));
					}
					if(C.equip[i].type == 1 && C.equip[i].index == 19){
						damage[1] = (int)(C.ap * (1f + C.equip[i].special_stat));
					}
					if(C.equip[i].type == 2 && C.equip[i].index == 19){
						damage[2] = (int)(Global.Champion_Base[C.index].ad * (1f + (C.level * 0.1f)));
						SoundManager.PlaySound (Global.SFX, 19);
						
						// The type 2 item also drops a frozen field on the target, sized 1 + 0.001
						// per point of bonus armor.
						float baseAD = ad_Defence - (Global.Champion_Base[C.index].ad_defence * (1f + (C.level * 0.05f)));
						float fieldScale = 1f + (baseAD * 0.001f);
						
						if(Frozen_Hit_Effect == null){
							Frozen_Hit_Effect = Instantiate(Resources.Load("Prefabs/Effects/FrozenGauntlet_Field") as GameObject);
						}
						Frozen_Hit_Effect.GetComponent<FrozenField>().p = this;
						Frozen_Hit_Effect.GetComponent<FrozenField>().scale = fieldScale;
						Frozen_Hit_Effect.transform.position = new Vector3(hit.transform.position.x, hit.transform.position.y, 2f);
						Frozen_Hit_Effect.SetActive(true);
					}
				}
			}
			
			for(int i = 0 ; i < damage.Length; i++){
				if(damage[i] > mostValue){
					mostType = i;
					mostValue = damage[i];
				}
			}
			
			// The largest proc is dealt once, as magic for the ap item and physical for the other
			// two.
			switch(mostType){
			case 0:
				hit.Damaged(mostValue, 0, false, this, false, true);
				break;
			case 1:
				hit.Damaged(mostValue, 1, false, this, false, true);
				break;
			case 2:
				hit.Damaged(mostValue, 0, false, this, false, true);
				break;
			}
			
			for(int i = 0 ; i < SheenEffect.Length; i++){
				SheenEffect[i].SetActive(false);
			}
			nSheanStack = 0;
		}
	}
	
	public void Item_LifeSteal(int dmg){
		// Lifesteal above 100% is capped at 1, and the heal is truncated.
		float steal = C.lifesteal;
		if(steal > 1f)
			steal = 1f;
		
		int heal = (int)(dmg * steal);
		Heal(heal);
		
		// With equipment type 0, index 26, healing past MaxHP becomes a blood shield: the heal is
		// recomputed with the wound and healUp rules, and the overflow is worked out from HP after
		// Heal.
		if(bEquipItem[0][26]){
			if(fDeadlyWonds_Remain > 0){
				heal = (int)(heal * 0.6f);
			}
			heal = Mathf.CeilToInt(heal * healUp);
			int maxShield = Mathf.CeilToInt(fBloodShieldStat * shieldUp);
			
			// Example: at full HP a 200 hit with 0.1 lifesteal gives 20 overflow, added to the
			// blood shield, capped at maxShield and refreshed to 10 s.
			if(CurrentHP + heal > MaxHP){
				int over = CurrentHP + heal - MaxHP;
				if(Shield_List.Exists(shield => shield.type == Shield.ShieldType.Blood)){
					for(int i = 0 ; i < Shield_List.Count; i++){
						if(Shield_List[i].type == Shield.ShieldType.Blood){
							Shield_List[i].amount += over;
							Shield_List[i].duration = 10f;
							if(Shield_List[i].amount > maxShield){
								Shield_List[i].amount = maxShield;
							}
						}
					}
				}else{
					Shield s = new Shield(over, false, 10f, Shield.ShieldType.Blood);
					Shield_List.Add(s);
				}
				Shield_Blood.SetActive(true);
				StatSetting();
			}
		}
	}
	
	public void HitEffect(GameObject hit, Vector3 pos){
		hit.transform.position = pos;
		hit.SetActive (true);
	}
	
	/// <summary>
	/// Stun, death, charm and airborne count here; root does not, so movement checks test bRooted
	/// separately.
	/// </summary>
	public bool CheckCrowdControl(){
		bool b = false;
		if (bStuned || bDead || bCharmed || bAirborne) {
			b = true;
		}
		return b;
	}
}
