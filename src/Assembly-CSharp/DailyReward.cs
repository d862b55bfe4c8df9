/*
 * Daily reward popup: enabling it marks the daily reward as taken and grants 3 RP immediately, Yes
 * only shows a notice and closes, and GetAD requests reward ad 7.
 */
using UnityEngine;

public class DailyReward : MonoBehaviour
{
	private void OnEnable()
	{
		Global.pData.bGet_Daily = true;
		Global.GetRP(3);
		this.txt_title.text = Global.Strings[154].text;
		this.txt_yes.text = Global.Strings[63].text;
		this.txt_ad.text = Global.Strings[155].text;
	}

	public void Yes()
	{
		SoundManager.PlaySound(Global.SFX, 20);
		// The shared StringBuilder is cleared before the notice is formatted with the amount 3.
		Global.sb.Remove(0, Global.sb.Length);
		Global.SetNoticeAlarm(Global.sb.AppendFormat(Global.Strings[25].text, 3).ToString());
		Global.ClosePopup(base.gameObject);
	}

	public void GetAD()
	{
		Global.ads.ShowReward(7);
	}

	public UILabel txt_title;

	public UILabel txt_yes;

	public UILabel txt_ad;
}
