/*
 * Habitat map object, adding an upgradeId to the shared map object fields.
 */
namespace DinosaurLib
{
	public class MasterHabitat : MasterMapObject
	{
		public int upgradeId { get; set; }
	}
}
