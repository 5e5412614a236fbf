namespace DinosaurLib
{
	public class MasterDeviceChangeGuide
	{
	}
}
