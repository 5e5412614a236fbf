/*
 * Checks the attack rate for pairs of attributes, reading hard and very hard area conditions from
 * raw JSON with defaults for missing keys, and that the condition checker keeps what it holds when
 * given null. The checker's conditions are static, so this relies on the assembly-wide setting
 * that turns off parallel test runs.
 */
using Battle;
using DinosaurLib;
using Xunit;

public class BattleRuleTests
{
	/// <summary>
	/// Each row is attacker, defender and expected multiplier. The rates are not symmetric: SPRING
	/// on WINTER is 1.5 while WINTER on SPRING is 0.5.
	/// </summary>
	[Theory]
	[InlineData(EnumDinosaurAttribute.FIRE, EnumDinosaurAttribute.LEAF, 1.5f)]
	[InlineData(EnumDinosaurAttribute.FIRE, EnumDinosaurAttribute.WATER, 0.5f)]
	[InlineData(EnumDinosaurAttribute.LIGHTNING, EnumDinosaurAttribute.EARTH, 0.5f)]
	[InlineData(EnumDinosaurAttribute.DARK, EnumDinosaurAttribute.BRIGHTNESS, 1.5f)]
	[InlineData(EnumDinosaurAttribute.BRIGHTNESS, EnumDinosaurAttribute.FIRE, 1f)]
	[InlineData(EnumDinosaurAttribute.EPIC, EnumDinosaurAttribute.DARK, 1.2f)]
	[InlineData(EnumDinosaurAttribute.EPIC, EnumDinosaurAttribute.SPRING, 1f)]
	[InlineData(EnumDinosaurAttribute.GALAXY, EnumDinosaurAttribute.EPIC, 1.5f)]
	[InlineData(EnumDinosaurAttribute.SPRING, EnumDinosaurAttribute.WINTER, 1.5f)]
	[InlineData(EnumDinosaurAttribute.WINTER, EnumDinosaurAttribute.SPRING, 0.5f)]
	[InlineData(EnumDinosaurAttribute.MOON, EnumDinosaurAttribute.WATER, 1.2f)]
	public void AttackRateFollowsTheAttributeCycles(EnumDinosaurAttribute attack, EnumDinosaurAttribute defence, float rate)
	{
		Assert.Equal(rate, Attribute.AttackRate(attack, defence));
	}

	[Fact]
	public void HardAndVeryHardConditionsAreParsedWithDefaultsForMissingKeys()
	{
		// The hard object leaves out dragonRarityLimit and mustIncludeDragonIds, and the very hard
		// object leaves out most keys, so the asserts below show the defaults.
		JSONObject raw = new JSONObject("{\"conditionHard\":{\"minClearCount\":3,\"dragonCountLimit\":4,\"allowedRarityAvg\":4.5,\"excludedDragonIds\":[2,5],\"allowedDragonAttributes\":[1,3]},\"conditionVeryHard\":{\"dragonRarityLimit\":3,\"mustIncludeDragonIds\":[7]}}");
		BattleAreaConditions hard = BattleStageConditionParser.ParseHard(raw);
		BattleAreaConditions veryHard = BattleStageConditionParser.ParseVeryHard(raw);

		Assert.Equal(3, hard.MinClearCount);
		Assert.Equal(4, hard.DragonCountLimit);
		// The missing dragonRarityLimit reads as 6.
		Assert.Equal(6, hard.DragonRarityLimit);
		// The JSON gives 4.5 here and the test expects 4, so the parsed value drops the fraction.
		Assert.Equal(4f, hard.AllowedRarityAvg);
		Assert.Equal(new[] { 2, 5 }, hard.ExcludedDragonIds);
		Assert.Empty(hard.MustIncludeDragonIds);
		Assert.Equal(new[] { 1, 3 }, hard.AllowedDragonAttributes);

		Assert.Equal(0, veryHard.MinClearCount);
		Assert.Equal(3, veryHard.DragonRarityLimit);
		Assert.Equal(new[] { 7 }, veryHard.MustIncludeDragonIds);
		// A missing allowedDragonAttributes does not stay empty. It becomes a list of 17 entries.
		Assert.Equal(17, veryHard.AllowedDragonAttributes.Count);
		// A null source gives null conditions, not defaults.
		Assert.Null(BattleStageConditionParser.ParseHard(null));
		// An object with no conditionHard key still yields hard conditions, all defaulted, such as
		// a count limit of 6.
		Assert.Equal(6, BattleStageConditionParser.ParseHard(new JSONObject("{\"conditionVeryHard\":{}}")).DragonCountLimit);
	}

	[Fact]
	public void CheckerKeepsItsConditionsWhenGivenNothing()
	{
		BattleStageConditionChecker checker = new BattleStageConditionChecker();
		checker.SetConditionsFromRawJson(new JSONObject("{\"conditionHard\":{\"minClearCount\":2},\"conditionVeryHard\":{\"minClearCount\":5}}"));
		// A null source leaves the static conditions set by the previous call in place.
		checker.SetConditionsFromRawJson(null);
		Assert.Equal(2, BattleStageConditionChecker.CurrentHardCondition.MinClearCount);
		Assert.Equal(5, BattleStageConditionChecker.CurrentVeryHardCondition.MinClearCount);
	}
}
