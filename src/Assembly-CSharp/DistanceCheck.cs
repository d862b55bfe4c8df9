/*
 * Logs the 2D distance between transforms a and b every frame, ignoring their z.
 */
using UnityEngine;

public class DistanceCheck : MonoBehaviour
{
	private void Update()
	{
		Debug.Log(Vector2.Distance(this.a.position, this.b.position));
	}

	public Transform a;

	public Transform b;
}
