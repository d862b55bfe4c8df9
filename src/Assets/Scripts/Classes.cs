/*
 * Small data classes shared by the box, shop and PVP code. BoxSlot and ShopItem are Serializable.
 * UploadPVPData copies the selected champion and the player's PVP standing from Global state into
 * plain fields and lists for upload.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class BoxSlot
{
    public int tier;
    public bool bEmpty;
    public long remainTime;

    /// <summary>
    /// A new slot starts empty with no remaining time.
    /// </summary>
    public BoxSlot()
    {
        this.bEmpty = true;
        this.remainTime = 0;
    }
}

public class BoxRewards
{
    public string item_name;
    public string reward_image;
    public int amount;

    public BoxRewards() { }

    public BoxRewards(string name, string img, int amt)
    {
        this.item_name = name;
        this.reward_image = img;
        this.amount = amt;
    }
}

[Serializable]
public class ShopItem
{
    public int type;
    public int index;
    public bool bSkill;
    public int price;
    public bool bSoldout;

    public ShopItem() { }

    public ShopItem(int type, int index, bool skill)
    {
        this.type = type;
        this.index = index;
        this.bSkill = skill;
    }
}

public class UploadPVPData
{
    public string userid;
    public int champ_num;
    public int champ_level;
    public int rating;
    public int tier;
    public List<int> items_type = new List<int>();
    public List<int> items_index = new List<int>();
    public List<int> items_level = new List<int>();
    public List<int> skills_level = new List<int>();


    public UploadPVPData() { }

    /// <summary>
    /// Reads Global.gpgs, Global.MySelectedChampion and Global.pData, so all of them must be set
    /// before this runs.
    /// </summary>
    public UploadPVPData(bool bNew)
    {
        // Without a login, the id is "Player" plus a random integer from 0 to 99999, because the
        // integer Random.Range excludes its upper bound.
        if (Global.gpgs.isLogin)
            this.userid = UnityEngine.Social.localUser.id;
        else
            this.userid = "Player" + UnityEngine.Random.Range(0, 100000);
        this.champ_num = Global.MySelectedChampion.index;
        this.champ_level = Global.MySelectedChampion.level;
        this.rating = Global.pData.pvp_rating;
        this.tier = Global.pData.pvp_tier;
        for (int i = 0; i < Global.MySelectedChampion.skill_levels.Length; i++)
            this.skills_level.Add(Global.MySelectedChampion.skill_levels[i]);

        // The three item lists are parallel: position i in items_type, items_index and items_level
        // describes the same equipped item. Null slots are skipped, and so are slots whose index
        // is 999, the index that Item's parameterless constructor assigns. The lists can therefore
        // be shorter than equip.
        for (int i = 0; i < Global.MySelectedChampion.equip.Length; i++)
        {
            if (Global.MySelectedChampion.equip[i] != null)
            {
                if (Global.MySelectedChampion.equip[i].index != 999)
                {
                    this.items_type.Add(Global.MySelectedChampion.equip[i].type);
                    this.items_index.Add(Global.MySelectedChampion.equip[i].index);
                    this.items_level.Add(Global.MySelectedChampion.equip[i].level);
                }
            }
        }
    }
}
