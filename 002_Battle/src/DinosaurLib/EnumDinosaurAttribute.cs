/*
 * Creature attributes numbered from 1, so master attribute ids cast straight to them.
 */
namespace DinosaurLib
{
	public enum EnumDinosaurAttribute
	{
		FIRE = 1,
		LEAF,
		EARTH,
		LIGHTNING,
		WATER,
		BRIGHTNESS,
		DARK,
		EPIC,
		BIRTHSTONE,
		SPRING,
		SUMMER,
		AUTUMN,
		WINTER,
		GALAXY,
		ZODIAC,
		SUN,
		MOON,
	}
}
