// Stand-in for UnityEngine.Application, Debug, SystemInfo, the platform enums and the Android
// Java bridge. Lines that a device would show (URLs, logs, Java calls) go through EngineHost.Print.
using System;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		OSXWebPlayer = 3,
		OSXDashboardPlayer = 4,
		WindowsWebPlayer = 5,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaCarrierDataNetwork = 1,
		ReachableViaLocalAreaNetwork = 2
	}

	public static class Application
	{
		// set by the host if it plays another device
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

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

		public static void LogWarning(object message)
		{
			EngineHost.Print("Warning: " + message);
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
		protected string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			EngineHost.Print(GetType().Name + " " + className);
		}

		public void Call(string methodName, params object[] args)
		{
			EngineHost.Print("AndroidJavaObject " + className + "." + methodName + "()");
		}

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
