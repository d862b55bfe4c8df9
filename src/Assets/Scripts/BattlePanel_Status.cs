/*
 * Fills a champion status card from champ and rating each time the card is enabled: tier, rating,
 * name, portrait, level, and an item icon with its level for every equip slot whose level is above
 * zero. Each slot is hidden and blanked first, so a reused card never keeps items from a previous
 * champion.
 */
using UnityEngine;

public class BattlePanel_Status : MonoBehaviour
{
	public Champion champ;
	public int rating;

	public UISprite img_portrait;
	public UISprite img_tier;
	public UISprite[] img_items;

	public UILabel txt_champ;
	public UILabel txt_level;
	public UILabel txt_tier;
	public UILabel txt_rating;
	public UILabel[] txt_itemLevel;

	void OnEnable()
	{
		// CheckTier also stores the tier as the player's own; this panel only shows it
		int ai_tier = Global.pData.ai_tier;
		Global.CheckTier(rating, img_tier, txt_tier, null);
		Global.pData.ai_tier = ai_tier;

		txt_rating.text = rating.ToString();
		txt_champ.text = Global.ChampName[champ.index].text;
		img_portrait.spriteName = "portrait_" + champ.index;
		txt_level.text = "Lv." + champ.level;

		for (int i = 0; i < img_items.Length; i++)
		{
			img_items[i].gameObject.SetActive(false);
			txt_itemLevel[i].text = string.Empty;
			if (champ.equip[i].level > 0)
			{
				img_items[i].gameObject.SetActive(true);
				// The sprite name joins type and index, so an item of type 2 and index 5 shows
				// sprite "2_5".
				img_items[i].spriteName = champ.equip[i].type + "_" + champ.equip[i].index;
				txt_itemLevel[i].text = champ.equip[i].level.ToString();
			}
		}
	}
}
