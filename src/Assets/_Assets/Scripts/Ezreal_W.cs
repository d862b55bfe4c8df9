/*
 * W projectile that reacts only to the enemy layer, not to monsters: it pops a banshee shield or
 * plays a sound and marks the target through Ez_W_Hit, then deactivates either way.
 */
using UnityEngine;

public class Ezreal_W : Bullet
{
    // Start is called before the first frame update
    void Start()
    {
        speed = 50f;
    }

    private void OnEnable()
    {
        // Rotation and scale are reset on every enable so a pooled instance starts from a known
        // transform.
        transform.eulerAngles = Vector3.zero;
        transform.localScale = new Vector3(1, 1, 1);
    }


    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.layer == p.enemy.gameObject.layer)
        {
            Player e = col.GetComponent<Player>();

            if (e.bBanshee)
            {
                e.Shield_Banshee.SetActive(false);
                e.bBanshee = false;
            }
            else
            {
                SoundManager.PlaySound(Global.SFX, 13);
                e.Ez_W_Hit();
            }

            gameObject.SetActive(false);
        }
    }
}
