namespace DinosaurLib
{
	public class MasterJewelPack
	{
		public int grade { get; set; }
	}
}
