// The Java side of the Java classes the JNI stand-in (Android.Runtime.JNIEnv) runs with no managed peer:
// each file here defines one class (its super class, interfaces and methods keyed "name(signature)").
using System;
using System.Collections.Generic;

namespace Android.Runtime
{
	internal sealed class JClass
	{
		public string Name, Super = "java/lang/Object", PeerType;
		public string [] Interfaces = new string [0];
		/// <summary>"name(sig)" -> (this, arguments: JObject or boxed primitive) -> result (JObject, managed object or primitive).</summary>
		public readonly Dictionary<string, Func<JObject, object [], object>> Methods = new Dictionary<string, Func<JObject, object [], object>> ();
	}

	internal static partial class JavaSide
	{
		internal static readonly Dictionary<string, JClass> Classes = new Dictionary<string, JClass> ();

		static JClass Define (string name) => Classes [name] = new JClass { Name = name };
	}
}
