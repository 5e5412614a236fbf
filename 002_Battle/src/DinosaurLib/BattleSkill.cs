/*
 * A battle skill, known here only by its id.
 */
namespace DinosaurLib
{
	public class BattleSkill
	{
		public int id { get; set; }
	}
}
