/*
 * Holds one champion's saved progress and its battle stats derived from it. CheckChampionStat
 * rebuilds every stat from Global.Champion_Base[index] scaled by level, adds each equipped item,
 * then caps several values. The stat fields change only there, so they match level and equipment
 * only after it has run.
 */
using System;

[Serializable]
public class Champion
{
	public int index;
	public int level;
	public int skin;
	public int rating;
	public ItemData[] equip;
	public int[] skillLevel;

	public int hp;
	public int ad;
	public int ap;
	public int ad_defence;
	public int ap_defence;
	public float speed;
	public float attackspeed;
	public int crit;
	public float crit_d;
	public float cooltime;
	public float lifesteal;
	public int ap_pierce;
	public int ad_pierce;
	public float ap_pierce_percent;
	public float ad_pierce_percent;
	public float tenacity;
	public bool bEquipBoots;

	public Champion()
	{
		equip = new ItemData[6];
		for (int i = 0; i < equip.Length; i++)
		{
			equip[i] = new ItemData();
			// Index 999 marks an empty slot, which CheckChampionStat skips.
			equip[i].index = 999;
		}
		skillLevel = new int[4];
	}

	public void CheckChampionStat()
	{
		ChampionBaseStat b = Global.Champion_Base[index];
		// Attack stats grow 10% per level and defences 5%, and the int cast truncates. At level 5,
		// base hp 1000 gives (int)(1000 * 1.5) = 1500, and base ad_defence 30 gives (int)(30 *
		// 1.25) = 37.
		float grow = 1f + level * 0.1f;
		float growDef = 1f + level * 0.05f;

		hp = (int)(b.hp * grow);
		ad = (int)(b.ad * grow);
		ap = (int)(b.ap * grow);
		ad_defence = (int)(b.ad_defence * growDef);
		ap_defence = (int)(b.ap_defence * growDef);
		crit = b.crit;
		crit_d = b.crit_d;
		lifesteal = b.lifesteal;
		ap_pierce = b.ap_pierce;
		ad_pierce = b.ad_pierce;
		// Item-only stats are zeroed so that repeated calls don't pile item bonuses on old totals.
		attackspeed = 0;
		cooltime = 0;
		ap_pierce_percent = 0;
		ad_pierce_percent = 0;
		tenacity = 0;
		bEquipBoots = false;

		float speedFlat = 0;
		float speedRate = 0;
		for (int i = 0; i < equip.Length; i++)
		{
			ItemData e = equip[i];
			if (e == null || e.index == 999)
				continue;

			hp += e.hp;
			ad += e.ad;
			ap += e.ap;
			ad_defence += e.ad_defence;
			ap_defence += e.ap_defence;
			crit += e.crit;
			lifesteal += e.lifesteal;
			cooltime += e.cooltime;
			attackspeed += e.attackspeed;
			ap_pierce += e.ap_pierce;
			ad_pierce += e.ad_pierce;
			speedRate += e.speed;

			// Pierce percentages take the largest single item value rather than a sum. Two AD
			// items giving 0.2 and 0.3 leave 0.3.
			if (e.type == 0 && (e.index == 12 || e.index == 16 || e.index == 17))
				ad_pierce_percent = Math.Max(ad_pierce_percent, e.special_stat);
			if (e.type == 1 && e.index == 12)
				ap_pierce_percent = Math.Max(ap_pierce_percent, e.special_stat);
			// Boots (type 3, index 0 to 5) add flat speed before the percentage is applied. Base 5
			// with boots 1 and speed items summing 0.1 gives (5 + 1) * 1.1 = 6.6.
			if (e.type == 3 && e.index >= 0 && e.index <= 5)
			{
				bEquipBoots = true;
				speedFlat += e.special_stat;
			}
		}

		speed = (b.speed + speedFlat) * (1f + speedRate);
		// Caps apply after all items: crit at most 100, lifesteal at most 1, cooltime at most 0.4,
		// and pierce percentages at most 1.
		crit = Math.Min(crit, 100);
		lifesteal = Math.Min(lifesteal, 1f);
		cooltime = Math.Min(cooltime, 0.4f);
		ad_pierce_percent = Math.Min(ad_pierce_percent, 1f);
		ap_pierce_percent = Math.Min(ap_pierce_percent, 1f);
	}
}
