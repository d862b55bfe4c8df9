/*
 * Chain projectile that flies out, latches onto the first enemy or monster it meets and, if the
 * chain holds for 1.5 seconds, roots the target and deals second-stage damage. In flight,
 * FixedUpdate draws the chain to the projectile and ends it after 19 units of travel. After a hit,
 * ChainRemain draws the chain to the target, keeps the hit effect on it, and breaks the chain when
 * the target gets farther than chainRange from player. bHit switches between these two phases, and
 * InActive is the teardown path that hides effects, collapses the chain and deactivates the
 * object. Like Leblanc_Q, it detonates a live sigil on the target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Leblanc_W : Bullet
{
    public Leblanc player;
    public bool bCopy;
    public LineRenderer chain;
    AudioSource sound;
    Vector2 originPos;
    public float chainRange;
    GameObject hitEffect, hitEffect_R;
    bool bHit;

    void OnEnable()
    {
        if (sound == null)
        {
            sound = GetComponent<AudioSource>();
        }

        // downSide flips the projectile's facing, so the offset is -90 degrees on one side and +90
        // on the other.
        if (p.downSide)
        {
            transform.rotation = Quaternion.Euler(0, 0, angle - 90);
        }
        else
        {
            transform.rotation = Quaternion.Euler(0, 0, angle + 90);
        }

        // Reset on every enable because ChainRemain compares against it.
        chainRange = 19f;
        // Flight distance is measured from where this activation started.
        originPos = transform.position;

        if (chain.positionCount == 0)
        {
            Vector3[] pos = new Vector3[] { p.transform.position, transform.position };
            chain.SetPositions(pos);
        }

        BulletImage.enabled = true;
        // bHit false marks the flight phase for both FixedUpdate and OnTriggerEnter2D.
        bHit = false;
        speed = 40f;
    }

    void FixedUpdate()
    {
        // Once bHit is set, ChainRemain owns the chain ends, so this update stops writing them.
        if (!bHit)
        {
            chain.SetPosition(0, p.transform.position);
            chain.SetPosition(1, transform.position);

            float dist = Vector2.Distance(originPos, transform.position);
            // A shot that misses ends after 19 units of travel, with no target whose range effect
            // needs hiding.
            if (dist > 19f)
            {
                InActive(null);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // Only the first contact latches; the object stays active while the chain holds, so later
        // triggers must be ignored.
        if (bHit)
        {
            return;
        }

        if (col.gameObject.layer == p.enemy.gameObject.layer || col.gameObject.layer == (int)Global.Layers.Monster)
        {
            bHit = true;
            Player e = col.GetComponent<Player>();

            if (e.bBanshee)
            {
                e.Shield_Banshee.SetActive(false);
                e.bBanshee = false;
                // Popping a shield ends the chain at once, with no root and no second damage.
                InActive(e);
            }
            else
            {
                SoundManager.PlaySound(Global.SFX, 37);

                if (bCopy)
                {
                    e.Damaged(CalculateDamage(p.base_skillDamage[3]), Global.Skill_Data[p.C.index][skillNum].AttackType, false, p, false, false, false);
                    hitEffect_R = ObjectPool.Pool(e.Leblanc_W_Hit_R_Pool, Global.Leblanc_W_Hit_R, false);
                    e.HitEffect(hitEffect_R, e.transform.position);
                }
                else
                {
                    e.Damaged(CalculateDamage(p.base_skillDamage[1]), Global.Skill_Data[p.C.index][skillNum].AttackType, false, p, false, false, false);
                    hitEffect = ObjectPool.Pool(e.Leblanc_W_Hit_Pool, Global.Leblanc_W_Hit, false);
                    e.HitEffect(hitEffect, e.transform.position);
                }

                // Speed 0 holds the projectile where it hit and its image is hidden, leaving only
                // the chain visible.
                speed = 0;
                BulletImage.enabled = false;
                StartCoroutine(ChainRemain(e));

                if (e.f_Leblanc_Q_Time > 0f)
                {
                    if (e.isCopySkill)
                    {
                        e.Damaged(CalculateDamage(p.second_skillDamage[3]), Global.Skill_Data[p.C.index][skillNum].AttackType, false, p, false, false, false);
                        e.HitEffect(ObjectPool.Pool(e.Leblanc_Q_Hit_R_Pool, Global.Leblanc_Q_Hit_R, false), e.Lelanc_Q_Effect.transform.position);
                    }
                    else
                    {
                        e.Damaged(CalculateDamage(p.second_skillDamage[0]), Global.Skill_Data[p.C.index][skillNum].AttackType, false, p, false, false, false);
                        e.HitEffect(ObjectPool.Pool(e.Leblanc_Q_Hit_Pool, Global.Leblanc_Q_Hit, false), e.Lelanc_Q_Effect.transform.position);
                    }

                    e.f_Leblanc_Q_Time = 0f;
                }
            }
        }
    }

    /// <summary>
    /// Runs once per frame until the chain breaks, the timer expires or the object is deactivated,
    /// since deactivating a GameObject stops its coroutines. Distance is measured from player, the
    /// Leblanc component, not from the projectile.
    /// </summary>
    public IEnumerator ChainRemain(Player e)
    {
        bool bChain = true;
        float secondAttack = 1.5f;

        while (bChain)
        {
            float dist = Vector2.Distance(player.transform.position, e.transform.position);

            chain.SetPosition(0, player.transform.position);
            chain.SetPosition(1, e.transform.position);

            if (hitEffect != null)
            {
                hitEffect.transform.position = e.transform.position;
            }
            if (hitEffect_R != null)
            {
                hitEffect_R.transform.position = e.transform.position;
            }

            if (!e.Leblanc_W_RangeEffect.activeInHierarchy)
            {
                e.Leblanc_W_RangeEffect.SetActive(true);
            }

            // The AudioSource is switched on while the chain holds, unless global mute is set.
            if (!Global.bMute && sound.enabled == false)
            {
                sound.enabled = true;
            }

            // Leaving chainRange breaks the chain before the timer ends, so no root or second
            // damage is applied.
            if (dist > chainRange)
            {
                InActive(e);
                bChain = false;

                if (sound.enabled)
                {
                    sound.enabled = false;
                }
            }
            else if (secondAttack > 0)
            {
                // A dead target tears the chain down; deactivation stops this coroutine at its
                // next yield, so the rest of this pass still runs.
                if (e.bDead)
                {
                    InActive(e);
                }

                // Counted with per-frame delta time, so the root lands 1.5 seconds of game time
                // after the hit.
                secondAttack -= Time.deltaTime;

                if (secondAttack <= 0f)
                {
                    if (sound.enabled)
                    {
                        sound.enabled = false;
                    }

                    SoundManager.PlaySound(Global.SFX, 38);
                    // InActive runs before the damage below, but the current pass still finishes,
                    // so the damage and the root are still applied.
                    InActive(e);
                    // Both points are placed on player, overriding InActive's collapse onto the
                    // projectile.
                    chain.SetPosition(0, player.transform.position);
                    chain.SetPosition(1, player.transform.position);
                    bChain = false;

                    if (!bCopy)
                    {
                        // The normal chain deals second_skillDamage[1] with skill 2's attack type;
                        // the copied one uses slot 3 and clears player.bCopySkill.
                        e.Damaged(player.second_skillDamage[1], Global.Skill_Data[player.C.index][2].AttackType, false, player, false, false, false);
                        e.Lelanc_W_RootEffect.SetActive(true);
                    }
                    else
                    {
                        e.Damaged(player.second_skillDamage[3], Global.Skill_Data[player.C.index][3].AttackType, false, player, false, false, false);
                        e.Lelanc_W_RootEffect_R.SetActive(true);
                        player.bCopySkill = false;
                    }

                    // Both the normal and the copied chain root for 1.5 seconds.
                    e.Rooted(1.5f, false);

                    // A live sigil is detonated and spent after the root, just as on the first
                    // hit.
                    if (e.f_Leblanc_Q_Time > 0f)
                    {
                        if (e.isCopySkill)
                        {
                            e.Damaged(player.second_skillDamage[3], Global.Skill_Data[player.C.index][3].AttackType, false, player, false, false, false);
                            e.HitEffect(ObjectPool.Pool(e.Leblanc_Q_Hit_R_Pool, Global.Leblanc_Q_Hit_R, false), e.Lelanc_Q_Effect.transform.position);
                        }
                        else
                        {
                            e.Damaged(player.second_skillDamage[0], Global.Skill_Data[player.C.index][0].AttackType, false, player, false, false, false);
                            e.HitEffect(ObjectPool.Pool(e.Leblanc_Q_Hit_Pool, Global.Leblanc_Q_Hit, false), e.Lelanc_Q_Effect.transform.position);
                        }

                        e.f_Leblanc_Q_Time = 0f;
                    }
                }
            }

            yield return null;
        }
    }

    int CalculateDamage(int dmg)
    {
        return dmg;
    }

    /// <summary>
    /// The target is null when the shot missed, so there is no range effect to hide.
    /// </summary>
    void InActive(Player target)
    {
        if (hitEffect != null)
        {
            hitEffect.SetActive(false);
        }
        if (hitEffect_R != null)
        {
            hitEffect_R.SetActive(false);
        }

        // Both points are collapsed onto one spot so the pooled chain draws nothing until it is
        // used again.
        chain.SetPosition(0, transform.position);
        chain.SetPosition(1, transform.position);

        if (target != null)
        {
            target.Leblanc_W_RangeEffect.SetActive(false);
        }

        gameObject.SetActive(false);
    }

}
