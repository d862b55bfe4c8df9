/*
 * Ultimate bullet that stops at the first enemy or monster. A shielded target only loses its
 * banshee shield; otherwise it takes damage from base_skillDamage[3] with a hit effect. The bullet
 * deactivates in both cases, and it triggers no item effects.
 */
using UnityEngine;

public class Lucian_R : Bullet
{
    void Start()
    {
        speed = 50f;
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
                SoundManager.PlaySound(Global.SFX, 46);
                e.Damaged(p.base_skillDamage[3], Global.Skill_Data[p.C.index][skillNum].AttackType, false, p, false, false, false);
                e.HitEffect(ObjectPool.Pool(e.Lucian_R_Hit_Pool, Global.Lucian_R_Hit, false), e.transform.position);
            }

            gameObject.SetActive(false);
        }
    }
}
