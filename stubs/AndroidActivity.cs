// Stand-in for the Unity engine's Android bridge and for the Android activity that hosts the game,
// not either of them: each call to the activity is printed and kept in Calls. It is the billing and
// ad service too, so AndroidPay answers unpaid (it never calls GiftManager.PaySuccess), the ads show
// nothing and U3DToAndroidExit is only recorded.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public virtual void Call(string methodName, params object[] args)
		{
			throw new NotSupportedException("No Java object behind this call: " + methodName);
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		readonly string className;

		public AndroidJavaClass(string className) { this.className = className; }

		public T GetStatic<T>(string fieldName)
		{
			if (className != "com.unity3d.player.UnityPlayer" || fieldName != "currentActivity") throw new NotSupportedException("No Java field " + className + "." + fieldName);
			return (T)(object)new UnityPlayerActivity();
		}
	}

	public class UnityPlayerActivity : AndroidJavaObject
	{
		/// <summary>Every call so far, as "Method(arg, ...)".</summary>
		public static readonly List<string> Calls = new List<string>();

		public override void Call(string methodName, params object[] args)
		{
			string call = methodName + "(" + string.Join(", ", args.Select(a => a.ToString())) + ")";
			Calls.Add(call);
			Console.WriteLine("[activity] " + call);
		}
	}
}
