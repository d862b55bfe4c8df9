/*
 * One slot in the equipment item list. Setting reads the player's level and card count for the
 * slot's item, then shows price, icon, level badge and card progress and flags when an upgrade is
 * affordable. OnClick makes this the only selected slot and has the owning EquipmentUI reset its
 * info scroll and show this item.
 */
using UnityEngine;

public class Equip_ItemList_Slot : MonoBehaviour
{
	private void Start()
	{
		if (Global.global.isLightVersion)
		{
			this.img_level.SetActive(false);
			this.txt_Level.transform.parent.gameObject.SetActive(false);
		}
		this.Setting();
	}

	public void Setting()
	{
		this.txt_price.text = this.item.price.ToString();
		this.item_level = Global.GetMyItemListInfo(this.item.type)[this.item.index].level;
		this.item_card = Global.GetMyItemListInfo(this.item.type)[this.item.index].currentCard;
		// The upgrade alarm needs enough cards for the next level and enough ip for the upgrade
		// price, e.g. 10 of 10 cards with too little ip keeps it off.
		if (this.item_card >= this.item.CheckNeedEXP() && Global.pData.ip >= this.item.SetUpgradePrice())
		{
			this.isAvailable = true;
		}
		else
		{
			this.isAvailable = false;
		}
		this.Alarm_UpAvailable.SetActive(this.isAvailable);
		// The light version always hides the alarm, though isAvailable is still computed.
		if (Global.global.isLightVersion)
		{
			this.Alarm_UpAvailable.SetActive(false);
		}
		this.img_Item.spriteName = this.item.type + "_" + this.item.index;
		// A level of 0 means the item is not owned, which shows no level badge and a
		// half-transparent grade frame.
		if (this.item_level > 0)
		{
			if (!Global.global.isLightVersion)
			{
				this.img_level.gameObject.SetActive(true);
			}
			this.txt_Level.text = this.item_level.ToString();
			this.img_Grade.GetComponent<UISprite>().alpha = 1f;
		}
		else
		{
			this.img_level.gameObject.SetActive(false);
			this.img_Grade.GetComponent<UISprite>().alpha = 0.5f;
		}
		this.txt_Card.text = this.item_card + "/" + this.item.CheckNeedEXP();
		// The float cast avoids integer division, e.g. 3 cards of 12 fill a quarter of the gauge.
		this.img_cardGuage.fillAmount = (float)this.item_card / this.item.CheckNeedEXP();
	}

	public void OnClick()
	{
		// Clicking the item that is already selected does nothing, so the info scroll is not
		// reset.
		if (this.equip_ui.Selected_Item == this.item)
		{
			return;
		}
		// Clears every slot's selection, this one included, before reselecting this slot.
		for (int i = 0; i < this.equip_ui.listItem.Count; i++)
		{
			this.equip_ui.listItem[i].bSelected = false;
			this.equip_ui.listItem[i].img_Selected.SetActive(this.equip_ui.listItem[i].bSelected);
		}
		this.bSelected = true;
		this.img_Selected.SetActive(this.bSelected);
		// Selected_Item is assigned before SetSelectedItemInfo runs.
		this.equip_ui.ResetInfoScroll();
		this.equip_ui.Selected_Item = this.item;
		this.equip_ui.SetSelectedItemInfo();
	}

	public int listIndex;

	public EquipmentUI equip_ui;

	public ItemData item;

	public UISprite img_Item;

	public UISprite img_Grade;

	public GameObject img_Selected;

	public GameObject img_level;

	public UILabel txt_Level;

	public UILabel txt_Card;

	public UILabel txt_price;

	public GameObject Alarm_UpAvailable;

	public UISprite img_cardGuage;

	public bool isAvailable;

	public bool bSelected;

	private int item_level;

	private int item_card;
}
