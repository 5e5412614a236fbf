/*
 * Start and end frame arrays for a creature's motions.
 */
namespace DinosaurLib
{
	public class DinoMotion
	{
		public int[] startFlame { get; set; }
		public int[] endFlame { get; set; }
	}
}
