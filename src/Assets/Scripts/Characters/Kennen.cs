/*
 * Implements a playable character whose skills build stacks on opponents. Each Passive call adds a
 * stack, and the third stack stuns the target unless the computed stun time is zero or less.
 * Stacked targets live in StackTargets, each with a 3-second timer that FixedUpdate counts down
 * through PassiveCooltimer; stacks are cleared when the timer runs out. Q, W and R first check
 * crowd control and cooldown, then in PVP send a "SendSkill" RPC and otherwise run their effect
 * locally. W strikes every stacked target in range, and E toggles a timed dash whose defence bonus
 * ReturnDash removes again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Kennen : Player
{
    public GameObject LightiningEffect;
    public GameObject Kennen_E_Effect;
    public GameObject Kennen_Ultimate;
    public GameObject W_Distance;
    public bool bKennenDash;

    /// <summary>
    /// Pool of W lightning effects, filled and reused through ObjectPool.Pool.
    /// </summary>
    public List<GameObject> Kennen_Lightning = new List<GameObject>();

    /// <summary>
    /// Holds one entry per stacked opponent; CheckTarget keeps the entries unique by Player.
    /// </summary>
    public List<KennenPassiveController> StackTargets = new List<KennenPassiveController>();

    // Start is called before the first frame update
    void Start()
    {
        // Loads the bullet prefab by resource name; Q fires pooled copies of it.
        Q_Bullet = Resources.Load("Kennen_Q") as GameObject;
    }

    /// <summary>
    /// Adds a new target with a 3-second timer, or resets an existing target's timer to 3, so
    /// repeated hits keep the stacks alive.
    /// </summary>
    private void CheckTarget(Player e)
    {
        if (!StackTargets.Exists(_ => _.e == e))
        {
            StackTargets.Add(new KennenPassiveController(e, 3));
        }
        else
        {
            StackTargets.Find(_ => _.e == e).passiveCooltime = 3;
        }
    }

    public void Passive(Player e)
    {
        CheckTarget(e);
        e.nKennenStack++;
        if (e.nKennenStack >= 3)
        {
            SoundManager.PlaySound(Global.SFX, 28);
            // Example: a stunTime of 0.5 gives 1.25 - 0.25 = 1.0 s of stun. A stunTime of 2.5 or
            // more gives zero or less and returns early, so the stack count, the list entry and
            // CheckKennenPassive are all left as they are.
            float time = 1.25f - (e.stunTime * 0.5f);
            if (time <= 0) return;
            e.Stuned(time, false);
            e.nKennenStack = 0;
            // Removing the entry after a stun means the next hit starts a new entry with a fresh
            // 3-second timer.
            StackTargets.Remove(StackTargets.Find(_ => _.e == e));
        }
        e.CheckKennenPassive();
    }

    void FixedUpdate()
    {
        // Keyboard input is read only for the player at index 0 using keyboard emulation. GetKey
        // stays true on every physics step while a key is held, and the cooldown checks stop a
        // skill from repeating.
        if (joystick != null && Player_Index == 0)
        {
            if (joystick.isKeyboardEmulation)
            {
                if (Input.GetKey(KeyCode.Q))
                {
                    Q();
                }
                if (Input.GetKey(KeyCode.W))
                {
                    W();
                }
                if (Input.GetKey(KeyCode.E))
                {
                    E();
                }
                if (Input.GetKey(KeyCode.R))
                {
                    R();
                }
            }
        }
        // Runs on every step, whatever the input, so stack timers always count down.
        PassiveCooltimer();
    }

    public void Q(bool bRPC = false)
    {
        if (CheckCrowdControl())
            return;

        if (SkillCooltime[0] <= 0)
        {
            
            Vector2 vAimDirection = CalcShootDir();
            Vector3 startPos = Aim_Arrow.transform.position;

            if (GameEngine.mode == GameEngine.GameMode.PVP)
            {
                // In PVP the shot reaches every client, sender included, through the server with
                // its aim and start position. Offline, the overload below runs directly, and the
                // cooldown starts in both cases.
                p_view.RPC("SendSkill", Photon.Pun.RpcTarget.AllViaServer, Player_Index, 0, vAimDirection, false, false, startPos);
            }
            else
            {
                SoundManager.PlaySound(Global.SFX, 25);
                Q(vAimDirection, false, startPos);
            }

            SkillCooldown(0);
        }
    }

    /// <summary>
    /// Performs the shot: it takes a bullet from the Q_List pool and blocks aiming for 0.35 s and
    /// movement for 0.2 s.
    /// </summary>
    public void Q(Vector2 dir, bool bCrit, Vector3 startPos)
    {
        SoundManager.PlaySound(Global.SFX, 25);
        ChargingItem(true);
        GameObject bullet = ObjectPool.Pool(Q_List, Q_Bullet, true);
        StopAiming(0.35f);
        StopMove(0.2f);
        Shoot(bullet, dir, bCrit, 0, startPos);
    }

    public void W(bool bRPC = false)
    {
        if (CheckCrowdControl())
            return;

        if (SkillCooltime[1] <= 0)
        {
            // The effect runs here only offline or when bRPC is true, that is, when W is invoked
            // from the RPC path.
            if (GameEngine.mode == GameEngine.GameMode.PVP && !bRPC)
            {
                this.p_view.RPC("SendSkill", Photon.Pun.RpcTarget.AllViaServer, Player_Index, 1, Vector2.zero, false, false, Vector3.zero);
            }
            else
            {
                Check_W_Enemy();
            }
        }
    }

    public void Check_W_Enemy()
    {
        // bOnce makes the item charge and the cooldown happen once per cast, however many targets
        // are hit. If no target is in range, W goes off no cooldown.
        bool bOnce = false;

        if (StackTargets.Count > 0)
        {
            for (int i = 0; i < StackTargets.Count; i++)
            {
                float distance = Vector2.Distance(StackTargets[i].e.transform.position, this.transform.position);
                // 16.5 units is W's reach, and dead targets are skipped.
                if (distance <= 16.5f && !StackTargets[i].e.bDead)
                {
                    W_Attack(StackTargets[i].e);
                    if (!bOnce)
                    {
                        ChargingItem(true);
                        SkillCooldown(1);
                        bOnce = true;
                    }
                }
            }
        }
    }

    private void W_Attack(Player e)
    {
        SoundManager.PlaySound(Global.SFX, 29);
        StopAiming(0.5f);
        StopMove(0.5f);
        GameObject LightAttack = ObjectPool.Pool(Kennen_Lightning, LightiningEffect, false);
        LightAttack.GetComponent<Kennen_W>().p = this;
        LightAttack.GetComponent<Kennen_W>().e = e;
        LightAttack.gameObject.SetActive(true);

        // A Banshee shield absorbs the hit: the shield is used up and no damage or stack is
        // applied, but the hit effect below still plays.
        if (e.bBanshee)
        {
            e.Shield_Banshee.SetActive(false);
            e.bBanshee = false;
        }
        else
        {
            e.Damaged(base_skillDamage[1], Global.Skill_Data[C.index][1].AttackType, false, this);
            AP_Item_Passive(e);
            Passive(e);
        }

        e.HitEffect(ObjectPool.Pool(e.Kennen_Skill_Hit_Pool, Global.Kennen_Skill_Hit, false), e.transform.position);
    }

    public void E(bool RPC = false)
    {
        if (CheckCrowdControl())
            return;
        // A first press starts the dash, and a press during the dash ends it early.
        if (!bKennenDash)
        {
            if (SkillCooltime[2] <= 0)
            {
                if (GameEngine.mode == GameEngine.GameMode.PVP && !RPC)
                {
                    // The RPC goes to the other clients only, because the sender runs the effect
                    // itself just below.
                    this.p_view.RPC("SendSkill", Photon.Pun.RpcTarget.Others, Player_Index, 2, Vector2.zero, false, false, Vector3.zero);
                }

                SoundManager.PlaySound(Global.SFX, 22);
                ChargingItem(true);
                // Sets the dash speed and recomputes stats; ReturnDash sets it back to 0 and
                // recomputes them again.
                kennen_DashSpeed = 1.0f;
                StatSetting();
                StartCoroutine("Kennen_Speed");
                SkillCooldown(2);
                // Hides the E cooldown display while dashing; ReturnDash restores it.
                SkillCooltimer[2].alpha = 0;
            }
        }
        else
        {
            if (GameEngine.mode == GameEngine.GameMode.PVP && !RPC)
            {
                this.p_view.RPC("SendSkill", Photon.Pun.RpcTarget.Others, Player_Index, 2, Vector2.zero, false, false, Vector3.zero);
            }
            SoundManager.PlaySound(Global.SFX, 23);
            ReturnDash();
        }
    }

    IEnumerator Kennen_Speed()
    {
        // For up to 2 seconds, both defences rise by the skill-2 value and the character image is
        // hidden.
        ad_Defence += base_skillDamage[2];
        ap_Defence += base_skillDamage[2];
        bKennenDash = true;
        Kennen_E_Effect.SetActive(true);
        character_images.gameObject.SetActive(false);
        yield return new WaitForSeconds(2.0f);
        // Ends the dash only if it was not already ended by hand, so the bonus is removed only
        // once.
        if (bKennenDash)
        {
            ReturnDash();
        }
    }

    /// <summary>
    /// Removes exactly what Kennen_Speed added, so it should run only while bKennenDash is true.
    /// </summary>
    public void ReturnDash()
    {
        SoundManager.PlaySound(Global.SFX, 23);
        bKennenDash = false;
        ad_Defence -= base_skillDamage[2];
        ap_Defence -= base_skillDamage[2];
        kennen_DashSpeed = 0;
        StatSetting();
        Kennen_E_Effect.SetActive(false);
        character_images.gameObject.SetActive(true);
        SkillCooltimer[2].alpha = 1;
    }

    public void R(bool bRPC = false)
    {
        if (CheckCrowdControl())
            return;

        if (SkillCooltime[3] <= 0)
        {
            if (GameEngine.mode == GameEngine.GameMode.PVP && !bRPC)
            {
                this.p_view.RPC("SendSkill", Photon.Pun.RpcTarget.AllViaServer, Player_Index, 3, Vector2.zero, false, false, Vector3.zero);
            }
            else
            {
                Use_R();
            }
        }
    }

    public void Use_R()
    {
        SoundManager.PlaySound(Global.SFX, 26);
        ChargingItem(true);
        StartCoroutine(Ultimate());
        SkillCooldown(3);
    }

    IEnumerator Ultimate()
    {
        // Sets the champion index, skill slot 3 and owner on the Kennen_R component before
        // activating it, then turns it off after 3 seconds.
        Kennen_Ultimate.GetComponent<Kennen_R>().champNum = C.index;
        Kennen_Ultimate.GetComponent<Kennen_R>().skillNum = 3;
        Kennen_Ultimate.GetComponent<Kennen_R>().p = this;
        Kennen_Ultimate.SetActive(true);
        yield return new WaitForSeconds(3.0f);
        Kennen_Ultimate.SetActive(false);
    }

    void PassiveCooltimer()
    {
        if (StackTargets.Count > 0)
        {
            // The W range indicator shows only when targets are stacked, W is ready and this
            // player is local: it owns the network view in PVP, or has index 0 offline.
            if (SkillCooltime[1] <= 0)
            {
                if (GameEngine.mode == GameEngine.GameMode.PVP)
                {
                    if(GameEngine.engine.player_network[Player_Index].IsMine)
                    {
                        W_Distance.SetActive(true);
                    }
                }
                else
                {
                    if(Player_Index == 0)
                        W_Distance.SetActive(true);
                }
            }
            else W_Distance.SetActive(false);
            for (int i = 0; i < StackTargets.Count; i++)
            {
                if (StackTargets[i].passiveCooltime > 0)
                {
                    // Inside FixedUpdate, Time.deltaTime is the fixed step, so 3 seconds last 150
                    // steps at 0.02 s each. When a timer expires, the stacks are cleared and the
                    // entry is removed, and i-- keeps the entry shifted into index i from being
                    // skipped.
                    StackTargets[i].passiveCooltime -= Time.deltaTime;
                    if (StackTargets[i].passiveCooltime <= 0)
                    {
                        StackTargets[i].e.nKennenStack = 0;
                        StackTargets[i].e.CheckKennenPassive();
                        StackTargets.RemoveAt(i);
                        i--;
                    }
                }
            }
        }
        else
        {
            W_Distance.SetActive(false);
        }
    }
}

/// <summary>
/// Pairs a stacked opponent with the seconds left before its stacks expire.
/// </summary>
public class KennenPassiveController
{
    public Player e;
    public float passiveCooltime;

    public KennenPassiveController() { }
    public KennenPassiveController(Player e, float time)
    {
        this.e = e;
        this.passiveCooltime = time;
    }
}
