/*
 * Holds the game's process-wide state as static fields on one persistent MonoBehaviour and drives
 * startup: Awake reads preferences, localized string tables and the XML item, champion, skill and
 * box catalogs, loads prefabs, then waits for PlayerData to finish loading, reconciles the save
 * with the catalogs and loads the main scene. Every frame it counts down box, shop and RP timers
 * in 100-nanosecond ticks and handles the back key, and focus changes apply time spent away,
 * schedule notifications and save. Champions are built three ways: the player's own from saved
 * items, AI opponents from a rating or by mirroring the player, and PVP opponents read from
 * Firebase Realtime Database slots keyed by tier. Popups share the loadedObject stack, whose last
 * entry is treated as the topmost panel, and the currency helpers keep running totals that
 * CheckBan compares against balances and ratings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using Assets.SimpleAndroidNotifications;
using Firebase;
using Firebase.Database;
using Firebase.Extensions;
using Firebase.Unity.Editor;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// One instance is expected. Awake stores itself in the static global and marks its GameObject
/// DontDestroyOnLoad, and static helpers such as Matching_AI, SetAI and SetChampionBaseStat reach
/// instance state through that field, so they must not run before Awake.
/// </summary>
public class Global : MonoBehaviour
{
	public enum CurrentScene { PreLoad, Main, Game }
	public enum Skills { Q, W, E, R }
	public enum Layers { Monster = 11 }
	public enum PlayerIndex { p1, p2 }
	/// <summary>
	/// Members without an explicit value take the previous member's value plus one; for example,
	/// the member after the one set to 15 is 16. Inserting or removing a member therefore renumbers
	/// every implicit member that follows it.
	/// </summary>
	public enum Sound {
		Ani_Failed = 6, Ezreal_Q = 10, Ezreal_W, Ezreal_E, Ezreal_R = 15, Ezreal_Q_Hit,
		Leblanc_Q = 31, Leblanc_W, Leblanc_E, Leblanc_E_2 = 35, CommonDash,
		Ahri_Q = 67, Ahri_W = 69, Ahri_W2, Ahri_E, Ahri_R_Dash, Ahri_R, Ahri_Q_Hit, Ahri_E_Hit,
		Yasuo_Q = 90, Yasuo_Q2 = 92, Yasuo_Q3
	}
	/// <summary>
	/// Set on the component. Awake uses it to choose the PVP gold reward and level cap, and the
	/// item and AI builders use it to pin item and skill levels.
	/// </summary>
	public bool isLightVersion;

	public UILabel txt_warn;

	/// <summary>
	/// Awake sets this to PreLoad. Timer, focus and back-key code touch UIManager labels only when
	/// it is Main, and the away-time battle handling runs only in Game.
	/// </summary>
	public static CurrentScene current_scene;

	/// <summary>
	/// Shared by every formatter in the class. Each user clears it with Remove(0, Length) before
	/// AppendFormat, so a result must be turned into a string before the next call reuses the
	/// builder.
	/// </summary>
	public static StringBuilder sb = new StringBuilder();

	public static GPGS gpgs;
    public static Ads ads;

	/// <summary>
	/// Rows are appended in ChampionBase XML order, and each row's index is its position. The count
	/// sizes Skill_Data and Characters and bounds random champion picks.
	/// </summary>
	public static List<ChampionBaseStat> Champion_Base = new List<ChampionBaseStat>();
	public static List<BoxData> Box_Data = new List<BoxData>();
	/// <summary>
	/// One list per champion index, filled from SkillData XML. Skill descriptions and AI builders
	/// index a list by skill slot 0 to 3.
	/// </summary>
	public static List<SkillData>[] Skill_Data;
	/// <summary>
	/// Every item from the four item XML files, in load order. The Item_Data lists hold references
	/// to these same objects, so a level or SetStat change through either one shows in both.
	/// </summary>
	public static List<ItemData> AllItem = new List<ItemData>();
	/// <summary>
	/// Index 0 is AD, 1 is AP, 2 is Armor and 3 is Acc, matching the XML files loaded by LoadXML
	/// and the save arrays returned by GetMyItemListInfo. The lists are rebuilt from AllItem in
	/// SetChampionBaseStat.
	/// </summary>
	public static List<ItemData>[] Item_Data = new List<ItemData>[4];
	/// <summary>
	/// Separate ItemData objects parsed from the same XML rows. Level changes applied to AllItem
	/// and Item_Data do not reach these.
	/// </summary>
	public static List<ItemData>[] Item_Data_Origin = new List<ItemData>[4];

	public static ChampionInfo MySelectedChampion;

	/// <summary>
	/// 0 when the system language is Korean, otherwise 1. LoadPrefData persists the value in
	/// PlayerPrefs on first run.
	/// </summary>
	public static int Language = 0;
	/// <summary>
	/// UI text looked up by fixed index throughout the class, for example 0 for the warning label
	/// and 65 to 75 for stat names.
	/// </summary>
	public static List<LocalizationText> Strings = new List<LocalizationText>();
	public static List<LocalizationText> ChampName = new List<LocalizationText>();
	public static List<LocalizationText> AD_Description = new List<LocalizationText>();
	public static List<LocalizationText> AP_Description = new List<LocalizationText>();
	public static List<LocalizationText> Armor_Description = new List<LocalizationText>();
	public static List<LocalizationText> Acc_Description = new List<LocalizationText>();
	public static List<LocalizationText> Skill_Description = new List<LocalizationText>();
	public static List<LocalizationText> SkillName = new List<LocalizationText>();
	public static List<LocalizationText> BoxName = new List<LocalizationText>();
	public static List<LocalizationText> AD_Name = new List<LocalizationText>();
	public static List<LocalizationText> AP_Name = new List<LocalizationText>();
	public static List<LocalizationText> Armor_Name = new List<LocalizationText>();
	public static List<LocalizationText> Acc_Name = new List<LocalizationText>();
	public static List<LocalizationText> RecommendGame = new List<LocalizationText>();
	public static List<LocalizationText> RecommendDescript = new List<LocalizationText>();

	/// <summary>
	/// Reference to this player's own upload slot, reassigned on every UploadPVPData call.
	/// </summary>
	public static DatabaseReference userDataRef;

	/// <summary>
	/// Sized to the champion count and filled in champion-index order by LoadObjects.
	/// </summary>
	public static GameObject[] Characters;
	public static GameObject[] Creatures;

	public static GameObject GetItem_Panel;

	public static GameObject DamageLabel_Obj;
	public static GameObject Notice_Obj;

	public static GameObject Popup_Warning;

	public static GameObject Leblanc_Q_Hit;
	public static GameObject Leblanc_Q_Hit_R;
	public static GameObject Leblanc_W_Hit;
	public static GameObject Leblanc_W_Hit_R;

	public static GameObject Ezreal_Q_Hit;
	public static GameObject Ezreal_W_Hit;
	public static GameObject Ezreal_R_Hit;

	public static GameObject Kennen_Skill_Hit;
	public static GameObject Kennen_R_Hit;

	public static GameObject Lucian_Q_Hit;
	public static GameObject Lucian_Passive_Hit;
	public static GameObject Lucian_R_Hit;

	public static GameObject Ahri_Q_Hit;
	public static GameObject Ahri_W_Hit;
	public static GameObject Ahri_E_Hit;

	public static GameObject Vayne_Q_Hit;
	public static GameObject Vayne_QStack_Hit;
	public static GameObject Vayne_W_Hit;

	public static GameObject Yasuo_Q_Hit;
	public static GameObject Yasuo_R_Hit;

	// Item List for Overlap
	public static List<GameObject> DamageLabel_Pool = new List<GameObject>();
	/// <summary>
	/// The damage-label and notice lists are pools passed to ObjectPool.UI_Pool. SetNoticeAlarm
	/// walks every notice entry to move the stack up.
	/// </summary>
	public static List<GameObject> Notice_Pool = new List<GameObject>();
	/// <summary>
	/// Static handle to the live instance, used by static code that needs coroutines or instance
	/// fields.
	/// </summary>
	public static Global global;

	// Global Data
	public static PlayerData pData;

	/// <summary>
	/// Makes only the first Awake mark its GameObject DontDestroyOnLoad.
	/// </summary>
	public static bool bCreated;
	/// <summary>
	/// Popup stack. OpenUI pushes and sets draw order above the current top, ClosePopup removes,
	/// and BackButton acts on the last entry.
	/// </summary>
	public static List<GameObject> loadedObject = new List<GameObject>();

	public static GameObject Equip_Item_Slot;

	// Data for PVP
	public static int Friend_1_SelectChamp = 0;
	public static int Friend_2_SelectChamp = 0;
	public static List<GameObject> GetBoxRewards = new List<GameObject>();

	public static Champion MyChampion;
	public static Champion EnemyChampion;

	/// <summary>
	/// Measured in TimeSpan ticks like the timers it resets: 18,000,000,000 ticks / 10,000,000 per
	/// second = 1800 s, so a shop refresh every 30 minutes.
	/// </summary>
	public static long RefreshShopTime = 18000000000;
	public static long RefreshPVPTime = 6000000000;

	public static int TempEnemyChampNum = 0;

	/// <summary>
	/// Rating floor of each tier. CheckTier and CheckMyTier map a rating at or above entry k (k ≥
	/// 1) to tier k, so 1250 gives tier 1 and anything below 1200 gives tier 0. SetAI uses entry 0
	/// as the start of its lowest band.
	/// </summary>
	public static int[] TierStartScore = { 1000, 1200, 1500, 1900, 2400, 3000, 3700, 4500, 5400, 6400 };
	public static int nReduceCooltimeBoxIndex = 0;

	public static bool bMute;

	public static List<AudioClip> sfx = new List<AudioClip>();
	public static AudioSource SFX;

	public static bool bReadyInit;
	
	public static bool bSearchingPlayer;
	public static bool bFarmingMode;

	public static bool bLongAspect;

	/// <summary>
	/// Upper bound for AI item levels. CheckBan also opens the warning for any owned item above it.
	/// </summary>
	public static int item_MaxLevel = 30;

	public static bool bReserveRating;
	public static bool bReserveShare;

	public static bool bOpenPVPNotice;
	public static bool bFriendBattle;

	public static long rpCooltime = 6000000000;

	public static bool bGameStop;

	public static int prev_Check_RP;

	public static bool bGetOfferwall;

	/// <summary>
	/// Overwritten in Awake: 100 in the light version, 500 otherwise.
	/// </summary>
	public static int pvp_gold = 100;

	public static int limitlevel = 999;

	public static bool bPlay_pvp_ai = false;

	/// <summary>
	/// This player's upload slot in 0..49 within its tier, chosen once in SetFirebase. PVP_NumCheck
	/// never returns it, so a download never fetches the player's own data.
	/// </summary>
	public static int nPVP_num = 0;

	/// <summary>
	/// Seconds left in a match search. SearchingTimeCheck counts it down and cancels the match when
	/// it reaches zero.
	/// </summary>
	public float searchTime;

	public static bool bReserveSorry;

	/// <summary>
	/// Pool of the player's item levels, refilled by SetAIForPVP and consumed one entry per call by
	/// GetAI_PVPItem, so each mirrored player item drives one AI item level.
	/// </summary>
	private static List<int> ai_item_levels = new List<int>();
	private static List<int> ai_item_tier = new List<int>();

	/// <summary>
	/// DateTime.Now ticks recorded when focus is lost. OnApplicationFocus subtracts it from
	/// Focus_BattleTime to get the seconds spent away.
	/// </summary>
	public static long noneFocus_BattleTime;
	public static long Focus_BattleTime;
	public static long timeelapsed = 0;

	public static bool bNotify = true;

	private void Awake()
	{
        // Starts the asynchronous Firebase dependency check and picks nPVP_num before anything
        // else runs.
        SetFirebase();

		current_scene = CurrentScene.PreLoad;
		global = this;
		gpgs = GetComponent<GPGS>();
        ads = GetComponent<Ads>();
		SFX = GetComponent<AudioSource>();

		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Application.targetFrameRate = 60;

		// A 2340×1080 screen gives about 2.17, which is above 16/9 ≈ 1.78, so bLongAspect becomes
		// true. A 16:9 screen leaves it false.
		float aspect = (float)Screen.width / Screen.height;
		if (aspect > (16f / 9f))
		{
			bLongAspect = true;
		}

		if (!bCreated)
		{
			DontDestroyOnLoad(transform.gameObject);
			bCreated = true;
		}

		// Order matters. LoadStrings must run before LoadXML, because item rows look up their
		// names in AD_Name, AP_Name, Armor_Name and Acc_Name by index.
		SoundLoad();
		LoadPrefData();
		LoadStrings();

		// The catalog loaders append to static lists, so bReadyInit keeps a later Awake from
		// filling them a second time.
		if (!bReadyInit)
		{
			// The per-type origin lists must exist before LoadXML cases 0 to 3 add to them.
			for (int i = 0; i < Item_Data_Origin.Length; i++)
			{
				Item_Data_Origin[i] = new List<ItemData>();
			}
			// Cases run in order 0 to 6. ChampionBase (4) must come before SkillData (5), whose
			// array is sized from Champion_Base.Count, and both must come before LoadObjects,
			// which sizes Characters the same way.
			for (int i = 0; i < 7; i++)
			{
				LoadXML(i);
			}

			NotificationHelper.CancelAll();
			LoadObjects();
		}

		if (txt_warn != null)
		{
			txt_warn.text = Strings[0].text;
		}

		// Starts the save load. The coroutine it launches finishes setup and loads MainScene, so
		// bReadyInit is set before the save is actually ready.
		LoadData();
		bReadyInit = true;

		// The full version keeps the default limitlevel of 999.
		if (isLightVersion)
		{
			pvp_gold = 100;
			limitlevel = 18;
		}
		else
		{
			pvp_gold = 500;
		}
	}

	private void Update()
	{
		// Runs every frame. The timers work in real time because CheckTimer divides deltaTime by
		// timeScale.
		CheckTimer();
        BackButton();
	}

    static void SetFirebase()
	{
		// The continuation is ContinueWith rather than the main-thread variant, so it only logs
		// and sets the editor database URL and does not touch scene objects.
		FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task =>
		{
			var dependencyStatus = task.Result;
			if (dependencyStatus == Firebase.DependencyStatus.Available)
			{
				Debug.Log("No problem");
				FirebaseEditorExtensions.SetEditorDatabaseUrl(FirebaseApp.DefaultInstance, "https://YOUR_FIREBASE_PROJECT.firebaseio.com");
			}
			else
			{
				UnityEngine.Debug.LogError(System.String.Format(
				  "Could not resolve all Firebase dependencies: {0}", dependencyStatus));
			}
		});


		// Chosen once per Awake. It fixes which of the 50 slots in the tier this player uploads
		// to.
		nPVP_num = UnityEngine.Random.Range(0, 50);
	}

	/// <summary>
	/// Roughly one search in five (Random.Range(0, 5) == 0) goes straight to an AI opponent.
	/// Otherwise the method reads a random other player's slot at
	/// /UserData/&lt;pvp_tier&gt;/&lt;k&gt;. Any fault, missing value or invalid payload also falls
	/// back to Matching_AI.
	/// </summary>
	public static void Download_PVPData()
	{
		int i = UnityEngine.Random.Range(0, 5);
		if (i == 0)
			global.Matching_AI();
		else
		{
			int k = PVP_NumCheck();
			DatabaseReference mDatabaseReference = FirebaseDatabase.DefaultInstance.GetReference("/UserData/" + pData.pvp_tier + "/" + k);
			// ContinueWithOnMainThread is needed because the callback builds a Champion and calls
			// UIManager.
			mDatabaseReference.GetValueAsync().ContinueWithOnMainThread(x =>
			{
				if (x.IsFaulted)
					global.Matching_AI();
				else if (x.IsCompleted)
				{
					if (x.Result != null)
					{
						if (x.Result.Value != null)
						{
							// If the search was cancelled before the reply arrived, the result is
							// dropped without any fallback.
							if (bSearchingPlayer)
							{
								UnityEngine.Debug.Log("get user!");
								UploadPVPData data = JsonUtility.FromJson<UploadPVPData>(x.Result.GetRawJsonValue());
								if (!IsValidPVPData(data))
								{
									global.Matching_AI();
									return;
								}
								EnemyChampion = new Champion();
								EnemyChampion.index = data.champ_num;
								EnemyChampion.level = data.champ_level;
								EnemyChampion.rating = data.rating;
								// Both bounds apply, so a payload with more items or skill levels
								// than the champion has slots is cut to fit. IsValidPVPData has
								// already checked that each type and index exists.
								for (int j = 0; j < data.items_index.Count && j < EnemyChampion.equip.Length; j++)
								{
									EnemyChampion.equip[j].type = data.items_type[j];
									EnemyChampion.equip[j].index = data.items_index[j];
									EnemyChampion.equip[j].level = data.items_level[j];
									EnemyChampion.equip[j].SetStat();
								}

								for (int j = 0; j < data.skills_level.Count && j < EnemyChampion.skillLevel.Length; j++)
								{
									EnemyChampion.skillLevel[j] = data.skills_level[j];
								}
								EnemyChampion.CheckChampionStat();
								UIManager.uiManager.Matching_PVP();
							}
						}
						else
							global.Matching_AI();
					}
					else
						global.Matching_AI();
				}
				else
					global.Matching_AI();
			});
		}
	}

	/// <summary>
	/// Rejects any payload that would index out of range in the fill loops: null lists, a champion
	/// number outside Champion_Base, type or level lists shorter than the index list, or any type
	/// or index missing from Item_Data. Skill level values and item levels are not range-checked.
	/// </summary>
	private static bool IsValidPVPData(UploadPVPData data)
	{
		if (data == null || data.items_index == null || data.items_type == null || data.items_level == null || data.skills_level == null)
			return false;
		if (data.champ_num < 0 || data.champ_num >= Champion_Base.Count)
			return false;
		if (data.items_type.Count < data.items_index.Count || data.items_level.Count < data.items_index.Count)
			return false;
		for (int j = 0; j < data.items_index.Count; j++)
		{
			int type = data.items_type[j];
			if (type < 0 || type >= Item_Data.Length || Item_Data[type] == null)
				return false;
			if (data.items_index[j] < 0 || data.items_index[j] >= Item_Data[type].Count)
				return false;
		}
		return true;
	}

	/// <summary>
	/// Rerolls until the slot differs from nPVP_num. With 50 slots, each draw repeats the player's
	/// own slot with probability 1/50.
	/// </summary>
	static int PVP_NumCheck()
	{
		int temp_num = UnityEngine.Random.Range(0, 50);

		while (temp_num == nPVP_num)
		{
			temp_num = UnityEngine.Random.Range(0, 50);
		}

		return temp_num;
	}

	/// <summary>
	/// Stopping before starting keeps only one pending WaitForPVP, so repeated fallbacks restart
	/// the delay rather than stacking matches.
	/// </summary>
	public void Matching_AI()
	{
		UnityEngine.Debug.Log("Empty data. Matching AI");
		int temp_champ = CreateTierBaseChamp();
		EnemyChampion = SetAIForPVP(temp_champ, MyChampion);
		StopCoroutine("WaitForPVP");
		StartCoroutine("WaitForPVP");
	}

    /// <summary>
    /// Chooses the AI's champion index by tier. Tier 0 gives 0 (70%) or 1, 2 or 3 (10% each). Tiers
    /// 1 and 2 give 0 (45%), 1, 2 or 3 (15% each) or 5 (10%). Tiers 3 and 4 use Random.Range(0,
    /// Count - 1), whose exclusive bound leaves out the last champion. Higher tiers allow every
    /// champion.
    /// </summary>
    int CreateTierBaseChamp()
	{
		int temp_int = 0;

		int rand = 0;
		if (pData.pvp_tier == 0)
		{
			rand = UnityEngine.Random.Range(0, 100);

			if (rand < 70)
			{
				temp_int = 0;
			}
			else if (rand < 80)
			{
				temp_int = 1;
			}
			else if (rand < 90)
			{
				temp_int = 2;
			}
			else
			{
				temp_int = 3;
			}
		}
		else if (pData.pvp_tier < 3 && pData.pvp_tier > 0)
		{
			rand = UnityEngine.Random.Range(0, 100);

			if (rand < 45)
			{
				temp_int = 0;
			}
			else if (rand < 60)
			{
				temp_int = 1;
			}
			else if (rand < 75)
			{
				temp_int = 2;
			}
			else if (rand < 90)
			{
				temp_int = 3;
			}
			else
			{
				temp_int = 5;
			}
		}
		else if (pData.pvp_tier >= 3 && pData.pvp_tier < 5)
		{
			temp_int = UnityEngine.Random.Range(0, Champion_Base.Count - 1);
		}
		else
		{
			temp_int = UnityEngine.Random.Range(0, Champion_Base.Count);
		}

		return temp_int;
	}

    IEnumerator WaitForPVP()
    {
        // The float overload includes both ends, so the fake search lasts 1 to 4 seconds.
        yield return new WaitForSeconds(UnityEngine.Random.Range(1f, 4f));

        // A cancel during the wait clears bSearchingPlayer, which stops the match from being
        // announced.
        if (bSearchingPlayer)
            UIManager.uiManager.Matching_PVP();
    }

    /// <summary>
    /// The data comes from UploadPVPData's true-argument constructor, and the raw JSON overwrites
    /// whatever is in this player's slot for the current tier. The write task is not awaited or
    /// checked.
    /// </summary>
    public static void UploadPVPData()
    {
        UploadPVPData dataPvp = new UploadPVPData(true);
        userDataRef = FirebaseDatabase.DefaultInstance.GetReference("/UserData/" + pData.pvp_tier + "/" + nPVP_num);
        userDataRef.SetRawJsonValueAsync(JsonUtility.ToJson(dataPvp));
    }

    /// <summary>
    /// Uses unscaled time so the countdown continues while timeScale is 0. Because decrements stop
    /// once searchTime is at or below zero, MatchCanceled fires once per countdown.
    /// </summary>
    public void SearchingTimeCheck()
    {
        if (searchTime > 0)
        {
            searchTime -= Time.unscaledDeltaTime;

            if (searchTime <= 0)
            {
                EZ_PhotonNetwork.ez_network.MatchCanceled();
            }
        }
    }

    /// <summary>
    /// Started from Load and never stopped, so it saves every 60 seconds for as long as this
    /// persistent object lives.
    /// </summary>
    IEnumerator AutoSave()
	{
		while (true)
		{
			yield return new WaitForSeconds(60f);
			PlayerData.Save();
		}
	}

	/// <summary>
	/// Only the lists are emptied. The GameObjects they referenced are neither destroyed nor
	/// deactivated here.
	/// </summary>
	public static void ListClear()
	{
		loadedObject.Clear();
		DamageLabel_Pool.Clear();
		Notice_Pool.Clear();
	}

	/// <summary>
	/// Reconciles the loaded save with the catalog. A new save gets champion 0. Item_Data is
	/// rebuilt by type, and each saved item array is resized to the catalog count so that items
	/// added to the XML get new entries and removed ones are cut off. Must run before
	/// CheckAllItemStat, which assumes the arrays line up index for index.
	/// </summary>
	public static void SetChampionBaseStat()
	{
		if (pData.Champs.Count == 0)
		{
			ChampionInfo ChampInfo = new ChampionInfo(0);
			pData.Champs.Add(ChampInfo);
		}

		for (int i = 0; i < Item_Data.Length; i++)
		{
			Item_Data[i] = SetSameTypeItemList(i);
		}

		// The array always ends up with exactly 5 slots. Old flags are kept, and the bool overload
		// needs the old length to be 5 or less, because it copies every old entry.
		if (pData.RecommendGame == null)
			pData.RecommendGame = new bool[5];
		else
			pData.RecommendGame = AddArrayData(pData.RecommendGame, 5);

		if (pData.Items_AD == null)
			pData.Items_AD = new Item[Item_Data[0].Count];
		else
			pData.Items_AD = AddArrayData(pData.Items_AD, Item_Data[0].Count);

		if (pData.Items_AP == null)
			pData.Items_AP = new Item[Item_Data[1].Count];
		else
			pData.Items_AP = AddArrayData(pData.Items_AP, Item_Data[1].Count);

		if (pData.Items_Armors == null)
			pData.Items_Armors = new Item[Item_Data[2].Count];
		else
			pData.Items_Armors = AddArrayData(pData.Items_Armors, Item_Data[2].Count);

		if (pData.Items_Acc == null)
			pData.Items_Acc = new Item[Item_Data[3].Count];
		else
			pData.Items_Acc = AddArrayData(pData.Items_Acc, Item_Data[3].Count);
		
		// Level 0 means not usable: SetChamp skips such items. The light version sets every item
		// to level 1. Otherwise only tier-0 items that are still at 0 are raised to 1, and all
		// other levels are kept.
		for (int i = 0; i < pData.Items_AD.Length; i++)
		{
			if (pData.Items_AD[i] == null)
			{
				pData.Items_AD[i] = new Item(0, i, Item_Data[0][i].tier);
			}

            if (global.isLightVersion)
            {
                pData.Items_AD[i].level = 1;
            }
			else if (pData.Items_AD[i].tier == 0 && pData.Items_AD[i].level == 0)
			{
				pData.Items_AD[i].level = 1;
			}
		}
		for (int i = 0; i < pData.Items_AP.Length; i++)
		{
			if (pData.Items_AP[i] == null)
			{
				pData.Items_AP[i] = new Item(1, i, Item_Data[1][i].tier);
			}

            if (global.isLightVersion)
            {
                pData.Items_AP[i].level = 1;
            }
            else if (pData.Items_AP[i].tier == 0 && pData.Items_AP[i].level == 0)
			{
				pData.Items_AP[i].level = 1;
			}
		}
		for (int i = 0; i < pData.Items_Armors.Length; i++)
		{
			if (pData.Items_Armors[i] == null)
			{
				pData.Items_Armors[i] = new Item(2, i, Item_Data[2][i].tier);
			}

            if (global.isLightVersion)
            {
                pData.Items_Armors[i].level = 1;
            }
            else if (pData.Items_Armors[i].tier == 0 && pData.Items_Armors[i].level == 0)
			{
				pData.Items_Armors[i].level = 1;
			}
		}
		for (int i = 0; i < pData.Items_Acc.Length; i++)
		{
			if (pData.Items_Acc[i] == null)
			{
				pData.Items_Acc[i] = new Item(3, i, Item_Data[3][i].tier);
			}

            if (global.isLightVersion)
            {
                pData.Items_Acc[i].level = 1;
            }
            else if (pData.Items_Acc[i].tier == 0 && pData.Items_Acc[i].level == 0)
			{
				pData.Items_Acc[i].level = 1;
			}
		}
	}

	/// <summary>
	/// Linear search over AllItem by type and index. Returns null when there is no match.
	/// </summary>
	public static ItemData PickItemData(Item item)
	{
		ItemData rtn = null;
		for (int i = 0; i < AllItem.Count; i++)
		{
			if (AllItem[i].type == item.type && AllItem[i].index == item.index)
			{
				rtn = AllItem[i];
				break;
			}
		}
		return rtn;
	}

	/// <summary>
	/// Keeps AllItem order, so each list follows its XML file's row order and the position in the
	/// list equals the row position.
	/// </summary>
	public static List<ItemData> SetSameTypeItemList(int type)
	{
		List<ItemData> list = new List<ItemData>();
		for (int i = 0; i < AllItem.Count; i++)
		{
			if (AllItem[i].type == type)
			{
				list.Add(AllItem[i]);
			}
		}

		return list;
	}

    /// <summary>
    /// Copies every old entry into a new array of the requested length, so the requested length
    /// must be at least the old one.
    /// </summary>
    static bool[] AddArrayData(bool[] array, int _length)
	{
		bool[] temp_Array = new bool[_length];

		for (int i = 0; i < array.Length; i++)
		{
			temp_Array[i] = array[i];
		}

		return temp_Array;
    }

    static Champion[] AddArrayData(Champion[] array, int _length)
	{
		Champion[] temp_Array = new Champion[_length];

		for (int i = 0; i < array.Length; i++)
		{
			temp_Array[i] = array[i];
		}

		return temp_Array;
	}

	/// <summary>
	/// Copies min(old, new) entries. Extra slots stay null, and SetChampionBaseStat fills them
	/// afterwards.
	/// </summary>
	static Item[] AddArrayData(Item[] array, int _length)
	{
		Item[] temp_Array = new Item[_length];

		if (array.Length > _length)
		{
			for (int i = 0; i < _length; i++)
			{
				temp_Array[i] = array[i];
			}
		}
		else
		{
			for (int i = 0; i < array.Length; i++)
			{
				temp_Array[i] = array[i];
			}
		}

		return temp_Array;
	}

	//*******************************
	// SFX
	//*******************************

	public static void SoundLoad()
	{
		// Loads every asset under Audio. Anything that is not an AudioClip becomes a null entry
		// but still takes up a position in sfx.
		UnityEngine.Object[] results = Resources.LoadAll("Audio");
		for (int i = 0; i < results.Length; i++)
		{
			AudioClip clip = results[i] as AudioClip;
			sfx.Add(clip);
		}

		SoundManager.SetVolumes();
	}

    //*******************************
    // Save in iCloud
    //*******************************

    public void Save_iCloud()
    {
        StartCoroutine(SaveTo_iCloud());
    }

    /// <summary>
    /// Writes the whole PlayerData as JSON to the PlayerData_BackUp PlayerPrefs key, then after one
    /// second hides the loading overlay and shows notice string 30.
    /// </summary>
    IEnumerator SaveTo_iCloud()
    {
        PlayerData t_Data = pData;

        PlayerPrefs.SetString("PlayerData_BackUp", JsonUtility.ToJson(t_Data));
        PlayerPrefs.Save();

        yield return new WaitForSeconds(1f);

        UIManager.uiManager.Loading.SetActive(false);

        SetNoticeAlarm(Strings[30].text);
    }

    //*******************************
    // LoadXML
    //*******************************

    public static void LoadStrings()
	{
        Strings = String_Reader.LoadXMLText("Strings");
        ChampName = String_Reader.LoadXMLText("ChampName");
        AD_Description = String_Reader.LoadXMLText("AD_Description");
        AP_Description = String_Reader.LoadXMLText("AP_Description");
        Armor_Description = String_Reader.LoadXMLText("Armor_Description");
        Acc_Description = String_Reader.LoadXMLText("Acc_Description");
        Skill_Description = String_Reader.LoadXMLText("Skill_Description");
        SkillName = String_Reader.LoadXMLText("SkillName");
		BoxName = String_Reader.LoadXMLText("BoxName");
        AD_Name = String_Reader.LoadXMLText("AD_Name");
        AP_Name = String_Reader.LoadXMLText("AP_Name");
        Armor_Name = String_Reader.LoadXMLText("Armor_Name");
        Acc_Name = String_Reader.LoadXMLText("Acc_Name");
        RecommendGame = String_Reader.LoadXMLText("RecommendGame");
        RecommendDescript = String_Reader.LoadXMLText("RecommendDescript");
    }

	/// <summary>
	/// Loads effect, UI, champion and creature prefabs from Resources. Resources.Load returns null
	/// for a missing path, and the as-casts keep that null without throwing.
	/// </summary>
	public static void LoadObjects()
	{
		Leblanc_Q_Hit = Resources.Load("Prefabs/Effects/Leblanc_Q_Hit") as GameObject;
		Leblanc_Q_Hit_R = Resources.Load("Prefabs/Effects/Leblanc_Q_Hit_R") as GameObject;
		Leblanc_W_Hit = Resources.Load("Prefabs/Effects/Leblanc_W_Hit") as GameObject;
		Leblanc_W_Hit_R = Resources.Load("Prefabs/Effects/Leblanc_W_Hit_R") as GameObject;

		// This field loads the shared HitEffect prefab rather than a champion-specific path.
		Ezreal_Q_Hit = Resources.Load("Prefabs/Effects/HitEffect") as GameObject;
		Ezreal_W_Hit = Resources.Load("Prefabs/Effects/Ezreal_W_Hit") as GameObject;
		Ezreal_R_Hit = Resources.Load("Prefabs/Effects/Ezreal_R_Hit") as GameObject;

		Kennen_Skill_Hit = Resources.Load("Prefabs/Effects/Kennen_Q_Hit") as GameObject;
		Kennen_R_Hit = Resources.Load("Prefabs/Effects/Kennen_R_Hit") as GameObject;

		Lucian_Q_Hit = Resources.Load("Prefabs/Effects/Lucian_Q_Hit") as GameObject;
		Lucian_Passive_Hit = Resources.Load("Prefabs/Effects/Lucian_PassiveHit") as GameObject;
		Lucian_R_Hit = Resources.Load("Prefabs/Effects/Lucian_R_Hit") as GameObject;

		Ahri_Q_Hit = Resources.Load("Prefabs/Effects/Ahri_Q_Hit") as GameObject;
		Ahri_W_Hit = Resources.Load("Prefabs/Effects/Ahri_W_Hit") as GameObject;
		Ahri_E_Hit = Resources.Load("Prefabs/Effects/Ahri_E_Hit") as GameObject;

		Vayne_Q_Hit = Resources.Load("Prefabs/Effects/Vayne_Q_Hit") as GameObject;
		Vayne_QStack_Hit = Resources.Load("Prefabs/Effects/Vayne_QStack_Hit") as GameObject;
		Vayne_W_Hit = Resources.Load("Prefabs/Effects/Vayne_W_Hit") as GameObject;

		Yasuo_Q_Hit = Resources.Load("Prefabs/Effects/Yasuo_Q_Hit") as GameObject;
		Yasuo_R_Hit = Resources.Load("Prefabs/Effects/Yasuo_R_Hit") as GameObject;

		Equip_Item_Slot = Resources.Load("Prefabs/UI_Prefabs/Item") as GameObject;

		DamageLabel_Obj = Resources.Load("Prefabs/UI_Prefabs/DamageLabel") as GameObject;

		Notice_Obj = Resources.Load("Prefabs/UI_Prefabs/Notice") as GameObject;

		Popup_Warning = Resources.Load("Prefabs/UI_Prefabs/Popup_Warning") as GameObject;

		// The array is sized by the champion count but seven slots are written, so ChampionBase
		// must have at least seven rows, and slot order must match the champion index order of its
		// rows.
		Characters = new GameObject[Champion_Base.Count];
		Characters[0] = Resources.Load("Ezreal_1") as GameObject;
		Characters[1] = Resources.Load("Leblanc_1") as GameObject;
		Characters[2] = Resources.Load("Lucian_1") as GameObject;
		Characters[3] = Resources.Load("Kennen_1") as GameObject;
		Characters[4] = Resources.Load("Vayne_1") as GameObject;
		Characters[5] = Resources.Load("Ahri_1") as GameObject;
		Characters[6] = Resources.Load("Yasuo_1") as GameObject;

		Creatures = new GameObject[3];
		Creatures[0] = Resources.Load("RockCrab") as GameObject;
		Creatures[1] = Resources.Load("Red_Buff") as GameObject;
		Creatures[2] = Resources.Load("BlueGolem") as GameObject;
	}

	/// <summary>
	/// PlayerData.Load may finish later, so the rest of the setup waits in WaitingForLoad.
	/// </summary>
	void LoadData()
	{
		PlayerData.Load();
		StartCoroutine(WaitingForLoad());
	}

	IEnumerator WaitingForLoad()
	{
		// Polls once per frame. If loading never sets bLoaded, setup and the scene change never
		// happen.
		while (PlayerData.bLoaded == false)
		{
			yield return null;
		}

        for (int i = 0; i < pData.Champs.Count; i++)
		{
            // Any champion with a farming MMR of zero or below is reset to 1000.
            if (pData.Champs[i].farming_mmr <= 0)
            {
                pData.Champs[i].farming_mmr = 1000;
            }
		}

        if (pData.bReset_IOS == false)
            pData.bReset_IOS = true;

		// These must run in this order. Item_Data and the saved arrays must line up before item
		// levels are copied, and both must be set before the selected champion's stats are built.
		SetChampionBaseStat();
		CheckAllItemStat();

		MySelectedChampion = pData.GetMySelectedChampion(pData.selected_champ);

        SetMyChampion();

		CheckOfflineTime();

		// A save without an AI opponent gets one with a random champion at the stored AI rating.
		if (pData.AI == null)
		{
			int champ = UnityEngine.Random.Range(0, Champion_Base.Count);
			pData.AI = SetAI(champ, pData.ai_rating);
		}

		StartCoroutine(Load());
	}

	public static void SetMyChampion()
	{
		ChampionInfo temp = MySelectedChampion;
		// The player's own champion always gets rating 0. Only the selected skin, level, skill
		// levels and equipped items are taken from the saved champion info.
		MyChampion = SetChamp(pData.selected_champ, temp.selected_skin, temp.level, temp.skill_levels, temp.equip, 0);
	}

	/// <summary>
	/// Packs every item with a nonzero level into the front equip slots, in input order. There must
	/// be no more such items than equip slots, and skillLevels must be at least as long as the
	/// champion's skill array. CheckChampionStat runs last so it sees the index, level and items.
	/// </summary>
	public static Champion SetChamp(int champNum, int skinNum, int level, int[] skillLevels, Item[] items, int rating)
	{
		Champion temp = new Champion();
		int equipCount = 0;
		for (int i = 0; i < items.Length; i++)
		{
			if (items[i].level != 0)
			{
				temp.equip[equipCount] = SetItem(items[i]);
				equipCount++;
			}
		}

		for (int i = 0; i < temp.skillLevel.Length; i++)
		{
			temp.skillLevel[i] = skillLevels[i];
		}

		temp.index = champNum;
		temp.level = level;
		temp.skin = skinNum;
		temp.rating = rating;
		temp.CheckChampionStat();
		return temp;
	}

	/// <summary>
	/// Each of the four item arrays must have at least 6 entries, one per built item.
	/// </summary>
	public static void SetEnemyChampData(int champNum, int skinNum, int level, int[] items_type, int[] items_index, int[] items_levels, int[] skill_levels, int rating)
	{
		Item[] t_items = new Item[6];
		for (int i = 0; i < t_items.Length; i++)
		{
			t_items[i] = new Item();
			t_items[i].type = items_type[i];
			t_items[i].index = items_index[i];
			t_items[i].level = items_levels[i];
		}

		EnemyChampion = SetChamp(champNum, skinNum, level, skill_levels, t_items, rating);
	}

	/// <summary>
	/// Returns a fresh ItemData copied from the catalog entry plus the saved level, so SetStat
	/// changes the copy and not Item_Data.
	/// </summary>
	public static ItemData SetItem(Item item)
	{
		ItemData rtnNewItem = new ItemData();

		int type = item.type;
		int index = item.index;

		rtnNewItem.type = Item_Data[type][index].type;
		rtnNewItem.name = Item_Data[type][index].name;
		rtnNewItem.index = Item_Data[type][index].index;
		rtnNewItem.tier = Item_Data[type][index].tier;
		rtnNewItem.ap = Item_Data[type][index].ap;
		rtnNewItem.ad = Item_Data[type][index].ad;
		rtnNewItem.ad_defence = Item_Data[type][index].ad_defence;
		rtnNewItem.ap_defence = Item_Data[type][index].ap_defence;
		rtnNewItem.hp = Item_Data[type][index].hp;
		rtnNewItem.speed = Item_Data[type][index].speed;
		rtnNewItem.crit = Item_Data[type][index].crit;
		rtnNewItem.lifesteal = Item_Data[type][index].lifesteal;
		rtnNewItem.ap_pierce = Item_Data[type][index].ap_pierce;
		rtnNewItem.ad_pierce = Item_Data[type][index].ad_pierce;
		rtnNewItem.special = Item_Data[type][index].special;
		rtnNewItem.special_stat = Item_Data[type][index].special_stat;
		rtnNewItem.attackspeed = Item_Data[type][index].attackspeed;
		rtnNewItem.level = item.level;
		rtnNewItem.SetStat();

		return rtnNewItem;
	}

	/// <summary>
	/// Writes each owned item's level into the shared catalog object and recomputes its stats.
	/// Because Item_Data and AllItem share these objects, both show the player's levels afterwards.
	/// </summary>
	public static void CheckAllItemStat()
	{
		for (int i = 0; i < Item_Data.Length; i++)
		{
			for (int j = 0; j < Item_Data[i].Count; j++)
			{
				Item_Data[i][j].level = GetMyItemListInfo(i)[j].level;
				Item_Data[i][j].SetStat();
			}
		}
	}

	/// <summary>
	/// Starts autosave, waits 3 seconds, then loads MainScene asynchronously, yielding each frame
	/// until it is done.
	/// </summary>
	IEnumerator Load()
	{
		StartCoroutine(AutoSave());

		yield return new WaitForSeconds(3f);

		AsyncOperation loadScene = SceneManager.LoadSceneAsync("MainScene");
		while (!loadScene.isDone)
		{
			float progress = loadScene.progress * 100;

			int pRounded = Mathf.RoundToInt(progress);
            yield return null;
		}
	}

	/// <summary>
	/// Each case parses one Resources XML file. Every child of the root must be an element, because
	/// the foreach casts each child node to XmlElement. Every attribute read must be present:
	/// GetAttribute returns an empty string when one is missing, and Convert throws on that.
	/// </summary>
	public static void LoadXML(int type)
	{
		TextAsset xmlText = null;
		XmlDocument xml = new XmlDocument();

		switch (type)
		{
			case 0:
				xmlText = (TextAsset)Resources.Load("XML/AD", typeof(TextAsset));
				xml.LoadXml(xmlText.text);

				XmlElement root1 = xml["AD"];
				foreach (XmlElement xe in root1.ChildNodes)
				{
					ItemData t = new ItemData();
					t.type = Convert.ToInt32(xe.GetAttribute("type"));
					t.index = Convert.ToInt32(xe.GetAttribute("index"));
					t.tier = Convert.ToInt32(xe.GetAttribute("tier"));
					// Only the AD file scales ad, by 1.3 and rounded; for example 10 becomes 13.
					// The origin copy applies the same scaling.
					t.ad = Mathf.RoundToInt(Convert.ToInt32(xe.GetAttribute("ad")) * 1.3f);
					t.ap = Convert.ToInt32(xe.GetAttribute("ap"));
					t.ad_defence = Convert.ToInt32(xe.GetAttribute("ad_defence"));
					t.ap_defence = Convert.ToInt32(xe.GetAttribute("ap_defence"));
					t.hp = Convert.ToInt32(xe.GetAttribute("hp"));
					// Float attributes are parsed with the invariant culture, so a value like 0.5
					// reads the same on devices whose locale uses a comma as the decimal
					// separator.
					t.speed = Convert.ToSingle(xe.GetAttribute("speed"), CultureInfo.InvariantCulture);
					t.crit = Convert.ToInt32(xe.GetAttribute("crit"));
					t.cooltime = Convert.ToSingle(xe.GetAttribute("cooltime"), CultureInfo.InvariantCulture);
					t.lifesteal = Convert.ToSingle(xe.GetAttribute("lifesteal"), CultureInfo.InvariantCulture);
					t.ap_pierce = Convert.ToInt32(xe.GetAttribute("ap_pierce"));
					t.ad_pierce = Convert.ToInt32(xe.GetAttribute("ad_pierce"));
					t.special = Convert.ToBoolean(xe.GetAttribute("special"));
					t.special_stat = Convert.ToSingle(xe.GetAttribute("special_stat"), CultureInfo.InvariantCulture);
					t.price = Convert.ToInt32(xe.GetAttribute("price"));
					// The AD file is the only item file that reads attackspeed.
					t.attackspeed = Convert.ToSingle(xe.GetAttribute("attackspeed"), CultureInfo.InvariantCulture);

					// The row's index attribute selects the localized name, so every index must be
					// within the name table loaded by LoadStrings.
					t.name = AD_Name[t.index].text;

					AllItem.Add(t);

					// Parsed a second time into a separate object, so later level changes on the
					// AllItem entry leave the origin copy unchanged.
					ItemData t_origin = new ItemData();
					t_origin.type = Convert.ToInt32(xe.GetAttribute("type"));
					t_origin.index = Convert.ToInt32(xe.GetAttribute("index"));
					t_origin.tier = Convert.ToInt32(xe.GetAttribute("tier"));
					t_origin.ad = Mathf.RoundToInt(Convert.ToInt32(xe.GetAttribute("ad")) * 1.3f);
					t_origin.ap = Convert.ToInt32(xe.GetAttribute("ap"));
					t_origin.ad_defence = Convert.ToInt32(xe.GetAttribute("ad_defence"));
					t_origin.ap_defence = Convert.ToInt32(xe.GetAttribute("ap_defence"));
					t_origin.hp = Convert.ToInt32(xe.GetAttribute("hp"));
					t_origin.speed = Convert.ToSingle(xe.GetAttribute("speed"), CultureInfo.InvariantCulture);
					t_origin.crit = Convert.ToInt32(xe.GetAttribute("crit"));
					t_origin.cooltime = Convert.ToSingle(xe.GetAttribute("cooltime"), CultureInfo.InvariantCulture);
					t_origin.lifesteal = Convert.ToSingle(xe.GetAttribute("lifesteal"), CultureInfo.InvariantCulture);
					t_origin.ap_pierce = Convert.ToInt32(xe.GetAttribute("ap_pierce"));
					t_origin.ad_pierce = Convert.ToInt32(xe.GetAttribute("ad_pierce"));
					t_origin.special = Convert.ToBoolean(xe.GetAttribute("special"));
					t_origin.special_stat = Convert.ToSingle(xe.GetAttribute("special_stat"), CultureInfo.InvariantCulture);
					t_origin.price = Convert.ToInt32(xe.GetAttribute("price"));
					t_origin.attackspeed = Convert.ToSingle(xe.GetAttribute("attackspeed"), CultureInfo.InvariantCulture);

					t_origin.name = AD_Name[t_origin.index].text;

					Item_Data_Origin[0].Add(t_origin);
				}
				break;

			case 1:
				xmlText = (TextAsset)Resources.Load("XML/AP", typeof(TextAsset));
				xml.LoadXml(xmlText.text);

				XmlElement root2 = xml["AP"];
				foreach (XmlElement xe in root2.ChildNodes)
				{
					ItemData t = new ItemData();
					t.type = Convert.ToInt32(xe.GetAttribute("type"));
					t.index = Convert.ToInt32(xe.GetAttribute("index"));
					t.tier = Convert.ToInt32(xe.GetAttribute("tier"));
					t.ad = Convert.ToInt32(xe.GetAttribute("ad"));
					t.ap = Convert.ToInt32(xe.GetAttribute("ap"));
					t.ad_defence = Convert.ToInt32(xe.GetAttribute("ad_defence"));
					t.ap_defence = Convert.ToInt32(xe.GetAttribute("ap_defence"));
					t.hp = Convert.ToInt32(xe.GetAttribute("hp"));
					t.speed = Convert.ToSingle(xe.GetAttribute("speed"), CultureInfo.InvariantCulture);
					t.crit = Convert.ToInt32(xe.GetAttribute("crit"));
					t.cooltime = Convert.ToSingle(xe.GetAttribute("cooltime"), CultureInfo.InvariantCulture);
					t.lifesteal = Convert.ToSingle(xe.GetAttribute("lifesteal"), CultureInfo.InvariantCulture);
					t.ap_pierce = Convert.ToInt32(xe.GetAttribute("ap_pierce"));
					t.ad_pierce = Convert.ToInt32(xe.GetAttribute("ad_pierce"));
					t.special = Convert.ToBoolean(xe.GetAttribute("special"));
					t.special_stat = Convert.ToSingle(xe.GetAttribute("special_stat"), CultureInfo.InvariantCulture);
					t.price = Convert.ToInt32(xe.GetAttribute("price"));

					t.name = AP_Name[t.index].text;

					AllItem.Add(t);

					ItemData t_origin = new ItemData();
					t_origin.type = Convert.ToInt32(xe.GetAttribute("type"));
					t_origin.index = Convert.ToInt32(xe.GetAttribute("index"));
					t_origin.tier = Convert.ToInt32(xe.GetAttribute("tier"));
					t_origin.ad = Convert.ToInt32(xe.GetAttribute("ad"));
					t_origin.ap = Convert.ToInt32(xe.GetAttribute("ap"));
					t_origin.ad_defence = Convert.ToInt32(xe.GetAttribute("ad_defence"));
					t_origin.ap_defence = Convert.ToInt32(xe.GetAttribute("ap_defence"));
					t_origin.hp = Convert.ToInt32(xe.GetAttribute("hp"));
					t_origin.speed = Convert.ToSingle(xe.GetAttribute("speed"), CultureInfo.InvariantCulture);
					t_origin.crit = Convert.ToInt32(xe.GetAttribute("crit"));
					t_origin.cooltime = Convert.ToSingle(xe.GetAttribute("cooltime"), CultureInfo.InvariantCulture);
					t_origin.lifesteal = Convert.ToSingle(xe.GetAttribute("lifesteal"), CultureInfo.InvariantCulture);
					t_origin.ap_pierce = Convert.ToInt32(xe.GetAttribute("ap_pierce"));
					t_origin.ad_pierce = Convert.ToInt32(xe.GetAttribute("ad_pierce"));
					t_origin.special = Convert.ToBoolean(xe.GetAttribute("special"));
					t_origin.special_stat = Convert.ToSingle(xe.GetAttribute("special_stat"), CultureInfo.InvariantCulture);
					t_origin.price = Convert.ToInt32(xe.GetAttribute("price"));

					t_origin.name = AP_Name[t_origin.index].text;

					Item_Data_Origin[1].Add(t_origin);
				}
				break;

			case 2:
				xmlText = (TextAsset)Resources.Load("XML/Armor", typeof(TextAsset));
				xml.LoadXml(xmlText.text);

				XmlElement root3 = xml["Armor"];
				foreach (XmlElement xe in root3.ChildNodes)
				{
					ItemData t = new ItemData();
					t.type = Convert.ToInt32(xe.GetAttribute("type"));
					t.index = Convert.ToInt32(xe.GetAttribute("index"));
					t.tier = Convert.ToInt32(xe.GetAttribute("tier"));
					t.ad = Convert.ToInt32(xe.GetAttribute("ad"));
					t.ap = Convert.ToInt32(xe.GetAttribute("ap"));
					t.ad_defence = Convert.ToInt32(xe.GetAttribute("ad_defence"));
					t.ap_defence = Convert.ToInt32(xe.GetAttribute("ap_defence"));
					t.hp = Convert.ToInt32(xe.GetAttribute("hp"));
					t.speed = Convert.ToSingle(xe.GetAttribute("speed"), CultureInfo.InvariantCulture);
					t.crit = Convert.ToInt32(xe.GetAttribute("crit"));
					t.cooltime = Convert.ToSingle(xe.GetAttribute("cooltime"), CultureInfo.InvariantCulture);
					t.lifesteal = Convert.ToSingle(xe.GetAttribute("lifesteal"), CultureInfo.InvariantCulture);
					t.ap_pierce = Convert.ToInt32(xe.GetAttribute("ap_pierce"));
					t.ad_pierce = Convert.ToInt32(xe.GetAttribute("ad_pierce"));
					t.special = Convert.ToBoolean(xe.GetAttribute("special"));
					t.special_stat = Convert.ToSingle(xe.GetAttribute("special_stat"), CultureInfo.InvariantCulture);
					t.price = Convert.ToInt32(xe.GetAttribute("price"));

					t.name = Armor_Name[t.index].text;

					AllItem.Add(t);

					ItemData t_origin = new ItemData();
					t_origin.type = Convert.ToInt32(xe.GetAttribute("type"));
					t_origin.index = Convert.ToInt32(xe.GetAttribute("index"));
					t_origin.tier = Convert.ToInt32(xe.GetAttribute("tier"));
					t_origin.ad = Convert.ToInt32(xe.GetAttribute("ad"));
					t_origin.ap = Convert.ToInt32(xe.GetAttribute("ap"));
					t_origin.ad_defence = Convert.ToInt32(xe.GetAttribute("ad_defence"));
					t_origin.ap_defence = Convert.ToInt32(xe.GetAttribute("ap_defence"));
					t_origin.hp = Convert.ToInt32(xe.GetAttribute("hp"));
					t_origin.speed = Convert.ToSingle(xe.GetAttribute("speed"), CultureInfo.InvariantCulture);
					t_origin.crit = Convert.ToInt32(xe.GetAttribute("crit"));
					t_origin.cooltime = Convert.ToSingle(xe.GetAttribute("cooltime"), CultureInfo.InvariantCulture);
					t_origin.lifesteal = Convert.ToSingle(xe.GetAttribute("lifesteal"), CultureInfo.InvariantCulture);
					t_origin.ap_pierce = Convert.ToInt32(xe.GetAttribute("ap_pierce"));
					t_origin.ad_pierce = Convert.ToInt32(xe.GetAttribute("ad_pierce"));
					t_origin.special = Convert.ToBoolean(xe.GetAttribute("special"));
					t_origin.special_stat = Convert.ToSingle(xe.GetAttribute("special_stat"), CultureInfo.InvariantCulture);
					t_origin.price = Convert.ToInt32(xe.GetAttribute("price"));

					t_origin.name = Armor_Name[t_origin.index].text;

					Item_Data_Origin[2].Add(t_origin);
				}
				break;

			case 3:
				xmlText = (TextAsset)Resources.Load("XML/Acc", typeof(TextAsset));
				xml.LoadXml(xmlText.text);

				XmlElement root4 = xml["Acc"];
				foreach (XmlElement xe in root4.ChildNodes)
				{
					ItemData t = new ItemData();
					t.type = Convert.ToInt32(xe.GetAttribute("type"));
					t.index = Convert.ToInt32(xe.GetAttribute("index"));
					t.tier = Convert.ToInt32(xe.GetAttribute("tier"));
					t.ad = Convert.ToInt32(xe.GetAttribute("ad"));
					t.ap = Convert.ToInt32(xe.GetAttribute("ap"));
					t.ad_defence = Convert.ToInt32(xe.GetAttribute("ad_defence"));
					t.ap_defence = Convert.ToInt32(xe.GetAttribute("ap_defence"));
					t.hp = Convert.ToInt32(xe.GetAttribute("hp"));
					t.speed = Convert.ToSingle(xe.GetAttribute("speed"), CultureInfo.InvariantCulture);
					t.crit = Convert.ToInt32(xe.GetAttribute("crit"));
					t.cooltime = Convert.ToSingle(xe.GetAttribute("cooltime"), CultureInfo.InvariantCulture);
					t.lifesteal = Convert.ToSingle(xe.GetAttribute("lifesteal"), CultureInfo.InvariantCulture);
					t.ap_pierce = Convert.ToInt32(xe.GetAttribute("ap_pierce"));
					t.ad_pierce = Convert.ToInt32(xe.GetAttribute("ad_pierce"));
					t.special = Convert.ToBoolean(xe.GetAttribute("special"));
					t.special_stat = Convert.ToSingle(xe.GetAttribute("special_stat"), CultureInfo.InvariantCulture);
					t.price = Convert.ToInt32(xe.GetAttribute("price"));

					t.name = Acc_Name[t.index].text;

					AllItem.Add(t);

					ItemData t_origin = new ItemData();
					t_origin.type = Convert.ToInt32(xe.GetAttribute("type"));
					t_origin.index = Convert.ToInt32(xe.GetAttribute("index"));
					t_origin.tier = Convert.ToInt32(xe.GetAttribute("tier"));
					t_origin.ad = Convert.ToInt32(xe.GetAttribute("ad"));
					t_origin.ap = Convert.ToInt32(xe.GetAttribute("ap"));
					t_origin.ad_defence = Convert.ToInt32(xe.GetAttribute("ad_defence"));
					t_origin.ap_defence = Convert.ToInt32(xe.GetAttribute("ap_defence"));
					t_origin.hp = Convert.ToInt32(xe.GetAttribute("hp"));
					t_origin.speed = Convert.ToSingle(xe.GetAttribute("speed"), CultureInfo.InvariantCulture);
					t_origin.crit = Convert.ToInt32(xe.GetAttribute("crit"));
					t_origin.cooltime = Convert.ToSingle(xe.GetAttribute("cooltime"), CultureInfo.InvariantCulture);
					t_origin.lifesteal = Convert.ToSingle(xe.GetAttribute("lifesteal"), CultureInfo.InvariantCulture);
					t_origin.ap_pierce = Convert.ToInt32(xe.GetAttribute("ap_pierce"));
					t_origin.ad_pierce = Convert.ToInt32(xe.GetAttribute("ad_pierce"));
					t_origin.special = Convert.ToBoolean(xe.GetAttribute("special"));
					t_origin.special_stat = Convert.ToSingle(xe.GetAttribute("special_stat"), CultureInfo.InvariantCulture);
					t_origin.price = Convert.ToInt32(xe.GetAttribute("price"));

					t_origin.name = Acc_Name[t_origin.index].text;

					Item_Data_Origin[3].Add(t_origin);
				}
				break;

			case 4:
				xmlText = (TextAsset)Resources.Load("XML/ChampionBase", typeof(TextAsset));
				xml.LoadXml(xmlText.text);

				XmlElement root5 = xml["ChampionBase"];
				int count5 = 0;
				foreach (XmlElement xe in root5.ChildNodes)
				{
					ChampionBaseStat t = new ChampionBaseStat();

					// The champion index is the row position, not an attribute, so reordering rows
					// changes which champion each index means.
					t.index = count5;
					t.price = Convert.ToInt32(xe.GetAttribute("price"));
					t.ad = Convert.ToInt32(xe.GetAttribute("ad"));
					t.ap = Convert.ToInt32(xe.GetAttribute("ap"));
					t.ad_defence = Convert.ToInt32(xe.GetAttribute("ad_defence"));
					t.ap_defence = Convert.ToInt32(xe.GetAttribute("ap_defence"));
					t.hp = Convert.ToInt32(xe.GetAttribute("hp"));
					t.speed = Convert.ToSingle(xe.GetAttribute("speed"), CultureInfo.InvariantCulture);
					t.crit = Convert.ToInt32(xe.GetAttribute("crit"));
					t.crit_d = Convert.ToSingle(xe.GetAttribute("crit_d"), CultureInfo.InvariantCulture);
					t.lifesteal = Convert.ToSingle(xe.GetAttribute("lifesteal"), CultureInfo.InvariantCulture);
					t.ap_pierce = Convert.ToInt32(xe.GetAttribute("ap_pierce"));
					t.ad_pierce = Convert.ToInt32(xe.GetAttribute("ad_pierce"));
					t.range = Convert.ToSingle(xe.GetAttribute("range"), CultureInfo.InvariantCulture);
					Champion_Base.Add(t);
					count5++;
				}
				break;

			case 5:
				xmlText = (TextAsset)Resources.Load("XML/SkillData", typeof(TextAsset));
				xml.LoadXml(xmlText.text);

				XmlElement root6 = xml["SkillData"];
				// Sized by the champion count. Every row's champ attribute must be below it, or
				// the Add call indexes past the array.
				Skill_Data = new List<SkillData>[Champion_Base.Count];
				for (int i = 0; i < Skill_Data.Length; i++)
				{
					Skill_Data[i] = new List<SkillData>();
				}

				foreach (XmlElement xe in root6.ChildNodes)
				{
					SkillData t = new SkillData();
					t.champNum = Convert.ToInt32(xe.GetAttribute("champ"));
					t.index = Convert.ToInt32(xe.GetAttribute("index"));
					t.AttackType = Convert.ToInt32(xe.GetAttribute("attacktype"));
					t.damage = Convert.ToInt32(xe.GetAttribute("damage"));
					t.ad_add = Convert.ToSingle(xe.GetAttribute("ad_add"), CultureInfo.InvariantCulture);
					t.ap_add = Convert.ToSingle(xe.GetAttribute("ap_add"), CultureInfo.InvariantCulture);
					t.increase = Convert.ToInt32(xe.GetAttribute("increase"));
					t.cooltime = Convert.ToSingle(xe.GetAttribute("cooltime"), CultureInfo.InvariantCulture);

					t.second_damage = Convert.ToInt32(xe.GetAttribute("second_damage"));
					t.second_ad_add = Convert.ToSingle(xe.GetAttribute("second_ad_add"), CultureInfo.InvariantCulture);
					t.second_ap_add = Convert.ToSingle(xe.GetAttribute("second_ap_add"), CultureInfo.InvariantCulture);
					t.second_increase = Convert.ToInt32(xe.GetAttribute("second_increase"));
					t.available_upgrade = Convert.ToBoolean(xe.GetAttribute("available_upgrade"));

					Skill_Data[t.champNum].Add(t);
				}
				break;

			case 6:
				xmlText = (TextAsset)Resources.Load("XML/BoxData", typeof(TextAsset));
				xml.LoadXml(xmlText.text);

				XmlElement root7 = xml["BoxData"];

				foreach (XmlElement xe in root7.ChildNodes)
				{
					BoxData t = new BoxData();

					t.tier = Convert.ToInt32(xe.GetAttribute("tier"));
					t.min_gold = Convert.ToInt32(xe.GetAttribute("min_gold"));
					t.max_gold = Convert.ToInt32(xe.GetAttribute("max_gold"));
					t.tier_0_amount = Convert.ToInt32(xe.GetAttribute("tier_0_amount"));
					t.tier_1_amount = Convert.ToInt32(xe.GetAttribute("tier_1_amount"));
					t.tier_2_amount = Convert.ToInt32(xe.GetAttribute("tier_2_amount"));
					t.skill_chance = Convert.ToInt32(xe.GetAttribute("skill_chance"));
					t.skill_amount = Convert.ToInt32(xe.GetAttribute("skill_amount"));
					t.rp_chance = Convert.ToInt32(xe.GetAttribute("rp_chance"));
					t.timer = Convert.ToInt32(xe.GetAttribute("timer"));
					t.price = Convert.ToInt32(xe.GetAttribute("price"));
					t.tier_1_chance = Convert.ToInt32(xe.GetAttribute("tier_1_chance"));
					t.tier_2_chance = Convert.ToInt32(xe.GetAttribute("tier_2_chance"));
					Box_Data.Add(t);
				}
				break;
		}
	}

	/// <summary>
	/// Both fields are set before OpenUI activates the panel, so the panel sees the box tier when
	/// it opens.
	/// </summary>
	public static void OpenBox(int tier)
	{
		UIManager.uiManager.GetItem_Panel.GetComponent<GetItemPanel>().bAD = true;
		UIManager.uiManager.GetItem_Panel.GetComponent<GetItemPanel>().boxTier = tier;
		OpenUI(UIManager.uiManager.GetItem_Panel);
	}

	/// <summary>
	/// Rerolls random skill indexes until one allows upgrades. Loops forever if the champion has no
	/// upgradable skill.
	/// </summary>
	public static int GetAvailableSkillIndex(int champNum, int num)
	{
		while (Skill_Data[champNum][num].available_upgrade == false)
		{
			num = UnityEngine.Random.Range(0, Skill_Data[champNum].Count);
		}

		return num;
	}

	/// <summary>
	/// Draws random catalog items until one has the requested tier; starting the dummy at tier 999
	/// forces the first draw. The matching owned Item gains amount cards and is returned. Some item
	/// must have that tier, and its type must be 0 to 3.
	/// </summary>
	public static Item GetSameTierCard(int tier, int amount)
	{

		int index = 0;

		ItemData temp = new ItemData();
		temp.tier = 999;

		while (temp.tier != tier)
		{
			index = UnityEngine.Random.Range(0, AllItem.Count);
			temp = AllItem[index];
		}

		Item temp2 = null;
		switch (temp.type)
		{
			case 0:
				temp2 = pData.Items_AD[temp.index];
				break;
			case 1:
				temp2 = pData.Items_AP[temp.index];
				break;
			case 2:
				temp2 = pData.Items_Armors[temp.index];
				break;
			case 3:
				temp2 = pData.Items_Acc[temp.index];
				break;
		}

		temp2.currentCard += amount;
		return temp2;
	}

	/// <summary>
	/// Except for champions 0 and 2, the requested type is bent toward the champion's stronger
	/// stat: an AP request becomes AD when ad &gt; ap, and an AD request becomes AP when ap &gt;
	/// ad. Armor and Acc requests are never changed.
	/// </summary>
	public static ItemData GetAI_Item(int tier, int type, int rating, Champion c)
	{
		int index = 0;

		ItemData temp = new ItemData();
		temp.tier = 999;

		if (c.index != 0 && c.index != 2)
		{
			if (c.ad > c.ap)
			{
				if (type == 1)
				{
					type = 0;
				}
			}
			else if (c.ap > c.ad)
			{
				if (type == 0)
				{
					type = 1;
				}
			}
		}

		// Copies catalog fields into a fresh object on each draw until the tier matches, so the
		// catalog entry is never modified. The loop never ends if the type has no item of that
		// tier.
		while (temp.tier != tier)
		{
			index = UnityEngine.Random.Range(0, Item_Data[type].Count);
			temp.type = Item_Data[type][index].type;
			temp.name = Item_Data[type][index].name;
			temp.index = Item_Data[type][index].index;
			temp.tier = Item_Data[type][index].tier;
			temp.ap = Item_Data[type][index].ap;
			temp.ad = Item_Data[type][index].ad;
			temp.ad_defence = Item_Data[type][index].ad_defence;
			temp.ap_defence = Item_Data[type][index].ap_defence;
			temp.hp = Item_Data[type][index].hp;
			temp.speed = Item_Data[type][index].speed;
			temp.crit = Item_Data[type][index].crit;
			temp.lifesteal = Item_Data[type][index].lifesteal;
			temp.ap_pierce = Item_Data[type][index].ap_pierce;
			temp.ad_pierce = Item_Data[type][index].ad_pierce;
			temp.special = Item_Data[type][index].special;
			temp.attackspeed = Item_Data[type][index].attackspeed;
			temp.special_stat = Item_Data[type][index].special_stat;
		}


		// The level grows by one per 400 rating above 1000 and is clamped to 1..item_MaxLevel. For
		// example, 2000 gives ceil(2.5) = 3, and 900 gives ceil(-0.25) = 0, which is raised to 1.
		int level = Mathf.CeilToInt((rating - 1000) * 0.0025f);
		if (level > item_MaxLevel)
		{
			level = item_MaxLevel;
		}
		if (level < 1)
		{
			level = 1;
		}

        if (global.isLightVersion)
        {
            level = 1;
        }

		temp.level = level;

		temp.SetStat();

		return temp;
	}

	/// <summary>
	/// Same type bending and random draw as GetAI_Item, but the level comes from the player's own
	/// item levels collected by SetAIForPVP.
	/// </summary>
	public static ItemData GetAI_PVPItem(int tier, int type, Champion c)
	{
		int index = 0;

		ItemData temp = new ItemData();
		temp.tier = 999;

		if (c.index != 0 && c.index != 2)
		{
			if (c.ad > c.ap)
			{
				if (type == 1)
				{
					type = 0;
				}
			}
			else if (c.ap > c.ad)
			{
				if (type == 0)
				{
					type = 1;
				}
			}
		}

		while (temp.tier != tier)
		{
			index = UnityEngine.Random.Range(0, Item_Data[type].Count);
			temp.type = Item_Data[type][index].type;
			temp.name = Item_Data[type][index].name;
			temp.index = Item_Data[type][index].index;
			temp.tier = Item_Data[type][index].tier;
			temp.ap = Item_Data[type][index].ap;
			temp.ad = Item_Data[type][index].ad;
			temp.ad_defence = Item_Data[type][index].ad_defence;
			temp.ap_defence = Item_Data[type][index].ap_defence;
			temp.hp = Item_Data[type][index].hp;
			temp.speed = Item_Data[type][index].speed;
			temp.crit = Item_Data[type][index].crit;
			temp.lifesteal = Item_Data[type][index].lifesteal;
			temp.ap_pierce = Item_Data[type][index].ap_pierce;
			temp.ad_pierce = Item_Data[type][index].ad_pierce;
			temp.special = Item_Data[type][index].special;
			temp.attackspeed = Item_Data[type][index].attackspeed;
			temp.special_stat = Item_Data[type][index].special_stat;
		}


		int listCount = 0;
		int level = 1;
		// Takes a random pooled level L and removes it, then draws L-1, L or L+1 (the integer
		// Range excludes its upper bound). When the pool is empty the level stays 1.
		if (ai_item_levels.Count > 0)
		{
			listCount = UnityEngine.Random.Range(0, ai_item_levels.Count);
			level = UnityEngine.Random.Range((ai_item_levels[listCount] - 1), (ai_item_levels[listCount] + 2));
			ai_item_levels.RemoveAt(listCount);
		}

		// Levels above the cap are clamped. Levels below the player's PVP tier are redrawn from
		// tier-1..tier+1; at tier 0 that can give -1, which the next check raises to 1.
		if (level > item_MaxLevel)
		{
			level = item_MaxLevel;
		}
		else if (level < pData.pvp_tier)
		{
			level = UnityEngine.Random.Range((pData.pvp_tier - 1), (pData.pvp_tier + 2));
		}
		if (level < 1)
		{
			level = 1;
		}
		
		temp.level = level;

		// If the AI champion already holds an item with the same name, the new item takes that
		// item's level.
		for (int i = 0; i < c.equip.Length; i++)
		{
			if (c.equip[i] != null)
			{
				if (c.equip[i].name != string.Empty || c.equip[i].name != null)
				{
					if (temp.name == c.equip[i].name)
					{
						temp.level = c.equip[i].level;
					}
				}
			}
		}

		temp.SetStat();

		return temp;
	}

    /// <summary>
    /// Orders by tier, then price, then type. Sorting uses only the sign of the result, so
    /// returning 3, 2 or 1 is the same as returning 1.
    /// </summary>
    public class StatListComparer : IComparer<ItemData>
    {
        public StatListComparer() { }

        public int Compare(ItemData stat_a, ItemData stat_b)
        {
            // 티어가 다르면 티어 비교
            if (stat_a.tier > stat_b.tier)
                return 3;
            else if (stat_a.tier < stat_b.tier)
                return -3;

			if (stat_a.price > stat_b.price)
				return 2;
			else if (stat_a.price < stat_b.price)
				return -2;

            // 같은 tier 면서 type이 다를 경우
            if (stat_a.type > stat_b.type)
                return 1;
            else if (stat_a.type < stat_b.type)
                return -1;

            // 모두 같으면 0 반환
            return 0;
        }
    }

    /// <summary>
    /// Returns the same list instance, without reordering it.
    /// </summary>
    public static List<ItemData> SortingItemList(List<ItemData> list)
    {
        return list;
    }

    /// <summary>
    /// Adds one line per positive stat, using label strings 65 to 75. Speed, cooltime and lifesteal
    /// are stored as fractions: 0.15 prints as "15.0%". Zero and negative stats are left out.
    /// </summary>
    public static string CheckItemStat_String(ItemData item)
    {
        string RtnStat = string.Empty;

        if (item.ad > 0)
            RtnStat += Strings[65].text + " +" + item.ad + "\n";

        if (item.ap > 0)
            RtnStat += Strings[66].text + " +" + item.ap + "\n";

        if (item.ad_defence > 0)
            RtnStat += Strings[67].text + " +" + item.ad_defence + "\n";

        if (item.ap_defence > 0)
            RtnStat += Strings[68].text + " +" + item.ap_defence + "\n";

        if (item.hp > 0)
            RtnStat += Strings[69].text + " +" + item.hp + "\n";

        if (item.speed > 0)
            RtnStat += Strings[70].text + " +" + (item.speed * 100).ToString("N1") + "%\n";

        if (item.crit > 0)
            RtnStat += Strings[71].text + " +" + item.crit + "%\n";

        if (item.cooltime > 0)
            RtnStat += Strings[72].text + " +" + (item.cooltime * 100).ToString("N1") + "%\n";

        if (item.lifesteal > 0)
            RtnStat += Strings[73].text + " +" + (item.lifesteal * 100).ToString("N1") + "%\n";

        if (item.ap_pierce > 0)
            RtnStat += Strings[74].text + " +" + item.ap_pierce + "\n";

        if (item.ad_pierce > 0)
            RtnStat += Strings[75].text + " +" + item.ad_pierce + "\n";

        return RtnStat;
    }

	/// <summary>
	/// Fills the item's localized description with its special stat. For the listed AD and Armor
	/// indexes and for every AP item the stat is a fraction shown as a percentage (0.25 becomes
	/// 25); for other AD and Armor items and all Acc items it is rounded as-is.
	/// </summary>
	public static string CheckItemSpecialStat_String(ItemData item)
	{
		string rtn = string.Empty;
		float stat = 0;
		switch (item.type)
		{
			case 0:
				switch (item.index)
				{
						case 16:
						case 17:
						case 19:
						case 20:
						case 21:
						case 22:
						case 23:
						case 25:
						case 27:
						case 28:
						case 32:
						case 12:
						
					stat = Mathf.RoundToInt(item.special_stat * 100);
					break;

					default:
					stat = Mathf.RoundToInt(item.special_stat);
					break;
				}
				sb.Remove(0, sb.Length);
				rtn = sb.AppendFormat(AD_Description[item.index].text, stat).ToString();

				// AD items with attack speed get string 138 appended, formatted with the speed
				// times 100.
				if (item.attackspeed > 0)
				{
					sb.Remove(0, sb.Length);
					rtn += sb.AppendFormat(Strings[138].text, (item.attackspeed * 100));
				}
				break;

			case 1:
				stat = Mathf.RoundToInt(item.special_stat * 100);
				sb.Remove(0, sb.Length);
				rtn = sb.AppendFormat(AP_Description[item.index].text, stat).ToString();
				break;

			case 2:
				switch (item.index)
				{
						case 12:
						case 13:
						case 15:
						case 16:
						case 17:
						case 18:
						case 19:
						case 8:
						stat = Mathf.RoundToInt(item.special_stat * 100);
						break;

					default:
					stat = Mathf.RoundToInt(item.special_stat);
					break;
				}
				sb.Remove(0, sb.Length);
				rtn = sb.AppendFormat(Armor_Description[item.index].text, stat).ToString();
				break;

			case 3:

				stat = Mathf.RoundToInt(item.special_stat);
				sb.Remove(0, sb.Length);
				rtn = sb.AppendFormat(Acc_Description[item.index].text, stat).ToString();
				break;
		}

		return rtn;
	}

	/// <summary>
	/// Damage is the base plus increase times the selected champion's skill level; for example, 50
	/// + 10 × 3 = 80. The AD and AP parts are the champion's stat times the skill's ratio,
	/// truncated: 120 × 0.6 gives 72. The description row is champion × 4 + skill, so champion 2,
	/// skill 3 uses row 11.
	/// </summary>
	public static string GetSkillDescription(int skillIndex)
	{
		string rtn = string.Empty;
		int damage = Skill_Data[MyChampion.index][skillIndex].damage + (Skill_Data[MyChampion.index][skillIndex].increase * MySelectedChampion.skill_levels[skillIndex]);
		int damage_ad = (int)(MyChampion.ad * Skill_Data[MyChampion.index][skillIndex].ad_add);
		int damage_ap = (int)(MyChampion.ap * Skill_Data[MyChampion.index][skillIndex].ap_add);

		int second_damage = Skill_Data[MyChampion.index][skillIndex].second_damage + (Skill_Data[MyChampion.index][skillIndex].second_increase * MySelectedChampion.skill_levels[skillIndex]);
		int second_damage_ad = (int)(MyChampion.ad * Skill_Data[MyChampion.index][skillIndex].second_ad_add);
		int second_damage_ap = (int)(MyChampion.ap * Skill_Data[MyChampion.index][skillIndex].second_ap_add);

		sb.Remove(0, sb.Length);

		// Each case passes the values its description text expects. The argument order must match
		// the placeholders in the Skill_Description rows.
		switch (MyChampion.index)
		{
			case 0:
				rtn = sb.AppendFormat(Skill_Description[MyChampion.index * 4 + skillIndex].text, damage, damage_ad, damage_ap).ToString();
				break;

			case 1:
				rtn = sb.AppendFormat(Skill_Description[MyChampion.index * 4 + skillIndex].text, damage, damage_ap, second_damage, second_damage_ap).ToString();
				break;

			case 2:
				if (skillIndex == 0)
				{
					rtn = sb.AppendFormat(Skill_Description[MyChampion.index * 4 + skillIndex].text, damage, damage_ad).ToString();
				}
				else if (skillIndex == 1)
				{
					rtn = sb.AppendFormat(Skill_Description[MyChampion.index * 4 + skillIndex].text, damage, damage_ap).ToString();
				}
				else if (skillIndex == 2)
				{
					rtn = sb.AppendFormat(Skill_Description[MyChampion.index * 4 + skillIndex].text).ToString();
				}
				else if (skillIndex == 3)
				{
					// Heal is 20 + 5 × level; level 4 gives 40.
					int heal = (20 + (5 * MyChampion.skillLevel[skillIndex]));
					rtn = sb.AppendFormat(Skill_Description[MyChampion.index * 4 + skillIndex].text, heal, damage, damage_ad, damage_ap).ToString();
				}
				break;

			case 3:
				if (skillIndex == 2)
				{
					rtn = sb.AppendFormat(Skill_Description[MyChampion.index * 4 + skillIndex].text, damage).ToString();
				}
				else
				{
					rtn = sb.AppendFormat(Skill_Description[MyChampion.index * 4 + skillIndex].text, damage, damage_ap).ToString();
				}
				break;

			case 4:
				if (skillIndex == 2)
				{
					// The shown value starts at 50 at level 0 and rises by 5 per skill level.
					float stat = 0.5f + (0.05f * MyChampion.skillLevel[skillIndex]);
					int temp2 = (int)(stat * 100);
					rtn = sb.AppendFormat(Skill_Description[MyChampion.index * 4 + skillIndex].text, temp2).ToString();
				}
                else if (skillIndex == 3)
                {
                    rtn = sb.AppendFormat(Skill_Description[MyChampion.index * 4 + skillIndex].text, damage).ToString();
                }
				else
				{
					rtn = sb.AppendFormat(Skill_Description[MyChampion.index * 4 + skillIndex].text, damage, damage_ad).ToString();
				}
				break;

			case 5:
                if (skillIndex == 0)
                {
                    // The fifth argument uses integer division: level 12 gives 3 × (1 + 2) = 9.
                    // The last argument is 2.5% of AP, rounded, so 200 AP gives 5.
                    rtn = sb.AppendFormat(Skill_Description[MyChampion.index * 4 + skillIndex].text, damage, damage_ap, second_damage, second_damage_ap, (3 * (1 + MyChampion.level / 5)), Mathf.RoundToInt(MyChampion.ap * 0.025f)).ToString();
                }
				else if (skillIndex == 3)
				{
					rtn = sb.AppendFormat(Skill_Description[MyChampion.index * 4 + skillIndex].text).ToString();
				}
				else
				{
					rtn = sb.AppendFormat(Skill_Description[MyChampion.index * 4 + skillIndex].text, damage, damage_ap).ToString();
				}
				break;

			case 6:
                if (skillIndex == 1 || skillIndex == 2)
                {
                    rtn = sb.AppendFormat(Skill_Description[MyChampion.index * 4 + skillIndex].text).ToString();
                }
				else
				{
					rtn = sb.AppendFormat(Skill_Description[MyChampion.index * 4 + skillIndex].text, damage, damage_ad).ToString();
				}
				break;
		}

		return rtn;
	}

    /// <summary>
    /// Builds a PVP AI opponent that mirrors the player. The rating is the PVP rating plus -10..9,
    /// and the level is my.level-2 through my.level+1. Both level and skills are raised toward the
    /// player's PVP tier and floored at 0. The first CheckChampionStat lets GetAI_PVPItem compare
    /// the AI's ad and ap before any items are added.
    /// </summary>
    public static Champion SetAIForPVP(int index, Champion my)
    {
        Champion temp = new Champion();

        temp.index = index;
        temp.rating = pData.pvp_rating + UnityEngine.Random.Range(-10, 10);
        temp.level = UnityEngine.Random.Range((my.level - 2), (my.level + 2));

        // Both pools are emptied here. GetAI_PVPItem consumes the level pool.
        ai_item_levels.Clear();
		ai_item_tier.Clear();

        int t_rating = temp.rating;
        if (temp.level < pData.pvp_tier)
        {
			temp.level = UnityEngine.Random.Range((pData.pvp_tier - 1), (pData.pvp_tier + 2));
		}
        if (temp.level < 0)
        {
            temp.level = 0;
        }

        int skill_Max = 0;
        int skill_Min = 999;

        // The range covers every skill but the last. The last slot, index 3, is matched separately
        // against the player's own slot 3.
        for (int i = 0; i < my.skillLevel.Length - 1; i++)
        {
            if (my.skillLevel[i] > skill_Max)
            {
                skill_Max = my.skillLevel[i];
            }

            if (my.skillLevel[i] < skill_Min)
            {
                skill_Min = my.skillLevel[i];
            }
        }

        for (int i = 0; i < temp.skillLevel.Length; i++)
        {
			if (Skill_Data[temp.index][i].available_upgrade)
			{
				// Upgradable skills draw from min-1 through max+1 of the player's other skills.
				// Slot 3 draws from the player's slot 3 ± 1. Non-upgradable skills stay at 0.
				temp.skillLevel[i] = UnityEngine.Random.Range(skill_Min - 1, skill_Max + 2);

				if (i == 3)
				{
					temp.skillLevel[i] = UnityEngine.Random.Range(my.skillLevel[3] - 1, my.skillLevel[3] + 2);
				}

				if (temp.skillLevel[i] < pData.pvp_tier)
					temp.skillLevel[i] = UnityEngine.Random.Range((pData.pvp_tier - 1), (pData.pvp_tier + 2));
			}
			else
			{
				temp.skillLevel[i] = 0;
			}

			if (temp.skillLevel[i] < 0)
			{
                temp.skillLevel[i] = 0;
            }
        }

        temp.CheckChampionStat();

        for (int i = 0; i < my.equip.Length; i++)
        {
            if (my.equip[i] != null)
            {
                if (my.equip[i].name != string.Empty || my.equip[i].name != null)
                {
                    ai_item_levels.Add(my.equip[i].level);
					ai_item_tier.Add(my.equip[i].tier);
                }
            }
        }

        // One AI item per collected player item. Types are drawn from 0..2, so this path never
        // gives the AI an accessory.
        int CountEnd = ai_item_levels.Count;

        for (int i = 0; i < CountEnd; i++)
        {
            int type_choice = UnityEngine.Random.Range(0, 3);
            temp.equip[i] = GetAI_PVPItem(my.equip[i].tier, type_choice, temp);
        }

        temp.CheckChampionStat();
        return temp;
    }

	/// <summary>
	/// Builds the stored AI opponent from a rating. In farming mode it copies the selected
	/// champion's level; otherwise the level is round((rating - 1000) × 0.006), so 1500 gives 3.
	/// Upgradable skills then get half the level (3 gives 1), and slot 3 gets a quarter (3 gives
	/// 0).
	/// </summary>
	public static Champion SetAI(int index, int rating)
	{
        Champion temp = new Champion();

        temp.index = index;
        temp.rating = rating + UnityEngine.Random.Range(-10, 10);

        if (bFarmingMode)
        {
            temp.level = MySelectedChampion.level;
        }
        else
        {
            temp.level = Mathf.RoundToInt((rating - 1000) * 0.006f);
        }


        if (temp.level < 0)
        {
            temp.level = 0;
        }

        for (int i = 0; i < temp.skillLevel.Length; i++)
        {
            if (global.isLightVersion)
            {
                temp.skillLevel[i] = 0;
            }
            else if (Skill_Data[temp.index][i].available_upgrade)
            {
                temp.skillLevel[i] = (int)(temp.level * 0.5f);

                if (i == 3)
                {
                    temp.skillLevel[i] = (int)(temp.level * 0.25f);
                }
            }
            else
            {
                temp.skillLevel[i] = 0;
            }
        }

        temp.CheckChampionStat();

        // One chance in six (prob 0 out of 0..5) to add an accessory. It goes into the highest
        // occupied slot found by CheckNotNullSlot and replaces the item there.
        int prob = UnityEngine.Random.Range(0, 6);

		if (rating < TierStartScore[1])
		{
			// Below 1200, the number of tier-0 items is (rating - 1000) / 33 with integer
			// division, raised to at least 1: 1100 gives 3, 1199 gives 6, and 1000 or less gives
			// 1.
			int divide = ((rating - TierStartScore[0]) / ((TierStartScore[1] - TierStartScore[0]) / 6));
			if (divide < 1)
			{
				divide = 1;
			}
			for (int i = 0; i < divide; i++)
			{
				int type_choice = UnityEngine.Random.Range(0, 3);
				temp.equip[i] = GetAI_Item(0, type_choice, rating, temp);
			}

			if (prob < 1)
			{
				temp.equip[CheckNotNullSlot(temp.equip)] = GetAI_Item(0, 3, rating, temp);
			}
		}
		else if (rating >= TierStartScore[1] && rating < TierStartScore[2])
		{
			// Between 1200 and 1500, the first (rating - 1200) / 50 slots get tier-1 items (1350
			// gives 3). Slots whose item still has an empty or null name are then filled with tier
			// 0.
			int divide = ((rating - TierStartScore[1]) / ((TierStartScore[2] - TierStartScore[1]) / 6));
			if (divide < 1)
			{
				divide = 1;
			}
			for (int i = 0; i < divide; i++)
			{
				int type_choice = UnityEngine.Random.Range(0, 3);
				temp.equip[i] = GetAI_Item(1, type_choice, rating, temp);
			}

			for (int i = 0; i < temp.equip.Length; i++)
			{
				int type_choice = UnityEngine.Random.Range(0, 3);
				if (temp.equip == null)
				{
					temp.equip[i] = GetAI_Item(0, type_choice, rating, temp);
				}
				else if (temp.equip[i].name == string.Empty || temp.equip[i].name == null)
				{
					temp.equip[i] = GetAI_Item(0, type_choice, rating, temp);
				}
			}

			// The accessory is tier 0 or 1 here, and the same holds in the next band.
			int prob2 = UnityEngine.Random.Range(0, 2);
			if (prob < 1)
			{
				temp.equip[CheckNotNullSlot(temp.equip)] = GetAI_Item(prob2, 3, rating, temp);
			}
		}
		else if (rating >= TierStartScore[2] && rating < TierStartScore[3])
		{
			// Between 1500 and 1900, the first (rating - 1500) / 66 slots get tier 2 (1700 gives
			// 3). Unnamed slots then get tier 1.
			int divide = ((rating - TierStartScore[2]) / ((TierStartScore[3] - TierStartScore[2]) / 6));
			if (divide < 1)
			{
				divide = 1;
			}
			for (int i = 0; i < divide; i++)
			{
				int type_choice = UnityEngine.Random.Range(0, 3);
				temp.equip[i] = GetAI_Item(2, type_choice, rating, temp);
			}

			for (int i = 0; i < temp.equip.Length; i++)
			{
				int type_choice = UnityEngine.Random.Range(0, 3);
				if (temp.equip == null)
				{
					temp.equip[i] = GetAI_Item(1, type_choice, rating, temp);
				}
				else if (temp.equip[i].name == string.Empty || temp.equip[i].name == null)
				{
					temp.equip[i] = GetAI_Item(1, type_choice, rating, temp);
				}
			}

			int prob2 = UnityEngine.Random.Range(0, 2);
			if (prob < 1)
			{
				temp.equip[CheckNotNullSlot(temp.equip)] = GetAI_Item(prob2, 3, rating, temp);
			}
		}
		else
		{
			// From 1900 up, every unnamed slot gets a tier-2 item. Random.Range(1, 2) always
			// returns 1, so the accessory is always tier 1.
			for (int i = 0; i < temp.equip.Length; i++)
			{
				int type_choice = UnityEngine.Random.Range(0, 3);
				if (temp.equip == null)
				{
					temp.equip[i] = GetAI_Item(2, type_choice, rating, temp);
				}
				else if (temp.equip[i].name == string.Empty || temp.equip[i].name == null)
				{
					temp.equip[i] = GetAI_Item(2, type_choice, rating, temp);
				}
			}

			int prob2 = UnityEngine.Random.Range(1, 2);
			if (prob < 1)
			{
				temp.equip[CheckNotNullSlot(temp.equip)] = GetAI_Item(prob2, 3, rating, temp);
			}
		}

		temp.CheckChampionStat();
		return temp;
	}

	/// <summary>
	/// Returns the index of the last non-null slot, or 0 when every slot is null.
	/// </summary>
	private static int CheckNotNullSlot(ItemData[] items)
	{
		int none = 0;
		for (int i = 0; i < items.Length; i++)
		{
			if (items[i] != null)
			{
				none = i;
			}
		}
		return none;
	}

	/// <summary>
	/// Maps an item type to the matching saved array. Any other type returns null.
	/// </summary>
	public static Item[] GetMyItemListInfo(int type)
	{
		Item[] items = null;
		switch (type)
		{
			case 0:
				items = pData.Items_AD;
				break;
			case 1:
				items = pData.Items_AP;
				break;
			case 2:
				items = pData.Items_Armors;
				break;
			case 3:
				items = pData.Items_Acc;
				break;
		}
		return items;
	}

	public static Vector2 RadianToVector2(float radian)
	{
		return new Vector2(Mathf.Cos(radian), Mathf.Sin(radian));
	}

	/// <summary>
	/// Angle measured from +x, counterclockwise: 90 degrees gives (0, 1).
	/// </summary>
	public static Vector2 DegreeToVector2(float degree)
	{
		return RadianToVector2(degree * Mathf.Deg2Rad);
	}

	/// <summary>
	/// Each popup is drawn 10 above the current top of the stack, both in sortingOrder and depth;
	/// the first popup gets 3 and 10. Its direct child panels get one more, so a top at 13/20
	/// yields a popup at 23/30 with children at 24/31. Deeper descendants are not adjusted.
	/// </summary>
	public static void OpenUI(GameObject popup)
	{
		SoundManager.PlaySound(SFX, 2);
		if (loadedObject.Count > 0)
		{
			popup.GetComponent<UIPanel>().sortingOrder = loadedObject[loadedObject.Count - 1].GetComponent<UIPanel>().sortingOrder + 10;
			popup.GetComponent<UIPanel>().depth = loadedObject[loadedObject.Count - 1].GetComponent<UIPanel>().depth + 10;

		}
		else
		{
			popup.GetComponent<UIPanel>().sortingOrder = 3;
			popup.GetComponent<UIPanel>().depth = 10;
		}

		for (int i = 0; i < popup.transform.childCount; i++)
		{
			if (popup.transform.GetChild(i).GetComponent<UIPanel>() != null)
			{
				popup.transform.GetChild(i).GetComponent<UIPanel>().sortingOrder = popup.GetComponent<UIPanel>().sortingOrder + 1;
				popup.transform.GetChild(i).GetComponent<UIPanel>().depth = popup.GetComponent<UIPanel>().depth + 1;

			}
		}

		loadedObject.Add(popup);
		popup.SetActive(true);
	}


    public static void ClosePopup(GameObject popup)
	{
		// Skips the close sound while another clip is playing on the shared SFX source, instead of
		// cutting it off.
		if (SFX.isPlaying == false)
		{
			SoundManager.PlaySound(SFX, 3);
		}

		popup.SetActive(false);
		loadedObject.Remove(popup);
	}

	/// <summary>
	/// Closes index 0 once per entry counted at the start. The count is taken first because each
	/// ClosePopup shrinks the list.
	/// </summary>
	public static void CloseAllPopup()
	{
		int Max = loadedObject.Count;

		for (int i = 0; i < Max; i++)
		{
			ClosePopup(loadedObject[0]);
		}
	}

	public static void ShowDamageLabel(int stat, bool crit, bool heal, bool magic, bool trueDmg, Vector3 pos)
	{
		// A value of zero shows no label.
		if (stat == 0)
		{
			return;
		}

		GameObject Label = ObjectPool.UI_Pool(DamageLabel_Pool, DamageLabel_Obj, UICamera.mainCamera.transform);

		// The same random offset is applied to x and y, so labels scatter along a diagonal. The
		// new vector's z is 0.
		float offset = UnityEngine.Random.Range(-0.2f, 0.2f);
		Label.transform.position = new Vector3(pos.x + offset, pos.y + offset);

		DamageLabel t_Label = Label.GetComponent<DamageLabel>();
		t_Label.bMagicDamage = magic;
		t_Label.bHeal = heal;
		t_Label.bCritical = crit;
		t_Label.Status = stat;
		t_Label.bTrueDamage = trueDmg;

		Label.SetActive(true);
	}

	//Timer checker
	void CheckTimer()
	{
        if (pData == null)
            return;

        for (int i = 0; i < pData.boxSlot.Length; i++)
		{
			if (pData.boxSlot[i].remainTime > 0)
			{
				pData.boxSlot[i].remainTime -= (long)((Time.deltaTime / Time.timeScale) * 10000000f);

				// The HH:MM:SS label updates only while the main scene's UI exists. When a box
				// reaches zero, its slot and any open GetItem panel button are refreshed on that
				// same frame.
				if (current_scene == CurrentScene.Main)
				{
					TimeSpan span = TimeSpan.FromTicks(pData.boxSlot[i].remainTime);
					UIManager.uiManager.RewardBox[i].OpenText.text = string.Format("{0:D2}:{1:D2}:{2:D2}", span.Hours, span.Minutes, span.Seconds);

					if (pData.boxSlot[i].remainTime <= 0)
					{
						UIManager.uiManager.RewardBox[i].BoxSetting();

						if (UIManager.uiManager.GetItem_Panel.activeInHierarchy)
						{
							UIManager.uiManager.GetItem_Panel.GetComponent<GetItemPanel>().SetButton();
						}
					}
				}
			}
		}

		if (pData.refreshShopList > 0)
		{
			pData.refreshShopList -= (long)((Time.deltaTime / Time.timeScale) * 10000000f);

			// When the shop timer runs out it restarts from RefreshShopTime, and a new list is
			// rolled.
			if (pData.refreshShopList <= 0)
			{
				pData.refreshShopList = RefreshShopTime;
				RefreshShopList();
			}
		}

		if (pData.rpCooltime > 0)
		{
			pData.rpCooltime -= (long)((Time.deltaTime / Time.timeScale) * 10000000f);

			if (current_scene == CurrentScene.Main)
			{
				TimeSpan span = TimeSpan.FromTicks(pData.rpCooltime);
				UIManager.uiManager.txt_GetFreeRP_3.text = string.Format("{0:D2}:{1:D2}", span.Minutes, span.Seconds);
			}

			// Once the RP cooldown reaches zero, the label switches from the MM:SS countdown to
			// string 7 followed by " 3".
			if (pData.rpCooltime <= 0 && current_scene == CurrentScene.Main)
			{
				UIManager.uiManager.txt_GetFreeRP_3.text = Strings[7].text + " 3";
			}
		}
	}

	/// <summary>
	/// On regaining focus it first runs the ban check, then applies time spent away and pending
	/// events once past preload, passes the seconds away to a PVP_AI battle, and cancels scheduled
	/// notifications. On losing focus it records the time, schedules box notifications and, past
	/// preload, saves.
	/// </summary>
	void OnApplicationFocus(bool focus)
	{
		if (focus)
		{
			CheckBan();

			if (current_scene != CurrentScene.PreLoad)
			{
				CheckOfflineTime();
				CheckEvent();

				if (current_scene == CurrentScene.Game)
				{
					Focus_BattleTime = DateTime.Now.Ticks;
					if (GameEngine.mode == GameEngine.GameMode.PVP_AI)
					{
						GameEngine.engine.NetworkLoading.SetActive(true);

						GameEngine.engine.CalcOfflineTimeBattle((int)TimeSpan.FromTicks(Focus_BattleTime - noneFocus_BattleTime).TotalSeconds);
					}
				}
			}

			NotificationHelper.CancelAll();
		}
		else
		{
			noneFocus_BattleTime = DateTime.Now.Ticks;
			Notification();

			if (current_scene != CurrentScene.PreLoad)
			{
				PlayerData.Save();
			}
		}
	}

	/// <summary>
	/// Time away is now minus pData.PlayTime, in ticks. It is taken off every running box timer,
	/// the shop timer and the RP cooldown. A shop timer that reaches zero is restarted and
	/// rerolled. Nothing is subtracted when PlayTime is not in the past.
	/// </summary>
	public static void CheckOfflineTime()
	{
		if (pData.PlayTime < DateTime.Now.Ticks)
		{
			timeelapsed = DateTime.Now.Ticks - pData.PlayTime;

			for (int i = 0; i < pData.boxSlot.Length; i++)
			{
				if (pData.boxSlot[i].remainTime > 0)
				{
					pData.boxSlot[i].remainTime -= timeelapsed;

					if (current_scene == CurrentScene.Main)
					{
						if (UIManager.uiManager.GetItem_Panel.activeInHierarchy)
						{
							UIManager.uiManager.GetItem_Panel.GetComponent<GetItemPanel>().SetButton();
						}

						if (pData.boxSlot[i].remainTime <= 0)
						{
							UIManager.uiManager.RewardBox[i].BoxSetting();
						}
					}
				}
			}

			pData.refreshShopList -= timeelapsed;

			if (pData.refreshShopList <= 0)
			{
				pData.refreshShopList = RefreshShopTime;
				RefreshShopList();
			}

			pData.rpCooltime -= timeelapsed;

			if (pData.rpCooltime <= 0 && current_scene == CurrentScene.Main)
			{
				UIManager.uiManager.txt_GetFreeRP_3.text = Strings[7].text + " 3";
			}
		}

		CheckDaily();
	}

	/// <summary>
	/// When PlayTime is before local midnight today, it is stamped with now, refreshTime is reset
	/// to 0, and the daily reward becomes available again.
	/// </summary>
	public static void CheckDaily()
	{
		if (pData.PlayTime < DateTime.Today.Ticks)
		{
			pData.PlayTime = DateTime.Now.Ticks;

			pData.refreshTime = 0;
			if (pData.bGet_Daily)
			{
				pData.bGet_Daily = false;
			}
		}
	}

	/// <summary>
	/// Each slot has a 1-in-10 chance to offer an upgradable skill of a random owned champion at
	/// 500. Otherwise it offers a random catalog item that is not tier 3, at its catalog price. All
	/// slots are marked unsold, and the shop UI is rebuilt when it is visible.
	/// </summary>
	public static void RefreshShopList()
	{
		for (int i = 0; i < pData.ShopList.Length; i++)
		{
			if (pData.ShopList[i] == null)
			{
				pData.ShopList[i] = new ShopItem();
			}

			pData.ShopList[i].bSoldout = false;

			int rand = UnityEngine.Random.Range(0, 10);
			if (rand < 1)
			{
				int rand2 = UnityEngine.Random.Range(0, pData.Champs.Count);
				int t_champ = pData.Champs[rand2].index;
				int rand3 = UnityEngine.Random.Range(0, Skill_Data[t_champ].Count);
				int t_skill_index = GetAvailableSkillIndex(t_champ, rand3);

				pData.ShopList[i].bSkill = true;
				pData.ShopList[i].type = t_champ;
				pData.ShopList[i].index = t_skill_index;
				pData.ShopList[i].price = 500;
			}
			else
			{
				int temp_Tier3 = CheckTier3();
				pData.ShopList[i].bSkill = false;
				pData.ShopList[i].type = AllItem[temp_Tier3].type;
				pData.ShopList[i].index = AllItem[temp_Tier3].index;
				pData.ShopList[i].price = AllItem[temp_Tier3].price;
			}

		}

		if (current_scene == CurrentScene.Main)
		{
			if (UIManager.uiManager.MainUI[3].activeInHierarchy)
			{
				UIManager.uiManager.MainUI[3].GetComponent<Shop>().SettingItemList();
			}
		}
	}

	/// <summary>
	/// Rerolls until the item's tier is not 3. Loops forever if every catalog item is tier 3.
	/// </summary>
	private static int CheckTier3()
	{
		int index = UnityEngine.Random.Range(0, AllItem.Count);

		while (AllItem[index].tier == 3)
		{
			index = UnityEngine.Random.Range(0, AllItem.Count);
		}

		return index;
	}

	public static void LoadPrefData()
	{
		if (PlayerPrefs.HasKey("Language"))
		{
			Language = PlayerPrefs.GetInt("Language");
		}
		else
		{
			// Korean maps to 0 and every other system language to 1, saved so later launches skip
			// detection.
			SystemLanguage preLanguage = Application.systemLanguage;
			switch (preLanguage)
			{
				case SystemLanguage.Korean:
					Language = 0;
					break;
				default:
					Language = 1;
					break;
			}
			PlayerPrefs.SetInt("Language", Language);
		}

		if (PlayerPrefs.HasKey("Mute"))
		{
			// Bools are stored as "True"/"False" strings from bool.ToString and read back with
			// Convert.ToBoolean.
			bMute = Convert.ToBoolean(PlayerPrefs.GetString("Mute"));
		}
		else
		{
			bMute = false;
			PlayerPrefs.SetString("Mute", bMute.ToString());
		}

		if (PlayerPrefs.HasKey("Notify"))
		{
			bNotify = Convert.ToBoolean(PlayerPrefs.GetString("Notify"));
		}
		else
		{
			bNotify = true;
			PlayerPrefs.SetString("Notify", bNotify.ToString());
		}

		// Without a stored value, bFarmingMode keeps its current static value.
		if (PlayerPrefs.HasKey("Farming"))
		{
			bFarmingMode = Convert.ToBoolean(PlayerPrefs.GetString("Farming"));
		}
	}

    /// <summary>
    /// Replaces all scheduled notifications. Only when some box timer is running does it schedule
    /// one at the soonest remaining time among non-empty slots and, if later, one at the latest.
    /// For example, boxes with 1 h and 2 h left produce notifications at 1 h and 2 h.
    /// </summary>
    public static void Notification()
	{
		if (bNotify == false)
			return;

		NotificationHelper.CancelAll();

		if (pData != null)
		{
			bool proceed = false;
			for (int i = 0; i < pData.boxSlot.Length; i++)
			{
				if (pData.boxSlot[i].remainTime > 0)
				{
					proceed = true;
					break;
				}
			}

			if (proceed == false)
			{
				return;
			}

			long firstTime = 0;
			long lastTime = 0;

			for (int i = 0; i < pData.boxSlot.Length; i++)
			{
				if (pData.boxSlot[i].bEmpty == false)
				{
					// A remainTime of 0 counts as not yet set, so the next non-empty slot replaces
					// it.
					if (firstTime == 0)
					{
						firstTime = pData.boxSlot[i].remainTime;
					}
					else if (firstTime > pData.boxSlot[i].remainTime)
					{
						firstTime = pData.boxSlot[i].remainTime;
					}

					if (lastTime == 0)
					{
						lastTime = pData.boxSlot[i].remainTime;
					}
					else if (lastTime < pData.boxSlot[i].remainTime)
					{
						lastTime = pData.boxSlot[i].remainTime;
					}
				}
			}

			if (firstTime > 0)
			{
				NotificationHelper.SendWithAppIcon(TimeSpan.FromTicks(firstTime), "이즈미러전2", "보상 상자가 열렸습니다! 들어와서 확인하세요~", new Color(0.39607844f, 0.6f, 0.69411767f), NotificationIcon.Star);

			}

			if (lastTime > firstTime)
			{
				NotificationHelper.SendWithAppIcon(TimeSpan.FromTicks(lastTime), "이즈미러전2", "모든 보상 상자가 열렸습니다!", new Color(0.39607844f, 0.6f, 0.69411767f), NotificationIcon.Star);
			}
		}
	}

    public static bool bBackPressed = false;

    /// <summary>
    /// Acts once per press: bBackPressed stays true while Escape is held and clears on release. The
    /// top popup closes, except the pause popup, which goes through the engine, and the listed
    /// panels, which ignore back. With no popups, the main scene goes back or asks to exit from tab
    /// 0, or switches to tab 0 from any other tab, and a game is paused.
    /// </summary>
    public static void BackButton()
	{
		if (Input.GetKey(KeyCode.Escape))
		{
			if (bBackPressed == false)
			{
				bBackPressed = true;

				if (loadedObject.Count > 0)
				{
					GameObject temp_Popup = loadedObject[loadedObject.Count - 1];

					switch (temp_Popup.name)
					{
                        case "PausePopup":
							GameEngine.engine.ClosePause();
							break;

						case "Popup_PVP":
							ClosePopup(temp_Popup);
							break;

                        case "Panel_Victory":
                        case "Panel_Defeat":
						case "ChampInfo":
						case "Popup_MatchingPVP":
						case "LoadRestartPopup":
							break;

						default:
							ClosePopup(temp_Popup);
							break;
					}
				}
				else
				{
					switch (current_scene)
					{
						case CurrentScene.Main:
							if (UIManager.uiManager.nSelectedTab == 0)
							{
								if (UIManager.uiManager.bOpenCharacterList)
								{
									UIManager.uiManager.Back();
								}
								else
								{
									OpenUI(UIManager.uiManager.Exit_Popup);
								}
							}
							else
							{
								UIManager.uiManager.MainMenu(UIManager.uiManager.Tabs[0]);
							}
							break;

						case CurrentScene.Game:
							GameEngine.engine.Pause();
							break;
					}
				}
			}
		}
		else
		{
			bBackPressed = false;
		}
	}

	/// <summary>
	/// Gets a pooled notice under NoticeArea and moves every pooled notice, including the new one,
	/// up 90 local units; then the new one is set back to the origin. Notices at 0 and 90 move to
	/// 90 and 180 while the new one sits at 0.
	/// </summary>
	public static void SetNoticeAlarm(string text)
	{
		Transform parent = GameObject.Find("NoticeArea").transform;
		GameObject Label = ObjectPool.UI_Pool(Notice_Pool, Notice_Obj, parent);
		Label.GetComponent<NoticeAlarm>().txt_notice.text = text;

		for (int i = 0; i < Notice_Pool.Count; i++)
		{
			Notice_Pool[i].transform.localPosition = new Vector3(Notice_Pool[i].transform.localPosition.x, Notice_Pool[i].transform.localPosition.y + 90, Notice_Pool[i].transform.localPosition.z);
		}

		Label.transform.localPosition = Vector3.zero;

		Label.SetActive(true);
	}

	//내 챔피언의 tier를 UI에 표시
	public static void CheckTier(int rating, UISprite image, UILabel tierText, UILabel tierup_text, bool pvp = false)
	{
		string t_tier = string.Empty;

        if (rating >= TierStartScore[TierStartScore.Length - 1])
        {
            if (pvp)
                pData.pvp_tier = 9;
            else
                pData.ai_tier = 9;

			if (image != null)
			{
				image.spriteName = "tier_challenger";
			}
			t_tier = Strings[41].text;
		}
		else if (rating < TierStartScore[TierStartScore.Length - 1] && rating >= TierStartScore[TierStartScore.Length - 2])
		{
            if (pvp)
                pData.pvp_tier = 8;
            else
                pData.ai_tier = 8;

			if (image != null)
			{
				image.spriteName = "tier_grandmaster";
			}
			t_tier = Strings[42].text;
		}
		else if (rating < TierStartScore[TierStartScore.Length - 2] && rating >= TierStartScore[TierStartScore.Length - 3])
		{
            if (pvp)
                pData.pvp_tier = 7;
            else
                pData.ai_tier = 7;

			if (image != null)
			{
				image.spriteName = "tier_master";
			}
			t_tier = Strings[43].text;
		}
		else if (rating < TierStartScore[TierStartScore.Length - 3] && rating >= TierStartScore[TierStartScore.Length - 4])
		{
            if (pvp)
                pData.pvp_tier = 6;
            else
                pData.ai_tier = 6;

			if (image != null)
			{
				image.spriteName = "tier_diamond";
			}
			t_tier = Strings[44].text;
		}
		else if (rating < TierStartScore[TierStartScore.Length - 4] && rating >= TierStartScore[TierStartScore.Length - 5])
		{
            if (pvp)
                pData.pvp_tier = 5;
            else
                pData.ai_tier = 5;

			if (image != null)
			{
				image.spriteName = "tier_platinum";
			}
			t_tier = Strings[45].text;
		}
		else if (rating < TierStartScore[TierStartScore.Length - 5] && rating >= TierStartScore[TierStartScore.Length - 6])
		{
            if (pvp)
                pData.pvp_tier = 4;
            else
                pData.ai_tier = 4;

			if (image != null)
			{
				image.spriteName = "tier_gold";
			}
			t_tier = Strings[46].text;
		}
		else if (rating < TierStartScore[TierStartScore.Length - 6] && rating >= TierStartScore[TierStartScore.Length - 7])
		{
            if (pvp)
                pData.pvp_tier = 3;
            else
                pData.ai_tier = 3;

			if (image != null)
			{
				image.spriteName = "tier_silver";
			}
			t_tier = Strings[47].text;
		}
		else if (rating < TierStartScore[TierStartScore.Length - 7] && rating >= TierStartScore[TierStartScore.Length - 8])
		{
			if (pvp)
                pData.pvp_tier = 2;
            else
                pData.ai_tier = 2;

			if (image != null)
			{
				image.spriteName = "tier_bronze";
			}
			t_tier = Strings[48].text;
		}
		else if (rating < TierStartScore[TierStartScore.Length - 8] && rating >= TierStartScore[TierStartScore.Length - 9])
		{
            if (pvp)
                pData.pvp_tier = 1;
            else
                pData.ai_tier = 1;

			if (image != null)
			{
				image.spriteName = "tier_iron";
			}
			t_tier = Strings[49].text;
		}
		else
		{
            if (pvp)
                pData.pvp_tier = 0;
            else
                pData.ai_tier = 0;

			if (image != null)
			{
				image.spriteName = "tier_unrank";
			}
			t_tier = Strings[50].text;
		}

		if (tierText != null)
		{
			tierText.text = t_tier;
		}

		if (tierup_text != null)
		{
			sb.Remove(0, sb.Length);
			if (pvp)
			{
				tierup_text.text = sb.AppendFormat(Strings[52].text, t_tier).ToString();
			}
			else
			{
				tierup_text.text = sb.AppendFormat(Strings[53].text, t_tier).ToString();
			}
		}
	}

	/// <summary>
	/// Returns the position in pData.Champs of the champion with the given index. If it is not
	/// owned, the result is 0, the same as the first slot.
	/// </summary>
	public static int CheckSelectChampNumber(int index)
	{
		int choice = 0;
		for (int i = 0; i < pData.Champs.Count; i++)
		{
			if (pData.Champs[i].index == index)
			{
				choice = i;
				break;
			}
		}
		return choice;
	}

	/// <summary>
	/// Uses the same thresholds as CheckTier but changes no state. For tiers 1 to 9 it also sends
	/// an achievement score of 10 through gpgs.
	/// </summary>
	public static int CheckMyTier(int rating)
	{
		if (rating >= TierStartScore[TierStartScore.Length - 1])
		{
			gpgs.SendAchievementScore("YOUR_ACHIEVEMENT_ID_TIER_9", 10);
			return 9;
		}
		else if (rating < TierStartScore[TierStartScore.Length - 1] && rating >= TierStartScore[TierStartScore.Length - 2])
		{
			gpgs.SendAchievementScore("YOUR_ACHIEVEMENT_ID_TIER_8", 10);
			return 8;
		}
		else if (rating < TierStartScore[TierStartScore.Length - 2] && rating >= TierStartScore[TierStartScore.Length - 3])
		{
			gpgs.SendAchievementScore("YOUR_ACHIEVEMENT_ID_TIER_7", 10);
			return 7;
		}
		else if (rating < TierStartScore[TierStartScore.Length - 3] && rating >= TierStartScore[TierStartScore.Length - 4])
		{
			gpgs.SendAchievementScore("YOUR_ACHIEVEMENT_ID_TIER_6", 10);
			return 6;
		}
		else if (rating < TierStartScore[TierStartScore.Length - 4] && rating >= TierStartScore[TierStartScore.Length - 5])
		{
			gpgs.SendAchievementScore("YOUR_ACHIEVEMENT_ID_TIER_5", 10);
			return 5;
		}
		else if (rating < TierStartScore[TierStartScore.Length - 5] && rating >= TierStartScore[TierStartScore.Length - 6])
		{
			gpgs.SendAchievementScore("YOUR_ACHIEVEMENT_ID_TIER_4", 10);
			return 4;
		}
		else if (rating < TierStartScore[TierStartScore.Length - 6] && rating >= TierStartScore[TierStartScore.Length - 7])
		{
			gpgs.SendAchievementScore("YOUR_ACHIEVEMENT_ID_TIER_3", 10);
			return 3;
		}
		else if (rating < TierStartScore[TierStartScore.Length - 7] && rating >= TierStartScore[TierStartScore.Length - 8])
		{
			gpgs.SendAchievementScore("YOUR_ACHIEVEMENT_ID_TIER_2", 10);
			return 2;
		}
		else if (rating < TierStartScore[TierStartScore.Length - 8] && rating >= TierStartScore[TierStartScore.Length - 9])
		{
			gpgs.SendAchievementScore("YOUR_ACHIEVEMENT_ID_TIER_1", 10);
			return 1;
		}
		else
		{
			return 0;
		}
	}

	public void CheckEvent()
	{
		// One notice covers both flags. Both are cleared, and string 25 is formatted with 3.
		if (bReserveRating || bReserveShare)
		{
			bReserveShare = false;
			bReserveRating = false;
			SoundManager.PlaySound(SFX, 20);
			sb.Remove(0, sb.Length);
			SetNoticeAlarm(sb.AppendFormat(Strings[25].text, 3).ToString());
		}
	}

    /// <summary>
    /// Returns true when any listed file-system path exists. Every path is checked, with no early
    /// exit.
    /// </summary>
    private bool check_jailbroken()
    {
        string[] paths = { "/Applications/Cydia.app", "/private/var/lib/cydia", "/private/var/tmp/cydia.log", "/System/Library/LaunchDaemons/com.saurik.Cydia.Startup.plist", "/usr/libexec/sftp-server", "/usr/bin/sshd", "/usr/sbin/sshd", "/Applications/FakeCarrier.app", "/Applications/SBSettings.app", "/Applications/WinterBoard.app", "/system/bin/su", "/system/xbin/su", "/sbin/su", "/system/su", "/system/bin/.ext/.su", "/system/usr/su-backup", "/system/xbin/mu", "/system/app/Superuser.apk", "/system/app/su.apk", "/system/app/Spapasu.apk" };

        bool rtn = false;
        for (int i = 0; i < paths.Length; i++)
        {
            if (File.Exists(paths[i]))
            {
                rtn = true;
            }
        }

        return rtn;
    }

	/// <summary>
	/// Sets bGameStop and puts a new warning popup under the object named Camera, at unit scale and
	/// zero local position.
	/// </summary>
	static void OpenWarn()
	{
		bGameStop = true;
		GameObject temp = Instantiate(Popup_Warning);
		temp.transform.SetParent(GameObject.Find("Camera").transform);
		temp.transform.localScale = Vector3.one;
		temp.transform.localPosition = Vector3.zero;
		temp.SetActive(true);
	}

    public static void CheckBan()
    {
        if (pData == null)
            return;

		// A one-time migration for saves without bUpdated_2. The earned-IP and earned-RP totals
		// start from the current balances, and PVP stats reset to rating 1000 with 8 batch games
		// remaining.
		if (pData != null && pData.bUpdated_2 == false)
		{
			pData.bUpdated_2 = true;

			pData.lang_num = pData.ip;
			pData.list_num = pData.rp;

			pData.pvp_lose = 0;
			pData.pvp_rating = 1000;
			pData.pvp_rating_prev = 0;
			pData.pvp_tier = 0;
			pData.pvp_totalbattle = 0;
			pData.pvp_win = 0;
			pData.pvp_winningstreak = 0;
			pData.pvp_batch_remain = 8;
		}

		// Each check opens the warning and stops at the first failure. AI rating may rise at most
		// 20 per AI win, so 10 wins allow up to 1200. PVP rating may rise at most 60 per win plus
		// 200 per batch win. RP spent (pvp_total) may not exceed RP earned (list_num), and IP
		// spent (sc_num) may not exceed IP earned (lang_num). No owned item may exceed
		// item_MaxLevel.
		if ((pData.ai_rating - 1000) > (pData.ai_win * 20))
		{
			OpenWarn();
			return;
		}
		else if ((pData.pvp_rating - 1000) > (((pData.pvp_win * 60) + (200 * pData.pvp_batch_win))))
		{
			OpenWarn();
			return;
		}
		else if (pData.pvp_total > pData.list_num)
		{
			OpenWarn();
			return;
		}
		else if (pData.sc_num > pData.lang_num)
		{
			OpenWarn();
			return;
		}

		for (int i = 0; i < pData.Items_AD.Length; i++)
		{
			if (pData.Items_AD[i].level > item_MaxLevel)
			{
				OpenWarn();
				return;
			}
		}

		for (int i = 0; i < pData.Items_AP.Length; i++)
		{
			if (pData.Items_AP[i].level > item_MaxLevel)
			{
				OpenWarn();
				return;
			}
		}

		for (int i = 0; i < pData.Items_Acc.Length; i++)
		{
			if (pData.Items_Acc[i].level > item_MaxLevel)
			{
				OpenWarn();
				return;
			}
		}

		for (int i = 0; i < pData.Items_Armors.Length; i++)
		{
			if (pData.Items_Armors[i].level > item_MaxLevel)
			{
				OpenWarn();
				return;
			}
		}
	}

	/// <summary>
	/// Walks the installed-package list through Android JNI calls and compares each name exactly,
	/// so it works only on Android.
	/// </summary>
	public static bool checkPackageAppIsPresent(string package)
	{
		AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject pm = currentActivity.Call<AndroidJavaObject>("getPackageManager");
		AndroidJavaObject packages = pm.Call<AndroidJavaObject>("getInstalledPackages", 0);
		int numPackages = packages.Call<int>("size");
		for (int i = 0; i < numPackages; i++)
		{
			AndroidJavaObject packageInfo = packages.Call<AndroidJavaObject>("get", i);
			string currentPackage = packageInfo.Get<string>("packageName");
			if (currentPackage.CompareTo(package) == 0)
			{
				return true;
			}
		}
		return false;
	}

	public static void GetIP(int ip)
	{
		// The balance and the running earned total (lang_num) rise together. CheckBan compares
		// this total with the spent total kept by UseIP.
		pData.ip += ip;
		pData.lang_num += ip;

		if (current_scene == CurrentScene.Main)
		{
			UIManager.uiManager.CheckGoods();
		}
	}

	public static void UseIP(int ip)
	{
		// The balance drops and the running spent total (sc_num) rises by the same amount.
		pData.ip -= ip;
		pData.sc_num += ip;

		if (current_scene == CurrentScene.Main)
		{
			UIManager.uiManager.CheckGoods();
		}
	}

    public static void GetRP(int rp)
    {
        // Like GetIP, but for RP, with list_num as the earned total. It also records the new
        // balance in prev_Check_RP and saves right away.
        pData.rp += rp;
        pData.list_num += rp;

		prev_Check_RP = pData.rp;

        if (current_scene == CurrentScene.Main)
        {
            UIManager.uiManager.CheckGoods();
        }

        PlayerData.Save();

		if (bGetOfferwall)
		{
			bGetOfferwall = false;
		}
    }

    public static void UseRP(int rp)
    {
        // The balance drops and pvp_total, the running RP spent, rises by the same amount. The new
        // balance is recorded, and the save happens immediately.
        pData.rp -= rp;
        pData.pvp_total += rp;

		prev_Check_RP = pData.rp;

        if (current_scene == CurrentScene.Main)
        {
            UIManager.uiManager.CheckGoods();
        }

        PlayerData.Save();
    }
}
