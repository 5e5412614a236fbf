/*
 * Three serializable history records, each stamped with actDateTime: an item exchanged for stones,
 * a transfer of stones from one stone ID to another, and a guild treasure entry.
 */
using System;

namespace DinosaurLib
{
    /// <summary>ストーンお宝交換履歴 </summary>
    [Serializable]
    public class StoneChangeItemHistory
    {
        public int itemKind { get; set; }
        public int itemId { get; set; }
        /// <summary>
        /// Kept as a string rather than a number, so callers must format and parse the consumed
        /// stones themselves.
        /// </summary>
        public string consumptionStone { get; set; }
        public DateTime actDateTime { get; set; }
    }


    /// <summary>ストーン転送 </summary>
    [Serializable]
    public class StoneChangeHistory
    {
        /// <summary>
        /// Only the source count is stored; the record holds no separate count for the target
        /// stone.
        /// </summary>
        public int srcStoneId { get; set; }
        public int srcCount { get; set; }
        public int toStoneId { get; set; }
        public DateTime actDateTime { get; set; }
    }


    /// <summary>ギルドお宝履歴 </summary>
    [Serializable]
    public class GuildTreasureItemHistory
    {
        /// <summary>
        /// Ties a treasure entry to its guild and level and to the guild and league match IDs it is
        /// recorded under.
        /// </summary>
        public int guildId { get; set; }
        public int level { get; set; }
        public int kind { get; set; }
        public int masterID { get; set; }
        public int value { get; set; }
        public int guildMatchID { get; set; }
        public int leagueMatchID { get; set; }
        public int treasureID { get; set; }
        public DateTime actDateTime { get; set; }
    }
}
