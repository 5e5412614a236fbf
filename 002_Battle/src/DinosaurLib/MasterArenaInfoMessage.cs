/*
 * Three arena message texts: one for season off and two for the no-level cases.
 */
namespace DinosaurLib
{
	public class MasterArenaInfoMessage
	{
		public string seasonOffMessage { get; set; }
		public string noLevelMessage { get; set; }
		public string noLevelSeasonOff { get; set; }
	}
}
