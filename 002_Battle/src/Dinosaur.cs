public static class Dinosaur
{
	public enum AttributeIconStatus
	{
		SmallIcon,
		Thumbnail,
	}

	public static string AttributeIconName(int attributeId, AttributeIconStatus status)
	{
		return string.Format("Icon_Cmm_Attribute{0}_{1}", attributeId, status);
	}
}
