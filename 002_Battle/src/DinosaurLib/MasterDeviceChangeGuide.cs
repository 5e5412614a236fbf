/*
 * A device-change guide's title and message.
 */
namespace DinosaurLib
{
	public class MasterDeviceChangeGuide
	{
		public string title { get; set; }
		public string message { get; set; }
	}
}
