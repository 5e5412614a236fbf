/// <summary>
/// First-level category set with EVO_HINT and BATTLE_RECOVERY_CONTINUE as members.
/// </summary>
public enum EnumEffectMeasureCategory1
{
	EVO_HINT,
	BATTLE_RECOVERY_CONTINUE,
}
