/*
 * The two guild promotion options: promote and demote.
 */
namespace DinosaurLib
{
	public enum EnumGuildPromotionOption
	{
		PROMOTE,
		DEMOTE,
	}
}
