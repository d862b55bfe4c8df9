/*
 * Refreshes a panel of stat labels from the linked champion: CheckChampionStatus first has the
 * champion recompute its stats, then writes each value into its label, so it has to be called
 * again whenever those stats change.
 */
using UnityEngine;

public class ChampionStatInfo : MonoBehaviour
{
	public void CheckChampionStatus()
	{
		this.champ.CheckChampionStat();
		this.txt_champ_ad.text = this.champ.ad.ToString();
		this.txt_champ_ap.text = this.champ.ap.ToString();
		this.txt_champ_ad_defence.text = this.champ.ad_defence.ToString();
		this.txt_champ_ap_defence.text = this.champ.ap_defence.ToString();
		this.txt_champ_hp.text = this.champ.hp.ToString();
		this.txt_champ_speed.text = this.champ.speed.ToString("N1");
		this.txt_champ_crit.text = this.champ.crit + "%";
		// Cooldown and lifesteal are held as fractions and shown as rounded percentages, e.g.
		// 0.154 shows as 15%, while crit is printed as stored with a % sign added.
		this.txt_champ_cooltime.text = Mathf.RoundToInt(this.champ.cooltime * 100f) + "%";
		this.txt_champ_lifesteal.text = Mathf.RoundToInt(this.champ.lifesteal * 100f) + "%";
		// Flat and percent pierce are shown side by side, e.g. 10 and 0.25 give "10 | 25%"; the
		// percent part is not rounded.
		this.txt_champ_ap_pierce.text = this.champ.ap_pierce + " | " + this.champ.ap_pierce_percent * 100f + "%";
		this.txt_champ_ad_pierce.text = this.champ.ad_pierce + " | " + this.champ.ad_pierce_percent * 100f + "%";
	}

	public Champion champ;

	public UILabel txt_champ_ad;

	public UILabel txt_champ_ap;

	public UILabel txt_champ_ad_defence;

	public UILabel txt_champ_ap_defence;

	public UILabel txt_champ_hp;

	public UILabel txt_champ_speed;

	public UILabel txt_champ_crit;

	public UILabel txt_champ_cooltime;

	public UILabel txt_champ_lifesteal;

	public UILabel txt_champ_ap_pierce;

	public UILabel txt_champ_ad_pierce;
}
