// Stands in for the Unity engine's Android bridge (AndroidJavaObject, AndroidJavaClass). There is no Java: the
// activity of com.unity3d.player.UnityPlayer answers as an unpaid store. Every call is recorded in
// AndroidJavaObject.calls; "ItemOwned" leaves the field "itemOwned" at "false"; "PurchaseProduct" is recorded and
// never paid; other calls and fields answer defaults. Nothing here ever reports a purchase.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		// "ClassName.Method(arg, arg, ...)" for every Call/CallStatic made, in order
		public static List<string> calls = new List<string>();
		protected string className;

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		static object[] Flat(object[] args)
		{
			return args != null && args.Length == 1 && args[0] is object[] ? (object[])args[0] : (args ?? new object[0]);
		}
		void Record(string methodName, object[] args)
		{
			calls.Add(className + "." + methodName + "(" + string.Join(", ", Array.ConvertAll(Flat(args), a => a == null ? "null" : a.ToString())) + ")");
		}
		protected static T Default<T>(string name, string owner)
		{
			if (typeof(T) == typeof(string)) return (T)(object)(name == "itemOwned" ? "false" : "");
			if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T))) return (T)(object)new AndroidJavaObject(owner + "." + name);
			return default(T);
		}

		public void Call(string methodName, params object[] args) { Record(methodName, args); }
		public T Call<T>(string methodName, params object[] args) { Record(methodName, args); return Default<T>(methodName, className); }
		public T Get<T>(string fieldName) { return Default<T>(fieldName, className); }
		public T GetStatic<T>(string fieldName) { return Default<T>(fieldName, className); }
		public override string ToString() { return "AndroidJavaObject " + className; }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
