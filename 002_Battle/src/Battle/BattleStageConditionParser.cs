/*
 * Turns the "conditionHard" or "conditionVeryHard" object of a JSON message into
 * BattleAreaConditions. Parse reads each known key and keeps the BattleAreaConditions default for
 * any key that is absent, so a partial object still yields a complete set of conditions.
 */
using System.Collections.Generic;
using System.Linq;
using DinosaurLib;

namespace Battle
{
    /// <summary>
    /// バトル進行条件のパーサー。
    /// </summary>
    public class BattleStageConditionParser
    {
        /// <summary>
        /// 冒険Cに関するJSON形式のバトル進行条件をパースします。
        /// </summary>
        /// <param name="rawJson">変換元となるJSON形式データの情報。条件情報が入っていない場合はnull。</param>
        /// <returns>パースした進行条件。rawJsonがnullの場合はnull。</returns>
        public static BattleAreaConditions ParseHard(JSONObject rawJson)
        {
            return rawJson == null ? null : Parse(rawJson.GetField("conditionHard"));
        }

        /// <summary>
        /// 冒険Dに関するJSON形式のバトル進行条件をパースします。
        /// </summary>
        /// <param name="rawJson">変換元となるJSON形式データの情報。条件情報が入っていない場合はnull。</param>
        /// <returns>パースした進行条件。rawJsonがnullの場合はnull。</returns>
        public static BattleAreaConditions ParseVeryHard(JSONObject rawJson)
        {
            return rawJson == null ? null : Parse(rawJson.GetField("conditionVeryHard"));
        }

        private static BattleAreaConditions Parse(JSONObject json)
        {
            // null参照しないように最低限デフォルトを設定しておく。
            var conditions = new BattleAreaConditions();
            // A missing condition object yields all defaults rather than null, so callers see null
            // only when rawJson itself is null.
            if (json == null)
            {
                return conditions;
            }

            // Numbers come from the JSONObject's n field and are truncated toward zero by the int
            // cast, so 2.9 becomes 2.
            conditions.SetMinClearCount(
                json.GetField("minClearCount") == null
                    ? 0
                    : (int)json.GetField("minClearCount").n
            );

            conditions.SetDragonCountLimit(
                json.GetField("dragonCountLimit") == null
                    ? 6
                    : (int)json.GetField("dragonCountLimit").n
            );

            conditions.SetDragonRarityLimit(
                json.GetField("dragonRarityLimit") == null
                    ? 6
                    : (int)json.GetField("dragonRarityLimit").n
            );

            conditions.SetAllowedRarityAvg(
                json.GetField("allowedRarityAvg") == null
                    ? 6
                    : (int)json.GetField("allowedRarityAvg").n
            );

            // Each array element is converted the same way; an array [3, 12] becomes a new
            // List<int> holding 3 and 12, and that new list is what the conditions keep.
            conditions.SetExcludedDragonIds(
                json.GetField("excludedDragonIds") == null
                    ? new List<int>()
                    : new List<int>(json.GetField("excludedDragonIds").list.Select(item => (int)item.n).ToArray())
            );

            conditions.SetMustIncludeDragonIds(
                json.GetField("mustIncludeDragonIds") == null
                    ? new List<int>()
                    : new List<int>(json.GetField("mustIncludeDragonIds").list.Select(item => (int)item.n).ToArray())
            );

            // An absent key allows every attribute, while a present but empty array allows none.
            conditions.SetAllowedDragonAttributes(
                    json.GetField("allowedDragonAttributes") == null
                    ? BattleAreaConditions.GetAllDragonAttributes()
                    : new List<int>(json.GetField("allowedDragonAttributes").list.Select(item => (int)item.n).ToArray())
            );

            return conditions;
        }
    }
}
