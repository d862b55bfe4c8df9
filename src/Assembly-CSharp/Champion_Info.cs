/*
 * Fills a champion info popup each time it is shown and restores the character list when it
 * closes. OnEnable takes the illustration and name by index, level and experience from
 * Global.MySelectedChampion, and gauge values from Global.Champion_Base. CloseInfo closes the
 * popup through UIManager and re-enables the list scroll, both arrows, the close button and every
 * list entry.
 */
using UnityEngine;

public class Champion_Info : MonoBehaviour
{
	private void OnEnable()
	{
		if (Global.global.isLightVersion)
		{
			// In the light version the level label's parent is hidden, but the label text below is
			// still assigned.
			this.txt_Level.transform.parent.gameObject.SetActive(false);
		}
		this.illust.sprite2D = this.illust_sprite[this.index];
		this.txt_Name.text = Global.ChampName[this.index].text;
		this.txt_Level.text = "Lv." + Global.MySelectedChampion.level;
		this.img_tier.spriteName = "Mastery_" + Global.MySelectedChampion.level;
		// The float cast keeps this from being integer division, e.g. 30 exp of 120 needed fills a
		// quarter of the bar.
		this.exp_guage.fillAmount = (float)Global.MySelectedChampion.exp / Global.MySelectedChampion.CheckNeedEXP();
		// HP and range fill against fixed maxima of 150 and 20, e.g. 75 HP fills half the HP
		// gauge.
		this.hp_guage.fillAmount = Global.Champion_Base[this.index].hp / this.maxHP;
		this.range_guage.fillAmount = Global.Champion_Base[this.index].range / 20f;
	}

	public void CloseInfo()
	{
		UIManager.uiManager.PopupClose(base.gameObject);
		UIManager.uiManager.bOpenCharacterList = true;
		UIManager.uiManager.CharacterScroll.enabled = true;
		UIManager.uiManager.ListArrow_R.SetActive(true);
		UIManager.uiManager.ListArrow_L.SetActive(true);
		UIManager.uiManager.btn_ListClose.SetActive(true);
		for (int i = 0; i < UIManager.uiManager.CharacterList.Count; i++)
		{
			UIManager.uiManager.CharacterList[i].gameObject.SetActive(true);
		}
	}

	public int index;

	public Sprite[] illust_sprite;

	public UI2DSprite illust;

	public UILabel txt_Name;

	public UILabel txt_Level;

	public UISprite img_tier;

	public UISprite exp_guage;

	public UISprite attack_guage;

	public UISprite hp_guage;

	public UISprite range_guage;

	private float maxAttack = 34f;

	private float maxHP = 150f;
}
