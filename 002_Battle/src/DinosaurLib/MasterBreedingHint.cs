namespace DinosaurLib
{
	public class MasterBreedingHint
	{
	}
}
