/*
 * Keeps the current Hard and VeryHard area conditions in static fields, so every instance writes
 * the same two values and the static properties read them. They can be filled from raw JSON
 * through BattleStageConditionParser or set directly.
 */
using DinosaurLib;

namespace Battle
{
    public class BattleStageConditionChecker
    {
        /// <summary>
        /// 難易度判定対象の進行条件。
        /// </summary>
        public enum CheckDifficulty
        {
            Hard,
            VeryHard
        }

        private static BattleAreaConditions currentHardCondition;

        private static BattleAreaConditions currentVeryHardCondition;

        public static BattleAreaConditions CurrentHardCondition { get { return currentHardCondition; } }

        public static BattleAreaConditions CurrentVeryHardCondition { get { return currentVeryHardCondition; } }

        public void SetConditionsFromRawJson(JSONObject rawJson)
        {
            // A null input leaves both stored conditions unchanged instead of clearing them.
            if (rawJson != null)
            {
                currentHardCondition = BattleStageConditionParser.ParseHard(rawJson);
                currentVeryHardCondition = BattleStageConditionParser.ParseVeryHard(rawJson);
            }
        }

        public void SetHardConditions(BattleAreaConditions conditions)
        {
            currentHardCondition = conditions;
        }

        public void SetVeryHardConditions(BattleAreaConditions conditions)
        {
            currentVeryHardCondition = conditions;
        }
    }
}
