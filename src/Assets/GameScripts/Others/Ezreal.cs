/*
 * Implements Ezreal's kit on top of Player. Q, W and R check crowd control and cooldown, then send
 * a SendSkill RPC to all clients in PVP or run the effect locally, and apply the cooldown. E
 * blinks at once and tells only the other clients, which replay it without moving. Both E paths
 * fire an extra E shot when the enemy carries a W mark. While bUltimating is set, Q, W and E are
 * refused.
 */
using UnityEngine;
using System.Collections;
using Photon.Pun;

public class Ezreal : Player
{
    public GameObject Ezreal_R_PrepareEffect;
    public GameObject Ezreal_W_AttackEffect;

    //Booleans
    public bool bUltimating;

    void Start()
    {
        Q_Bullet = Resources.Load("Ezreal_Q") as GameObject;
        W_Bullet = Resources.Load("Ezreal_W") as GameObject;
        E_Bullet = Resources.Load("Ezreal_E") as GameObject;
        R_Bullet = Resources.Load("Ezreal_R") as GameObject;
    }
    //Use key to control for Only Debug
    void FixedUpdate()
    {
        if (joystick == null)
        {
            return;
        }

        // Keyboard keys drive skills only for player one with keyboard emulation on, and nothing
        // runs when no joystick is set.
        if (Player_Index == (int)Global.PlayerIndex.p1 && joystick.isKeyboardEmulation)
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

    /// <summary>
    /// Each call lowers every skill's cooldown by 1, with no floor at 0.
    /// </summary>
    public void Passive()
    {
        for (int i = 0; i < SkillCooltime.Length; i++)
        {
            SkillCooltime[i]--;
        }


    }

    public void Q(bool bRPC = false)
    {
        if (CheckCrowdControl() || bUltimating)
        {
            return;
        }

        Vector2 dir = CalcShootDir();
        // Crit is rolled once here and carried in the RPC, so every client uses the same result.
        bool bCrit = CalcCritChance(Crit);
        Vector3 startPos = Aim_Arrow.transform.position;
        if (SkillCooltime[(int)Global.Skills.Q] <= 0)
        {
            if (GameEngine.mode == GameEngine.GameMode.PVP)
            {
                p_view.RPC("SendSkill", RpcTarget.AllViaServer, new object[] { Player_Index, (int)Global.Skills.Q, dir, bCrit, false, startPos });
            }
            else
            {
                Q(dir, bCrit, startPos);
            }

            SkillCooldown((int)Global.Skills.Q);
        }
    }

    public void Q(Vector2 dir, bool bCrit, Vector3 startPos)
    {
        SoundManager.PlaySound(Global.SFX, (int)Global.Sound.Ezreal_Q);
        ChargingItem(true);
        GameObject bullet = ObjectPool.Pool(Q_List, Q_Bullet, true);
        StopAiming(0.35f);
        StopMove(0.2f);

        Shoot(bullet, dir, bCrit, (int)Global.Skills.Q, startPos);
    }

    

    public void W()
    {
        if (CheckCrowdControl() || bUltimating)
        {
            return;
        }

        Vector2 dir = CalcShootDir();
        Vector3 startPos = Aim_Arrow.transform.position;
        if (SkillCooltime[(int)Global.Skills.W] <= 0)
        {
            if (GameEngine.mode == GameEngine.GameMode.PVP)
            {
                p_view.RPC("SendSkill", RpcTarget.AllViaServer, new object[] { Player_Index, (int)Global.Skills.W, dir, false, false, startPos });
            }
            else
            {
                W(dir, false, startPos);
            }

            SkillCooldown((int)Global.Skills.W);
        }
    }

    public void W(Vector2 dir, bool bCrit, Vector3 startPos)
    {
        SoundManager.PlaySound(Global.SFX, (int)Global.Sound.Ezreal_W);
        ChargingItem(true);
        GameObject bullet = ObjectPool.Pool(W_List, W_Bullet, true);
        StopAiming(0.35f);
        StopMove(0.2f);
        Shoot(bullet, dir, false, (int)Global.Skills.W, startPos);
    }

    public void E()
    {
        if (bRooted || CheckCrowdControl() || bUltimating)
        {
            return;
        }

        if (SkillCooltime[(int)Global.Skills.E] <= 0)
        {
            // The RPC goes only to Others with zero vectors, because this client performs the
            // blink itself. The destination is 10 units in the facing direction, or a random side
            // for a Solo AI, clamped by MoveLimit.
            if (GameEngine.mode == GameEngine.GameMode.PVP)
            {
                p_view.RPC("SendSkill", RpcTarget.Others, new object[] { Player_Index, (int)Global.Skills.E, Vector2.zero, false, false, Vector3.zero });
            }
            SoundManager.PlaySound(Global.SFX, (int)Global.Sound.Ezreal_E);
            ChargingItem(true);
            if (anim.GetCurrentAnimatorStateInfo(0).fullPathHash != Animator.StringToHash("Base Layer.Skill"))
            {
                anim.SetTrigger("isSkill");
            }

            float destX = 0;

            if (bAI && GameEngine.mode == GameEngine.GameMode.Solo)
            {
                int randomDir = Random.Range(0, 2);

                if (randomDir == 0)
                {
                    destX = transform.position.x + 10;
                }
                else
                {
                    destX = transform.position.x - 10;
                }
            }
            else
            {
                if (lookRight)
                {
                    destX = transform.position.x + 10;
                }
                else
                {
                    destX = transform.position.x - 10;
                }
            }

            Vector3 pos = new Vector3(MoveLimit(destX, GameEngine.minScreenSize, GameEngine.maxScreenSize), transform.position.y, transform.position.z);

            StartCoroutine(MoveFlash(pos));
            SkillCooldown((int)Global.Skills.E);
        }

    }

    /// <summary>
    /// Plays E's effects and the follow-up mark check without moving. A plain E() call binds to the
    /// parameterless overload, so this one runs only when a bool is passed.
    /// </summary>
    public void E(bool bRPC = false)
    {

        SoundManager.PlaySound(Global.SFX, (int)Global.Sound.Ezreal_E);
        ChargingItem(true);
        if (anim.GetCurrentAnimatorStateInfo(0).fullPathHash != Animator.StringToHash("Base Layer.Skill"))
        {
            anim.SetTrigger("isSkill");
        }

        StartCoroutine(MoveFlash());
    }

    public IEnumerator MoveFlash()
    {
        bDashing = true;
        bStopMove = true;

        // Waits 0.15 s, the same as the two delays of the local path combined, before checking the
        // mark.
        yield return new WaitForSeconds(0.15f);
        // The E shot needs the enemy to carry a W mark, or a Leblanc enemy's MirrorPassive to
        // carry one. It is fired with zero direction and position.
        if (enemy.b_Ez_W_Hit > 0)
        {
            GameObject bullet = ObjectPool.Pool(E_List, E_Bullet, true);
            Shoot(bullet, Vector2.zero, false, (int)Global.Skills.E, Vector3.zero);
        }
        else if (enemy.GetComponent<Leblanc>() != null && enemy.GetComponent<Leblanc>().MirrorPassive != null && enemy.GetComponent<Leblanc>().MirrorPassive.b_Ez_W_Hit > 0)
        {
            GameObject bullet = ObjectPool.Pool(E_List, E_Bullet, true);
            Shoot(bullet, Vector2.zero, false, (int)Global.Skills.E, Vector3.zero);
        }

        yield return new WaitForSeconds(0.45f);
        bDashing = false;
        bStopMove = false;
    }

    public IEnumerator MoveFlash(Vector3 pos)
    {
        bDashing = true;
        bStopMove = true;
        // The teleport waits 0.05 s, and the mark check follows 0.1 s later; movement stays locked
        // for 0.6 s in total.
        yield return new WaitForSeconds(0.05f);
        transform.position = pos;
        yield return new WaitForSeconds(0.1f);
        if (enemy.b_Ez_W_Hit > 0)
        {
            GameObject bullet = ObjectPool.Pool(E_List, E_Bullet, true);
            Shoot(bullet, Vector2.zero, false, (int)Global.Skills.E, Vector3.zero);
        }
        else if (enemy.GetComponent<Leblanc>() != null && enemy.GetComponent<Leblanc>().MirrorPassive != null && enemy.GetComponent<Leblanc>().MirrorPassive.b_Ez_W_Hit > 0)
        {
            GameObject bullet = ObjectPool.Pool(E_List, E_Bullet, true);
            Shoot(bullet, Vector2.zero, false, (int)Global.Skills.E, Vector3.zero);
        }

        yield return new WaitForSeconds(0.45f);
        bDashing = false;
        bStopMove = false;
    }

    public void R()
    {
        if (CheckCrowdControl())
        {
            return;
        }

        if (SkillCooltime[(int)Global.Skills.R] <= 0)
        {
            Vector2 dir = CalcShootDir();
            Vector3 startPos = Aim_Arrow.transform.position;

            if (GameEngine.mode == GameEngine.GameMode.PVP)
            {
                p_view.RPC("SendSkill", RpcTarget.AllViaServer, new object[] { Player_Index, (int)Global.Skills.R, dir, false, false, startPos });
            }
            else
            {
                R(dir, false, startPos);
            }
            SkillCooldown((int)Global.Skills.R);
        }
    }

    public void R(Vector2 dir, bool bCrit, Vector3 startPos)
    {
        SoundManager.PlaySound(Global.SFX, (int)Global.Sound.Ezreal_R);
        ChargingItem(true);
        // Skills, aiming and movement are locked for 1, matching the 1-second wind-up in
        // ShootUltimate.
        StopSkill(1);
        StopAiming(1);
        StopMove(1);

        StartCoroutine(ShootUltimate(dir, bCrit, startPos));
    }

    public IEnumerator ShootUltimate(Vector2 dir, bool bCrit, Vector3 startPos)
    {
        // bUltimating stays set through the wind-up and is cleared only after the bullet is shot.
        bUltimating = true;
        if (anim.GetCurrentAnimatorStateInfo(0).fullPathHash != Animator.StringToHash("Base Layer.Ultimate"))
        {
            anim.SetTrigger("isUltimate");
        }

        // The warning effect sits at y -2 for the lower-side player, or at y 3 and rotated 180°
        // for the upper side.
        if (downSide)
        {
            Ezreal_R_PrepareEffect.transform.position = new Vector3(transform.position.x, -2, transform.position.z);
            Ezreal_R_PrepareEffect.transform.eulerAngles = new Vector3(0, 0, 0);
        }
        else
        {
            Ezreal_R_PrepareEffect.transform.position = new Vector3(transform.position.x, 3, transform.position.z);
            Ezreal_R_PrepareEffect.transform.eulerAngles = new Vector3(0, 0, -180);
        }

        Ezreal_R_PrepareEffect.SetActive(true);

        yield return new WaitForSeconds(1);

        Ezreal_R_PrepareEffect.SetActive(false);

        GameObject bullet = ObjectPool.Pool(R_List, R_Bullet, true);

        
            Shoot(bullet, dir, false, (int)Global.Skills.R, startPos);

        

        bUltimating = false;
    }



}
