/*
 * Plain data record for one reward box tier: gold range, item amounts and chances per tier, skill
 * and rp chances, timer and price.
 */
using UnityEngine;
public class BoxData
{
	public int tier;
    public int min_gold;
	public int max_gold;
	public int tier_0_amount;
	public int tier_1_amount;
	public int tier_2_amount;
	public int skill_chance;
	public int skill_amount;
    public int rp_chance;
    public int timer;
	public int price;                   // 상자 획득 가격
	public int tier_1_chance;
    public int tier_2_chance;
	public BoxData() { }
}
