using System.Collections.Generic;
using UnityEngine;

// The box popup: a box from a slot (index), from the shop (bShop) or given by an ad (bAD).
// A ready or given box opens at once; a shop box or a locked one costs its Box_Data price in RP;
// a locked one can also wait for an ad that shortens its timer.
public class GetItemPanel : MonoBehaviour
{
	public bool bAD;
	public bool bShop;
	public int boxTier;
	public int index;

	public UILabel txt_BoxName;
	public UISprite img_Box;
	public GameObject btn_Open;
	public UILabel txt_Open;
	public UILabel txt_Price;
	public GameObject btn_AD;
	public UIGrid RewardGrid;

	private GameObject reward_Obj;
	private bool bOpened;

	void Awake()
	{
		reward_Obj = Resources.Load<GameObject>("Prefabs/UI_Prefabs/BoxReward");
		Global.GetBoxRewards.Clear();
	}

	void OnEnable()
	{
		bOpened = false;
		for (int i = 0; i < Global.GetBoxRewards.Count; i++)
			Global.GetBoxRewards[i].SetActive(false);
		SetButton();
	}

	void OnDisable()
	{
		bShop = false;
	}

	bool Locked()
	{
		return !bAD && !bShop && Global.pData.boxSlot[index].remainTime > 0;
	}

	public void SetButton()
	{
		if (bOpened)
			return;

		bool locked = Locked();
		txt_BoxName.text = Global.BoxName[boxTier].text;
		img_Box.spriteName = "box_" + boxTier;
		btn_Open.SetActive(true);
		txt_Open.text = bShop ? Global.Strings[136].text : Global.Strings[locked ? 17 : 16].text;
		txt_Price.gameObject.SetActive(bShop || locked);
		txt_Price.text = Global.Box_Data[boxTier].price.ToString();
		btn_AD.SetActive(locked);
	}

	public void OpenBox()
	{
		BoxData box = Global.Box_Data[boxTier];
		if (bShop || Locked())
		{
			if (Global.pData.rp < box.price)
			{
				SoundManager.PlaySound(Global.SFX, 6);
				Global.SetNoticeAlarm(Global.Strings[27].text);
				return;
			}
			Global.UseRP(box.price);
		}

		if (!bShop && !bAD)
		{
			Global.pData.boxSlot[index] = new BoxSlot();
			UIManager.uiManager.RewardBox[index].BoxSetting();
		}

		SoundManager.PlaySound(Global.SFX, 4);
		bOpened = true;
		btn_Open.SetActive(false);
		btn_AD.SetActive(false);
		txt_Price.gameObject.SetActive(false);

		List<BoxRewards> rewards = new List<BoxRewards>();
		int gold = Random.Range(box.min_gold, box.max_gold + 1);
		Global.GetIP(gold);
		rewards.Add(new BoxRewards(Global.Strings[20].text, "ip", gold));

		AddItemCard(rewards, 0, box.tier_0_amount);
		if (Random.Range(0, 100) < box.tier_1_chance)
			AddItemCard(rewards, 1, box.tier_1_amount);
		if (Random.Range(0, 100) < box.tier_2_chance)
			AddItemCard(rewards, 2, box.tier_2_amount);

		if (Random.Range(0, 100) < box.skill_chance)
		{
			ChampionInfo c = Global.pData.Champs[Random.Range(0, Global.pData.Champs.Count)];
			int skill = Global.GetAvailableSkillIndex(c.index, Random.Range(0, Global.Skill_Data[c.index].Count));
			c.GetCard(skill, box.skill_amount);
			rewards.Add(new BoxRewards(Global.SkillName[c.index * 4 + skill].text, "skill_" + c.index + "_" + skill, box.skill_amount));
		}

		// RP as the daily reward and the free RP give it
		if (Random.Range(0, 100) < box.rp_chance)
		{
			Global.GetRP(3);
			rewards.Add(new BoxRewards(Global.Strings[19].text, "rp", 3));
		}

		for (int i = 0; i < rewards.Count; i++)
		{
			GameObject slot = ObjectPool.UI_Pool(Global.GetBoxRewards, reward_Obj, RewardGrid.transform);
			slot.GetComponent<UISprite>().spriteName = rewards[i].reward_image;
			slot.transform.GetChild(0).GetComponent<UILabel>().text = rewards[i].item_name;
			slot.transform.GetChild(1).GetComponent<UILabel>().text = "x" + rewards[i].amount;
			slot.SetActive(true);
		}
		RewardGrid.Reposition();

		UIManager.uiManager.CheckAlarm();
		PlayerData.Save();
	}

	void AddItemCard(List<BoxRewards> rewards, int tier, int amount)
	{
		if (amount <= 0)
			return;
		Item card = Global.GetSameTierCard(tier, amount);
		rewards.Add(new BoxRewards(Global.PickItemData(card).name, card.type + "_" + card.index, amount));
	}

	// a locked box: the ad would shorten the timer of this slot
	public void OpenBox_AD()
	{
		Global.nReduceCooltimeBoxIndex = index;
		Global.ads.ShowReward(5);
	}
}
