/*
 * Implements a champion's four skills on top of Player. Each input method (Q, W, E, R) checks
 * blocking flags and its cooldown, then in PVP sends a SendSkill RPC carrying a skill id and
 * otherwise calls the matching overload directly. The overloads spawn pooled projectiles or run
 * the dash and ultimate coroutines. Q tracks a stack that changes the projectile at stack 2, and a
 * Q pressed during the E dash is reserved and fired when the dash ends. FixedUpdate ticks stack
 * expiry, reads keyboard input for player 0, and shows an arrow to an airborne enemy while R is
 * ready.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;

public class Yasuo : Player
{
	private void Start()
	{
		this.Q_Bullet = (Resources.Load("Yasuo_Q_0") as GameObject);
		this.W_Bullet = (Resources.Load("Yasuo_W") as GameObject);
		// Q uses E_Bullet for its stack-2 cast and R_Bullet when cast during a dash; E and R do
		// not use them.
		this.E_Bullet = (Resources.Load("Yasuo_Q_1") as GameObject);
		this.R_Bullet = (Resources.Load("Yasuo_Q_2") as GameObject);
		// When the arrow starts empty, it is seeded with two points at Yasuo's position.
		if (this.Ult_Arrow.positionCount == 0)
		{
			Vector3[] positions = new Vector3[]
			{
				base.transform.position,
				base.transform.position
			};
			this.Ult_Arrow.SetPositions(positions);
		}
	}

	private void FixedUpdate()
	{
		this.Q_Duration();
		this.Ult_PrentationDuration();
		// Keys are polled every physics step while held; the flag and cooldown checks inside each
		// skill stop a held key from recasting.
		if (this.joystick != null && this.Player_Index == 0 && this.joystick.isKeyboardEmulation)
		{
			if (Input.GetKey(KeyCode.Q))
			{
				this.Q();
			}
			if (Input.GetKey(KeyCode.W))
			{
				this.W();
			}
			if (Input.GetKey(KeyCode.E))
			{
				this.E();
			}
			if (Input.GetKey(KeyCode.R))
			{
				this.R();
			}
		}
		// The ultimate arrow shows only while R is off cooldown and the enemy is airborne, and its
		// two ends follow Yasuo and the enemy each step.
		if (this.SkillCooltime[3] <= 0f)
		{
			if (this.enemy.bAirborne)
			{
				if (!this.Ult_Arrow.gameObject.activeInHierarchy)
				{
					this.Ult_Arrow.gameObject.SetActive(true);
				}
				this.Ult_Arrow.SetPosition(0, base.transform.position);
				this.Ult_Arrow.SetPosition(1, this.enemy.transform.position);
			}
			else if (this.Ult_Arrow.gameObject.activeInHierarchy)
			{
				this.Ult_Arrow.gameObject.SetActive(false);
			}
		}
		else if (this.Ult_Arrow.gameObject.activeInHierarchy)
		{
			this.Ult_Arrow.gameObject.SetActive(false);
		}
		// The solo AI tries R whenever the enemy is airborne, and R's own checks decide whether it
		// fires.
		if (this.bAI && GameEngine.mode == GameEngine.GameMode.Solo && this.enemy.bAirborne)
		{
			this.R();
		}
	}

	public void Q()
	{
		// channelling_Q blocks a new Q until Q_Cooltime clears it 0.4 s later, or until a reserved
		// Q fires after a dash.
		if (this.bStopSkill || this.CheckCrowdControl() || this.bUltimating || this.channelling_Q)
		{
			return;
		}
		if (this.SkillCooltime[0] <= 0f)
		{
			this.channelling_Q = true;
			// During an E dash the press is only reserved and channelling_Q stays set; MoveDash
			// fires it and starts its cooldown when the dash ends.
			if (this.bUsingSkill)
			{
				this.bReserve_Q = true;
				return;
			}
			Vector2 dir = this.CalcShootDir();
			Vector3 pos = this.Aim_Arrow.transform.position;
			bool crit = this.CalcCritChance(this.Crit);
			if (GameEngine.mode == GameEngine.GameMode.PVP)
			{
				// AllViaServer also delivers the RPC to the caster, so in PVP the cast is not run
				// locally as well.
				this.p_view.RPC("SendSkill", RpcTarget.AllViaServer, new object[]
				{
					this.Player_Index,
					0,
					dir,
					crit,
					false,
					pos
				});
			}
			else
			{
				this.Q(dir, crit, pos);
			}
			// Q's cooldown starts only after the 0.4 s channel, not at the press.
			base.StartCoroutine(this.Q_Cooltime());
		}
	}

	public void Q(Vector2 dir, bool bCrit, Vector3 startPos)
	{
		this.ChargingItem(true);
		this.StopAiming(0.4f);
		this.StopMove(0.4f);
		this.StopSkill(0.4f);
		GameObject bullet = null;
		// bUsingSkill is set during the E dash, so this is the dashing Q. Q_Stack is raised
		// elsewhere: here it is only read, and at 2 it sets the wind flag and resets to 0.
		if (this.bUsingSkill)
		{
			SoundManager.PlaySound(Global.SFX, 91);
			bullet = ObjectPool.Pool(this.R_List, this.R_Bullet, true);
			if (this.Q_Stack >= 2)
			{
				bullet.GetComponent<Yasuo_Q>().bWind = true;
				this.ChargeEffect.SetActive(false);
				this.Q_Stack = 0;
			}
			else
			{
				bullet.GetComponent<Yasuo_Q>().bWind = false;
			}
		}
		else
		{
			// Stacks 0, 1 and 2 choose the sound; stack 2 also plays the third-hit sound, fires
			// E_Bullet instead of Q_Bullet and resets the stack.
			switch (this.Q_Stack)
			{
			case 0:
				SoundManager.PlaySound(Global.SFX, 87);
				break;
			case 1:
				SoundManager.PlaySound(Global.SFX, 88);
				break;
			case 2:
				SoundManager.PlaySound(Global.SFX, 89);
				SoundManager.PlaySound(Global.SFX, (int)Global.Sound.Yasuo_Q3);
				break;
			}
			if (this.Q_Stack >= 2)
			{
				bullet = ObjectPool.Pool(this.E_List, this.E_Bullet, true);
				this.ChargeEffect.SetActive(false);
				this.Q_Stack = 0;
			}
			else
			{
				bullet = ObjectPool.Pool(this.Q_List, this.Q_Bullet, true);
			}
		}
		this.Shoot(bullet, dir, bCrit, 0, startPos);
		bullet.GetComponent<Yasuo_Q>().Setting();
	}

	private IEnumerator Q_Cooltime()
	{
		yield return new WaitForSeconds(0.4f);
		this.channelling_Q = false;
		this.SkillCooldown(0, false);
	}

	public void W()
	{
		// W is refused outright during a dash, whereas Q is reserved.
		if (this.bUsingSkill || this.bStopSkill || this.CheckCrowdControl())
		{
			return;
		}
		if (this.SkillCooltime[1] <= 0f)
		{
			Vector2 dir = this.CalcShootDir();
			Vector3 pos = this.Aim_Arrow.transform.position;
			if (GameEngine.mode == GameEngine.GameMode.PVP)
			{
				this.p_view.RPC("SendSkill", RpcTarget.AllViaServer, new object[]
				{
					this.Player_Index,
					1,
					dir,
					false,
					false,
					pos
				});
			}
			else
			{
				this.W(dir, false, pos);
			}
			// W's cooldown starts immediately.
			this.SkillCooldown(1, false);
		}
	}

	public void W(Vector2 dir, bool bCrit, Vector3 startPos)
	{
		SoundManager.PlaySound(Global.SFX, 95);
		this.ChargingItem(true);
		GameObject bullet = ObjectPool.Pool(this.W_List, this.W_Bullet, true);
		this.Shoot(bullet, dir, false, 1, startPos);
	}

	public void E()
	{
		if (this.bUsingSkill || this.bRooted || this.bStopSkill || this.bStopMove || this.CheckCrowdControl())
		{
			return;
		}
		if (this.SkillCooltime[2] <= 0f)
		{
			SoundManager.PlaySound(Global.SFX, 85);
			this.ChargingItem(true);
			this.bUsingSkill = true;
			float destX = 0f;
			// The solo AI dashes 10 units in a random direction; otherwise the dash goes 10 units
			// the way Yasuo faces. Either target is clamped to the screen bounds by MoveLimit.
			if (this.bAI && GameEngine.mode == GameEngine.GameMode.Solo)
			{
				if (UnityEngine.Random.Range(0, 2) == 0)
				{
					destX = base.transform.position.x + 10f;
				}
				else
				{
					destX = base.transform.position.x - 10f;
				}
			}
			else if (this.lookRight)
			{
				destX = base.transform.position.x + 10f;
			}
			else
			{
				destX = base.transform.position.x - 10f;
			}
			Vector3 target = new Vector3(this.MoveLimit(destX, GameEngine.minScreenSize, GameEngine.maxScreenSize), base.transform.position.y, base.transform.position.z);
			if (GameEngine.mode == GameEngine.GameMode.PVP)
			{
				// Only other clients get this RPC, because the caster runs MoveDash(target) below.
				// MoveDash() without a target sets the same flags and timing but moves nothing.
				this.p_view.RPC("SendSkill", RpcTarget.Others, new object[]
				{
					this.Player_Index,
					2,
					Vector2.zero,
					false,
					false,
					Vector3.zero
				});
			}
			base.StartCoroutine(this.MoveDash(target));
			this.SkillCooldown(2, false);
		}
	}

	public void E(bool RPC)
	{
		SoundManager.PlaySound(Global.SFX, 85);
		this.ChargingItem(true);
		this.bUsingSkill = true;
		base.StartCoroutine(this.MoveDash());
	}

	/// <summary>
	/// Target-less dash: same 0.4 s flags, animation and reserved-Q handling as MoveDash(Vector3),
	/// with no movement and no passive gain.
	/// </summary>
	public IEnumerator MoveDash()
	{
		this.bDash = true;
		this.bUsingSkill_base = true;
		if (this.anim.GetCurrentAnimatorStateInfo(0).fullPathHash != Animator.StringToHash("Base Layer.Skill"))
		{
			this.anim.SetTrigger("isSkill");
		}
		this.bStopMove = true;
		yield return new WaitForSeconds(0.4f);
		this.bUsingSkill_base = false;
		this.bDash = false;
		if (this.anim.GetCurrentAnimatorStateInfo(0).fullPathHash != Animator.StringToHash("Base Layer.Idle"))
		{
			this.anim.SetTrigger("isIdle");
		}
		if (this.bReserve_Q)
		{
			this.bReserve_Q = false;
			Vector2 dir = this.CalcShootDir();
			Vector3 pos = this.Aim_Arrow.transform.position;
			bool crit = this.CalcCritChance(this.Crit);
			if (GameEngine.mode == GameEngine.GameMode.PVP)
			{
				// A reserved Q is sent with id 4 instead of 0.
				this.p_view.RPC("SendSkill", RpcTarget.AllViaServer, new object[]
				{
					this.Player_Index,
					4,
					dir,
					crit,
					false,
					pos
				});
			}
			else
			{
				this.Q(dir, crit, pos);
			}
			// The reserved Q's cooldown starts here, because Q() returned before starting
			// Q_Cooltime.
			this.SkillCooldown(0, false);
			this.channelling_Q = false;
		}
		this.bUsingSkill = false;
		this.bStopMove = false;
	}

	public IEnumerator MoveDash(Vector3 pos)
	{
		this.bDash = true;
		// Turns to face the dash target before moving.
		if (pos.x > base.transform.position.x)
		{
			if (!this.lookRight)
			{
				this.Flip();
			}
		}
		else if (this.lookRight)
		{
			this.Flip();
		}
		float time = 0.4f;
		// At 30 units per second for 0.4 s the dash covers up to 12 units, so a 10-unit target is
		// normally reached; the passive gauge gains the same 30 per second, about 12 per dash.
		while (time > 0f)
		{
			time -= Time.deltaTime;
			this.bUsingSkill_base = true;
			if (this.anim.GetCurrentAnimatorStateInfo(0).fullPathHash != Animator.StringToHash("Base Layer.Skill"))
			{
				this.anim.SetTrigger("isSkill");
			}
			this.bStopMove = true;
			base.transform.position = Vector3.MoveTowards(base.transform.position, pos, 30f * Time.deltaTime);
			this.Yasuo_PassiveGuage += Time.deltaTime * 30f;
			if (GameEngine.mode == GameEngine.GameMode.PVP)
			{
				// In PVP the gauge is broadcast on every frame of the dash.
				this.p_view.RPC("ChargingYasuoPassive", RpcTarget.AllViaServer, new object[]
				{
					this.Player_Index,
					this.Yasuo_PassiveGuage
				});
			}
			yield return null;
		}
		this.bUsingSkill_base = false;
		this.bDash = false;
		if (this.anim.GetCurrentAnimatorStateInfo(0).fullPathHash != Animator.StringToHash("Base Layer.Idle"))
		{
			this.anim.SetTrigger("isIdle");
		}
		if (this.bReserve_Q)
		{
			this.bReserve_Q = false;
			Vector2 dir = this.CalcShootDir();
			Vector3 pos2 = this.Aim_Arrow.transform.position;
			bool crit = this.CalcCritChance(this.Crit);
			if (GameEngine.mode == GameEngine.GameMode.PVP)
			{
				this.p_view.RPC("SendSkill", RpcTarget.AllViaServer, new object[]
				{
					this.Player_Index,
					4,
					dir,
					crit,
					false,
					pos2
				});
			}
			else
			{
				this.Q(dir, crit, pos2);
			}
			this.SkillCooldown(0, false);
			this.channelling_Q = false;
		}
		this.bUsingSkill = false;
		this.bStopMove = false;
	}

	public void R()
	{
		if (this.bStopSkill || this.bUsingSkill || this.CheckCrowdControl())
		{
			return;
		}
		// R needs an airborne enemy and R off cooldown; in PVP the RPC takes the place of the
		// local Use_R call.
		if (this.enemy.bAirborne && this.SkillCooltime[3] <= 0f)
		{
			if (GameEngine.mode == GameEngine.GameMode.PVP)
			{
				this.p_view.RPC("SendSkill", RpcTarget.AllViaServer, new object[]
				{
					this.Player_Index,
					3,
					Vector2.zero,
					false,
					false,
					Vector3.zero
				});
				return;
			}
			this.Use_R();
		}
	}

	public void Use_R()
	{
		SoundManager.PlaySound(Global.SFX, 94);
		this.bUsingSkill_Ultimate = true;
		if (this.p_network != null)
		{
			this.p_network.t_view.bUlt = true;
		}
		// Casting R fills the passive gauge to 100 and clears the Q stack, its timer and the
		// charge effect.
		this.Yasuo_PassiveGuage = 100f;
		this.HP_Bar.Yasuo_Guage_Bar.fillAmount = base.GetComponent<Yasuo>().Yasuo_PassiveGuage / 100f;
		this.q_duration = 0f;
		this.Q_Stack = 0;
		this.ChargeEffect.SetActive(false);
		// Ult_prentation is set to 15 and counted down in FixedUpdate; in this class nothing else
		// reads it.
		this.Ult_prentation = 15f;
		this.origin_pos = base.transform.position;
		this.StopAiming(1.5f);
		this.StopMove(1.5f);
		this.StopSkill(1.5f);
		this.bUltimating = true;
		if (this.anim.GetCurrentAnimatorStateInfo(0).fullPathHash != Animator.StringToHash("Base Layer.Ultimate"))
		{
			this.anim.SetTrigger("isUltimate");
		}
		// Keeps the enemy airborne for 1.5 s, matching Yasuo's 1.5 s aim, move and skill locks.
		this.enemy.AirBorne(1.5f, false);
		int offset = 0;
		// Yasuo lands 3 units from the enemy on the side nearer x = 0, facing it: an enemy at x =
		// 5 puts him at x = 2 facing right.
		if (this.enemy.transform.position.x > 0f)
		{
			if (!this.lookRight)
			{
				this.Flip();
			}
			offset = -3;
		}
		else
		{
			if (this.lookRight)
			{
				this.Flip();
			}
			offset = 3;
		}
		base.transform.position = new Vector3(this.enemy.transform.position.x + offset, this.enemy.transform.position.y, base.transform.position.z);
		this.enemy.Yasuo_R.transform.position = this.enemy.transform.position;
		this.enemy.Yasuo_R.SetActive(true);
		this.SkillCooldown(3, false);
		base.StartCoroutine(this.Return_AfterUltimate());
	}

	private IEnumerator Return_AfterUltimate()
	{
		yield return new WaitForSeconds(0.9f);
		// Damage lands 0.9 s after the cast, using base_skillDamage[3] and the attack type from
		// Skill_Data.
		this.enemy.Damaged(this.base_skillDamage[3], Global.Skill_Data[this.C.index][3].AttackType, false, this, false, false, false);
		yield return new WaitForSeconds(0.2f);
		// The return point uses the enemy's current x with Yasuo's original height and depth, so
		// he comes down under the enemy.
		Vector3 returnPos = new Vector3(this.enemy.transform.position.x, this.origin_pos.y, this.origin_pos.z);
		if (this.p_network != null)
		{
			this.p_network.t_view.bUlt = false;
		}
		this.bUsingSkill_Ultimate = false;
		yield return new WaitForSeconds(0.2f);
		this.bUsingSkill_base = true;
		if (this.anim.GetCurrentAnimatorStateInfo(0).fullPathHash != Animator.StringToHash("Base Layer.Skill"))
		{
			this.anim.SetTrigger("isSkill");
		}
		// Descends at 100 units per second until y matches exactly, which MoveTowards reaches on
		// its last step. The lock flags are set on every frame of the descent and cleared only
		// after it.
		while (base.transform.position.y != returnPos.y)
		{
			this.bUsingSkill = true;
			this.bStopSkill = true;
			this.bStopMove = true;
			base.transform.position = Vector3.MoveTowards(base.transform.position, returnPos, 100f * Time.deltaTime);
			yield return null;
		}
		this.bUsingSkill_base = false;
		if (this.anim.GetCurrentAnimatorStateInfo(0).fullPathHash != Animator.StringToHash("Base Layer.Idle"))
		{
			this.anim.SetTrigger("isIdle");
		}
		this.bUsingSkill = false;
		this.bStopSkill = false;
		this.bStopMove = false;
		this.bUltimating = false;
	}

	private void Q_Duration()
	{
		// Counts down Q stack expiry; on reaching zero it clears the stack and the charge effect.
		// Use_R sets it to zero directly.
		if (this.q_duration > 0f)
		{
			this.q_duration -= Time.deltaTime;
			if (this.q_duration <= 0f)
			{
				this.Q_Stack = 0;
				this.ChargeEffect.SetActive(false);
			}
		}
	}

	private void Ult_PrentationDuration()
	{
		if (this.Ult_prentation > 0f)
		{
			this.Ult_prentation -= Time.deltaTime;
		}
	}

	public bool bUsingSkill;

	public GameObject R_LineEffect;

	public float Yasuo_PassiveGuage;

	public int Q_Stack;

	public float Ult_prentation;

	private bool bUltimating;

	public GameObject Shield_Passive;

	public GameObject ChargeEffect;

	public LineRenderer Ult_Arrow;

	/// <summary>
	/// Set from a Q press until its channel ends or its reserved cast fires, blocking further Q
	/// presses.
	/// </summary>
	private bool channelling_Q;

	/// <summary>
	/// Set when Q is pressed during the E dash; MoveDash consumes it at the dash's end.
	/// </summary>
	public bool bReserve_Q;

	private Vector3 origin_pos;

	private bool bReturn;

	private float q_duration;
}
