using UnityEngine;

public class DistanceCheck : MonoBehaviour
{
	private void Update()
	{
		float num = Vector2.Distance(this.a.position, this.b.position);
		Debug.Log(num);
	}

	public Transform a;

	public Transform b;
}
