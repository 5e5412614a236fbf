/*
 * Declares two queue modes as a plain enum.
 */
namespace Prime31
{
	public enum TTSQueueMode
	{
		/// <summary>
		/// Flush is implicitly 0, so it is the enum's default value.
		/// </summary>
		Flush,
		Add
	}
}
