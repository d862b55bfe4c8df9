/*
 * Runs a second character's skills plus three timed states kept by FixedUpdate: a move-speed bonus
 * based on facing, a 6 s empowered-shot window after the dash, and a 4 s stack marker on one
 * target. The no-argument skill methods check locks and cooldown, then in PVP broadcast SendSkill
 * and otherwise call the overload directly. The dash sets bAddDamage; the next Q hands it to its
 * bullet and clears it. Set_Q_Target and Q_Passive_Explode build and then spend stacks on
 * Q_Stack_Target. R_Duration runs a 10 s ult that adds skill damage, raises the facing bonus and
 * makes a dash start a 1 s Invisible phase.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;

public class Vayne : Player
{
    public bool bUsingSkill;
    public bool bAddDamage;
    /// <summary>
    /// Countdown read by Invisible_Duration; Q and W set it to zero to end that phase early.
    /// </summary>
    float invisibleDuration;

    public bool bUltimating;
    /// <summary>
    /// Seconds left before the stacks on Q_Stack_Target lapse; Set_Q_Target resets it to 4.
    /// </summary>
    public float Vayne_Q_Duration;
    /// <summary>
    /// Seconds left in the bAddDamage window, which E starts at 6.
    /// </summary>
    float add_Duration;

    public Player Q_Stack_Target;
    public GameObject R_Effect;
    public GameObject[] AddDamage_Effect;
    public Transform Vayne_Q_Transform;
    public GameObject[] Vayne_Q_Effect;
    public ParticleSystem Bat;
    /// <summary>
    /// Cached emission module; setting enabled on this wrapper turns the Bat system's emission on
    /// or off.
    /// </summary>
    ParticleSystem.EmissionModule bat_emit;

    void Start()
    {
        Q_Bullet = Resources.Load("Vayne_Q") as GameObject;
        W_Bullet = Resources.Load("Vayne_W") as GameObject;

        bat_emit = Bat.emission;
    }

    private void FixedUpdate()
    {
        // The timers run before input, so a Q in this step sees any state that has just expired.
        AddDamage_Duration();
        Passive();
        Check_StackTime();

        if (joystick != null && Player_Index == 0 && joystick.isKeyboardEmulation)
        {
            if (Input.GetKey(KeyCode.Q))
                Q();

            if (Input.GetKey(KeyCode.W))
                W();

            if (Input.GetKey(KeyCode.E))
                E();

            // R has no edge detection; its cooldown check stops repeats.
            if (Input.GetKey(KeyCode.R))
                R();
        }
    }

    public void Check_StackTime()
    {
        // Ticks only while a target holds stacks; at expiry the stacks are cleared and the marker
        // is hidden.
        if (Q_Stack_Target != null && Vayne_Q_Duration > 0)
        {
            Vayne_Q_Duration -= Time.deltaTime;
            if(Vayne_Q_Duration <= 0)
            {
                Q_Stack_Target.Vayne_Q_Stack = 0;
                Vayne_Q_Transform.gameObject.SetActive(false);
                Q_Stack_Target = null;
            }
        }
    }

    public void Passive()
    {
        if (enemy == null)
            return;

        // Equal lookRight values mean both face the same way, which gives a bonus of 35, or 105
        // during the ult, and otherwise 0. StatSetting runs only when the value changes, not every
        // step.
        if (lookRight == enemy.lookRight)
        {
            if(bUltimating == false)
            {
                if(passiveUp_Speed != 35)
                {
                    passiveUp_Speed = 35;
                    StatSetting();
                }
                return;
            }
            else
            {
                if (passiveUp_Speed != 105)
                {
                    passiveUp_Speed = 105;
                    StatSetting();
                }
                return;
            }

        }
        else
        {
            if(passiveUp_Speed != 0)
            {
                passiveUp_Speed = 0;
                StatSetting();
            }
        }
    }

    public void Q()
    {
        if (bUsingSkill == true ||
            bStopSkill == true ||
            CheckCrowdControl() == true)
            return;


        if (SkillCooltime[0] <= 0)
        {
            Vector2 dir = CalcShootDir();
            Vector3 startPos = Aim_Arrow.transform.position;
            bool bCrit = CalcCritChance(Crit);

            if (GameEngine.mode == GameEngine.GameMode.PVP)
                p_view.RPC("SendSkill", RpcTarget.AllViaServer, Player_Index, 0, dir, bCrit, false, startPos);
            else
                Q(dir, bCrit, startPos);

            SkillCooldown(0);
        }
    }
    public void Q(Vector2 dir, bool bCrit, Vector3 startPos)
    {
        // Ends any running invisibility countdown, so Invisible(true) runs on the next frame.
        invisibleDuration = 0;
        SoundManager.PlaySound(Global.SFX, 80);
        ChargingItem(true);
        StopAiming(0.1f);
        StopMove(0.1f);
        StopSkill(0.1f);
        GameObject bullet = ObjectPool.Pool(Q_List, Q_Bullet, true);

        // The pooled prefab must carry Vayne_Q. The empowered flag is copied to the bullet before
        // Shoot and then cleared, so one dash empowers only one Q.
        Vayne_Q bullet_class = bullet.GetComponent<Vayne_Q>();
        bullet_class.bAddDamage = bAddDamage;

        Shoot(bullet, dir, bCrit, 0, startPos);


        bAddDamage = false;
        for (int i = 0; i < AddDamage_Effect.Length; i++)
        {
            AddDamage_Effect[i].SetActive(false);
        }


    }

    public void W()
    {
        if (bUsingSkill == true ||
            bStopSkill == true ||
            CheckCrowdControl() == true)
            return;

        if (SkillCooltime[1] <= 0)
        {
            Vector2 dir = CalcShootDir();
            Vector3 startPos = Aim_Arrow.transform.position;

            // The W bullet is always sent with crit false.
            if (GameEngine.mode == GameEngine.GameMode.PVP)
                p_view.RPC("SendSkill", RpcTarget.AllViaServer, Player_Index, 1, dir, false, false, startPos);
            else
                W(dir, false, startPos);

            SkillCooldown(1);
        }
    }
    public void W(Vector2 dir, bool bCrit, Vector3 startPos)
    {
        invisibleDuration = 0;
        SoundManager.PlaySound(Global.SFX, 96);
        ChargingItem(true);

        GameObject bullet = ObjectPool.Pool(W_List, W_Bullet, true);
        StopAiming(0.4f);
        StopMove(0.4f);
        StopSkill(0.4f);
        Shoot(bullet, dir, false, 1, startPos);
    }
    public void E()
    {
        if (bUsingSkill == true ||
            bRooted == true ||
            bStopSkill == true ||
            bStopMove == true ||
            CheckCrowdControl() == true)
            return;

        if (SkillCooltime[2] <= 0)
        {
            // The 6 s empowered window starts at the cast, not when the dash ends.
            add_Duration = 6.0f;

            // During the ult the dash also starts a 1 s Invisible_Duration.
            if (bUltimating == true)
                StartCoroutine(Invisible_Duration());

            SoundManager.PlaySound(Global.SFX, 78);
            ChargingItem(true);
            bUsingSkill = true;

            float pos_x = 0f;

            if (bAI == true && GameEngine.mode == GameEngine.GameMode.Solo)
            {
                int random = Random.Range(0, 2);

                if (random == 0)
                    pos_x = transform.position.x + 10;
                else
                    pos_x = transform.position.x - 10;
            }
            else
            {
                if (lookRight == true)
                    pos_x = transform.position.x + 10;
                else
                    pos_x = transform.position.x - 10;
            }

            Vector3 pos = new Vector3(MoveLimit(pos_x, GameEngine.minScreenSize, GameEngine.maxScreenSize), transform.position.y, transform.position.z);
            // Other clients receive only skill 2 and dash in place through E(bool).
            if (GameEngine.mode == GameEngine.GameMode.PVP)
                p_view.RPC("SendSkill", RpcTarget.Others, Player_Index, 2, Vector2.zero, false, false, Vector3.zero);

            StartCoroutine(MoveDash(pos));
            SkillCooldown(2);
        }
    }
    public void E(bool RPC)
    {
        SoundManager.PlaySound(Global.SFX, 78);
        add_Duration = 6.0f;

        if (bUltimating == true)
            StartCoroutine(Invisible_Duration());

        ChargingItem(true);
        bUsingSkill = true;

        StartCoroutine(MoveDash());
    }
    /// <summary>
    /// Runs the same lock, animation and empowerment as the moving dash but never moves the
    /// transform.
    /// </summary>
    public IEnumerator MoveDash()
    {
        bat_emit.enabled = true;
        bDash = true;
        bAddDamage = true;
        bUsingSkill_base = true;

        if (anim.GetCurrentAnimatorStateInfo(0).fullPathHash != Animator.StringToHash("Base Layer.Skill"))
            anim.SetTrigger("isSkill");

        bStopSkill = true;
        bStopMove = true;
        yield return new WaitForSeconds(0.4f);

        bUsingSkill_base = false;

        bDash = false;

        if (anim.GetCurrentAnimatorStateInfo(0).fullPathHash != Animator.StringToHash("Base Layer.Idle"))
            anim.SetTrigger("isIdle");

        bUsingSkill = false;
        bStopSkill = false;
        bStopMove = false;

        // The bats keep emitting while the ult is active, because R_Duration owns them then.
        if (bUltimating == false)
            bat_emit.enabled = false;

        // The effects mirror bAddDamage, which a Q fired during the dash may already have cleared.
        for (int i = 0; i < AddDamage_Effect.Length; i++)
        {
            AddDamage_Effect[i].SetActive(bAddDamage);
        }
    }
    public IEnumerator MoveDash(Vector3 pos)
    {
        bat_emit.enabled = true;
        bDash = true;
        bAddDamage = true; 

        if (pos.x > this.transform.position.x)
        {
            if (lookRight == false)
                Flip();
        }
        else
        {
            if (lookRight == true)
                Flip();
        }

        float time = 0.4f;

        while (time > 0)
        {
            time -= Time.deltaTime;
            bUsingSkill_base = true;

            if (anim.GetCurrentAnimatorStateInfo(0).fullPathHash != Animator.StringToHash("Base Layer.Skill"))
                anim.SetTrigger("isSkill");

            bStopSkill = true;
            bStopMove = true;

            // 30 units/s for 0.4 s is up to 12 units; MoveTowards stops at the clamped target.
            this.transform.position = Vector3.MoveTowards(this.transform.position, pos, 30 * Time.deltaTime);
            yield return null;
        }

        bUsingSkill_base = false;

        bDash = false;

        if (anim.GetCurrentAnimatorStateInfo(0).fullPathHash != Animator.StringToHash("Base Layer.Idle"))
            anim.SetTrigger("isIdle");

        bUsingSkill = false;
        bStopSkill = false;
        bStopMove = false;

        if (bUltimating == false)
            bat_emit.enabled = false;

        for (int i = 0; i < AddDamage_Effect.Length; i++)
        {
            AddDamage_Effect[i].SetActive(bAddDamage);
        }
    }
    public void R()
    {
        if (bStopSkill == true ||
            CheckCrowdControl() == true)
            return;

        if (SkillCooltime[3] <= 0)
        {
            // In PVP the cooldown is set here, with the extra flag, before the RPC; offline, Use_R
            // sets it.
            if (GameEngine.mode == GameEngine.GameMode.PVP)
            {
                SkillCooldown(3, true);
                p_view.RPC("SendSkill", RpcTarget.AllViaServer, Player_Index, 3, Vector2.zero, false, false, Vector3.zero);
            }
            else
                Use_R();
        }
    }
    public void Use_R()
    {
        SoundManager.PlaySound(Global.SFX, 81);
        StartCoroutine(R_Duration());
        SkillCooldown(3);
    }
    IEnumerator R_Duration()
    {
        bat_emit.enabled = true;
        bUltimating = true;
        R_Effect.SetActive(true);
        float duration = 10.0f;
        // Adds the ult's damage bonus from base_skillDamage[3] and recomputes stats; both are
        // undone when the 10 s end.
        Add_Skill_Ad = base_skillDamage[3];
        StatSetting();

        while (duration > 0)
        {
            duration -= Time.deltaTime;
            yield return null;
        }

        bUltimating = false;
        R_Effect.SetActive(false);
        bat_emit.enabled = false;

        Add_Skill_Ad = 0;
        StatSetting();
    }

    IEnumerator Invisible_Duration()
    {
        // One second of Invisible(false), then Invisible(true), unless Q or W zero the countdown
        // sooner.
        invisibleDuration = 1f;
        Invisible(false);

        while(invisibleDuration > 0)
        {
            invisibleDuration -= Time.deltaTime;
            yield return null;
        }

        Invisible(true);

    }

    /// <summary>
    /// Runs from FixedUpdate, where Time.deltaTime is the fixed step. Expiry clears the empowerment
    /// and hides its effects.
    /// </summary>
    void AddDamage_Duration()
    {
        if (add_Duration > 0)
        {
            add_Duration -= Time.deltaTime;

            if (add_Duration <= 0)
            {
                bAddDamage = false; 
                for (int i =0; i < AddDamage_Effect.Length; i++)
                {
                    AddDamage_Effect[i].SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// Q_Stack_Target must be set, and the stack count must stay within Vayne_Q_Effect's length.
    /// </summary>
    public void Set_Q_Target()
    {
        // Starting a fresh stack clears any leftover stack icons.
        if (Q_Stack_Target.Vayne_Q_Stack == 0)
        {
            for (int i = 0; i < Vayne_Q_Effect.Length; i++)
            {
                Vayne_Q_Effect[i].SetActive(false);
            }
        }

        // The marker is reparented only when it sits under another object, keeping it on the
        // target's effect_images. Creatures get a zero offset and others get -3.5 on y.
        if (Vayne_Q_Transform.parent != Q_Stack_Target.effect_images.transform)
        {
            Vayne_Q_Transform.SetParent(Q_Stack_Target.effect_images.transform);

            if(Q_Stack_Target.isCreature == true)
                Vayne_Q_Transform.transform.localPosition = Vector3.zero;
            else
                Vayne_Q_Transform.transform.localPosition = new Vector3(0, -3.5f, 0);

            Vayne_Q_Transform.transform.localScale = new Vector3(1f, 0.4f, 1f);
        }

        Vayne_Q_Transform.gameObject.SetActive(true);

        // Each new stack renews the 4 s lapse timer.
        Vayne_Q_Duration = 4.0f;
        Q_Stack_Target.Vayne_Q_Stack++;

        // Example: on the third hit the stack is 3 and effects 0 to 2 are shown.
        for(int i = 0; i < Q_Stack_Target.Vayne_Q_Stack; i++)
        {
            Vayne_Q_Effect[i].SetActive(true);
        }
    }
    public void Q_Passive_Explode()
    {
        SoundManager.PlaySound(Global.SFX, 82);

        // Plays a pooled hit effect at the target's position before the stacks are cleared.
        Q_Stack_Target.HitEffect(ObjectPool.Pool(Q_Stack_Target.Vayne_QStack_Hit_Pool, Global.Vayne_QStack_Hit, false), Q_Stack_Target.transform.position);

        Q_Stack_Target.Vayne_Q_Stack = 0;
        Vayne_Q_Transform.gameObject.SetActive(false);
        // Example: skill level 2 gives 0.05, so a 1000 MaxHP target takes 50. A 10 MaxHP target
        // gives 0.5, which truncates to 0 and is raised to 1.
        float strength = 0.04f + (0.005f * C.skillLevel[0]);
        int damage = (int)(Q_Stack_Target.MaxHP * strength);
        if (damage < 1)
            damage = 1;

        Q_Stack_Target.Damaged(damage, 2, false, this, false, false);
        // Clearing the target stops Check_StackTime from ticking.
        Q_Stack_Target = null;
    }
}
