using System.Collections.Generic;
using UnityEngine;

public class Bullet : MonoBehaviour
{
	public Player p;
	public Player e;
	public int champNum;
	public int skillNum;
	public bool bShoot;
	public Vector2 Dir;
	public bool bCrit;
	public float angle;
	public float speed;
	public SpriteRenderer BulletImage;

	List<Player> hitTargets;

	// A subclass that declares its own Update (Yasuo_W) moves itself instead.
	void Update()
	{
		if (bShoot)
			transform.position += new Vector3(Dir.x, Dir.y, 0f) * (speed * Time.deltaTime);

		if (Mathf.Abs(transform.position.x) > 20f || Mathf.Abs(transform.position.y) > 20f)
			gameObject.SetActive(false);
	}

	// turned to its aim as Leblanc_W turns its chain, against Player.Shoot's flipped scale on the top side
	void OnEnable()
	{
		transform.rotation = Quaternion.Euler(0, 0, p.downSide ? angle - 90 : angle + 90);
	}

	// a bullet switched off by a hit, a timer or the arena's edge stops flying
	void OnDisable()
	{
		bShoot = false;
		if (hitTargets != null)
			hitTargets.Clear();
	}

	public bool CheckHitTarget(Player target)
	{
		if (hitTargets == null)
			hitTargets = new List<Player>();
		if (hitTargets.Contains(target))
			return true;
		hitTargets.Add(target);
		return false;
	}
}
