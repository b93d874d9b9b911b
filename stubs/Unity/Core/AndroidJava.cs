// Stand-in for Unity's runtime: the Android JNI bridge (AndroidJavaObject, AndroidJavaClass). There is
// no Java VM here: every call is logged and answers a default value. Object-valued static fields and
// argument-less getters answer a further stand-in object (the activity, its services exist on any
// device); object-valued calls with arguments (look-ups) answer null. The activity's moveTaskToBack
// is recorded in UnityHost.movedToBackground.
using System;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		readonly string m_Name;

		internal AndroidJavaObject(string name) { m_Name = name; }

		static T Answer<T>(string what, bool lookUp)
		{
			Debug.Log("AndroidJava: " + what);
			if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T)) && !lookUp) return (T)(object)new AndroidJavaObject(what);
			return default(T);
		}

		static string Describe(string owner, string member, object[] args)
		{
			return owner + "." + member + "(" + string.Join(", ", (args ?? new object[0]).Select(a => a is AndroidJavaObject o ? o.m_Name : a)) + ")";
		}

		public T Call<T>(string methodName, params object[] args)
		{
			if (methodName == "moveTaskToBack") UnityHost.movedToBackground = true;
			return Answer<T>(Describe(m_Name, methodName, args), args != null && args.Length > 0);
		}
		public T CallStatic<T>(string methodName, params object[] args) { return Answer<T>(Describe(m_Name, methodName, args), args != null && args.Length > 0); }
		public T GetStatic<T>(string fieldName) { return Answer<T>(m_Name + "." + fieldName, false); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { Debug.Log("AndroidJava: class " + className); }
	}
}
