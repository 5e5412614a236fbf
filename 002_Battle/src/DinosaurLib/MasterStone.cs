/*
 * Stone master data: the array of MasterStoneItem entries, each an id and a name.
 */
namespace DinosaurLib
{
	public class MasterStone
	{
		public MasterStoneItem[] items { get; set; }
	}
}
