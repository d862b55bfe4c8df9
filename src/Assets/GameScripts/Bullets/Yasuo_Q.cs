/*
 * Handles one Yasuo Q shot. Setting picks its speed. Each trigger contact with the opposing player
 * or a monster either pops a Banshee shield, or deals damage, plays the hit effect and runs on-hit
 * item effects. bHit is cleared when the object is disabled, and it lets only the first hit of a
 * shot advance the owner's Q stack.
 */
using UnityEngine;

public class Yasuo_Q : Bullet
{
    public bool bWind;
    public bool bDash_Q;

    public bool bHit;

    public void Setting()
    {
        // Only a wind shot that is not a dash moves, at 40 with its rotation and scale reset;
        // every other shot stays at speed 0.
        if (bWind && bDash_Q == false)
        {
            gameObject.transform.localScale = Vector3.one;
            gameObject.transform.eulerAngles = Vector3.zero;
            speed = 40f;
        }
        else
        {
            speed = 0;
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.layer == p.enemy.gameObject.layer || col.gameObject.layer == (int)Global.Layers.Monster)
        {
            Player target = col.GetComponent<Player>();
            if (target.bBanshee)
            {
                target.Shield_Banshee.SetActive(false);
                target.bBanshee = false;
            }
            else
            {
                target.Damaged(p.base_skillDamage[0], Global.Skill_Data[p.C.index][skillNum].AttackType, bCrit, p, true, true, false);
                target.HitEffect(ObjectPool.Pool(target.Yasuo_Q_Hit_Pool, Global.Yasuo_Q_Hit, false), target.transform.position);

                // Wind shots knock the target airborne and leave the Q stack unchanged.
                if (bWind)
                {
                    target.AirBorne(1, false);
                }
                else if (bHit == false)
                {
                    // The sound uses the stack value before the increment: 0 plays Q, 1 plays Q
                    // and Q2, 2 plays Q3, and any other value plays nothing. When the stack goes
                    // from 1 to 2, ChargeEffect turns on.
                    switch (p.GetComponent<Yasuo>().Q_Stack)
                    {
                        case 0:
                            SoundManager.PlaySound(Global.SFX, (int)Global.Sound.Yasuo_Q);
                            break;
                        case 1:
                            SoundManager.PlaySound(Global.SFX, (int)Global.Sound.Yasuo_Q);
                            SoundManager.PlaySound(Global.SFX, (int)Global.Sound.Yasuo_Q2);
                            break;
                        case 2:
                            SoundManager.PlaySound(Global.SFX, (int)Global.Sound.Yasuo_Q3);
                            break;
                    }

                    p.GetComponent<Yasuo>().Q_Stack++;
                    if (p.GetComponent<Yasuo>().Q_Stack >= 2)
                    {
                        p.GetComponent<Yasuo>().ChargeEffect.SetActive(true);
                    }
                }

                p.Item_OnHit(target, bCrit);
                p.AP_Item_Passive(target);
            }
            bHit = true;
        }
    }

    private void OnDisable()
    {
        bHit = false;
    }
}
