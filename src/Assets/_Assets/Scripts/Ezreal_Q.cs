/*
 * Ezreal's Q, a bolt at speed 50. When it touches the enemy's layer or layer 11, it either removes
 * a Banshee shield or deals Q damage, fires Ezreal's passive and the item on-hit effects, and then
 * switches off.
 */
using UnityEngine;

public class Ezreal_Q : Bullet
{
    void Start()
    {
        speed = 50f;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.layer == p.enemy.gameObject.layer || col.gameObject.layer == 11)
        {
            Player e = col.GetComponent<Player>();

            if (e.bBanshee)
            {
                e.Shield_Banshee.SetActive(false);
                e.bBanshee = false;
            }
            else
            {
                SoundManager.PlaySound(Global.SFX, (int)Global.Sound.Ezreal_Q_Hit);
                // Among the shown skill hits, only this one passes the shot's bCrit into Damaged.
                e.Damaged(p.base_skillDamage[0], Global.Skill_Data[p.C.index][skillNum].AttackType, bCrit, p, true, false, false);
                e.HitEffect(ObjectPool.Pool(e.Ezreal_Q_Hit_Pool, Global.Ezreal_Q_Hit, false), e.transform.position);
                p.GetComponent<Ezreal>().Passive();
                p.Item_OnHit(e, bCrit);
                p.AP_Item_Passive(e);
            }

            gameObject.SetActive(false);
        }
    }
}
