public class Shield
{
	public enum ShieldType { Blood, Sterak, Seraph, Hex, Ghost, Yasuo }

	public int amount;
	public bool bMagic;
	public float duration;
	public ShieldType type;

	public Shield(int amount, bool bMagic, float duration, ShieldType type)
	{
		this.amount = amount;
		this.bMagic = bMagic;
		this.duration = duration;
		this.type = type;
	}
}
