/*
 * Slows enemies standing inside a circular trigger. OnEnable sets a uniform scale, and
 * OnTriggerStay2D reapplies SlowDebuff(0.3f, 0.5f) on each physics step to colliders on the
 * owner's enemy layer or on the Monster layer.
 */
using System.Collections;
using UnityEngine;

public class FrozenField : MonoBehaviour
{
    public Player p;
    CircleCollider2D coll;

    public float scale;

    private void OnEnable()
    {
        // The collider is looked up only on the first enable and reused after that.
        if (coll == null) coll = GetComponent<CircleCollider2D>();
        transform.localScale = new Vector3(scale, scale, scale);
    }

    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.gameObject.layer == p.enemy.gameObject.layer)
        {
            Player enemy = col.GetComponent<Player>();
            enemy.SlowDebuff(0.3f, 0.5f);
        }
        else if (col.gameObject.layer == (int)Global.Layers.Monster)
        {
            Player enemy = col.GetComponent<Player>();
            enemy.SlowDebuff(0.3f, 0.5f);
        }
    }

    IEnumerator InActive()
    {
        yield return new WaitForSeconds(2f);
        gameObject.SetActive(false);
    }
}
