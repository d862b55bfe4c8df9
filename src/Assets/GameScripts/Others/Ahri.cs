/*
 * Implements Ahri's kit on top of Player. Each skill entry point checks crowd control and
 * cooldown, then either broadcasts a SendSkill RPC in PVP or runs the effect locally, and applies
 * the cooldown. Passive counts skill hits: two within 1.5 s grant a speed boost, and nine arm the
 * Q orb to heal. W launches three pre-made fox fires that lock onto targets one at a time. R
 * grants up to three dashes inside a 10-second window before its full cooldown starts, and flags
 * such as bUsingSkill and bStopMove lock input while a dash runs.
 */
using UnityEngine;
using System.Collections;
using Photon.Pun;

public class Ahri : Player
{
    /// <summary>
    /// Three fox-fire objects are created once in Start and reused for every W cast; they launch in
    /// reverse index order.
    /// </summary>
    public GameObject[] Fire_Fox = new GameObject[3];
    public GameObject DashEffect;
    /// <summary>
    /// Count of fox fires still waiting for a target. FoxFire_Fire uses remain_Fire - 1 as the next
    /// fire to launch, and FireFox_Remain zeroes it to end the search.
    /// </summary>
    public int remain_Fire = 0;

    /// <summary>
    /// PassiveHit counts hits inside the current 1.5 s window for the speed boost. Ahri_SkillHit
    /// keeps growing until a returning Q consumes the armed heal.
    /// </summary>
    public int PassiveHit = 0;
    public int Ahri_SkillHit = 0;

    public bool bUsingSkill;

    public GameObject Ball;

    public bool bReadyPassive;
    float passiveTime;

    public int r_dashChance;
    float r_duration;

    void Start()
    {
        Q_Bullet = Resources.Load("Ahri_Q") as GameObject;
        W_Bullet = Resources.Load("Ahri_W") as GameObject;
        E_Bullet = Resources.Load("Ahri_E") as GameObject;
        R_Bullet = Resources.Load("Ahri_R") as GameObject;


        Fire_Fox = new GameObject[3];
        for (int i=0; i<3; i++)
        {
            Fire_Fox[i] = Instantiate(W_Bullet);
            W_List.Add(Fire_Fox[i]);
            Fire_Fox[i].GetComponent<Ahri_W>().num = i;
        }
    }

    void FixedUpdate()
    {
        // Runs before the joystick check, so the passive window still expires when no joystick is
        // set.
        CheckPassiveTime();

        if (joystick == null)
        {
            return;
        }

        if (Player_Index == (int)Global.PlayerIndex.p1 && joystick.isKeyboardEmulation)
        {
            if (Input.GetKey(KeyCode.Q))
            {
                Q(false);
            }
            if (Input.GetKey(KeyCode.W))
            {
                W();
            }
            if (Input.GetKey(KeyCode.E))
            {
                E(false);
            }
            if (Input.GetKey(KeyCode.R))
            {
                R();
            }

        }
    }



        /// <summary>
        /// Each call restarts the 1.5 s window. Two hits inside it reset the count and call
        /// SpeedUp(0.2f, 3f). For example, hits at 0 s and 1 s trigger the boost. Hits at 0 s and 2
        /// s do not, because CheckPassiveTime cleared PassiveHit at 1.5 s.
        /// </summary>
        public void Passive()
    {
        passiveTime = 1.5f;

        PassiveHit++;
        Ahri_SkillHit++;
        if (PassiveHit >= 2)
        {
            PassiveHit = 0;
            SpeedUp(0.2f, 3f);
                

            
        }
        
    }

    public void Q_Passive(bool bReturn)
    {
        if (bReadyPassive)
        {
            // With level 10 and ap 40, the heal is 3 × (1 + 2) × (1 + 1) = 18.
            int heal = Mathf.RoundToInt(3 * (1 + C.level / 5) * (1 + 0.025f * C.ap));
            Heal(heal);

            // A call with bReturn false heals but keeps the orb armed. Only bReturn true disarms
            // it, resets Ahri_SkillHit to 0 and tints the orb blue again.
            if (bReturn)
            {
                Ahri_SkillHit = 0;
                bReadyPassive = false;
                Ball.GetComponent<SpriteRenderer>().color = new Color(0, 50 / 255f, 1f);
            }
        }
    }

    void CheckPassiveTime()
    {
        if(passiveTime > 0)
        {
            passiveTime -= Time.deltaTime;
            if (passiveTime <= 0)
            {
                passiveTime = 0;
                PassiveHit = 0;
            }
        }
    }

    public void Q(bool bRPC = false)
    {
        if (CheckCrowdControl())
        {
            return;
        }

        Vector2 dir = CalcShootDir();
        Vector3 startPos = Aim_Arrow.transform.position;
        if (SkillCooltime[(int)Global.Skills.Q] <= 0)
        {
            // In PVP the RPC goes to all clients via the server, including this one, so the local
            // branch runs only outside PVP. The cooldown is applied in both cases.
            if (GameEngine.mode == GameEngine.GameMode.PVP)
            {
                p_view.RPC("SendSkill", RpcTarget.AllViaServer, new object[] { Player_Index, (int)Global.Skills.Q, dir, false, false, startPos });
            }
            else
            {
                Q(dir, false, startPos);
            }

            SkillCooldown((int)Global.Skills.Q);
        }
    }

    public void Q(Vector2 dir, bool bCrit, Vector3 startPos)
    {
        Ball.SetActive(false);
        SoundManager.PlaySound(Global.SFX,(int)Global.Sound.Ahri_Q);
        // Once nine skill hits have been counted, this cast tints the orb green and sets
        // bReadyPassive for Q_Passive.
        if(Ahri_SkillHit >= 9)
        {
            Ball.GetComponent<SpriteRenderer>().color = Color.green;
            bReadyPassive = true;
        }

        ChargingItem(true);
        GameObject bullet = ObjectPool.Pool(Q_List, Q_Bullet, true);
        StopAiming(0.35f);
        StopMove(0.2f);
        Shoot(bullet, dir, false, (int)Global.Skills.Q, startPos);
    }

    public void W()
    {
        if (CheckCrowdControl())
        {
            return;
        }

        Vector3 startPos = transform.position;
        if (SkillCooltime[(int)Global.Skills.W] <= 0)
        {
            ChargingItem(true);
            // W carries Vector2.zero because the fox fires pick their own targets.
            if (GameEngine.mode == GameEngine.GameMode.PVP)
            {
                p_view.RPC("SendSkill", RpcTarget.AllViaServer, new object[] { Player_Index, (int)Global.Skills.W, Vector2.zero, false, false, startPos });
            }
            else
            {
                Shoot_FoxFire();
            }

            SkillCooldown((int)Global.Skills.W);
        }
    }

    public void Shoot_FoxFire()
    {
        SoundManager.PlaySound(Global.SFX, (int)Global.Sound.Ahri_W);
        for (int i = 0; i < Fire_Fox.Length; i++)
        {
            // Fires are laid out 2 units apart at x - 2, x and x + 2 for indices 0, 1 and 2, each
            // keeping its own z.
            Fire_Fox[i].transform.position = new Vector3(transform.position.x-2+2*i, transform.position.y, Fire_Fox[i].transform.position.z);
            Fire_Fox[i].GetComponent<Ahri_W>().p = this;
            Fire_Fox[i].SetActive(true);
        }

        StartCoroutine("FoxFire_Fire");
        StartCoroutine("FireFox_Remain");
    }

    IEnumerator FireFox_Remain()
    {
        yield return new WaitForSeconds(4f);
        // Zeroing remain_Fire ends the FoxFire_Fire loop. Fires still without a target are hidden,
        // while launched ones stay active.
        remain_Fire = 0;

        for (int i = 0; i < Fire_Fox.Length; i++)
        {
            if (Fire_Fox[i].GetComponent<Ahri_W>().target == null)
            {
                Fire_Fox[i].SetActive(false);
            }
        }
    }

    IEnumerator FoxFire_Fire()
    {
        remain_Fire = 3;
        // After a 0.4 s wind-up, a target is sought every 0.05 s, launching fires from index 2
        // down to 0.
        yield return new WaitForSeconds(0.4f);

        while (remain_Fire > 0)
        {
            yield return new WaitForSeconds(0.05f);
            // Rechecked after the wait because FireFox_Remain may have zeroed the count meanwhile,
            // which would otherwise index Fire_Fox[-1].
            if (remain_Fire > 0)
            {
                // The array index is evaluated before CheckFireFoxTarget runs. So the fire it
                // speeds up and the fire that receives the target are the same, even though the
                // call decrements remain_Fire. A null result leaves that fire waiting for the next
                // tick.
                Fire_Fox[remain_Fire - 1].GetComponent<Ahri_W>().target = CheckFireFoxTarget();
            }
        }
    }

    Player CheckFireFoxTarget()
    {
        // An enemy champion within 15 units takes priority. The creature is checked only when the
        // enemy is out of range, so a dead enemy in range yields no target that tick.
        float dist = 15;
        Player target = null;

        if (DistFromEnemy(enemy.transform) < dist)
        {
            target = enemy;
            if (target.bDead)
            {
                target = null;
            }
        }
        else if (DistFromEnemy(GameEngine.engine.Creature.transform) < dist)
        {
            target = GameEngine.engine.Creature.GetComponent<Player>();
            if (target.bDead)
            {
                target = null;
            }
        }

        // Finding a target sets the current fire's speed to 30 and takes it off the waiting count.
        if (target != null)
        {
            SoundManager.PlaySound(Global.SFX, (int)Global.Sound.Ahri_W2);
            Fire_Fox[remain_Fire - 1].GetComponent<Ahri_W>().speed = 30f;
            remain_Fire--;
        }
        return target;
    }

    float DistFromEnemy(Transform target)
    {
        return Vector3.Distance(transform.position, target.position);
    }

    public void E(bool bRPC = false)
    {
        if (CheckCrowdControl())
        {
            return;
        }

        Vector2 dir = CalcShootDir();
        Vector3 startPos = Aim_Arrow.transform.position;
        if (SkillCooltime[(int)Global.Skills.E] <= 0)
        {
            if (GameEngine.mode == GameEngine.GameMode.PVP)
            {
                p_view.RPC("SendSkill", RpcTarget.AllViaServer, new object[] { Player_Index, (int)Global.Skills.E, dir, false, false, startPos });
            }
            else
            {
                E(dir, false, startPos);
            }

            SkillCooldown((int)Global.Skills.E);
        }
    }

    public void E(Vector2 dir, bool bCrit, Vector3 startPos)
    {
        SoundManager.PlaySound(Global.SFX, (int)Global.Sound.Ahri_E);

        ChargingItem(true);
        GameObject bullet = ObjectPool.Pool(E_List, E_Bullet, true);
        StopAiming(0.35f);
        StopMove(0.2f);
        Shoot(bullet, dir, false, (int)Global.Skills.E, startPos);
    }

    public void R()
    {
        // bUsingSkill stays true for the whole dash, so R cannot be recast mid-dash.
        if (bRooted || bUsingSkill || bStopMove || CheckCrowdControl())
        {
            return;
        }

        if (SkillCooltime[(int)Global.Skills.R] <= 0)
        {
            // A new window grants three dashes and starts the 10 s timer. For example, casts take
            // r_dashChance from 3 to 2 to 1 to 0. The third cast sets r_duration to 0, which ends
            // R_Duration on its next frame and starts the full cooldown.
            if (r_duration <= 0)
            {
                r_dashChance = 3;
                StartCoroutine(R_Duration());
            }
            

            r_dashChance--;
            if(r_dashChance <= 0)
            {
                r_duration = 0;
            }

            Vector3 startPos = transform.position;
            SoundManager.PlaySound(Global.SFX, (int)Global.Sound.Ahri_R_Dash);
            // In PVP the RPC is sent, but the caster still runs the moving dash locally through
            // Ult_Dash(false).
            if (GameEngine.mode == GameEngine.GameMode.PVP)
            {
                p_view.RPC("SendSkill", RpcTarget.AllViaServer, new object[] { Player_Index, (int)Global.Skills.R, Vector2.zero, false, false, startPos });
            }
            Ult_Dash(false);

            
        }
    }

    public void Ult_Dash(bool bRPC)
    {
        SoundManager.PlaySound(Global.SFX, (int)Global.Sound.Ahri_R);
        ChargingItem(true);

        bUsingSkill = true;

        // With bRPC false, the destination is 10 units in the facing direction (a random side for
        // a Solo AI), clamped by MoveLimit to the screen bounds. With bRPC true, the dash lock
        // plays without any movement.
        if (!bRPC)
        {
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

            StartCoroutine(MoveDash(pos));
        }
        else
        {

            StartCoroutine(MoveDash());
        }
        
    }

    public IEnumerator MoveDash()
    {
        bDash = true;

        bUsingSkill_base = true;
        if (anim.GetCurrentAnimatorStateInfo(0).fullPathHash != Animator.StringToHash("Base Layer.Skill"))
        {
            anim.SetTrigger("isSkill");
        }

        
        bStopSkill = true;
        bStopMove = true;
        yield return new WaitForSeconds(0.4f);

        bUsingSkill_base = false;
        bDash = false;
        bUsingSkill = false;
        if (anim.GetCurrentAnimatorStateInfo(0).fullPathHash != Animator.StringToHash("Base Layer.Idle"))
        {
            anim.SetTrigger("isIdle");
        }

        bStopSkill = false;
        bStopMove = false;

        // While dashes remain, the cooldown is set to 1, so the next dash is only briefly gated
        // instead of fully cooling down.
        if(r_dashChance > 0)
        {
            SkillCooltime[(int)Global.Skills.R] = 1;
        }
        
    }

    public IEnumerator MoveDash(Vector3 pos)
    {
        bDash = true;

        if (pos.x > transform.position.x)
        {
            if (!lookRight)
            {
                Flip();
            }
        }
        else{
            if(lookRight)
            {
                Flip();
            }
        }

        // At 30 units per second for 0.4 s the dash could cover 12 units. The 10-unit target is
        // therefore reached early, and MoveTowards holds it there. The lock flags are set again
        // every frame.
        float time = 0.4f;
        while(time > 0)
        {
            time -= Time.deltaTime;
            bUsingSkill_base = true;
            if (anim.GetCurrentAnimatorStateInfo(0).fullPathHash != Animator.StringToHash("Base Layer.Skill"))
            {
                anim.SetTrigger("isSkill");
            }

            
            bStopSkill = true;
            bStopMove = true;
            transform.position = Vector3.MoveTowards(transform.position, pos, 30 * Time.deltaTime);
            yield return null;
        }

        bUsingSkill_base = false;
        bDash = false;
        if (anim.GetCurrentAnimatorStateInfo(0).fullPathHash != Animator.StringToHash("Base Layer.Idle"))
        {
            anim.SetTrigger("isIdle");
        }

        bUsingSkill = false;
        bStopSkill = false;
        bStopMove = false;

        if(r_dashChance > 0)
        {
            SkillCooltime[(int)Global.Skills.R] = 1;
        }
    }

    IEnumerator R_Duration()
    {
        // If the window runs out with dashes unused, the full cooldown still starts, and the next
        // R opens a fresh window of three.
        r_duration = 10;
        while(r_duration > 0)
        {
            r_duration -= Time.deltaTime;
            yield return null;
        }
        SkillCooldown((int)Global.Skills.R);
    }


}
