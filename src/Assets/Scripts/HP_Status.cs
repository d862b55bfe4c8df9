using Photon.Pun;
using UnityEngine;

public class HP_Status : MonoBehaviour
{
	public Player p;

	public GameObject hp_bar_images;
	public UISprite img_HP;
	public UISprite img_Shield;
	public UISprite img_SpellShield;
	public UILabel txt_HP;
	public UILabel txt_CrowdControl;
	public UISprite Yasuo_Guage_Bar;

	float ccTime;

	void LateUpdate()
	{
		transform.position = p.transform.position + new Vector3(0f, 1.5f, 0f);

		if (ccTime > 0f)
		{
			ccTime -= Time.deltaTime;
			if (ccTime <= 0f)
				txt_CrowdControl.gameObject.SetActive(false);
		}
	}

	// in a Photon battle the owner's client says its champion's HP to all clients
	public void HPStatus(bool bRPC)
	{
		if (GameEngine.mode == GameEngine.GameMode.PVP && !bRPC && p.p_view.IsMine)
			p.p_view.RPC("SendHP", RpcTarget.All, p.CurrentHP);
		// Negative HP is shown as 0.
		int hp = Mathf.Max(p.CurrentHP, 0);
		// The total grows when HP plus shields exceed MaxHP, so fills never pass 1. MaxHP 100, HP
		// 80 and shield 30 give a total of 110, an HP fill of about 0.73 and a shield fill of 1.
		float total = Mathf.Max(p.MaxHP, hp + p.nBasicShield_Current + p.nSpell_Shield_Current);

		img_HP.fillAmount = hp / total;
		img_Shield.fillAmount = (hp + p.nBasicShield_Current) / total;
		img_SpellShield.fillAmount = (hp + p.nBasicShield_Current + p.nSpell_Shield_Current) / total;
		txt_HP.text = hp.ToString();
	}

	public void GetCrowdControl(float time, string text)
	{
		ccTime = time;
		txt_CrowdControl.text = text;
		txt_CrowdControl.gameObject.SetActive(true);
	}
}
