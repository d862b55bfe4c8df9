/*
 * Runs one playable character's four skills and a two-shot follow-up attack, called either from
 * keyboard emulation in FixedUpdate or through the public methods. Each no-argument skill method
 * checks the locks and the cooldown. In PVP it then broadcasts SendSkill with a skill code;
 * otherwise it calls the matching overload, which does the firing. Q, W and both dash coroutines
 * queue Passive, which on the owning client fires a left and a right pooled bullet 0.2 s apart. R
 * is a toggle: one call starts ShootUltimate and a second call ends it, and the shared bUltimating
 * and bUsingSkill flags make Q, W and the follow-up shots stand down.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;

public class Lucian : Player
{
    /// <summary>
    /// Prefab for the follow-up shots, loaded in Start; Passive_List holds its reusable instances
    /// for ObjectPool.Pool.
    /// </summary>
    public GameObject Passive_Bullet;
    public List<GameObject> Passive_List = new List<GameObject>();
    public GameObject DashEffect;
    /// <summary>
    /// Direction last computed by Q, W or E; it is read again only within the same call.
    /// </summary>
    Vector2 Skill_Dir;
    /// <summary>
    /// Set between the two R calls. Q, W and PassiveAttack refuse to fire while it holds, and
    /// ShootUltimate keeps looping only while it is true.
    /// </summary>
    public bool bUltimating;
    public float fUltDistance;

    /// <summary>
    /// PassiveAttack aborts either shot while this is set.
    /// </summary>
    public bool bUsingSkill;

    void Start()
    {
        Passive_Bullet = Resources.Load("Lucian_Passive") as GameObject;
        Q_Bullet = Resources.Load("Lucian_Q") as GameObject;
        W_Bullet = Resources.Load("Lucian_W") as GameObject;
        R_Bullet = Resources.Load("Lucian_R") as GameObject;
    }

    private void FixedUpdate()
    {
        // Keyboard control applies only to player slot 0 during joystick emulation. Held keys call
        // Q, W and E every physics step, and only their cooldown checks stop repeats.
        if (joystick != null && Player_Index == 0 && joystick.isKeyboardEmulation)
        {
            if (Input.GetKey(KeyCode.Q))
                Q();

            if (Input.GetKey(KeyCode.W))
                W();

            if (Input.GetKey(KeyCode.E))
                E();

            // R is edge-triggered: bHoldR keeps last step's key state, so holding R toggles the
            // ult once instead of flipping it on and off every step.
            if (Input.GetKey(KeyCode.R) && !bHoldR)
                R();
            bHoldR = Input.GetKey(KeyCode.R);
        }
    }
    bool bHoldR;

    public void Passive(float delay, Vector2 dir, bool bCrit)
    {
        // In PVP the coroutine runs only on the client that owns this player's network view; other
        // clients do not start it here.
        if (GameEngine.mode == GameEngine.GameMode.PVP)
        {
            if (GameEngine.engine.player_network[Player_Index].IsMine == true)
                StartCoroutine(PassiveAttack(delay, dir, bCrit));
        }
        else
            StartCoroutine(PassiveAttack(delay, dir, bCrit));
    }

    /// <summary>
    /// Fires one follow-up shot at the received position, with none of the delay, offset or lock
    /// checks that PassiveAttack applies.
    /// </summary>
    public void Net_PassiveAttack( Vector2 dir, bool bCrit, Vector3 startPos)
    {
        ChargingItem(true);
        SoundManager.PlaySound(Global.SFX, 44);
        GameObject bullet = ObjectPool.Pool(Passive_List, Passive_Bullet, true);
        Shoot(bullet, dir, bCrit, 4, startPos);
    }

    IEnumerator PassiveAttack(float delay, Vector2 dir, bool bCrit)
    {
        yield return new WaitForSeconds(delay);

        // Checked after the wait because an ult, another skill or crowd control may have begun
        // meanwhile; any of them cancels both shots.
        if (bUltimating == true ||
            bUsingSkill == true ||
            CheckCrowdControl() == true)
            yield break;

        //왼쪽 공격 
        ChargingItem(true);
        SoundManager.PlaySound(Global.SFX, 44);
        GameObject bullet_1 = ObjectPool.Pool(Passive_List, Passive_Bullet, true);
        Vector3 start = Aim_Arrow.transform.position;
        Shoot(bullet_1, dir, bCrit, 4, start);
        // The shot is shifted 0.6 left after Shoot so the pair sits side by side. The RPC then
        // sends this shifted position under the same skill code 4 that Shoot used.
        bullet_1.transform.position = new Vector3(bullet_1.transform.position.x - 0.6f, bullet_1.transform.position.y, bullet_1.transform.position.z);

        if (GameEngine.mode == GameEngine.GameMode.PVP)
            p_view.RPC("SendSkill", RpcTarget.Others, Player_Index, 4, dir, bCrit, false, bullet_1.transform.position);

        // The right shot follows 0.2 s later and rechecks the same conditions, so it can be
        // cancelled on its own.
        yield return new WaitForSeconds(0.2f);

        if (bUltimating == true ||
            bUsingSkill == true ||
            CheckCrowdControl() == true)
            yield break;

        //오른쪽 공격
        ChargingItem(true);
        SoundManager.PlaySound(Global.SFX, 44);
        GameObject bullet_2 = ObjectPool.Pool(Passive_List, Passive_Bullet, true);
        start = Aim_Arrow.transform.position;
        Shoot(bullet_2, dir, bCrit, 4, start);
        // Mirror of the left shot, shifted 0.6 right.
        bullet_2.transform.position = new Vector3(bullet_2.transform.position.x + 0.6f, bullet_2.transform.position.y, bullet_2.transform.position.z);

        if (GameEngine.mode == GameEngine.GameMode.PVP)
            p_view.RPC("SendSkill", RpcTarget.Others, Player_Index, 4, dir, bCrit, false, bullet_2.transform.position);
    }
    public void Q()
    {
        if (bUltimating == true ||
            bStopSkill == true ||
            CheckCrowdControl() == true)
            return;
        
        // A cooldown at or below zero means Q is ready.
        if (SkillCooltime[0] <= 0)
        {
            Skill_Dir = CalcShootDir();
            Vector3 startPos = Aim_Arrow.transform.position;
            bool bCrit = CalcCritChance(Crit);

            // AllViaServer also delivers the RPC back to this client, so in PVP the overload is
            // not called directly here.
            if (GameEngine.mode == GameEngine.GameMode.PVP)
                p_view.RPC("SendSkill", RpcTarget.AllViaServer, Player_Index, 0, Skill_Dir, bCrit, false, startPos);
            else
                Q(Skill_Dir, bCrit, startPos);

            // The cooldown starts on the calling client in both modes.
            SkillCooldown(0);
        }
    }
    /// <summary>
    /// Locks aim, movement and skills for 0.4 s and queues the follow-up pair 0.5 s later, after
    /// those locks have cleared.
    /// </summary>
    public void Q(Vector2 dir, bool bCrit, Vector3 startPos)
    {
        SoundManager.PlaySound(Global.SFX, 45);
        ChargingItem(true);
        bUsingSkill = true;
        StopAiming(0.4f);
        StopMove(0.4f);
        StopSkill(0.4f);

        GameObject bullet = ObjectPool.Pool(Q_List, Q_Bullet, true);
        Shoot(bullet, dir, bCrit, 0, startPos);

        Passive(0.5f, dir, bCrit);

        bUsingSkill = false;
    }
    public void W()
    {
        if (bUltimating == true ||
            bStopSkill == true ||
            CheckCrowdControl() == true)
            return;

        if (SkillCooltime[1] <= 0)
        {
            Skill_Dir = CalcShootDir();
            Vector3 startPos = Aim_Arrow.transform.position;
            bool bCrit = CalcCritChance(Crit);

            if (GameEngine.mode == GameEngine.GameMode.PVP)
                p_view.RPC("SendSkill", RpcTarget.AllViaServer, Player_Index, 1, Skill_Dir, bCrit, false, startPos);
            else
                W(Skill_Dir, bCrit, startPos);

            SkillCooldown(1);
        }
    }
    public void W(Vector2 dir, bool bCrit, Vector3 startPos)
    {
        SoundManager.PlaySound(Global.SFX, 50);
        ChargingItem(true);
        bUsingSkill = true;

        GameObject bullet = ObjectPool.Pool(W_List, W_Bullet, true);
        StopAiming(0.4f);
        StopMove(0.4f);
        StopSkill(0.4f);
        // The W bullet is never a crit; bCrit only reaches the follow-up shots.
        Shoot(bullet, dir, false, 1, startPos);

        Passive(0.5f, dir, bCrit);

        bUsingSkill = false;
    }
    public void E()
    {
        // Unlike Q and W, E ignores bUltimating, but it is blocked by root and by the movement
        // lock.
        if (bRooted == true ||
            bStopSkill == true ||
            bStopMove == true ||
            CheckCrowdControl() == true)
            return;

        if (SkillCooltime[2] <= 0)
        {
            SoundManager.PlaySound(Global.SFX, 42);
            ChargingItem(true);
            bUsingSkill = true;

            Skill_Dir = CalcShootDir();
            bool bCrit = CalcCritChance(Crit);

            float pos_x = 0f;
            // A Solo AI picks a side at random (Range(0, 2) yields 0 or 1); everyone else dashes
            // the way they face. Example: at x = 3 facing right, the target is x = 13 before
            // screen clamping.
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
            // Other clients receive skill 2 without a position.
            if (GameEngine.mode == GameEngine.GameMode.PVP)
                p_view.RPC("SendSkill", RpcTarget.Others, Player_Index, 2, Skill_Dir, bCrit, false, Vector3.zero);

            StartCoroutine(MoveDash(pos, Skill_Dir, bCrit));
            SkillCooldown(2);
        }
    }
    public void E(bool RPC, Vector2 dir, bool bCrit)
    {
        SoundManager.PlaySound(Global.SFX, 42);
        ChargingItem(true);
        bUsingSkill = true;

        Debug.Log("StartDash");
        StartCoroutine(MoveDash(dir, bCrit));
    }
    /// <summary>
    /// Runs the same 0.4 s lock, animation and follow-up as the moving dash but never moves the
    /// transform.
    /// </summary>
    public IEnumerator MoveDash(Vector2 dir, bool bCrit)
    {
        bDash = true;
        DashEffect.SetActive(true);
        bUsingSkill_base = true;

        // The trigger fires only when the animator is not already in that state, so the animation
        // is not restarted.
        if (anim.GetCurrentAnimatorStateInfo(0).fullPathHash != Animator.StringToHash("Base Layer.Skill"))
            anim.SetTrigger("isSkill");

        bStopSkill = true;
        bStopMove = true;
        yield return new WaitForSeconds(0.4f);

        bUsingSkill_base = false;

        bDash = false;

        if (anim.GetCurrentAnimatorStateInfo(0).fullPathHash != Animator.StringToHash("Base Layer.Idle"))
            anim.SetTrigger("isIdle");

        Passive(0.1f, dir, bCrit);
        bUsingSkill = false;
        bStopSkill = false;
        bStopMove = false;
        DashEffect.SetActive(false);
    }
    /// <summary>
    /// Faces the target, then moves 30 units/s each frame for 0.4 s. MoveTowards never overshoots,
    /// so a 10-unit dash arrives after about 0.33 s and stays put.
    /// </summary>
    public IEnumerator MoveDash(Vector3 pos, Vector2 dir, bool bCrit)
    {
        bDash = true;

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

        DashEffect.SetActive(true);

        float time = 0.4f;

        while (time > 0)
        {
            time -= Time.deltaTime;
            // These flags are set again on every frame so they hold for the whole dash.
            bUsingSkill_base = true;

            if (anim.GetCurrentAnimatorStateInfo(0).fullPathHash != Animator.StringToHash("Base Layer.Skill"))
                anim.SetTrigger("isSkill");

            bStopSkill = true;
            bStopMove = true;

            this.transform.position = Vector3.MoveTowards(this.transform.position, pos, 30 * Time.deltaTime);
            yield return null;
        }

        bUsingSkill_base = false;

        bDash = false;

        if (anim.GetCurrentAnimatorStateInfo(0).fullPathHash != Animator.StringToHash("Base Layer.Idle"))
            anim.SetTrigger("isIdle");

        // The follow-up pair starts 0.1 s after the dash ends.
        Passive(0.1f, dir, bCrit);
        bUsingSkill = false;
        bStopSkill = false;
        bStopMove = false;
        DashEffect.SetActive(false);
    }
    public void R()
    {
        if (bStopSkill == true ||
            CheckCrowdControl() == true)
            return;

        // The first call needs the cooldown to be ready; while ulting, a call always sends the
        // cancel form.
        if (bUltimating == false)
        {
            if (SkillCooltime[3] <= 0)
            {
                Vector2 dir = CalcShootDir();
                Vector3 pos = Aim_Arrow.transform.position;

                if (GameEngine.mode == GameEngine.GameMode.PVP)
                    p_view.RPC("SendSkill", RpcTarget.AllViaServer, Player_Index, 3, dir, false, false, pos);
                else
                    R(dir, false, pos);
            }
        }
        else
        {
            // Cancel: the direction and position are zero because only the toggle matters.
            if (GameEngine.mode == GameEngine.GameMode.PVP)
                p_view.RPC("SendSkill", RpcTarget.AllViaServer, Player_Index, 3, Vector2.zero, false, false, Vector3.zero);
            else
                R(Vector2.zero, false, Vector3.zero);
        }
    }
    public void R(Vector2 dir, bool bCrit, Vector3 startPos)
    {
        if (bUltimating == false)
        {
            // Signed horizontal offset, positive when this character is right of enemy; enemy must
            // be set here.
            fUltDistance = this.transform.position.x - enemy.transform.position.x;
            bUltimating = true;
            ChargingItem(true);
            bUsingSkill = true;
            StopAiming(3f);

            // Example: skill level 2 gives 20 + 10 = 30 bullets.
            int ultAmount = 20 + (5 * C.skillLevel[3]);

            if (GameEngine.mode == GameEngine.GameMode.PVP)
            {
                if (GameEngine.engine.player_network[Player_Index].IsMine == true)
                    StartCoroutine(ShootUltimate(dir, ultAmount));
            }
            else
                StartCoroutine(ShootUltimate(dir, ultAmount));
        }
        else
        {
            // The second call ends the ult; ShootUltimate's loop sees bUltimating false and exits.
            bUltimating = false;
            StopAiming(0.1f);
            SkillCooldown(3);
        }
    }
    /// <summary>
    /// Fires one ult bullet at a received position, without the alternating offset.
    /// </summary>
    public void Net_UltimateShot(Vector2 dir, Vector3 pos)
    {
        SoundManager.PlaySound(Global.SFX, 47);
        GameObject bullet = ObjectPool.Pool(R_List, R_Bullet, true);
        Shoot(bullet, dir, false, 3, pos);
    }

    public IEnumerator ShootUltimate(Vector2 dir, int shootAmount)
    {
        Debug.Log("Ult : " + shootAmount);
        SoundManager.PlaySound(Global.SFX, 48);

        int remainBullets = shootAmount;
        // Spreads the bullets over 3 s; for example, 30 bullets are 0.1 s apart.
        float shootTime = 3f / shootAmount;

        // Each pass fires a left and a right bullet. With an odd count such as 25, the 13th pass
        // fires one left shot and then the mid-loop check finds none left.
        while (bUltimating == true && remainBullets > 0 && CheckCrowdControl() == false)
        {
            remainBullets--;

            GameObject bullet_1 = ObjectPool.Pool(R_List, R_Bullet, true);
            Vector3 startPos = Aim_Arrow.transform.position;
            SoundManager.PlaySound(Global.SFX, 47);
            Shoot(bullet_1, dir, false, 3, startPos);
            bullet_1.transform.position = new Vector3(bullet_1.transform.position.x - 1, bullet_1.transform.position.y, bullet_1.transform.position.z);

            if (GameEngine.mode == GameEngine.GameMode.PVP)
                p_view.RPC("SendSkill", RpcTarget.Others, Player_Index, 5, dir, false, false, bullet_1.transform.position);

            yield return new WaitForSeconds(shootTime);

            if (bUltimating == false || remainBullets <= 0 || CheckCrowdControl() == true)
                break;
            remainBullets--;

            GameObject bullet_2 = ObjectPool.Pool(R_List, R_Bullet, true);
            startPos = Aim_Arrow.transform.position;
            SoundManager.PlaySound(Global.SFX, 47);
            Shoot(bullet_2, dir, false, 3, startPos);
            bullet_2.transform.position = new Vector3(bullet_2.transform.position.x + 1, bullet_2.transform.position.y, bullet_2.transform.position.z);

            if (GameEngine.mode == GameEngine.GameMode.PVP)
                p_view.RPC("SendSkill", RpcTarget.Others, Player_Index, 5, dir, false, false, bullet_2.transform.position);

            yield return new WaitForSeconds(shootTime);
        }

        // If the ult ended by running out of bullets or by crowd control, bUltimating is still
        // true here. In PVP the same cancel message that R sends then goes to the other clients.
        if (bUltimating == true && GameEngine.mode == GameEngine.GameMode.PVP)
            p_view.RPC("SendSkill", RpcTarget.Others, Player_Index, 3, Vector2.zero, false, false, Vector3.zero);
        SkillCooldown(3);
        bUltimating = false;
        bUsingSkill = false;
    }
}
