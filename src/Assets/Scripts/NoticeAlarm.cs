/*
 * Hides its notice object 2 seconds of real time after each enable, whatever the time scale.
 */
using System.Collections;
using UnityEngine;

public class NoticeAlarm : MonoBehaviour
{
	public UILabel txt_notice;

	void OnEnable()
	{
		StartCoroutine(Hide());
	}

	IEnumerator Hide()
	{
		yield return new WaitForSecondsRealtime(2f);
		gameObject.SetActive(false);
	}
}
