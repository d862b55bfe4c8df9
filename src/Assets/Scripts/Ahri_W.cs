using UnityEngine;

public class Ahri_W : MonoBehaviour
{
	public int num;
	public Ahri p;
	public Player target;
	public float speed;
}
