/*
 * Stationary skill-one hit area: speed stays 0 and it does not deactivate itself on contact, so
 * each enemy or monster entering its trigger while it is active is handled. Shielded targets lose
 * their banshee shield; others take Q damage with the crit flag, a hit effect, on-hit items and
 * the AP item passive.
 */
using UnityEngine;

public class Lucian_Q : Bullet
{
    // Start is called before the first frame update
    void Start()
    {
        speed = 0f;
    }

    private void OnTriggerEnter2D(Collider2D col)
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
                e.Damaged(CalculateDamage(p.base_skillDamage[0]), Global.Skill_Data[p.C.index][skillNum].AttackType, bCrit, p, true, true, false);
                e.HitEffect(ObjectPool.Pool(e.Lucian_Q_Hit_Pool, Global.Lucian_Q_Hit, false), e.transform.position);
                p.Item_OnHit(e, bCrit);
                p.AP_Item_Passive(e);
            }
        }
    }

    int CalculateDamage(int dmg)
    {
        return dmg;
    }

    void OnHit(int itemNum)
    {

    }
}
