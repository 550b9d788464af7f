// Stand-in for UnityEngine.Application, Debug, SystemInfo, the platform enums and the Android
// Java bridge. Lines that a device would show (URLs, logs, Java calls) go through EngineHost.Print.
using System;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		WindowsPlayer = 2,
		WindowsWebPlayer = 5,
		WindowsEditor = 7,
		Android = 11
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaLocalAreaNetwork = 2
	}

	/// <summary>
	/// These are fixed answers, unlike Unity, which reports the real platform and network; OpenURL
	/// only prints, and Quit only sets EngineHost.quitRequested.
	/// </summary>
	public static class Application
	{
		// an Android device on a local network
		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.Android; }
		}

		public static NetworkReachability internetReachability
		{
			get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
		}

		public static bool isEditor
		{
			get { return false; }
		}

		public static void OpenURL(string url)
		{
			EngineHost.Print("OpenURL " + url);
		}

		public static void Quit()
		{
			EngineHost.quitRequested = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			EngineHost.Print(message == null ? "Null" : message.ToString());
		}

		public static void LogError(object message)
		{
			EngineHost.Print("Error: " + message);
		}
	}

	public static class SystemInfo
	{
		public static string operatingSystem
		{
			get { return "Android OS 4.1.2 / API-16"; }
		}
	}

	public class AndroidJavaObject : IDisposable
	{
		string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			EngineHost.Print(GetType().Name + " " + className);
		}

		public void Call(string methodName, params object[] args)
		{
			EngineHost.Print("AndroidJavaObject " + className + "." + methodName + "()");
		}

		/// <summary>
		/// Always returns default(T), unlike Unity, which reads the Java static field.
		/// </summary>
		public T GetStatic<T>(string fieldName)
		{
			EngineHost.Print("AndroidJavaObject " + className + "." + fieldName);
			return default(T);
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
