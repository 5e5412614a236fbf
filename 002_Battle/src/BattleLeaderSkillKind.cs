/// <summary>
/// The kind of a leader skill's effect, as the master's detail gives it (0 = none).
/// </summary>
public enum BattleLeaderSkillKind
{
	LEADER_SKILL_KIND_1_ACT_UP = 1,
	LEADER_SKILL_KIND_2_DEF_UP,
	LEADER_SKILL_KIND_3_BC_UP,
	LEADER_SKILL_KIND_4_HC_UP,
	LEADER_SKILL_KIND_5_HP_UP,
	LEADER_SKILL_KIND_6_DAMAGE_UP,
	LEADER_SKILL_KIND_7_COIN_UP,
}
