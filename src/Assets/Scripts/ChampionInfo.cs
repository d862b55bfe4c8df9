/*
 * Serializable progress of one owned champion: level, experience, skill levels and cards, and six
 * equipment slots. GetEXP turns experience into levels, and SkillUpgrade spends cards, refreshes
 * the global champion and saves.
 */
using System;

[Serializable]
public class ChampionInfo
{
	public int index;
	public int level;
	public int exp;
	public int selected_skin;
	public int farming_mmr;
	public int[] skill_levels;
	public int[] skill_Cards;
	public Item[] equip;

	// light version: skill raised on reaching each level 1..18
	static readonly int[] lightSkillUp = { -1, 0, 1, 2, 0, 1, 3, 2, 0, 1, 2, 0, 3, 1, 2, 0, 1, 2, 3 };

	public ChampionInfo() { }

	public ChampionInfo(int champIndex)
	{
		index = champIndex;
		level = 0;
		exp = 0;
		selected_skin = 0;
		farming_mmr = 1000;
		skill_levels = new int[4];
		skill_Cards = new int[4];
		equip = new Item[6];
		for (int i = 0; i < equip.Length; i++)
		{
			equip[i] = new Item();
		}
	}

	public int CheckNeedEXP()
	{
		// Each level needs 50 more experience than the last: level 0 needs 100 and level 3 needs
		// 250.
		return 100 + level * 50;
	}

	public void GetEXP(int amount)
	{
		int oldLevel = level;
		exp += amount;
		// One amount can give several levels, and the leftover carries over. At Global.limitlevel
		// the loop stops, but exp still grows.
		while (level < Global.limitlevel && exp >= CheckNeedEXP())
		{
			exp -= CheckNeedEXP();
			level++;

			if (Global.global.isLightVersion)
			{
				int s = lightSkillUp[level];
				if (Global.Skill_Data[index][s].available_upgrade)
					skill_levels[s]++;
			}
		}
		// This compares references, so only the exact object held as MySelectedChampion causes a
		// refresh.
		if (level != oldLevel && this == Global.MySelectedChampion)
			Global.SetMyChampion();
	}

	public int CheckNeedSkillCards(int skillIndex)
	{
		return 5 * (skill_levels[skillIndex] + 1);
	}

	public void SkillUpgrade(int skillIndex, int needCard)
	{
		skill_Cards[skillIndex] -= needCard;
		skill_levels[skillIndex]++;
		Global.SetMyChampion();
		PlayerData.Save();
	}

	public void GetCard(int skillIndex, int amount)
	{
		skill_Cards[skillIndex] += amount;
	}
}
