/*
 * A MasterMapObject kind with a prefab path for the decoration.
 */
namespace DinosaurLib
{
	public class MasterDecoration : MasterMapObject
	{
		public string prefabPath { get; set; }
	}
}
