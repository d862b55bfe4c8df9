/*
 * Ultimate projectile that flies for two seconds and keeps going through the enemy-layer or
 * monster targets it touches instead of stopping at the first. Each target that passes
 * CheckHitTarget either loses its banshee shield or takes ultimate damage with a hit effect, and a
 * target carrying a W mark also has that mark consumed for extra damage. The coroutine started on
 * enable clears the owner references and returns the object to the pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ezreal_R : Bullet
{
    int nHit = 0;

    private void OnEnable()
    {
        // The sprite faces up at rest, so subtracting 90 degrees lines it up with the travel
        // angle.
        transform.rotation = Quaternion.Euler(0, 0, angle - 90);

        StartCoroutine(InActive());
    }

    // Start is called before the first frame update
    void Start()
    {
        speed = 40f;
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.layer == p.enemy.gameObject.layer || col.gameObject.layer == (int)Global.Layers.Monster)
        {
            Player e = col.GetComponent<Player>();

            // Runs only when CheckHitTarget returns false; the projectile stays active after a
            // hit, so one flight can reach several targets.
            if (!CheckHitTarget(e))
            {
                if (e.bBanshee)
                {
                    e.Shield_Banshee.SetActive(false);
                    e.bBanshee = false;
                }
                else
                {
                    SoundManager.PlaySound(Global.SFX, 17);
                    e.Damaged(p.base_skillDamage[3], Global.Skill_Data[p.C.index][skillNum].AttackType, false, p, false, false, false);
                    e.HitEffect(ObjectPool.Pool(e.Ezreal_R_Hit_Pool, Global.Ezreal_R_Hit, false), e.transform.position);

                    // A positive b_Ez_W_Hit means an earlier W hit marked this target; the mark
                    // adds skill-1 damage and is reset to 0 here so it pays out once.
                    if (e.b_Ez_W_Hit > 0)
                    {
                        SoundManager.PlaySound(Global.SFX, 14);
                        e.Damaged(p.base_skillDamage[1], Global.Skill_Data[p.C.index][1].AttackType, false, p, false, false, false);
                        e.b_Ez_W_Hit = 0f;
                        e.Ez_W_Effect.SetActive(false);
                        e.HitEffect(ObjectPool.Pool(e.Ezreal_W_Hit_Pool, Global.Ezreal_W_Hit, false), e.transform.position);
                        e.Ez_W_Hit_Effect.SetActive(true);
                    }

                    p.AP_Item_Passive(e);
                }

                nHit++;
            }
        }
    }

    IEnumerator InActive()
    {
        yield return new WaitForSeconds(2.0f);

        // The owner is cleared before pooling, so p must be assigned again before re-enabling,
        // because OnTriggerEnter2D reads p.enemy.
        p = null;
        e = null;
        bShoot = false;
        gameObject.SetActive(false);
    }
}
