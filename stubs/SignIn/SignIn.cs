// Stand-in for the platform's sign-in service (SignInStandIn): the device is signed in to its social account until the game signs it out.
namespace SignInStandIn
{
	public static class SignIn
	{
		static bool signedIn = true;

		public static bool IsSignedIn => signedIn;

		public static void SignOut()
		{
			signedIn = false;
			System.Console.Error.WriteLine("SignIn SignOut");
		}

		internal static void Reset()
		{
			signedIn = true;
		}
	}
}
