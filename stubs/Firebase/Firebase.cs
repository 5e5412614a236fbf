// Stand-in for the Firebase SDK (Firebase, Firebase.Analytics, Firebase.Messaging): dependencies are always available; analytics prints what would be sent.
using System;
using System.Threading.Tasks;

namespace Firebase
{
	public enum DependencyStatus
	{
		Available
	}

	public sealed class FirebaseApp
	{
		public static Task<DependencyStatus> CheckAndFixDependenciesAsync()
		{
			return Task.FromResult(DependencyStatus.Available);
		}
	}
}

namespace Firebase.Analytics
{
	public static class FirebaseAnalytics
	{
		public static void LogEvent(string name)
		{
			Console.Error.WriteLine("Firebase LogEvent " + name);
		}

		public static void SetAnalyticsCollectionEnabled(bool enabled)
		{
			Console.Error.WriteLine("Firebase SetAnalyticsCollectionEnabled " + enabled);
		}
	}
}

namespace Firebase.Messaging
{
	public static class FirebaseMessaging
	{
		public static bool TokenRegistrationOnInitEnabled { get; set; }
	}
}
