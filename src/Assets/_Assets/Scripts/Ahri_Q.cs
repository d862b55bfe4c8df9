/*
 * Ahri's Q orb. It flies along Dir for 0.4 s, then homes back to Ahri and switches off within 0.5
 * units of her. It never switches off on a hit, so one cast can strike going out and again on
 * return. Outward hits use the skill's base damage and attack type; return hits use
 * second_skillDamage[0] with type 2.
 */
using UnityEngine;

public class Ahri_Q : Bullet
{
    public bool bReturn;
    float time;

    void Start()
    {
        speed = 40f;
    }

    void OnEnable()
    {
        bReturn = false;
        // A reused pooled orb must start the outward leg again with a fresh timer.
        time = 0f;
    }

    // goes out for 0.4 s, then comes back to Ahri and gives her the orb again
    void Update()
    {
        if (!bReturn)
        {
            // At the speed of 40 set in Start, the outward leg covers about 40 × 0.4 = 16 units.
            transform.position += new Vector3(Dir.x, Dir.y, 0f) * (speed * Time.deltaTime);
            time += Time.deltaTime;
            if (time >= 0.4f)
            {
                bReturn = true;
            }
        }
        else
        {
            // It chases Ahri's current position, so the return bends if she moves.
            transform.position = Vector3.MoveTowards(transform.position, p.transform.position, speed * Time.deltaTime);
            if (Vector3.Distance(transform.position, p.transform.position) < 0.5f)
            {
                // A dead Ahri does not get her orb back, but the orb still switches off.
                if (!p.bDead)
                {
                    p.GetComponent<Ahri>().Ball.SetActive(true);
                }
                gameObject.SetActive(false);
            }
        }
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
                SoundManager.PlaySound(Global.SFX, (int)Global.Sound.Ahri_Q_Hit);
                if (bReturn)
                {
                    e.Damaged(p.second_skillDamage[0], 2, false, p, true, false, false);
                }
                else
                {
                    e.Damaged(p.base_skillDamage[0], Global.Skill_Data[p.C.index][skillNum].AttackType, false, p, true, false, false);
                }
                e.HitEffect(ObjectPool.Pool(e.Ahri_Q_Hit_Pool, Global.Ahri_Q_Hit, false), e.transform.position);
                p.GetComponent<Ahri>().Passive();
                // Q_Passive is told which leg made the hit.
                p.GetComponent<Ahri>().Q_Passive(bReturn);
                p.Item_OnHit(e, bCrit);
                p.AP_Item_Passive(e);
            }
        }
    }
}
