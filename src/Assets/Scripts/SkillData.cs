/*
 * Plain data record for one champion skill: damage, scaling, cooldown, a second set of damage
 * values and an upgrade flag.
 */
using UnityEngine;

public class SkillData
{
	public int champNum;
	public int index;
	public int AttackType;
	public int damage;
	public float ad_add;
	public float ap_add;
	public int increase;

	public float cooltime;

	public int second_damage;
	public float second_ad_add;
	public float second_ap_add;
	public int second_increase;
	public bool available_upgrade;
	public SkillData() { }
}
