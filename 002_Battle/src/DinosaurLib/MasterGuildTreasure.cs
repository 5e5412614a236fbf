namespace DinosaurLib
{
	public class MasterGuildTreasure
	{
	}
}
