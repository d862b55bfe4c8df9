/*
 * Skill-one projectile, or its copied version when bCopy is set, that stops at the first enemy or
 * monster. It deals damage from slot 3 when copied and slot 0 otherwise, then handles the sigil. A
 * target whose f_Leblanc_Q_Time is positive already carries one, which is detonated for
 * second-stage damage and spent. An unmarked target gets a new 3.5 second sigil.
 */
using UnityEngine;

public class Leblanc_Q : Bullet
{
    public bool bCopy;

    // Start is called before the first frame update
    void Start()
    {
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
                SoundManager.PlaySound(Global.SFX, 34);

                if (bCopy)
                {
                    e.Damaged(CalculateDamage(p.base_skillDamage[3]), Global.Skill_Data[p.C.index][skillNum].AttackType, false, p, true, false, false);
                    e.HitEffect(ObjectPool.Pool(e.Leblanc_Q_Hit_R_Pool, Global.Leblanc_Q_Hit_R, false), e.transform.position);
                }
                else
                {
                    e.Damaged(CalculateDamage(p.base_skillDamage[0]), Global.Skill_Data[p.C.index][skillNum].AttackType, false, p, true, false, false);
                    e.HitEffect(ObjectPool.Pool(e.Leblanc_Q_Hit_Pool, Global.Leblanc_Q_Hit, false), e.transform.position);
                }

                // A positive remaining time means a live sigil; the detonation damage follows the
                // sigil's own isCopySkill flag, not this projectile's bCopy.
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

                    // Zeroing the timer spends the sigil, so one sigil pays out once.
                    e.f_Leblanc_Q_Time = 0f;
                    // Only the copied projectile places a fresh sigil right after detonating; the
                    // normal one leaves the target unmarked.
                    if (bCopy)
                    {
                        e.LeblancSigil(3.5f, bCopy);
                    }
                }
                else
                {
                    e.LeblancSigil(3.5f, bCopy);
                }
                                
                p.Item_OnHit(e, bCrit);
                p.AP_Item_Passive(e);
            }

            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns its argument unchanged, so every hit here deals the raw slot value.
    /// </summary>
    int CalculateDamage(int dmg)
    {
        return dmg;
    }

    void OnHit(int itemNum)
    {

    }
}
