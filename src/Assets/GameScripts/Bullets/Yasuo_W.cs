/*
 * Drives Yasuo's W wall. On enable it resets its transform, mirrors its image for the upper-side
 * player and starts a 5-second lifetime. Update slows its drift to a stop, and any trigger contact
 * deactivates moving bullets fired by another owner.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Yasuo_W : Bullet
{
    private void OnEnable()
    {
        gameObject.transform.eulerAngles = Vector3.zero;
        gameObject.transform.localScale = Vector3.one;

        if (p.downSide)
        {
            BulletImage.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else
        {
            BulletImage.transform.localScale = new Vector3(1f, -1f, 1f);
        }

        speed = 5;

        StartCoroutine(DisableTime());
    }

    void Update()
    {
        if (speed > 0)
        {
            // Speed falls by 10 per second, so the starting 5 reaches 0 after 0.5 s, covering 1.25
            // units per unit of Dir.
            speed -= Time.deltaTime * 10f;
            if (speed <= 0)
            {
                speed = 0;
            }
        }

        //Moving
        transform.Translate(Dir.x * speed * Time.deltaTime, Dir.y * speed * Time.deltaTime, 0);

    }

    void OnTriggerEnter2D(Collider2D col)
    {
        Bullet bullet = null;
        if (col.gameObject.GetComponent<Bullet>() != null)
        {
            bullet = col.gameObject.GetComponent<Bullet>();
        }
        // Other walls, and bullets whose speed is 0 or below, are left active.
        if (bullet != null && bullet.GetComponent<Yasuo_W>() == null && bullet.p != p && bullet.speed > 0)
        {
            bullet.gameObject.SetActive(false);
        }
        
    }

    IEnumerator DisableTime()
    {
        yield return new WaitForSeconds(5f);
        Debug.Log("disable!");
        gameObject.SetActive(false);
        speed = 10;
    }
}
