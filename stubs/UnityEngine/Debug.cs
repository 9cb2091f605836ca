// Stands in for the Unity engine's Debug: messages to the console (errors to standard error, and kept in Host.errors);
// the gizmo drawing calls do nothing.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(Text(message)); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + Text(message)); }
		public static void LogError(object message)
		{
			string s = Text(message);
			Host.errors.Add(s);
			Console.Error.WriteLine("Error: " + s);
		}

		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }

		static string Text(object message) { return message == null ? "Null" : message.ToString(); }
	}
}
