/*
 * Ahri's E projectile. When it touches the enemy's layer or layer 11, it either removes a Banshee
 * shield or deals E damage, charms for 1.5 s and fires Ahri's passive and item on-hit effects.
 * Either way it then switches off, which makes it free again for ObjectPool.
 */
using UnityEngine;

public class Ahri_E : Bullet
{
    void Start()
    {
        speed = 40f;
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
                SoundManager.PlaySound(Global.SFX, (int)Global.Sound.Ahri_E_Hit);
                e.Damaged(p.base_skillDamage[2], Global.Skill_Data[p.C.index][skillNum].AttackType, false, p, true, false, false);
                e.HitEffect(ObjectPool.Pool(e.Ahri_E_Hit_Pool, Global.Ahri_E_Hit, false), e.transform.position);
                e.Charmed(1.5f);
                p.GetComponent<Ahri>().Passive();
                p.Item_OnHit(e, bCrit);
                p.AP_Item_Passive(e);
            }

            gameObject.SetActive(false);
        }
    }
}
