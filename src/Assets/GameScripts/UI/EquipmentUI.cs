/*
 * Builds and runs an equipment screen: a list of item slots filtered by tab, a detail panel for
 * the chosen item, and buying that item into a free equipment slot of the selected champion. Start
 * stores the static instance and fills the list. SelectTab sets equip_type and rebuilds the list
 * through SetItemList, which destroys the old slots, creates new ones, renames those of level-0
 * items and clears the selection. SetSelectedItemInfo reads the player's level and card count for
 * Selected_Item from Global and sets labels, gauge and buttons. EquipItem checks for a free slot,
 * the IP cost and a type-3 rule, then writes the item into the slot CheckEmptyItemSlot finds and
 * refreshes the champion's stats.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipmentUI : MonoBehaviour {

	/// <summary>
	/// Assigned in Start, so other code can reach this component through it only after Start has
	/// run.
	/// </summary>
	public static EquipmentUI equip_ui;
	/// <summary>
	/// Tab index: 0 is All, and 1 to 4 read Global.Item_Data[0] to [3]; it also indexes Tabs.
	/// </summary>
	public int equip_type=0;

	/// <summary>
	/// While either flag is true, SelectTab ignores tab presses.
	/// </summary>
	public bool bSelectUpgrade=false;
	public bool bSelectSell=false;

	public UIGrid	itemList_Grid;
	public UIPanel	ItemList_Panel;

	public ItemData Selected_Item;

	/// <summary>
	/// Slots now in the grid; SetItemList destroys and rebuilds them.
	/// </summary>
	public List<Equip_ItemList_Slot> listItem = new List<Equip_ItemList_Slot>();

	public Transform img_TabSelected;
	public GameObject[] Tabs;

	public GameObject itemInfo, emptyInfo;
	public UISprite img_SelectedItemSprite;
	public UILabel txt_ItemName, txt_ItemLevel, txt_ItemCards;
	public UISprite SelectItem_Card_Guage;
	public UILabel txt_ItemStats, txt_SpecialStat;

	public GameObject upgrade_alarm;

	public UIButton btn_Equip, btn_Upgrade;
	public UILabel txt_Buy, txt_EmptyInfo;
	public UILabel txt_BuyPrice, txt_Upgrade, txt_UpgradePrice;

	public UIPanel itemInfo_Scroll;


	/// <summary>
	/// Both are cached from Global.GetMyItemListInfo each time SetSelectedItemInfo shows an item.
	/// </summary>
	public int selected_item_level=0;
	public int selected_item_card=0;

	public GameObject LevelUpEffect;

	public GameObject Guage;

	void Start(){
		equip_ui = this;
		// The light version hides level, cards, gauge and Upgrade, and moves Equip to x 675.
		if (Global.global.isLightVersion) {
			txt_ItemLevel.gameObject.SetActive (false);
			SelectItem_Card_Guage.gameObject.SetActive (false);
			txt_ItemCards.gameObject.SetActive (false);

			btn_Upgrade.gameObject.SetActive (false);
			btn_Equip.transform.localPosition = new Vector3 (675, btn_Equip.transform.localPosition.y, btn_Equip.transform.localPosition.z);

			Guage.SetActive (false);
		}


		txt_Buy.text = Global.Strings [78].text;
		txt_EmptyInfo.text = Global.Strings [64].text;
		SetItemList ();
	}

	/// <summary>
	/// On the first enable this runs before Start, while listItem is still empty, so only later
	/// enables refresh the slots.
	/// </summary>
	void OnEnable(){
		if (listItem.Count > 0) {
			for (int i = 0; i < listItem.Count; i++) {
				listItem [i].Setting ();
			}
		}
	}

	public void ResetInfoScroll(){
		// Offset and position are reset together because scrolling this panel changes both.
		itemInfo_Scroll.clipOffset = new Vector2 (0, 0);
		itemInfo_Scroll.transform.localPosition = new Vector3 (668, -26, 0);
	}

	public void SelectTab(GameObject pressed){

		if (bSelectSell || bSelectUpgrade) {
			return;
		}


		// An unknown button name leaves equip_type as it was, but the marker still moves and the
		// list is still rebuilt.
		switch (pressed.name) {
		case "btn_All":
			equip_type = 0;
			break;
		case "btn_AD":
			equip_type = 1;
			break;
		case "btn_AP":
			equip_type = 2;
			break;
		case "btn_Armor":
			equip_type = 3;
			break;
		case "btn_Acc":
			equip_type = 4;
			break;
		}


		// The marker is reparented under the pressed tab, and its local position and scale are
		// reset so it sits centered at normal size.
		img_TabSelected.transform.SetParent (Tabs [equip_type].transform);
		img_TabSelected.transform.localPosition = Vector3.zero;
		img_TabSelected.transform.localScale = Vector3.one;

		SetItemList ();
	}

	public void SetItemList(){

		if (listItem.Count > 0) {
			for (int i = 0; i < listItem.Count; i++) {
				// Unity's Destroy takes effect at the end of the frame, so the old slots stay
				// under the grid until then.
				Destroy (listItem [i].gameObject);
			}
			listItem.Clear ();
		}

		switch (equip_type) {
		case 0: // All
			Global.SortingItemList(Global.AllItem);
			for(int i=0;i<Global.AllItem.Count;i++){
				GameObject cObj = Instantiate (Global.Equip_Item_Slot);
				Equip_ItemList_Slot eItem = cObj.GetComponent<Equip_ItemList_Slot> ();
				cObj.transform.SetParent (itemList_Grid.transform);
				cObj.transform.localScale = Vector3.one;
				cObj.transform.localPosition = Vector3.zero;

				// Names follow list order: i=0 gives "0_01" and i=11 gives "0_12";
				// Sorting_HavingItem later gives level-0 slots a "1_" prefix.
				cObj.gameObject.name = "0" + "_" + (i + 1).ToString("00");
				eItem.item = Global.AllItem [i];
				eItem.equip_ui = this;

				// Tier-3 items still get a slot and a listItem entry but are hidden; this applies
				// only in All, AD and AP, not in Armor and Acc.
				if(eItem.item.tier == 3){
					cObj.SetActive (false);
				}

				listItem.Add (eItem);
			}
			break;
		case 1: // AD
			Global.SortingItemList (Global.Item_Data [0]);
			for(int i=0;i<Global.Item_Data[0].Count;i++){
				GameObject cObj = Instantiate (Global.Equip_Item_Slot);
				Equip_ItemList_Slot eItem = cObj.GetComponent<Equip_ItemList_Slot> ();
				cObj.transform.SetParent (itemList_Grid.transform);
				cObj.transform.localScale = Vector3.one;
				cObj.transform.localPosition = Vector3.zero;

				cObj.gameObject.name = "0" + "_" + (i + 1).ToString("00");
				eItem.item = Global.Item_Data [0] [i];
				eItem.equip_ui = this;

				if(eItem.item.tier == 3){
					cObj.SetActive (false);
				}

				listItem.Add (eItem);
			}
			break;
		case 2: // AP
			Global.SortingItemList (Global.Item_Data [1]);
			for(int i=0;i<Global.Item_Data[1].Count;i++){
				GameObject cObj = Instantiate (Global.Equip_Item_Slot);
				Equip_ItemList_Slot eItem = cObj.GetComponent<Equip_ItemList_Slot> ();
				cObj.transform.SetParent (itemList_Grid.transform);
				cObj.transform.localScale = Vector3.one;
				cObj.transform.localPosition = Vector3.zero;

				cObj.gameObject.name = "0" + "_" + (i + 1).ToString("00");
				eItem.item = Global.Item_Data [1] [i];
				eItem.equip_ui = this;

				if(eItem.item.tier == 3){
					cObj.SetActive (false);
				}

				listItem.Add (eItem);
			}
			break;
		case 3: // Armor
			Global.SortingItemList (Global.Item_Data [2]);
			for(int i=0;i<Global.Item_Data[2].Count;i++){
				GameObject cObj = Instantiate (Global.Equip_Item_Slot);
				Equip_ItemList_Slot eItem = cObj.GetComponent<Equip_ItemList_Slot> ();
				cObj.transform.SetParent (itemList_Grid.transform);
				cObj.transform.localScale = Vector3.one;
				cObj.transform.localPosition = Vector3.zero;

				cObj.gameObject.name = "0" + "_" + (i + 1).ToString("00");
				eItem.item = Global.Item_Data [2] [i];
				eItem.equip_ui = this;


				listItem.Add (eItem);
			}
			break;
		case 4: // Acc
			Global.SortingItemList (Global.Item_Data [3]);
			for(int i=0;i<Global.Item_Data[3].Count;i++){
				GameObject cObj = Instantiate (Global.Equip_Item_Slot);
				Equip_ItemList_Slot eItem = cObj.GetComponent<Equip_ItemList_Slot> ();
				cObj.transform.SetParent (itemList_Grid.transform);
				cObj.transform.localScale = Vector3.one;
				cObj.transform.localPosition = Vector3.zero;

				cObj.gameObject.name = "0" + "_" + (i + 1).ToString("00");
				eItem.item = Global.Item_Data [3] [i];
				eItem.equip_ui = this;


				listItem.Add (eItem);
			}
			break;
		}

		// Runs after every case, so level-0 renaming applies to all tabs.
		Sorting_HavingItem ();

		ItemList_Panel.clipOffset = new Vector2 (0, 0);
		ItemList_Panel.transform.localPosition = new Vector3 (-368.7845f, -37, 0);
		itemList_Grid.enabled = true;

		// With no selection, SetSelectedItemInfo shows emptyInfo and hides the item panel.
		Selected_Item = null;
		SetSelectedItemInfo ();
	}

	/// <summary>
	/// Renames level-0 slots "1_00", "1_01" and so on in list order, while the others keep "0_xx";
	/// levels [2,0,1,0] give 0_01, 1_00, 0_03, 1_01.
	/// </summary>
	void Sorting_HavingItem(){

		int index = 0;

		for (int i = 0; i < listItem.Count; i++) {
			if (listItem [i].item.level == 0) {
				listItem [i].gameObject.name = "1_" + index.ToString("00");
				index++;
			}
		}
	}
		

	public void SetSelectedItemInfo(){
		if (Selected_Item == null) {
			emptyInfo.SetActive (true);
			itemInfo.SetActive (false);
		} else {
			// Selected_Item is the catalog entry; the player's own level and cards come from the
			// list for its type, at its index.
			selected_item_level = Global.GetMyItemListInfo (Selected_Item.type) [Selected_Item.index].level;
			selected_item_card = Global.GetMyItemListInfo (Selected_Item.type) [Selected_Item.index].currentCard;
			emptyInfo.SetActive (false);
			itemInfo.SetActive (true);
									
			// Sprite names are "type_index", so type 2 index 5 gives "2_5".
			img_SelectedItemSprite.spriteName = Selected_Item.type + "_" + Selected_Item.index;
			// Types outside 0 to 3 leave the previous name on the label.
			switch (Selected_Item.type) {
			case 0:
				txt_ItemName.text = Global.AD_Name [Selected_Item.index].text;
				break;
			case 1:
				txt_ItemName.text = Global.AP_Name [Selected_Item.index].text;
				break;
			case 2:
				txt_ItemName.text = Global.Armor_Name [Selected_Item.index].text;
				break;
			case 3:
				txt_ItemName.text = Global.Acc_Name [Selected_Item.index].text;
				break;
			}



			if (selected_item_level > 0) {
				// At or above max level, the cards show "/MAX" and the gauge is empty.
				if (selected_item_level >= Global.item_MaxLevel) {
					txt_ItemLevel.text = "Lv.Max";

					txt_ItemCards.text = selected_item_card + "/MAX";
					SelectItem_Card_Guage.fillAmount = 0;
				} else {
					txt_ItemCards.text = selected_item_card + "/" + Selected_Item.CheckNeedEXP();
					// The float cast avoids integer division: 3 cards of 10 gives 0.3 rather than
					// 0.
					SelectItem_Card_Guage.fillAmount = (float)selected_item_card / Selected_Item.CheckNeedEXP();
					txt_ItemLevel.text = "Lv." + selected_item_level;
				}

				txt_Upgrade.text = Global.Strings [60].text;
				btn_Equip.enabled = true;
				btn_Equip.GetComponent<UISprite>().alpha = 1;

			} else {
				// At level 0, Equip is disabled and dimmed to half alpha.
				txt_ItemCards.text = selected_item_card + "/" + Selected_Item.CheckNeedEXP();
				SelectItem_Card_Guage.fillAmount = (float)selected_item_card / Selected_Item.CheckNeedEXP();
				txt_ItemLevel.text = Global.Strings [61].text;
				btn_Equip.enabled = false;
				btn_Equip.GetComponent<UISprite>().alpha = 0.5f;

				txt_Upgrade.text = Global.Strings [62].text;
			}

			if (!Global.global.isLightVersion) {

				// Upgrade needs enough cards, IP at least the upgrade price, and a level below
				// max, and the alarm follows the same test; in the light version the button is
				// left as Start hid it.
				if (selected_item_card >= Selected_Item.CheckNeedEXP () && Global.pData.ip >= Selected_Item.SetUpgradePrice () && selected_item_level < Global.item_MaxLevel) {
					btn_Upgrade.GetComponent<UISprite> ().alpha = 1;
					btn_Upgrade.enabled = true;
					upgrade_alarm.SetActive (true);
				} else {
					btn_Upgrade.GetComponent<UISprite> ().alpha = 0.5f;
					btn_Upgrade.enabled = false;
					upgrade_alarm.SetActive (false);
				}

			}


			txt_BuyPrice.text = Selected_Item.price.ToString ();
			txt_UpgradePrice.text = Selected_Item.SetUpgradePrice ().ToString ();
								
			txt_ItemStats.gameObject.SetActive (true);
			txt_ItemStats.text =Global.CheckItemStat_String (Selected_Item);


			txt_SpecialStat.gameObject.SetActive (Selected_Item.special);
			if (Selected_Item.special) {
				// Puts the special line just under the stats label: stats at y -100 with height 60
				// give y -160.
				txt_SpecialStat.transform.localPosition = new Vector3( txt_SpecialStat.transform.localPosition.x, txt_ItemStats.transform.localPosition.y - txt_ItemStats.height, txt_SpecialStat.transform.localPosition.z );
				txt_SpecialStat.text = Global.CheckItemSpecialStat_String (Selected_Item);
			}
		}
	}


	/// <summary>
	/// Matches by type and index against every entry of the selected champion's equip array.
	/// </summary>
	bool DuplicateEquipItem(ItemData item){
		for (int i = 0; i < Global.MySelectedChampion.equip.Length; i++) {
			if (Global.MySelectedChampion.equip [i].type == item.type && Global.MySelectedChampion.equip [i].index == item.index) {
				return true;
			}
		}
		return false;
	}


	/// <summary>
	/// Passes to ItemData.Upgrade, so Selected_Item must be set.
	/// </summary>
	public void Upgrade(){
		Selected_Item.Upgrade ();
	}


	public void EquipItem(){



		// Checks run in order: free slot, then IP, then the type-3 rule, and each failure plays
		// the fail sound and shows its own notice.
		if (HasEmptyItemSlot ()) {
			if (Global.pData.ip >= Selected_Item.price) {

				// Type 3 items with index 0 to 5 can be equipped only while
				// Global.MyChampion.bEquipBoots is false.
				if ( (Selected_Item.type == 3) && (Selected_Item.index == 0 || Selected_Item.index == 1 || Selected_Item.index == 2 || Selected_Item.index == 3 || Selected_Item.index == 4 || Selected_Item.index == 5) ) {
					if (!Global.MyChampion.bEquipBoots) {
						SoundManager.PlaySound (Global.SFX, 1);
						// IP is spent before the slot is written. The equip array gets the
						// player's own entry for the item, while the UI slot gets the catalog
						// ItemData.
						Global.UseIP (Selected_Item.price);
						// HasEmptyItemSlot has already passed, so this index is a real free slot
						// and not the 999 returned when none is free.
						int itemSlotNum = CheckEmptyItemSlot();
						Global.MySelectedChampion.equip [itemSlotNum] = Global.GetMyItemListInfo (Selected_Item.type) [Selected_Item.index];
						UIManager.uiManager.Champ_Item [itemSlotNum].item = Selected_Item;
						UIManager.uiManager.Champ_Item [itemSlotNum].Setting ();
					} else {
						SoundManager.PlaySound (Global.SFX, (int)Global.Sound.Ani_Failed);
						Global.SetNoticeAlarm (Global.Strings [29].text);
					}

				}else {
					SoundManager.PlaySound (Global.SFX, 1);
					Global.UseIP (Selected_Item.price);
					int itemSlotNum = CheckEmptyItemSlot();
					Global.MySelectedChampion.equip [itemSlotNum] = Global.GetMyItemListInfo (Selected_Item.type) [Selected_Item.index];
					UIManager.uiManager.Champ_Item [itemSlotNum].item = Selected_Item;
					UIManager.uiManager.Champ_Item [itemSlotNum].Setting ();
				}
			} else {
				SoundManager.PlaySound (Global.SFX, (int)Global.Sound.Ani_Failed);
				Global.SetNoticeAlarm (Global.Strings [26].text);
			}
		} else {
			SoundManager.PlaySound (Global.SFX, (int)Global.Sound.Ani_Failed);
			if (Global.global.isLightVersion) {
				Global.SetNoticeAlarm (Global.Strings [141].text);
			} else {
				Global.SetNoticeAlarm (Global.Strings [32].text);
			}

		}


		// The chosen item's slot is refreshed after every attempt, success or not, and is matched
		// by reference.
		for (int i = 0; i < listItem.Count; i++) {
			if( Selected_Item == listItem[i].item ){
				listItem [i].Setting ();
				break;
			}
		}

		// The champion is rebuilt after each attempt, then the info panel gets the new
		// Global.MyChampion and rechecks its status.
		Global.SetMyChampion ();
		UIManager.uiManager.c_info.champ = Global.MyChampion;
		UIManager.uiManager.c_info.CheckChampionStatus ();

	}

	/// <summary>
	/// A slot counts as free if it is null or its item index is 999; CheckEmptyItemSlot uses the
	/// same rule, so the two must change together.
	/// </summary>
	public bool HasEmptyItemSlot(){
		for (int i = 0; i < Global.MySelectedChampion.equip.Length; i++) {
			if (Global.MySelectedChampion.equip [i] == null) {
				return true;
			} else if (Global.MySelectedChampion.equip [i].index == 999) {
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Returns the first free slot, or 999 if none; callers index the equip array with the result,
	/// so they must check HasEmptyItemSlot first.
	/// </summary>
	public int CheckEmptyItemSlot(){
		for (int i = 0; i < Global.MySelectedChampion.equip.Length; i++) {
			if (Global.MySelectedChampion.equip [i] == null) {
				return i;
			} else if (Global.MySelectedChampion.equip [i].index == 999) {
				return i;
			}
		}

		return 999;
	}
}
