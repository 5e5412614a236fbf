namespace DinosaurLib
{
	public class MasterGuildBase
	{
	}
}
