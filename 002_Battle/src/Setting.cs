/// <summary>
/// Returns the admin flag, which nothing in this class ever changes from false.
/// </summary>
public static class Setting
{
	static bool adminMode = false;

	public static bool IsAdminMode()
	{
		return adminMode;
	}
}
