namespace DinosaurLib
{
	public class MasterLimitedDiscountInfo
	{
	}
}
