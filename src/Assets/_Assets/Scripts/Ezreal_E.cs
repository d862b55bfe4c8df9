/*
 * Ezreal's homing E bolt. It picks a target when enabled and moves straight at it every frame. It
 * switches off if the target is gone or inactive. A hit either removes a Banshee shield or deals E
 * damage with its hit effect and AP item passive. This hit applies no crit and no Item_OnHit.
 */
using UnityEngine;

public class Ezreal_E : Bullet
{
    // the marked target: the enemy, or Leblanc's illusion when only it carries the mark
    Player target;

    void Start()
    {
        speed = 40f;
    }

    void OnEnable()
    {
        target = e;
        // The enemy stays the target when b_Ez_W_Hit is above zero, or when it has no Leblanc with
        // a MirrorPassive.
        if (e.b_Ez_W_Hit <= 0 && e.GetComponent<Leblanc>() != null && e.GetComponent<Leblanc>().MirrorPassive != null)
        {
            target = e.GetComponent<Leblanc>().MirrorPassive;
        }
    }

    void Update()
    {
        if (target == null || !target.gameObject.activeInHierarchy)
        {
            gameObject.SetActive(false);
            return;
        }

        transform.position = Vector3.MoveTowards(transform.position, target.transform.position, speed * Time.deltaTime);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // Layer 11 is not accepted here, and other players on the enemy layer pass through
        // untouched.
        if (col.gameObject.layer == p.enemy.gameObject.layer && col.GetComponent<Player>() == target)
        {
            if (target.bBanshee)
            {
                target.Shield_Banshee.SetActive(false);
                target.bBanshee = false;
            }
            else
            {
                SoundManager.PlaySound(Global.SFX, (int)Global.Sound.Ezreal_Q_Hit);
                target.Damaged(p.base_skillDamage[2], Global.Skill_Data[p.C.index][skillNum].AttackType, false, p, true, false, false);
                target.HitEffect(ObjectPool.Pool(target.Ezreal_Q_Hit_Pool, Global.Ezreal_Q_Hit, false), target.transform.position);
                p.AP_Item_Passive(target);
            }

            gameObject.SetActive(false);
        }
    }
}
