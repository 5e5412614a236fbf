namespace DinosaurLib
{
	public class MasterBreedingBoostHint
	{
	}
}
