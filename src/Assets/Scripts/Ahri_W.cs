/*
 * One of Ahri's fox-fires. Until it has a target, it sits beside Ahri at a sideways offset set by
 * num. With a target, it moves toward it at speed and switches itself off if the target dies or is
 * deactivated. On touching the target, it either removes the target's Banshee shield or deals
 * damage, shows the hit effect and triggers Ahri's passive and AP item effect, then switches
 * itself off.
 */
using UnityEngine;

public class Ahri_W : MonoBehaviour
{
	public int num;
	public Ahri p;
	public Player target;
	public float speed;

	void OnEnable()
	{
		// Reset on each enable, so a reused copy starts idle beside Ahri instead of chasing an old
		// target.
		target = null;
		speed = 0f;
	}

	// waits beside Ahri until Ahri.CheckFireFoxTarget hands it a target, then seeks it
	void Update()
	{
		if (target == null)
		{
			// num 0, 1 and 2 give x offsets of -2, 0 and +2 from Ahri, keeping y level with her.
			transform.position = new Vector3(p.transform.position.x - 2 + 2 * num, p.transform.position.y, transform.position.z);
			return;
		}

		if (target.bDead || !target.gameObject.activeInHierarchy)
		{
			gameObject.SetActive(false);
			return;
		}

		transform.position = Vector3.MoveTowards(transform.position, target.transform.position, speed * Time.deltaTime);
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if (target != null && col.GetComponent<Player>() == target)
		{
			if (target.bBanshee)
			{
				target.Shield_Banshee.SetActive(false);
				target.bBanshee = false;
			}
			else
			{
				target.Damaged(p.base_skillDamage[1], Global.Skill_Data[p.C.index][1].AttackType, false, p, true, false, false);
				target.HitEffect(ObjectPool.Pool(target.Ahri_W_Hit_Pool, Global.Ahri_W_Hit, false), target.transform.position);
				p.Passive();
				p.AP_Item_Passive(target);
			}

			gameObject.SetActive(false);
		}
	}
}
