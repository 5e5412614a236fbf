/// <summary>
/// Groups the TAB enum, which names the egg tab and the values tab.
/// </summary>
public static class CategoryTab
{
	public enum TAB
	{
		EGG,
		VALUES,
	}
}
