/*
 * Explosion that, on each enable, plays a sound and keeps its collider on for 0.1 seconds. Every
 * enemy or monster that enters during that window takes skill-two damage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Lucian_W_Explosion : Bullet
{
    void OnEnable()
    {
        SoundManager.PlaySound(Global.SFX, 49);
        speed = 0f;
        // Turned back on here because the coroutine switches the collider off; without this, a
        // reused explosion would never trigger.
        gameObject.GetComponent<Collider2D>().enabled = true;
        StartCoroutine(InActive());
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.layer == p.enemy.gameObject.layer || col.gameObject.layer == (int)Global.Layers.Monster)
        {
            Player e = col.GetComponent<Player>();
            e.Damaged(p.base_skillDamage[1], Global.Skill_Data[p.C.index][skillNum].AttackType, false, p, false, false, false);
        }
    }

    IEnumerator InActive()
    {
        yield return new WaitForSeconds(0.1f);
        gameObject.GetComponent<Collider2D>().enabled = false;
    }
}
