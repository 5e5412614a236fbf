/*
 * Plain data record of four integer fields, each zero until set.
 */
namespace DinosaurLib
{
    public class MasterGuildTreasuresItem
    {
        public int id { get; set; }
        public int kind { get; set; }
        public int masterID { get; set; }
        public int value { get; set; }

        public MasterGuildTreasuresItem() { }
    }
}
