/*
 * Floating combat number that styles itself from flags the spawner sets before activating it, then
 * hides itself after 0.5 seconds. Setting takes one branch (physical crit, gold, heal, magic,
 * magic crit or plain red damage), and each sets text, colour and gradient and sometimes a larger
 * scale or a one-unit upward shift. True damage then overrides the colour with white. DeActive
 * clears the crit, gold, heal and magic flags but not bTrueDamage, Type or Status, so a reused
 * label needs those set again.
 */
using System;
using System.Collections;
using UnityEngine;

public class DamageLabel : MonoBehaviour
{
	public void OnEnable()
	{
		// The Animator is looked up once and kept across reuses.
		if (this.anim == null)
		{
			this.anim = base.GetComponent<Animator>();
		}
		this.Setting();
	}

	public void Setting()
	{
		this.AD_Critical.SetActive(false);
		this.AP_Critical.SetActive(false);
		this.Gold.SetActive(this.bGold);
		// Type 0 uses normal scale and Type 1 is mirrored on both axes; any other Type keeps
		// whatever scale the object already had.
		if (this.Type != 0)
		{
			if (this.Type == 1)
			{
				base.transform.localScale = new Vector3(-1f, -1f, 1f);
			}
		}
		else
		{
			base.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		// Branch order decides overlaps: a non-magic crit wins over gold and heal, and a heal that
		// is also magic still shows as a heal.
		if (this.bCritical && !this.bMagicDamage)
		{
			this.AD_Critical.SetActive(true);
			this.text.text = this.Status.ToString();
			this.text.color = new Color(1f, 0.7647059f, 0f);
			this.text.applyGradient = true;
			this.text.gradientBottom = new Color(1f, 0.39215687f, 0f);
			if (this.Type != 0)
			{
				if (this.Type == 1)
				{
					base.transform.localScale = new Vector3(-1.5f, -1.5f, 1.5f);
				}
			}
			else
			{
				base.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
			}
		}
		else if (this.bGold)
		{
			this.text.text = "+" + this.Status;
			this.text.color = new Color(1f, 0.9019608f, 0f);
			this.text.applyGradient = false;
			base.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
			// Gold numbers are enlarged and raised one unit above their spawn position.
			base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y + 1f, base.transform.position.z);
		}
		else if (this.bHeal)
		{
			this.text.text = "+" + this.Status;
			this.text.color = new Color(0f, 1f, 0.19607843f);
			this.text.applyGradient = false;
		}
		else if (this.bMagicDamage && !this.bCritical)
		{
			this.text.text = this.Status.ToString();
			this.text.color = new Color(0.627451f, 0.27450982f, 1f);
			this.text.applyGradient = false;
			base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y + 1f, base.transform.position.z);
		}
		else if (this.bMagicDamage && this.bCritical)
		{
			this.AP_Critical.SetActive(true);
			this.text.text = this.Status.ToString();
			this.text.color = new Color(0.627451f, 0.27450982f, 1f);
			this.text.applyGradient = false;
			base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y + 1f, base.transform.position.z);
			if (this.Type != 0)
			{
				if (this.Type == 1)
				{
					base.transform.localScale = new Vector3(-1.5f, -1.5f, 1.5f);
				}
			}
			else
			{
				base.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
			}
		}
		else
		{
			this.text.text = this.Status.ToString();
			this.text.color = new Color(1f, 0f, 0f);
			this.text.applyGradient = false;
		}
		// Applied after the branches, so true damage keeps the chosen text and scale but is always
		// white.
		if (this.bTrueDamage)
		{
			this.text.color = Color.white;
		}
		base.StartCoroutine(this.DeActive());
	}

	private IEnumerator DeActive()
	{
		// Fixed half-second lifetime, independent of the animation.
		yield return new WaitForSeconds(0.5f);
		this.bCritical = false;
		this.bGold = false;
		this.bHeal = false;
		this.bMagicDamage = false;
		base.gameObject.SetActive(false);
	}

	public Animator anim;

	public GameObject AD_Critical;

	public GameObject AP_Critical;

	public GameObject Gold;

	public UILabel text;

	public int Type;

	public float Status;

	public bool bCritical;

	public bool bGold;

	public bool bHeal;

	public bool bMagicDamage;

	public bool bTrueDamage;
}
