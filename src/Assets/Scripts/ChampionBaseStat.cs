/// <summary>
/// Plain data record of one champion's shop price and base combat stats, with a parameterless
/// constructor.
/// </summary>
public class ChampionBaseStat
{
	public int index;
	public int price;
	public int hp;
	public int ad;
	public int ap;
	public int ad_defence;
	public int ap_defence;
	public float speed;
	public int crit;
	public float crit_d;
	public float lifesteal;
	public int ap_pierce;
	public int ad_pierce;
	public float range;
	public ChampionBaseStat() { }
}
