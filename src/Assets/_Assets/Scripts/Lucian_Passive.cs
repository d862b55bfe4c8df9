/*
 * Passive shot that stops at the first enemy or monster. A shielded target only loses its banshee
 * shield; otherwise it takes half of attack damage, shows a hit effect, shortens a skill cooldown
 * and triggers on-hit items. The projectile deactivates in both cases.
 */
using UnityEngine;

public class Lucian_Passive : Bullet
{
    // Start is called before the first frame update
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
                SoundManager.PlaySound(Global.SFX, 43);
                // Uses attack type 0 and the owner's crit flag; with ad 85, (int)(85 * 0.5f) gives
                // 42 damage.
                e.Damaged(CalculateDamage((int)(p.ad * 0.5f)), 0, bCrit, p, true, false, false);
                e.HitEffect(ObjectPool.Pool(e.Lucian_Passive_Hit_Pool, Global.Lucian_Passive_Hit, false), e.transform.position);
                // Each shot that lands takes one off the cooldown stored at SkillCooltime[2].
                p.SkillCooltime[2] -= 1;
                p.Item_OnHit(e, bCrit);
            }

            gameObject.SetActive(false);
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
