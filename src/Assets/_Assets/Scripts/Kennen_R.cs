/*
 * Ultimate area that damages whatever it currently tracks every half second while active. Trigger
 * enter and exit fill and clear three slots: one real enemy, one illusion clone and one monster,
 * each replaced by the newest entrant of its kind. Each tick adds to a stack stored on the target,
 * which raises later ticks' damage and limits how often Kennen's passive is applied. Disabling
 * stops the loop and resets the stacks of whatever is still tracked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Kennen_R : MonoBehaviour
{
    public int champNum, skillNum;
    public Kennen p;
    public Player e;
    public Player e_clone;
    public Player c;

    void OnEnable()
    {
        StartCoroutine("CheckEnemy");
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.layer == p.enemy.gameObject.layer)
        {
            // Illusions share the enemy layer, so bIllusion decides which slot this collider
            // fills.
            if(col.GetComponent<Player>().bIllusion)
            {
                e_clone = col.GetComponent<Player>();
            }    
            else
            {
                 e = col.GetComponent<Player>();
            }
        }
        else if (col.gameObject.layer == (int)Global.Layers.Monster)
        {
            c = col.GetComponent<Player>();
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.layer == p.enemy.gameObject.layer)
        {
            if(col.GetComponent<Player>().bIllusion)
            {
                e_clone = null;
            }
            else
            {
                e = null;
            }
        }
        else if (col.gameObject.layer == (int)Global.Layers.Monster)
        {
            c = null;
        }
    }

    IEnumerator CheckEnemy()
    {
        // Runs until OnDisable stops it; the first tick lands on the frame it starts, then one
        // every 0.5 seconds.
        while (true)
        {
            if (e != null)
            {
                if (e.bBanshee)
                {
                    e.Shield_Banshee.SetActive(false);
                    e.bBanshee = false;
                }
                else
                {
                    SoundManager.PlaySound(Global.SFX, 27);
                    // Each stack adds ten percent of base damage: with base 200 and two stacks,
                    // 200 + (int)(200 * 0.1 * 2) = 240.
                    int dmg = p.base_skillDamage[3] + (int)(p.base_skillDamage[3] * 0.1f * e.nKennen_UltimateStack);
                    e.Damaged(dmg, Global.Skill_Data[p.C.index][skillNum].AttackType, false, p, false, false, false);
                    e.nKennen_UltimateStack++;
                    p.AP_Item_Passive(e);
                    e.HitEffect(ObjectPool.Pool(e.Kennen_R_Hit_Pool, Global.Kennen_R_Hit, false), e.transform.position);

                    // Checked after the increment, so stacks 1 to 3 pass and only the first three
                    // ticks on a target apply the passive.
                    if (e.nKennen_UltimateStack <= 3)
                    {
                        p.Passive(e);
                    }
                }
            }
            if (e_clone != null)
            {
                if (e_clone.bBanshee)
                {
                    e_clone.Shield_Banshee.SetActive(false);
                    e_clone.bBanshee = false;
                }
                else
                {
                    SoundManager.PlaySound(Global.SFX, 27);
                    int dmg = p.base_skillDamage[3] + (int)(p.base_skillDamage[3] * 0.1f * e_clone.nKennen_UltimateStack);
                    e_clone.Damaged(dmg, Global.Skill_Data[p.C.index][skillNum].AttackType, false, p, false, false, false);
                    e_clone.nKennen_UltimateStack++;
                    p.AP_Item_Passive(e_clone);
                    e_clone.HitEffect(ObjectPool.Pool(e_clone.Kennen_R_Hit_Pool, Global.Kennen_R_Hit, false), e_clone.transform.position);

                    if (e_clone.nKennen_UltimateStack <= 3)
                    {
                        p.Passive(e_clone);
                    }
                }
            }
            // Monsters skip the banshee check and go straight to damage, using the same stacking
            // formula.
            if (c != null)
            {
                SoundManager.PlaySound(Global.SFX, 27);
                int dmg = p.base_skillDamage[3] + (int)(p.base_skillDamage[3] * 0.1f * c.nKennen_UltimateStack);
                c.Damaged(dmg, Global.Skill_Data[p.C.index][skillNum].AttackType, false, p, false, false, false);
                c.nKennen_UltimateStack++;
                p.AP_Item_Passive(c);
                c.HitEffect(ObjectPool.Pool(c.Kennen_R_Hit_Pool, Global.Kennen_R_Hit, false), c.transform.position);

                if (c.nKennen_UltimateStack <= 3)
                {
                    p.Passive(c);
                }
            }
            yield return new WaitForSeconds(0.5f);
        }
    }

    void OnDisable()
    {
        StopCoroutine("CheckEnemy");

        if (e != null)
        {
            // Stacks live on the target, so they are reset here and a target caught by a later
            // ultimate starts again at base damage.
            e.nKennen_UltimateStack = 0;
            e = null;
        }
        if (e_clone != null)
        {
            e_clone.nKennen_UltimateStack = 0;
            e_clone = null;
        }
        if (c != null)
        {
            c.nKennen_UltimateStack = 0;
            c = null;
        }
    }
}
