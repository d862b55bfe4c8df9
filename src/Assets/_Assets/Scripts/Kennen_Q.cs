/*
 * Skill-one projectile that stops at the first enemy or monster it touches. A shielded target only
 * loses its banshee shield; otherwise it takes Q damage, shows a hit effect and receives Kennen's
 * passive, on-hit item effects and the AP item passive. The projectile deactivates in both cases.
 */
using UnityEngine;

public class Kennen_Q : Bullet
{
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
                SoundManager.PlaySound(Global.SFX, 24);
                e.Damaged(CalculateDamage(p.base_skillDamage[0]), Global.Skill_Data[p.C.index][skillNum].AttackType, false, p, true, false, false);
                e.HitEffect(ObjectPool.Pool(e.Kennen_Skill_Hit_Pool, Global.Kennen_Skill_Hit, false), e.transform.position);
                p.GetComponent<Kennen>().Passive(e);
                p.Item_OnHit(e, bCrit);
                p.AP_Item_Passive(e);
            }

            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns its argument unchanged, so the hit deals exactly base_skillDamage[0].
    /// </summary>
    int CalculateDamage(int dmg)
    {
        return dmg;
    }

    void OnHit(int itemNum)
    {

    }
}
