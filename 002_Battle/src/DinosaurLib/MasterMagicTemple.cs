/*
 * Magic temple map object, adding an upgrade value to the shared fields.
 */
namespace DinosaurLib
{
	public class MasterMagicTemple : MasterMapObject
	{
		public int upgrade { get; set; }
	}
}
