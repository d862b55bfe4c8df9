/*
 * Q projectile that stops at the first enemy or monster. A shielded target only loses its banshee
 * shield; otherwise it takes Q damage with the crit flag, plus optional bonus damage scaled from
 * attack damage. The hit advances the Q stack chain shared with Vayne_E through the Vayne
 * component, then item effects follow and the projectile deactivates.
 */
using UnityEngine;

public class Vayne_Q : Bullet
{
    public bool bAddDamage;
    Vayne v;

    void Start()
    {
        v = p.GetComponent<Vayne>();
        speed = 50f;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.layer == p.enemy.gameObject.layer || col.gameObject.layer == (int)Global.Layers.Monster)
        {
            Player e = col.GetComponent<Player>();

            if (e.bBanshee)
            {
                e.Shield_Banshee.SetActive(false);
                e.bBanshee = false;
            }
            else
            {
                SoundManager.PlaySound(Global.SFX, 79);
                e.Damaged(p.base_skillDamage[0], Global.Skill_Data[p.C.index][skillNum].AttackType, bCrit, p, true, false, false);
                e.HitEffect(ObjectPool.Pool(e.Vayne_Q_Hit_Pool, Global.Vayne_Q_Hit, false), e.transform.position);

                if (bAddDamage)
                {
                    // The bonus scales with skill level: level 2 gives 0.5 + 0.05 * 2 = 0.6, so ad
                    // 100 adds (int)(100 * 0.6) = 60 damage, never critical.
                    float ratio = 0.5f + 0.05f * p.C.skillLevel[skillNum];
                    e.Damaged((int)(p.ad * ratio), Global.Skill_Data[p.C.index][skillNum].AttackType, false, p, false, false, false);
                }

                // Same stack rules as Vayne_E: record a first target, reset and replace a
                // different one, and on the same target call Set_Q_Target below 2 stacks or
                // Q_Passive_Explode at 2 or more.
                if (v.Q_Stack_Target == null)
                {
                    v.Q_Stack_Target = e;
                    v.Set_Q_Target();
                }
                else if (v.Q_Stack_Target != e)
                {
                    v.Q_Stack_Target.Vayne_Q_Stack = 0;
                    v.Q_Stack_Target = e;
                    v.Set_Q_Target();
                }
                else
                {
                    if (e.Vayne_Q_Stack < 2)
                    {
                        v.Set_Q_Target();
                    }
                    else
                    {
                        v.Q_Passive_Explode();
                    }
                }

                p.Item_OnHit(e, bCrit);
                p.AP_Item_Passive(e);
            }

            gameObject.SetActive(false);
        }
    }
}
