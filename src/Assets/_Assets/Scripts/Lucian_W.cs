/*
 * Skill-two projectile that moves until it touches an enemy or monster, or passes y = 7 when the
 * owner is on the down side (y = -7 otherwise). It then stops, hides its image and switches on the
 * Lucian_W_Explosion object, which deals the damage. On enable it hands the explosion its owner,
 * target and skill numbers.
 */
using UnityEngine;

public class Lucian_W : Bullet
{
    public GameObject Explosion;

    void OnEnable()
    {
        // Owner and target are filled in only while they are empty; the skill numbers are copied
        // on every enable.
        if (Explosion.GetComponent<Lucian_W_Explosion>().p == null)
        {
            Explosion.GetComponent<Lucian_W_Explosion>().p = p;
        }

        if (Explosion.GetComponent<Lucian_W_Explosion>().e == null)
        {
            Explosion.GetComponent<Lucian_W_Explosion>().e = e;
        }

        Explosion.GetComponent<Lucian_W_Explosion>().champNum = champNum;
        Explosion.GetComponent<Lucian_W_Explosion>().skillNum = skillNum;
        BulletImage.enabled = true;
        speed = 50f;
    }

    void FixedUpdate()
    {
        if (p.downSide)
        {
            if (transform.position.y > 7f)
            {
                Explode();
            }
        }
        else
        {
            if (transform.position.y < -7f)
            {
                Explode();
            }
        }
    }


    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.layer == p.enemy.gameObject.layer || col.gameObject.layer == (int)Global.Layers.Monster)
        {
            Explode();
        }
    }

    void Explode()
    {
        // Speed 0 leaves the projectile at the point where the explosion appears.
        speed = 0f;
        BulletImage.enabled = false;
        Explosion.SetActive(true);
    }

}
