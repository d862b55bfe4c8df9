/*
 * Holds item definitions and owned-item progress. ItemData keeps one item's stats, recomputes them
 * for its level from the base table Global.Item_Data_Origin, and runs the upgrade flow. Item
 * records an item the player owns, with its level and collected cards. Upgrade checks ip and cards
 * against the owned Item returned by Global.GetMyItemListInfo, spends them and raises the level on
 * both records. It then recomputes stats with SetStat, refreshes the equipment and champion UI and
 * saves. SetUpgradePrice and CheckNeedEXP read the owned level, not ItemData.level.
 */
using UnityEngine;
using System;

[Serializable]
public class ItemData
{
	public int type;
	public string name;
	public int index;
	public int tier;

	public int ad;
	public int ap;
	public int ad_defence;
	public int ap_defence;
	public int hp;

	public float speed;
	public float attackspeed;
	public int crit;
	public float cooltime;
	public float lifesteal;

	public int ap_pierce;
	public int ad_pierce;

	public bool special;
	public float special_stat;

	public int price;               // 장비 원본 가격

	public int level;
	public ItemData() { }

    // 장비 레벨에 따라 수치
    public void SetStat()
    {
		float temp_base = 1.0f;
		float temp_base2 = 1.0f;
		if (level == Global.item_MaxLevel) // 10
        {
			temp_base = 1.0f + (0.1f * level);   // 2
			temp_base2= 1.0f + (0.0333f * level); // 1.3333f
		}
		else if (level > 0) // 1~9
        { 
			temp_base = 1.0f + (0.1f * (level - 1));
			temp_base2 = 1.0f + (0.0333f * (level - 1));
        }
        else // 0
        {
			temp_base = 1.0f;
			temp_base2 = 1.0f;
        }

		this.ad = Mathf.RoundToInt(Global.Item_Data_Origin[this.type][this.index].ad * temp_base);
		this.ap = Mathf.RoundToInt(Global.Item_Data_Origin[this.type][this.index].ap * temp_base);
		this.ad_defence = Mathf.RoundToInt(Global.Item_Data_Origin[this.type][this.index].ad_defence * temp_base);
		this.ap_defence = Mathf.RoundToInt(Global.Item_Data_Origin[this.type][this.index].ap_defence * temp_base);
		this.hp = Mathf.RoundToInt(Global.Item_Data_Origin[this.type][this.index].hp * temp_base);

		// Speed and cooltime are kept to two decimals by rounding value*100. Lifesteal is only
		// rounded, not scaled by level.
		this.speed = Mathf.Round(Global.Item_Data_Origin[this.type][this.index].speed * temp_base2 * 100) * 0.01f;
		this.crit = Mathf.RoundToInt(Global.Item_Data_Origin[this.type][this.index].crit * temp_base2);
		this.cooltime = Mathf.Round(Global.Item_Data_Origin[this.type][this.index].cooltime * temp_base2 * 100) * 0.01f;
		this.lifesteal = Mathf.Round(Global.Item_Data_Origin[this.type][this.index].lifesteal * 100) * 0.01f;

		this.ap_pierce = Mathf.RoundToInt(Global.Item_Data_Origin[this.type][this.index].ap_pierce * temp_base);
		this.ad_pierce = Mathf.RoundToInt(Global.Item_Data_Origin[this.type][this.index].ad_pierce * temp_base);

		// Caps are applied after scaling: lifesteal at most 1.0, cooltime at most 0.4, crit at
		// most 100. There are no lower bounds.
		if (this.lifesteal > 1.0f)
        {
			this.lifesteal = 1.0f;
        }
		if(this.cooltime > 0.4f)
        {
			this.cooltime = 0.4f;
        }
		if(this.crit > 100)
        {
			this.crit = 100;
        }

		// special_stat is rescaled only for the type/index pairs listed below. Every other item
		// keeps whatever special_stat it already holds.
		switch (this.type)
		{
			//무기
			case 0:
				switch (this.index)
				{
					//강화시만 수치변화 11 18 24
					case 11:
					case 18:
					case 24:
						this.special_stat = Mathf.Round(Global.Item_Data_Origin[this.type][this.index].special_stat * temp_base * 100) * 0.01f;
						break;

					case 15:
					case 26:
					case 29:
					case 30:
						this.special_stat = Mathf.Round(Global.Item_Data_Origin[this.type][this.index].special_stat * temp_base2 * 100) * 0.01f;
						break;

					case 12:
					case 16:
					case 17:
						// Uses a 1% step per level instead of 10%: level 5 gives 1.04, and level 0
						// keeps 1.0.
						float temp_base3 = 1.0f;
						if (this.level == Global.item_MaxLevel)
						{
							temp_base3 = 1.0f + (0.01f * this.level);
						}
						else if (this.level > 0)
						{
							temp_base3 = 1.0f + (0.01f * (this.level - 1));
						}
						this.special_stat = Mathf.Round(Global.Item_Data_Origin[this.type][this.index].special_stat * temp_base3 * 100) * 0.01f;
						break;
				}
				break;

			//헤드업
			case 1:
				switch (this.index)
				{
					case 12:
						float temp_base3 = 1.0f;
						if (this.level == Global.item_MaxLevel)
						{
							temp_base3 = 1.0f + (0.01f * this.level);
						}
						else if (this.level > 0)
						{
							temp_base3 = 1.0f + (0.01f * (this.level - 1));
						}
						this.special_stat = Mathf.Round(Global.Item_Data_Origin[this.type][this.index].special_stat * temp_base3 * 100) * 0.01f;

						
						break;
				}

				break;

			//아마
			case 2:
				switch (this.index)
				{
					case 0:
						this.special_stat = Mathf.Round(Global.Item_Data_Origin[this.type][this.index].special_stat * temp_base * 100) * 0.01f;
						break;
				}
				break;

			//슈즈
			case 3:
				// Every shoe index scales special_stat with the same 10% steps as temp_base.
				float temp_base4 = 1.0f;
				if (this.level == Global.item_MaxLevel)
				{
					temp_base4 = 1.0f + (0.1f * this.level);
				}
				else if (this.level > 0)
				{
					temp_base4 = 1.0f + (0.1f * (this.level - 1));
				}
				this.special_stat = Mathf.Round(Global.Item_Data_Origin[this.type][this.index].special_stat * temp_base4 * 100) * 0.01f;
				break;
		}

	}

	public int SetUpgradePrice()
	{
		// Half the base price times the owned level, truncated toward zero. For example, price
		// 1000 at level 3 costs 1500, and level 0 costs 0.
		int price = (int)(this.price * 0.5f * Global.GetMyItemListInfo(this.type)[this.index].level);
		return price;
	}

	public void Upgrade()
	{
		int price = SetUpgradePrice();
		// Both conditions must hold. On failure the ip check picks the notice, so a player short
		// on both ip and cards sees the ip notice.
		if(Global.pData.ip >= price && Global.GetMyItemListInfo(this.type)[this.index].currentCard >= CheckNeedEXP())
        {
			SoundManager.PlaySound(Global.SFX, 5);
			Global.UseIP(price);
			// Cards are deducted before the level rises, because CheckNeedEXP reads the owned
			// level and would return the next level's cost afterwards.
			Global.GetMyItemListInfo(this.type)[this.index].currentCard -= CheckNeedEXP();
			Global.GetMyItemListInfo(this.type)[this.index].level += 1;

			// SetStat reads this.level, so it is raised as well before the stats are recomputed.
			this.level += 1;
			SetStat();
			EquipmentUI.equip_ui.SetSelectedItemInfo();

			// Refreshes only the first list entry with the same type and index.
			for(int i = 0; i < EquipmentUI.equip_ui.listItem.Count; i++)
            {
                if (EquipmentUI.equip_ui.listItem[i].item.type == this.type && EquipmentUI.equip_ui.listItem[i].item.index == this.index)
                {
					EquipmentUI.equip_ui.listItem[i].Setting();
					break;
                }
            }
			Global.SetMyChampion();
			UIManager.uiManager.c_info.champ = Global.MyChampion;
			UIManager.uiManager.c_info.CheckChampionStatus();
			UIManager.uiManager.CheckChampionsEquipment();
			// Turning the effect off and then on restarts it even if it is still showing from a
			// previous upgrade.
			EquipmentUI.equip_ui.LevelUpEffect.SetActive(false);
			EquipmentUI.equip_ui.LevelUpEffect.SetActive(true);
			UIManager.uiManager.CheckAlarm();
			// Saved last, after every in-memory change.
			PlayerData.Save();
        }
        else
        {
			SoundManager.PlaySound(Global.SFX, (int)Global.Sound.Ani_Failed);
			if(Global.pData.ip < price)
            {
				Global.SetNoticeAlarm(Global.Strings[26].text);
			}
            else
            {
				Global.SetNoticeAlarm(Global.Strings[40].text);
            }
		}
    }

	public int CheckNeedEXP()
    {
		// Owned level 0 needs 1 card; level n needs 2 + n(n-1). Level 1 needs 2, level 2 needs 4,
		// level 3 needs 8 and level 4 needs 14.
		int result = 1;
		if (Global.GetMyItemListInfo(this.type)[this.index].level > 0)
		{
			result = 2 + (Global.GetMyItemListInfo(this.type)[this.index].level * (Global.GetMyItemListInfo(this.type)[this.index].level - 1));
		}
		return result;
	}

}// item class

[Serializable]
public class Item
{
	public int type;
	public int tier;
	public int index;

	public int level;
	public int currentCard;

	/// <summary>
	/// 999 in type, tier and index marks a record with no item; UploadPVPData skips equipment whose
	/// index is 999.
	/// </summary>
	public Item()
    {
		this.tier = 999;
		this.type = 999;
		this.index = 999;
		this.currentCard = 0;
		this.level = 0;
    }

	public Item(int type, int index, int tier)
	{
		this.tier = tier;
		this.type = type;
		this.index = index;
		this.currentCard = 0;
		this.level = 0;
	}
}
