// Stand-in for Mono.Android's binding support (Android.Runtime): IJavaObject, JValue, RegisterAttribute and
// JNINativeWrapper, the pieces generated binding code uses beside JNIEnv.
using System;
using System.Runtime.InteropServices;

namespace Android.Runtime
{
	/// <summary>A managed object that stands for a Java object (Handle names it in JNIEnv's table).</summary>
	public interface IJavaObject : IDisposable
	{
		IntPtr Handle { get; }
	}

	/// <summary>The Java name (class, member) and JNI signature of a bound type or member.</summary>
	[AttributeUsage (AttributeTargets.All, AllowMultiple = false)]
	public sealed class RegisterAttribute : Attribute
	{
		public RegisterAttribute (string name) { Name = name; }
		public RegisterAttribute (string name, string signature, string connector) : this (name) { Signature = signature; Connector = connector; }

		public string Name { get; }
		public string Signature { get; set; }
		public string Connector { get; set; }
		public bool DoNotGenerateAcw { get; set; }
	}

	/// <summary>One JNI argument or result: a primitive or an object handle.</summary>
	[StructLayout (LayoutKind.Explicit)]
	public struct JValue
	{
		[FieldOffset (0)] internal bool z;
		[FieldOffset (0)] internal sbyte b;
		[FieldOffset (0)] internal char c;
		[FieldOffset (0)] internal short s;
		[FieldOffset (0)] internal int i;
		[FieldOffset (0)] internal long j;
		[FieldOffset (0)] internal float f;
		[FieldOffset (0)] internal double d;
		[FieldOffset (0)] internal IntPtr l;

		public JValue (bool value) : this () { z = value; }
		public JValue (int value) : this () { i = value; }
		public JValue (long value) : this () { j = value; }
		public JValue (float value) : this () { f = value; }
		public JValue (double value) : this () { d = value; }
		public JValue (IntPtr value) : this () { l = value; }
		/// <summary>An object's handle (a managed object gets its Java object on first use).</summary>
		public JValue (object value) : this () { l = JNIEnv.HandleOf (value); }
	}

	public static class JNINativeWrapper
	{
		/// <summary>The delegate Java calls for a native method (nothing from Java calls it on this device).</summary>
		public static Delegate CreateDelegate (Delegate dlg) => dlg;
	}
}
