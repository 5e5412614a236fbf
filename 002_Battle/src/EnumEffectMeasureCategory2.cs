/// <summary>
/// Second-level category set; BUY is its only member.
/// </summary>
public enum EnumEffectMeasureCategory2
{
	BUY,
}
