/// <summary>
/// Declares two nested enums, VALUE_ATTRIBUTE and DINOSAUR_ATTRIBUTE, with one member each.
/// </summary>
public static class SortUI
{
	public enum VALUE_ATTRIBUTE
	{
		JEWEL,
	}

	public enum DINOSAUR_ATTRIBUTE
	{
		NO,
	}
}
