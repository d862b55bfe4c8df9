// Each champion's kit in a solo battle: the skill buttons pressed as the host does, the hit seen on the enemy.
using Photon.Pun;
using UnityEngine;
using Xunit;

public class KitTests
{
	// A solo battle of champion me against the AI champion ai; the enemy is held stunned dx to the side of the player
	// (the aim arrow locks on a crowd-controlled enemy) and the crab is off the field.
	static Player Battle(int me, int ai, float dx = 0f)
	{
		Game.Start();
		Game.SoloBattle(me, ai);
		// With the crab off the field, every hit lands on the enemy.
		GameEngine.engine.Creature.gameObject.SetActive(false);
		Player p = GameEngine.Players[0];
		p.enemy.transform.position = new Vector3(p.transform.position.x + dx, p.enemy.transform.position.y, 0f);
		// 60 s outlasts every test, so the enemy neither moves nor casts.
		p.enemy.Stuned(60f);
		Game.Wait(0.1f);
		return p;
	}

	// the cooldown of R, long at the start of a battle, run out
	static void RReady(Player p) => p.SkillCooltime[3] = 0f;

	static void Press(string key, float wait = 0.5f)
	{
		// A press followed by a release makes one tap, as a touch on the button does.
		Game.Call("Player_" + key + "_Skill.OnPress", true);
		Game.Call("Player_" + key + "_Skill.OnPress", false);
		Game.Wait(wait);
	}

	[Fact]
	public void EzrealBlinksWithoutBoltUnlessMarkedQCutsCooldownsRDetonatesTheMark()
	{
		Player p = Battle(0, 2);
		Player e = p.enemy;
		int hp = e.CurrentHP;
		float x = p.transform.position.x;
		// With no mark on the enemy, E only blinks and deals no damage.
		Press("E");
		Assert.True(p.transform.position.x != x && e.CurrentHP == hp);
		float r = p.SkillCooltime[3];
		Press("Q");
		// The Q hit cuts more than 1.4 s off R's cooldown.
		Assert.True(e.CurrentHP < hp && p.SkillCooltime[3] < r - 1.4f);
		// Lets the cooldowns of Q, W and E run out.
		Game.Wait(9f);
		hp = e.CurrentHP;
		Press("W");
		// W only marks the enemy (b_Ez_W_Hit) without damage; the E that follows then strikes the
		// marked enemy.
		Assert.True(e.b_Ez_W_Hit > 0 && e.CurrentHP == hp);
		Press("E", 1f);
		Assert.True(e.CurrentHP < hp);
		Game.Wait(5f);
		RReady(p);
		hp = e.CurrentHP;
		Press("W", 0.1f);
		Press("R", 2f);
		// R on the marked enemy clears the mark and shows the detonation effect.
		Assert.True(e.CurrentHP < hp && e.b_Ez_W_Hit == 0 && e.Ez_W_Hit_Effect.activeSelf);
	}

	[Fact]
	public void AhriOrbHitsTwiceFoxFiresSeekECharmsRDashesThreeTimes()
	{
		Ahri p = (Ahri)Battle(5, 2);
		Player e = p.enemy;
		int hp = e.CurrentHP;
		Press("Q", 0.3f);
		Assert.False(p.Ball.activeSelf);
		Game.Wait(1f);
		Assert.True(p.Ball.activeSelf && p.PassiveHit == 0 && p.Ahri_SkillHit == 2 && p.Speed_Effect.activeSelf);
		// Damage beyond one base Q: the orb hits on the way out and again on the way back.
		Assert.True(e.CurrentHP < hp - p.base_skillDamage[0]);
		hp = e.CurrentHP;
		Press("W", 2f);
		// W's three fox-fires take Ahri_SkillHit from 2 to 5.
		Assert.True(e.CurrentHP < hp && p.Ahri_SkillHit == 5 && !p.Fire_Fox[0].activeSelf);
		Press("E");
		Assert.True(e.bCharmed && p.Ahri_SkillHit == 6);
		RReady(p);
		float x = p.transform.position.x;
		Press("R", 1.5f);
		Press("R", 1.5f);
		// Two of the three dashes are spent, leaving one.
		Assert.True(p.r_dashChance == 1 && p.transform.position.x != x);
		// the dash the other client's Ahri sends ends with her skills free again
		p.GetComponent<PhotonView>().RPC("SendSkill", RpcTarget.All, 0, 3, Vector2.zero, false, false, p.transform.position);
		Assert.True(p.bUsingSkill);
		Game.Wait(0.5f);
		Assert.False(p.bUsingSkill);
	}

	[Fact]
	public void LeblancSigilChainRootDashReturnMimicAndIllusion()
	{
		Leblanc p = (Leblanc)Battle(1, 2);
		Player e = p.enemy;
		int hp = e.CurrentHP;
		Press("Q");
		Assert.True(e.CurrentHP < hp && e.f_Leblanc_Q_Time > 0);
		hp = e.CurrentHP;
		Press("W", 2.2f);
		Assert.True(e.CurrentHP < hp && e.bRooted);
		float x = p.transform.position.x;
		Press("E");
		Assert.True(p.transform.position.x != x);
		Press("E");
		// The second E returns her exactly to the start.
		Assert.Equal(x, p.transform.position.x);
		Game.Wait(5f);
		Press("Q", 0.1f);
		RReady(p);
		hp = e.CurrentHP;
		Press("R");
		// R right after Q repeats it, so prevSkill stays 0.
		Assert.True(e.CurrentHP < hp && p.prevSkill == 0);
		e.CurrentHP = e.MaxHP;
		Press("W", 0.1f);
		RReady(p);
		Press("R", 2.2f);
		Assert.True(e.Lelanc_W_RootEffect_R.activeSelf);
		// E cooling down stays shut while R's copy of the dash runs
		Press("E");
		Press("E");
		RReady(p);
		Press("R");
		x = p.transform.position.x;
		Press("E");
		Assert.True(x == p.transform.position.x && !p.bDash);
		// Leaves a third of max HP, which sets off the passive: for example, at 600 max HP, 400
		// damage leaves 200.
		p.Damaged(p.CurrentHP - p.MaxHP / 3, 2, false, e);
		Game.Wait(0.2f);
		Assert.True(p.MirrorPassive != null && p.MirrorPassive.gameObject.activeSelf && p.bInvisible);
	}

	[Fact]
	public void AhriCharmOnLeblancsIllusionWearsOff()
	{
		Player p = Battle(5, 1);
		Leblanc e = (Leblanc)p.enemy;
		e.Damaged(e.CurrentHP - e.MaxHP / 3, 2, false, p);
		Game.Wait(0.2f);
		Leblanc i = e.MirrorPassive;
		// Position and ai_pos are set together, so the illusion stands in reach of the charm.
		i.transform.position = i.ai_pos = new Vector3(p.transform.position.x, 0f, 0f);
		Press("E", 0.3f);
		Assert.True(i.bCharmed);
		Game.Wait(1.5f);
		Assert.False(i.bCharmed);
	}

	[Fact]
	public void LucianBeamAndWExplosionThenPassiveShotsWhoseHitsCutTheDashRFiresAVolley()
	{
		// dx -4 puts the enemy 4 units to the left.
		Player p = Battle(2, 0, -4f);
		Player e = p.enemy;
		// the beam aimed at the enemy on the left spares the crab held ahead on the right
		Player crab = GameEngine.engine.Creature.GetComponent<Player>();
		crab.gameObject.SetActive(true);
		crab.transform.position = new Vector3(p.transform.position.x + 1.5f, 0f, 0f);
		crab.Stuned(60f);
		int hp = e.CurrentHP;
		Press("Q", 0.2f);
		Assert.True(e.CurrentHP < hp && crab.CurrentHP == crab.MaxHP);
		hp = e.CurrentHP;
		// A passive shot lands after the beam.
		Game.Wait(1f);
		Assert.True(e.CurrentHP < hp);
		hp = e.CurrentHP;
		Press("W", 0.4f);
		Assert.True(e.CurrentHP < hp);
		float x = p.transform.position.x;
		Press("E", 4f);
		float cd = p.SkillCooltime[2];
		Press("Q", 1.2f);
		// Passive hits cut more than 3 s off E's cooldown.
		Assert.True(p.transform.position.x != x && p.SkillCooltime[2] < cd - 3f);
		RReady(p);
		hp = e.CurrentHP;
		Press("R", 3.5f);
		// More than ten hits at half the base R damage.
		Assert.True(e.CurrentHP < hp - 10 * p.base_skillDamage[3] / 2);
		// R held on the keyboard starts the volley once
		RReady(p);
		Engine.HoldKey(KeyCode.R, 0.2f);
		Game.Wait(0.3f);
		Assert.True(((Lucian)p).bUltimating);
	}

	[Fact]
	public void KennenMarksStunOnTheThirdWithQWAndTheStorm()
	{
		Kennen p = (Kennen)Battle(3, 4);
		Player e = p.enemy;
		// the count of recent stuns, which shortens the next, runs out
		Game.Wait(2f);
		int hp = e.CurrentHP;
		Press("Q");
		Assert.True(e.CurrentHP < hp && e.nKennenStack == 1);
		hp = e.CurrentHP;
		Press("W");
		Assert.True(e.CurrentHP < hp && e.nKennenStack == 2);
		Press("E");
		Assert.True(p.bKennenDash && p.Kennen_E_Effect.activeSelf);
		RReady(p);
		hp = e.CurrentHP;
		Press("R", 0.8f);
		// The storm's third mark stuns once and resets the stack to 0.
		Assert.True(e.CurrentHP < hp && e.stunTime == 1 && e.nKennenStack == 0);
	}

	[Fact]
	public void VayneSilverBoltsBurstOnTheThirdHitWStunsETumblesRGivesAD()
	{
		Vayne p = (Vayne)Battle(4, 6);
		Player e = p.enemy;
		// Counted from here, since the battle may already have stunned the enemy.
		int stuns = e.stunTime;
		Press("Q");
		Assert.Equal(1, e.Vayne_Q_Stack);
		Press("W");
		Assert.True(e.Vayne_Q_Stack == 2 && e.stunTime == stuns + 1);
		float x = p.transform.position.x;
		Press("E");
		Assert.True(p.transform.position.x != x && p.bAddDamage);
		Game.Wait(2f);
		int hp = e.CurrentHP;
		Press("Q");
		// The third bolt bursts: more than base Q plus MaxHP / 25 (4% of max HP), and the stack
		// goes back to 0.
		Assert.True(e.Vayne_Q_Stack == 0 && hp - e.CurrentHP > p.base_skillDamage[0] + e.MaxHP / 25);
		RReady(p);
		int ad = p.ad;
		Press("R");
		Assert.True(p.R_Effect.activeSelf && p.ad > ad);
	}

	[Fact]
	public void YasuoStabsStackTheTornadoLiftsRFollowsThenShieldDashAndWall()
	{
		Yasuo p = (Yasuo)Battle(6, 3, 4f);
		Player e = p.enemy;
		int hp = e.CurrentHP;
		// 3.5 s after each Q lets its cooldown run out; the third Q, on two stacks, lifts the
		// enemy.
		Press("Q", 3.5f);
		Press("Q", 3.5f);
		Assert.True(e.CurrentHP < hp && p.Q_Stack == 2);
		Press("Q", 0.5f);
		Assert.True(e.bAirborne);
		RReady(p);
		hp = e.CurrentHP;
		Press("R", 2f);
		// R fills the passive gauge to 100; the hit that follows spends it on the shield.
		Assert.True(e.CurrentHP < hp && p.Yasuo_PassiveGuage == 100);
		p.Damaged(10, 0, false, e);
		Assert.True(p.Shield_Passive.activeSelf);
		float x = p.transform.position.x;
		Press("E");
		Press("W", 0.1f);
		Assert.True(p.transform.position.x != x && p.W_List[0].activeSelf);
	}
}
