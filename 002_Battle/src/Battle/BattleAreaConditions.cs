/*
 * Holds the entry conditions for one battle area: a minimum clear count, limits on team size,
 * rarity and average rarity, dragon ids that must or must not be on the team, and the allowed
 * attributes. Values are written through Set methods and read through properties, with list
 * properties handing out read-only views. RejectionReason lets a caller report several failed
 * conditions at once as bit flags.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Battle
{
    /// <summary>
    /// バトル進行条件を管理します。
    /// </summary>
    public class BattleAreaConditions
    {
        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public BattleAreaConditions()
        {
            // Defaults only cap the team at 6, rarity at 6 and average rarity at 6: zero clears,
            // no id rules and every attribute allowed; BattleStageConditionParser falls back to
            // the same values for missing JSON fields.
            this.minClearCount = 0;
            this.dragonCountLimit = 6;
            this.dragonRarityLimit = 6;
            this.allowedRarityAvg = 6f;
            this.excludedDragonIds = new List<int>();
            this.mustIncludeDragonIds = new List<int>();
            this.allowedDragonAttributes = BattleAreaConditions.GetAllDragonAttributes();
        }

        /// <summary>
        /// 全属性の値の一覧を取得します。
        /// </summary>
        public static List<int> GetAllDragonAttributes()
        {
            var list = new List<int>();
            // Enum.GetValues lists each defined member ordered by its value, so the result holds
            // every attribute as an int.
            var attributes = Enum.GetValues(typeof(DinosaurLib.EnumDinosaurAttribute));

            foreach (DinosaurLib.EnumDinosaurAttribute attribute in attributes)
            {
                list.Add((int)attribute);
            }

            return list;
        }

        /// <summary>
        /// 前のエリアをクリアしていることを確認後、次のエリアへ進行するのに必要なクリア回数を取得します。
        /// </summary>
        public int MinClearCount
        {
            get { return this.minClearCount; }
        }

        /// <summary>
        /// 前のエリアをクリアしていることを確認後、次のエリアへ進行するのに必要なクリア回数を設定します。
        /// </summary>
        /// <param name="value">設定する値。</param>
        public void SetMinClearCount(int value)
        {
            this.minClearCount = value;
        }

        /// <summary>
        /// 現在の冒険C,D進行が何体以下のドラゴンで出発した時成功するかを取得します。
        /// </summary>
        public int DragonCountLimit
        {
            get { return this.dragonCountLimit; }
        }

        /// <summary>
        /// 現在の冒険C,D進行が何体以下のドラゴンで出発した時成功するかを設定します。
        /// </summary>
        /// <param name="value">設定する値。</param>
        public void SetDragonCountLimit(int value)
        {
            this.dragonCountLimit = value;
        }

        /// <summary>
        /// 現在の冒険C,D進行が何レア以下のドラゴンで出発した時成功するかを取得します。
        /// </summary>
        public int DragonRarityLimit
        {
            get { return this.dragonRarityLimit; }
        }

        /// <summary>
        /// 現在の冒険C,D進行が何レア以下のドラゴンで出発した時成功するかを設定します。
        /// </summary>
        /// <param name="value">設定する値。</param>
        public void SetDragonRarityLimit(int value)
        {
            this.dragonRarityLimit = value;
        }

        /// <summary>
        /// 現在の冒険C,D進行が何レア以下（平均値）のドラゴンで出発した時成功するかを取得します。
        /// </summary>
        public float AllowedRarityAvg
        {
            get { return this.allowedRarityAvg; }
        }

        /// <summary>
        /// 現在の冒険C,D進行が何レア以下（平均値）のドラゴンで出発した時成功するかを設定します。
        /// </summary>
        /// <param name="value">設定する値。</param>
        public void SetAllowedRarityAvg(int value)
        {
            // The int argument is widened to float, so a fractional average cannot be set through
            // this method.
            this.allowedRarityAvg = value;
        }

        /// <summary>
        /// 現在の冒険C,D進行が何番のドラゴンを含む部隊で出発した時失敗するかを取得します。
        /// </summary>
        public ReadOnlyCollection<int> ExcludedDragonIds
        {
            // AsReadOnly wraps the stored list without copying it, so changes to that list also
            // show in views handed out earlier.
            get { return this.excludedDragonIds.AsReadOnly(); }
        }

        /// <summary>
        /// 現在の冒険C,D進行が何番のドラゴンを含む部隊で出発した時失敗するかを設定します。
        /// </summary>
        /// <param name="excludedIds">設定する値。</param>
        public void SetExcludedDragonIds(List<int> excludedIds)
        {
            // Keeps the caller's list itself, so later changes the caller makes to it change these
            // conditions; the other list setters behave the same way.
            this.excludedDragonIds = excludedIds;
        }

        /// <summary>
        /// 現在の冒険C,D進行が何番のドラゴンを含まない部隊で出発した時失敗するかを取得します。
        /// </summary>
        public ReadOnlyCollection<int> MustIncludeDragonIds
        {
            get { return this.mustIncludeDragonIds.AsReadOnly(); }
        }

        /// <summary>
        /// 現在の冒険C,D進行が何番のドラゴンを含まない部隊で出発した時失敗するかを設定します。
        /// </summary>
        /// <param name="includeIds">設定する値。</param>
        public void SetMustIncludeDragonIds(List<int> includeIds)
        {
            this.mustIncludeDragonIds = includeIds;
        }

        /// <summary>
        /// 現在の冒険C,D進行が何属性のドラゴンのみを含む部隊で出発した時成功するかを取得します。
        /// </summary>
        public ReadOnlyCollection<int> AllowedDragonAttributes
        {
            get { return this.allowedDragonAttributes.AsReadOnly(); }
        }

        /// <summary>
        /// 現在の冒険C,D進行が何属性のドラゴンのみを含む部隊で出発した時成功するかを設定します。
        /// </summary>
        /// <param name="allowedAttributes">設定する値。</param>
        public void SetAllowedDragonAttributes(List<int> allowedAttributes)
        {
            this.allowedDragonAttributes = allowedAttributes;
        }

        /// <summary>
        /// ステージへの進行拒否理由を表現する値の一覧。
        /// </summary>
        [Flags]
        public enum RejectionReason : short
        {
            AllClear = 0,
            ClearCountInsufficient = 1,
            PrevAreaNotCleared = 2,
            DragonCountLimitExceeded = 4,
            DragonRarityLimitExceeded = 8,
            DragonRarityAvgExceeded = 16,
            ExcludedDragonOnTeam = 32,
            MustIncludeDragonNotOnTeam = 64,
            UnallowedDragonAttributeOnTeam = 128
        }

        // 前のエリアをクリアしていることを確認後、次のエリアへ進行するのに必要なクリア回数。
        private int minClearCount;
        // 現在の冒険C,D進行が何体以下のドラゴンで出発した時成功するか。
        private int dragonCountLimit;
        // 現在の冒険C,D進行が何レア以下のドラゴンで出発した時成功するか。
        private int dragonRarityLimit;
        // 現在の冒険C,D進行が何レア以下（平均値）のドラゴンで出発した時成功するか。
        private float allowedRarityAvg;
        // 現在の冒険C,D進行が何番のドラゴンを含む部隊で出発した時失敗するか。
        private List<int> excludedDragonIds;
        // 現在の冒険C,D進行が何番のドラゴンを含まない部隊で出発した時失敗するか。
        private List<int> mustIncludeDragonIds;
        // 現在の冒険C,D進行が何属性のドラゴンのみを含む部隊で出発した時成功するか。
        private List<int> allowedDragonAttributes;
    }
}
