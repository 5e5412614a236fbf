/*
 * Plain data record pairing a level and a minimum/maximum point range with item entries.
 */
namespace DinosaurLib
{
    public class MasterGuildTreasuresInfo
    {
        public int level { get; set; }
        public int minPoint { get; set; }
        public int maxPoint { get; set; }
        /// <summary>
        /// Stays null until assigned, since no constructor fills it.
        /// </summary>
        public MasterGuildTreasuresItem[] masterGuildTreasuresItems { get; set; }

        public MasterGuildTreasuresInfo() { }
    }
}
