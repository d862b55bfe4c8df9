/*
 * Removes a one-shot effect once it finishes: on enable it takes the length of the Animator's
 * current state, or else the particle system's duration plus its maximum start lifetime, then
 * waits that long and destroys or deactivates the object.
 */
using System;
using System.Collections;
using UnityEngine;

public class EffectController : MonoBehaviour
{
	private void OnEnable()
	{
		if (this.anim != null)
		{
			this.time = this.anim.GetCurrentAnimatorStateInfo(0).length;
		}
		else
		{
			this.time = this.particle.main.duration + this.particle.main.startLifetime.constantMax;
		}
		base.StartCoroutine(this.DisableObject(this.time));
	}

	private IEnumerator DisableObject(float time)
	{
		// The wait is multiplied by Time.timeScale and WaitForSeconds runs in scaled time, e.g. at
		// timeScale 2 a 1-second effect waits 2 scaled seconds, and at timeScale 0 it waits zero.
		yield return new WaitForSeconds(time * Time.timeScale);
		if (this.bDestroy)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		else if (base.gameObject.activeInHierarchy)
		{
			base.gameObject.SetActive(false);
		}
	}

	public bool bDestroy;

	public Animator anim;

	public ParticleSystem particle;

	private float time;
}
