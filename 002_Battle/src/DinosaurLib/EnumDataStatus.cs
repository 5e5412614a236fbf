/*
 * Three data status values, numbered from 0 in the order listed.
 */
namespace DinosaurLib
{
	public enum EnumDataStatus
	{
		DINOSAUR_NORMAL,
		DINOSAUR_LAB_BUSY,
		PLAYER_VIEW_FACTORY_EVOLUTION_TEMPLE_INDEX,
	}
}
