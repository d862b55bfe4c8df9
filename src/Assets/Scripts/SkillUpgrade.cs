/*
 * Shows one skill of the selected champion in the upgrade panel and performs its upgrade. OnEnable
 * sets the icon and name and calls Setting. Setting computes the price, the card progress and the
 * before and after damage from Global.Skill_Data and the champion's skill levels. Upgrade spends
 * ip and cards when both suffice, then reruns Setting. The light version hides the upgrade
 * controls throughout.
 */
using UnityEngine;

public class SkillUpgrade : MonoBehaviour {

	public int index;
	public UILabel txt_SkillName;
	public UILabel txt_SkillLevel;
	public UILabel txt_SkillCards;
	public UILabel txt_SkillCooltime;
	public UILabel txt_SkillDescription;
	public UILabel txt_SkillUpstat_Title;
	public UILabel txt_SkillUpstat;
	public UILabel txt_SkillPrice;
	public UILabel txt_SkillUp_Text;
	public GameObject Up_Alarm;
	public UISprite Card_Guage;
	public UISprite img_SkillIcon;
	public GameObject btn_Upgrade;
	public GameObject Guage;
	public GameObject LevelUp;

	/// <summary>
	/// currentCard, needCard and price are cached by Setting and reused by Upgrade, so Setting must
	/// run first.
	/// </summary>
	private int currentCard;
	private int needCard;

	private int price;

	void OnEnable()
	{
		// In the light version the alarm, gauge and button are hidden here, and Setting never
		// turns them back on.
		if (Global.global.isLightVersion) {
			Up_Alarm.SetActive (false);
			Guage.SetActive (false);
			btn_Upgrade.SetActive (false);
		}

		txt_SkillUp_Text.text = Global.Strings [60].text;
		img_SkillIcon.spriteName = "skill_"+ Global.MySelectedChampion.index + "_" + index;
		txt_SkillName.text = Global.SkillName [Global.MySelectedChampion.index * 4 + index].text;
		Setting ();
	}

	void Setting()
	{
		// The price is 500 times the next level, so level 2 costs 1500. The fourth skill (index 3)
		// costs triple, 4500.
		price = 500*(Global.MySelectedChampion.skill_levels [index] + 1);
		if (index == 3)
			price *= 3;

		if (Global.Skill_Data [Global.MySelectedChampion.index] [index].available_upgrade) {
			if (!Global.global.isLightVersion) {
				Guage.SetActive (true);
				btn_Upgrade.SetActive (true);
			}
			txt_SkillUpstat_Title.gameObject.SetActive (true);
			txt_SkillLevel.gameObject.SetActive (true);
			currentCard = Global.MySelectedChampion.skill_Cards [index];
			needCard = Global.MySelectedChampion.CheckNeedSkillCards (index);
			txt_SkillCards.text = "" + currentCard + '/' + needCard;
			txt_SkillLevel.text = "Lv."+Global.MySelectedChampion.skill_levels [index];
			txt_SkillPrice.text = "" + price;
			// A stat at a given level is base + increase * level. With damage 100, increase 20 and
			// level 2, damage1 is 140 and damage2 is 160, shown as 140 -> 160.
			int damage1 = Global.Skill_Data [Global.MySelectedChampion.index] [index].damage + Global.Skill_Data [Global.MySelectedChampion.index] [index].increase * Global.MySelectedChampion.skill_levels [index];
			int damage2 = Global.Skill_Data [Global.MySelectedChampion.index] [index].damage + Global.Skill_Data [Global.MySelectedChampion.index] [index].increase * (Global.MySelectedChampion.skill_levels [index] + 1);
			int damage3 = Global.Skill_Data [Global.MySelectedChampion.index] [index].second_damage + Global.Skill_Data [Global.MySelectedChampion.index] [index].second_increase * Global.MySelectedChampion.skill_levels [index];
			int damage4 = Global.Skill_Data [Global.MySelectedChampion.index] [index].second_damage + Global.Skill_Data [Global.MySelectedChampion.index] [index].second_increase * (Global.MySelectedChampion.skill_levels [index] + 1);

			// The third skill of champion index 3 uses two other titles but fills both lines with
			// the first damage pair.
			if (Global.MySelectedChampion.index == 3 && index == 2) {
				txt_SkillUpstat_Title.text = Global.Strings [67].text+ "\n" + Global.Strings [68].text;
				txt_SkillUpstat.text = damage1+ " -> " + damage2  + "\n" + damage1+ " -> " + damage2 ;
			}
			else if (Global.Skill_Data [Global.MySelectedChampion.index] [index].second_damage > 0) {
				// A positive second_damage adds a second line with the second damage pair under
				// the same title.
				txt_SkillUpstat_Title.text = Global.Strings [58].text + "\n" + Global.Strings [58].text;
				txt_SkillUpstat.text = damage1+ " -> " + damage2  + "\n" + damage3 + " -> " + damage4 ;
			}else {
				txt_SkillUpstat_Title.text = Global.Strings [58].text;
				txt_SkillUpstat.text = damage1 + " -> " + damage2;
			}
			// The float cast avoids integer division. With 3 of 4 cards the gauge is 0.75, and it
			// is capped at 1 once the cards exceed the need.
			float rate = (float)currentCard / needCard;
			if (rate >= 1)
				rate = 1;
			Card_Guage.fillAmount = rate;

			if (!Global.global.isLightVersion) {
				// The alarm appears only when both the cards and the ip suffice.
				if (currentCard >= needCard && Global.pData.ip >= price)
					Up_Alarm.SetActive (true);
				else
					Up_Alarm.SetActive (false);
			}
		} else {
			txt_SkillLevel.gameObject.SetActive (false);
			Up_Alarm.SetActive (false);
			btn_Upgrade.SetActive (false);
			Guage.SetActive (false);
			txt_SkillUpstat_Title.gameObject.SetActive (false);
		}
		txt_SkillDescription.text = Global.GetSkillDescription (index);
		txt_SkillCooltime.text = Global.Strings [59].text + Global.Skill_Data [Global.MySelectedChampion.index] [index].cooltime + "s";
	}

	public void Upgrade()
	{
		if (Global.pData.ip >= price && currentCard >= needCard) {
			SoundManager.PlaySound (Global.SFX, 5);
			Global.UseIP (price);
			Global.pData.GetMySelectedChampion (Global.MySelectedChampion.index).SkillUpgrade (index, needCard);
			Setting ();
			UIManager.uiManager.CheckAlarm ();
			// Deactivating and then reactivating LevelUp makes it get OnEnable again, which
			// replays its effect even if it was still active.
			LevelUp.SetActive (false);
			LevelUp.SetActive (true);
		} else {
			SoundManager.PlaySound (Global.SFX, (int)Global.Sound.Ani_Failed);

			// Missing ip is reported before missing cards.
			if (Global.pData.ip < price)
				Global.SetNoticeAlarm (Global.Strings [26].text);
			else
				Global.SetNoticeAlarm (Global.Strings [38].text);
		}
	}
}
