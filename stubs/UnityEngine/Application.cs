// Stand-in for Unity's Application, Debug, LogType, SystemInfo, AndroidJavaObject/AndroidJavaClass and the
// inspector attributes (no Unity here). Debug writes to the console and to the registered log callback.
// There is no Java: AndroidJavaClass.CallStatic only writes the call to the log.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

	public sealed class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		internal static LogCallback s_LogCallback;

		// Set by Quit(); the host decides to stop.
		public static bool quitRequested { get; set; }

		public static void Quit()
		{
			quitRequested = true;
			Debug.Log("Application.Quit");
		}

		public static void RegisterLogCallback(LogCallback handler) { s_LogCallback = handler; }
	}

	public sealed class Debug
	{
		public static void Log(object message) { Write(message, LogType.Log, ""); }
		public static void Log(object message, Object context) { Write(message, LogType.Log, ""); }
		public static void LogWarning(object message) { Write(message, LogType.Warning, "Warning: "); }
		public static void LogWarning(object message, Object context) { Write(message, LogType.Warning, "Warning: "); }
		public static void LogError(object message) { Write(message, LogType.Error, "Error: "); }
		public static void LogError(object message, Object context) { Write(message, LogType.Error, "Error: "); }

		internal static void LogException(Exception e)
		{
			Console.WriteLine("Exception: " + e);
			Application.LogCallback cb = Application.s_LogCallback;
			if (cb != null) cb(e.GetType().Name + ": " + e.Message, e.StackTrace ?? "", LogType.Exception);
		}

		static void Write(object message, LogType type, string prefix)
		{
			string text = message == null ? "Null" : message.ToString();
			Console.WriteLine(prefix + text);
			Application.LogCallback cb = Application.s_LogCallback;
			if (cb != null) cb(text, "", type);
		}
	}

	public sealed class SystemInfo
	{
		// A stable id for this machine and user: a hex hash of the machine and user names.
		public static string deviceUniqueIdentifier
		{
			get
			{
				byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
				return Convert.ToHexString(hash).ToLowerInvariant();
			}
		}
	}

	public class AndroidJavaObject
	{
		readonly string m_ClassName;
		internal AndroidJavaObject(string className) { m_ClassName = className; }

		public void CallStatic(string methodName, params object[] args)
		{
			Debug.Log("AndroidJavaClass " + m_ClassName + ".CallStatic " + methodName + "(" + string.Join(", ", args ?? new object[0]) + ")");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
