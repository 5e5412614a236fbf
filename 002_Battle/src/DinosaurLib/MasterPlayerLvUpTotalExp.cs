namespace DinosaurLib
{
	public class MasterPlayerLvUpTotalExp
	{
		public int level { get; set; }
		public int nesExp { get; set; }
	}
}
