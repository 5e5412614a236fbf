// Stand-in for Unity's engine core (UnityEngine): Time (the stand-in clock), Debug (standard error), Application, Screen.
using System;
using StandIn;

namespace UnityEngine
{
	public static class Time
	{
		public static float time => Engine.time;
		public static float deltaTime => Engine.FrameTime;
		public static float realtimeSinceStartup => Engine.time;
		public static int frameCount => Engine.frame;
	}

	public enum LogType
	{
		Error,
		Assert,
		Warning,
		Log,
		Exception
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.Write(LogType.Log, message?.ToString() ?? "Null", "");
		}

		public static void LogError(object message)
		{
			Engine.Write(LogType.Error, message?.ToString() ?? "Null", new System.Diagnostics.StackTrace(1, true).ToString());
		}

		public static void LogException(Exception exception)
		{
			Engine.Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "");
		}
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0,
		WindowsEditor = 7,
		Android = 11
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		internal static LogCallback logCallback;

		/// <summary>
		/// The platform is always Android in this stub, unlike Unity, which reports the platform
		/// the player really runs on.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;

		public static void RegisterLogCallback(LogCallback handler)
		{
			logCallback = handler;
		}

		public static void Quit()
		{
			Console.Error.WriteLine("Application.Quit");
			Engine.QuitRequested = true;
		}
	}

	public static class Screen
	{
		public static int width => 640;
		public static int height => 1136;
	}
}
