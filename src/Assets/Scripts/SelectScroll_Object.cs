/*
 * Drives one entry of the champion selection carousel. OnEnable fills its portrait and level label
 * from the player's data. 2D trigger contacts with the object named SelectCollider tween its scale
 * between 0.8 and 1, so the entry over the collider stands out. ViewChampInfo opens the info popup
 * for this entry. The shared UIManager flag bOpenCharacterList gates the grow tween, and
 * ViewChampInfo clears it.
 */
using UnityEngine;

public class SelectScroll_Object : MonoBehaviour {

	public int index;

	public UISprite img_tier;
	public UILabel txt_level;
	public UILabel txt_name;

	public TweenScale tween;

	public UISprite img_Portrait;

	public GameObject btn_Info;

	void OnEnable()
	{
		Setting ();
	}

	public void Setting()
	{
		img_Portrait.spriteName = "portrait_" + index;
		// The level label is shown only for owned champions and hidden for the rest.
		if (Global.pData.CheckOwnChampion (index)) {
			txt_level.gameObject.SetActive (true);
			txt_level.text = "Lv." + Global.pData.GetMySelectedChampion (index).level;
		} else {
			txt_level.gameObject.SetActive (false);
		}
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if (!UIManager.uiManager.bOpenCharacterList)
			return;
		if (col.gameObject.name == "SelectCollider") {
			// Starting from the current scale lets an interrupted shrink reverse smoothly instead
			// of jumping.
			tween.from = transform.localScale;
			tween.to = Vector3.one;
			tween.ResetToBeginning ();
			tween.enabled = true;
		}
	}

	void OnTriggerExit2D(Collider2D col)
	{
		if (col.gameObject.name == "SelectCollider") {
			tween.from = transform.localScale;
			tween.to = new Vector3 (0.8f, 0.8f, 0.8f);
			tween.ResetToBeginning ();
			tween.enabled = true;

		}
	}

	public void ViewChampInfo()
	{
		UIManager.uiManager.Popup_ChampInfo.GetComponent<Champion_Info>().index = index;
		Global.OpenUI (UIManager.uiManager.Popup_ChampInfo);
		UIManager.uiManager.bOpenCharacterList = false;
		UIManager.uiManager.CharacterScroll.enabled = false;
		UIManager.uiManager.ListArrow_R.SetActive (false);
		UIManager.uiManager.ListArrow_L.SetActive (false);
		UIManager.uiManager.btn_ListClose.SetActive (false);
		// Position i in CharacterList is treated as champion index i. The entry whose position
		// equals this index stays visible at full scale, and every other entry is hidden at 0.8.
		for (int i = 0; i < UIManager.uiManager.CharacterList.Count; i++) {
			if (i != index)
				UIManager.uiManager.CharacterList [i].gameObject.SetActive (false);
			if (i == index)
				UIManager.uiManager.CharacterList [i].transform.localScale = Vector3.one;
			else
				UIManager.uiManager.CharacterList [i].transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
		}
	}
}
