public static class PlatformManager
{
	public static string GetLocalLanguageCode()
	{
		return "en";
	}
}
