/*
 * Runs the shop panel. It labels the boxes and lists the four rotating offers from
 * Global.pData.ShopList. It also handles buying an offer, opening a box, watching a reward ad and
 * paying to refresh the offers. SettingItemList fills the private price array that BuyItem
 * charges, and OnEnable and each purchase rerun it. A purchase spends ip, adds five cards to the
 * bought skill or item, redraws the list and saves.
 */
using UnityEngine;
using System;
public class Shop : MonoBehaviour {

	public UILabel txt_BoxShopTitle;
	public UILabel txt_ItemShopTitle;
	public UILabel[] txt_BoxName;
	public UISprite[] img_ItemList;
	public UILabel[] txt_ItemListName;
	public UIButton[] btn_ItemList;
	public UILabel[] txt_ItemListPrice;
	public UILabel txt_GetFreeRP;
	public UILabel txt_GetFreeBE;
	public UILabel txt_refreshTimer;
	public UILabel txt_refresch_price;


	private int[] price = new int[4];
	private int refreshPrice;
	void Start()
	{
		txt_GetFreeRP.text = Global.Strings [7].text;
		txt_GetFreeBE.text = Global.Strings [81].text;
		txt_BoxShopTitle.text = Global.Strings [79].text;
		txt_ItemShopTitle.text = Global.Strings [80].text;
		// The box labels skip the first two box names, so label i shows BoxName[i + 2].
		for (int i = 0; i < txt_BoxName.Length; i++)
			txt_BoxName [i].text = Global.BoxName [i+2].text;
	}

	public void OnEnable()
	{
		SettingItemList ();
	}

	void Update()
	{
		// refreshShopList holds ticks, and only the minutes and seconds fields are shown, as
		// mm:ss.
		TimeSpan t = TimeSpan.FromTicks (Global.pData.refreshShopList);
		txt_refreshTimer.text = string.Format ("{0:D2}:{1:D2}", t.Minutes, t.Seconds) + Global.Strings[55].text;
	}

	public void OpenBox(GameObject pressed)
	{
		int type = 0;
		// Box object names map to tiers 2 to 5; any other name keeps tier 0.
		switch (pressed.name) {
		case "HextechBox_1":
			type = 2;
			break;
		case "HextechBox_2":
			type = 3;
			break;
		case "HextechBox_3":
			type = 4;
			break;
		case "HextechBox_4":
			type = 5;
			break;
		}

		UIManager.uiManager.GetItem_Panel.GetComponent<GetItemPanel> ().bAD = false;
		UIManager.uiManager.GetItem_Panel.GetComponent<GetItemPanel> ().bShop = true;
		UIManager.uiManager.GetItem_Panel.GetComponent<GetItemPanel> ().boxTier = type;
		Global.OpenUI (UIManager.uiManager.GetItem_Panel);
	}

	public void SettingItemList()
	{
		// The refresh cost grows by 500 for each refresh already bought. With refreshTime 2 it is
		// 1000 + 1000 = 2000.
		refreshPrice = 1000 + 500 * Global.pData.refreshTime;
		txt_refresch_price.text = refreshPrice.ToString ();

		for (int i = 0; i < img_ItemList.Length; i++) {
			if (Global.pData.ShopList [i].bSkill) {
				// Skill offers cost five times their listed price. Their name is entry type * 4 +
				// index in SkillName, which gives four skills per champion type.
				price [i] = Global.pData.ShopList [i].price * 5;
				img_ItemList [i].spriteName = "skill_" + Global.pData.ShopList [i].type +"_"+ Global.pData.ShopList [i].index;
				txt_ItemListName[i].text = Global.SkillName [Global.pData.ShopList [i].type * 4 + Global.pData.ShopList [i].index].text;
			} else {
				price [i] = Global.pData.ShopList [i].price;
				img_ItemList [i].spriteName = Global.pData.ShopList [i].type + "_" + Global.pData.ShopList [i].index;
				txt_ItemListName[i].text = Global.Item_Data [Global.pData.ShopList [i].type] [Global.pData.ShopList [i].index].name;
			}

			// A sold-out offer keeps its slot, but its button and scale effect are disabled, it is
			// dimmed to half alpha, and a text label replaces the price.
			if (Global.pData.ShopList [i].bSoldout) {
				btn_ItemList [i].enabled = false;
				btn_ItemList [i].GetComponent<UIButtonScale> ().enabled = false;
				btn_ItemList [i].GetComponent<UISprite> ().alpha = 0.5f;
				txt_ItemListPrice [i].text = Global.Strings [56].text;
			} else {
				btn_ItemList [i].enabled = true;
				btn_ItemList [i].GetComponent<UIButtonScale> ().enabled = true;
				btn_ItemList [i].GetComponent<UISprite> ().alpha = 1;
				txt_ItemListPrice [i].text = price [i].ToString ();
			}
		}
	}

	public void BuyItem(GameObject pressed)
	{
		int index = 0;
		// Names other than 0 to 3 fall through to offer 0.
		switch (pressed.name) {
		case "0":
			index = 0;
			break;
		case "1":
			index = 1;
			break;
		case "2":
			index = 2;
			break;
		case "3":
			index = 3;
			break;
		}

		if (Global.pData.ip >= price [index]) {
			SoundManager.PlaySound (Global.SFX, 1);
			Global.UseIP (price [index]);
			Global.pData.ShopList [index].bSoldout = true;
			if (Global.pData.ShopList [index].bSkill) {
				// Skill cards go to every owned champion whose index equals the offer type.
				for (int i = 0; i < Global.pData.Champs.Count; i++) {
					if (Global.pData.ShopList[index].type == Global.pData.Champs [i].index) {
						Global.pData.Champs [i].GetCard (Global.pData.ShopList [index].index, 5);
					}
				}
			} else {
				// The item type picks the inventory list: 0 AD, 1 AP, 2 armors, 3 accessories.
				switch (Global.pData.ShopList [index].type) {
				case 0:
					Global.pData.Items_AD [Global.pData.ShopList [index].index].currentCard += 5;
					break;
				case 1:
					Global.pData.Items_AP [Global.pData.ShopList [index].index].currentCard += 5;
					break;
				case 2:
					Global.pData.Items_Armors [Global.pData.ShopList [index].index].currentCard += 5;
					break;
				case 3:
					Global.pData.Items_Acc [Global.pData.ShopList [index].index].currentCard += 5;
					break;
				}
			}
			SettingItemList ();
			UIManager.uiManager.CheckAlarm ();
			UIManager.uiManager.CheckItemGuide ();
			PlayerData.Save ();
		} else {
			SoundManager.PlaySound (Global.SFX, (int)Global.Sound.Ani_Failed);
			Global.SetNoticeAlarm (Global.Strings [26].text);
		}
	}

	public void GetIP_AD()
	{
		Global.ads.ShowReward (4);
	}

	public void RefreshItem()
	{
		if (Global.pData.ip >= refreshPrice) {
			Global.pData.refreshTime++;
			Global.UseIP (refreshPrice);
			Global.RefreshShopList ();
			// Buying a refresh also restarts the countdown at RefreshShopTime.
			Global.pData.refreshShopList = Global.RefreshShopTime;
		}  else {
			SoundManager.PlaySound (Global.SFX, (int)Global.Sound.Ani_Failed);
			Global.SetNoticeAlarm (Global.Strings [26].text);
		}
	}
}
