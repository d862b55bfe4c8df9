/*
 * Short lightning line drawn between Kennen and a target for half a second. Each physics step
 * re-anchors both ends so the line follows moving players while its width shrinks from 4. A
 * coroutine deactivates the object, and OnDisable then collapses the line onto Kennen so a reused
 * instance shows nothing stale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Kennen_W : MonoBehaviour
{
    public Kennen p;
    public Player e;
    LineRenderer lightning;
    float time;

    void OnEnable()
    {
        // The LineRenderer is fetched once and kept across pooled reuses.
        if (lightning == null)
        {
            lightning = GetComponent<LineRenderer>();
            Vector3[] pos = new Vector3[] { transform.position, transform.position };
            lightning.SetPositions(pos);
        }

        lightning.startWidth = 4f;
        lightning.endWidth = 4f;
        time = 0.5f;
        StartCoroutine(InActive());
    }

    void FixedUpdate()
    {
        lightning.SetPosition(0, p.transform.position);
        lightning.SetPosition(1, e.transform.position);

        if (time > 0f)
        {
            time -= Time.deltaTime;
            // Shrinking 8 units per second over the 0.5 second window takes the width from 4 to
            // about 0.
            lightning.startWidth -= 8f * Time.deltaTime;
            lightning.endWidth -= 8f * Time.deltaTime;
        }
    }

    void OnDisable()
    {
        lightning.SetPosition(0, p.transform.position);
        lightning.SetPosition(1, p.transform.position);
    }

    IEnumerator InActive()
    {
        yield return new WaitForSeconds(0.5f);
        gameObject.SetActive(false);
    }
}
