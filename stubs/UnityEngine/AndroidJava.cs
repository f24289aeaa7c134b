// Stand-in for Unity's Android bridge (Unity is an engine and is not rebuilt here), with only the
// members InAppPurchaseBinding calls: runOnUiThread runs its runnable at once, and CallStatic
// prints the Java call it hands over: class, method and every argument in order.
using System;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject
	{
		private readonly string className;

		public AndroidJavaObject(string className)
		{
			this.className = className;
		}

		/// <summary>The Java object the static field holds; here its name stands for it.</summary>
		public T GetStatic<T>(string fieldName)
		{
			return (T)(object)new AndroidJavaObject(className + "." + fieldName);
		}

		public void Call(string methodName, params object[] args)
		{
			if (methodName == "runOnUiThread") ((AndroidJavaRunnable)args[0])();
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Console.WriteLine(className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}

		public override string ToString()
		{
			return className;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
