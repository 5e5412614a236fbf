// Stand-in for Thread Ninja (CielaSpike): the thread-switch yield markers; under a plain StartCoroutine yielding one continues on the next frame.
namespace CielaSpike
{
	public static class Ninja
	{
		public static readonly object JumpBack = new object();
		public static readonly object JumpToUnity = new object();
	}
}
