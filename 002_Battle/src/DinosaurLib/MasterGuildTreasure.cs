/*
 * Guild treasure master data: tiers that GuildInfoDialog matches against a guild's points.
 */
namespace DinosaurLib
{
	public class MasterGuildTreasure
	{
		public MasterGuildTreasuresInfo[] masterGuildTreasuresInfos { get; set; }
	}
}
