/*
 * Drives a wandering creature that walks left and right between x = -17 and 17, turning at the
 * edges and at random intervals of 5 to 12 seconds. Creature index 0 also dashes on a
 * self-restarting timer, and Damaged restarts that timer with no wait so a hit triggers a dash at
 * once. In PVP only the master client starts the coroutines and moves the creature.
 */
using System;
using System.Collections;
using Photon.Pun;
using UnityEngine;

public class Creatures : MonoBehaviour
{
	private void OnEnable()
	{
		// Non-master PVP clients start no coroutines here, and Move also returns early for them.
		if (GameEngine.mode == GameEngine.GameMode.PVP && !PhotonNetwork.IsMasterClient)
		{
			return;
		}
		base.StartCoroutine(this.ChangeDirection());
		if (this.creatureIndex == 0)
		{
			// Started by name so that Damaged can stop it with the same string.
			base.StartCoroutine("DashTimer");
		}
	}

	/// <summary>
	/// Keeps or reverses the current speed with equal odds; the first branch multiplies by 1 and
	/// leaves speed unchanged.
	/// </summary>
	public void SetDirection()
	{
		if (UnityEngine.Random.Range(0, 2) == 0)
		{
			this.creature.Speed *= 1f;
		}
		else
		{
			this.creature.Speed *= -1f;
		}
	}

	private void Update()
	{
		this.Move();
	}

	private void Move()
	{
		if (GameEngine.mode == GameEngine.GameMode.PVP && !PhotonNetwork.IsMasterClient)
		{
			return;
		}
		// Movement pauses while dead, rooted, under crowd control, or before the game has started.
		if (!this.bDead && !this.creature.bRooted && !this.creature.CheckCrowdControl() && GameEngine.engine.bGameStart)
		{
			base.transform.Translate(this.creature.Speed * Time.deltaTime, 0f, 0f);
			// Speed is flipped only if it still points outward, so a creature past an edge turns
			// back once instead of flipping every frame.
			if (base.transform.position.x < -17f)
			{
				if (this.creature.Speed < 0f)
				{
					this.creature.Speed *= -1f;
				}
			}
			else if (base.transform.position.x > 17f && this.creature.Speed > 0f)
			{
				this.creature.Speed *= -1f;
			}
			// Moving toward positive x mirrors the sprite on X, and anything else uses normal
			// scale.
			if (this.creature.Speed > 0f)
			{
				base.transform.localScale = new Vector3(-1f, 1f, 1f);
			}
			else
			{
				base.transform.localScale = new Vector3(1f, 1f, 1f);
			}
		}
	}

	private IEnumerator ChangeDirection()
	{
		while (!this.bDead)
		{
			float timer = UnityEngine.Random.Range(5f, 12f);
			yield return new WaitForSeconds(timer);
			this.creature.Speed *= -1f;
		}
	}

	private IEnumerator DashTimer()
	{
		// A hit sets bDamaged, so this wait becomes zero and the dash fires at once; otherwise it
		// waits 4 to 8 seconds.
		if (this.bDamaged)
		{
			this.Dashtimer = 0f;
		}
		else
		{
			this.Dashtimer = UnityEngine.Random.Range(4f, 8f);
		}
		yield return new WaitForSeconds(this.Dashtimer);
		this.bDash = true;
		// The dash lasts one second with item_speedUp at 400 applied through StatSetting, then
		// reverts and schedules the next cycle.
		this.creature.item_speedUp = 400f;
		this.creature.StatSetting();
		yield return new WaitForSeconds(1f);
		this.creature.item_speedUp = 0f;
		this.creature.StatSetting();
		this.bDamaged = false;
		this.bDash = false;
		base.StartCoroutine("DashTimer");
	}

	public void Damaged()
	{
		// Only creature 0 dashes, and a hit taken during a dash leaves the running dash alone.
		if (this.creatureIndex == 0 && !this.bDash)
		{
			base.StopCoroutine("DashTimer");
			this.bDamaged = true;
			base.StartCoroutine("DashTimer");
		}
	}

	public Player creature;

	public PhotonTransformView t_view;

	public int creatureIndex;

	private bool bDead;

	private bool bDamaged;

	private bool bDash;

	private Vector3 pos;

	private float Dashtimer;
}
