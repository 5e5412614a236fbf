/*
 * A system announcement: title, text, and an enable flag stored as an int.
 */
namespace DinosaurLib
{
	public class MasterSystemAnnouncement
	{
		public string title { get; set; }
		public string announce { get; set; }
		public int enable { get; set; }
	}
}
