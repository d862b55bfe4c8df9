/*
 * Serializable save record of the player's currencies, champions, items, box slots, shop and
 * ranked stats, stored as JSON in PlayerPrefs under "PlayerData". Load reads that key, or builds a
 * new profile owning champion 0, and installs it as Global.pData. Save stamps the play time and
 * writes it back. A cloud restore copies the backup key over the main key, reloads, rebuilds the
 * selected champion and returns to the main scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

[Serializable]
public class PlayerData
{
	public static bool bLoaded;

	public int ip;
	public int rp;
	public int lang_num;
	public int sc_num;
	public int list_num;
	public int pvp_total;

	public int selected_champ;
	public List<ChampionInfo> Champs = new List<ChampionInfo>();
	public Champion AI;

	public Item[] Items_AD;
	public Item[] Items_AP;
	public Item[] Items_Armors;
	public Item[] Items_Acc;
	public bool[] RecommendGame;

	public BoxSlot[] boxSlot = { new BoxSlot(), new BoxSlot(), new BoxSlot(), new BoxSlot() };
	public ShopItem[] ShopList = new ShopItem[4];
	public long PlayTime;
	public long refreshShopList;
	public int refreshTime;
	public long rpCooltime;

	public int ai_rating = 1000;
	public int ai_tier;
	public int ai_win;
	public int ai_lose;
	public int ai_winningstreak;

	public int pvp_rating = 1000;
	public int pvp_rating_prev;
	public int pvp_tier;
	public int pvp_win;
	public int pvp_lose;
	public int pvp_winningstreak;
	public int pvp_batch_remain = 8;
	public int pvp_batch_win;
	public int pvp_totalbattle;

	public bool bGet_Daily;
	public bool bReset_IOS;
	public bool bUpdated_2 = true;
	public bool shareEvent;

	public static void Load()
	{
		PlayerData data = null;
		if (PlayerPrefs.HasKey("PlayerData"))
			data = JsonUtility.FromJson<PlayerData>(PlayerPrefs.GetString("PlayerData"));

		// There may be no stored key, or the parse may give null; either way a fresh profile owns
		// only champion 0.
		if (data == null)
		{
			data = new PlayerData();
			data.Champs.Add(new ChampionInfo(0));
		}

		Global.pData = data;

		// equipped slots share the Item objects of the owned item lists
		for (int c = 0; c < data.Champs.Count; c++)
		{
			Item[] equip = data.Champs[c].equip;
			for (int k = 0; k < equip.Length; k++)
			{
				// Index 999 marks an empty slot and is left as it is.
				if (equip[k].index != 999)
					equip[k] = Global.GetMyItemListInfo(equip[k].type)[equip[k].index];
			}
		}

		bLoaded = true;
	}

	public static void Save()
	{
		// Local time in 100-nanosecond ticks.
		Global.pData.PlayTime = DateTime.Now.Ticks;
		PlayerPrefs.SetString("PlayerData", JsonUtility.ToJson(Global.pData));
		PlayerPrefs.Save();
	}

	// The cloud is the "PlayerData_BackUp" key that Global.Save_iCloud writes.
	public static void SaveCloud()
	{
		Global.global.Save_iCloud();
	}

	public static void LoadFromCloud()
	{
		Global.global.StartCoroutine(LoadFrom_iCloud());
	}

	static IEnumerator LoadFrom_iCloud()
	{
		yield return new WaitForSeconds(1f);

		UIManager.uiManager.Loading.SetActive(false);
		// The loading view is hidden first, so a missing backup still clears it before nothing is
		// restored.
		if (!PlayerPrefs.HasKey("PlayerData_BackUp"))
			yield break;

		PlayerPrefs.SetString("PlayerData", PlayerPrefs.GetString("PlayerData_BackUp"));
		Load();
		Global.CheckAllItemStat();
		// Load replaced pData, so the selected champion has to be looked up again in the new
		// profile.
		Global.MySelectedChampion = Global.pData.GetMySelectedChampion(Global.pData.selected_champ);
		Global.SetMyChampion();
		PlayerPrefs.Save();

		SceneManager.LoadScene("MainScene");
		// LoadScene finishes on the next frame, so waiting one frame puts the notice after the
		// scene change.
		yield return null;
		Global.SetNoticeAlarm(Global.Strings[31].text);
	}

	public bool CheckEmptyBox()
	{
		for (int i = 0; i < boxSlot.Length; i++)
		{
			if (boxSlot[i].bEmpty)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Fills the first empty slot in order. When all four are full, the box is dropped without
	/// notice.
	/// </summary>
	public void PlaceBox(int tier)
	{
		for (int i = 0; i < boxSlot.Length; i++)
		{
			if (boxSlot[i].bEmpty)
			{
				boxSlot[i].tier = tier;
				boxSlot[i].bEmpty = false;
				// The tier's timer is in seconds and is stored as ticks, so a 60 s timer becomes
				// 600,000,000.
				boxSlot[i].remainTime = Global.Box_Data[tier].timer * TimeSpan.TicksPerSecond;
				return;
			}
		}
	}

	public bool CheckOwnChampion(int champIndex)
	{
		return GetMySelectedChampion(champIndex) != null;
	}

	/// <summary>
	/// Linear search of owned champions by index. It returns null when that champion is not owned,
	/// which CheckOwnChampion relies on.
	/// </summary>
	public ChampionInfo GetMySelectedChampion(int champIndex)
	{
		for (int i = 0; i < Champs.Count; i++)
		{
			if (Champs[i].index == champIndex)
				return Champs[i];
		}
		return null;
	}
}
