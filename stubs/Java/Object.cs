// Stand-in for Java.Lang.Object's JNI side: its handle in the JNI stand-in's table (Android.Runtime.JNIEnv),
// SetHandle, the threshold class and type, GetObject<T>, Dispose, a C# string as java.lang.String, an int as
// java.lang.Integer; and Java.Lang.IRunnable.
using System;
using Android.Runtime;

namespace Java.Lang
{
	[Register ("java/lang/Object", DoNotGenerateAcw = true)]
	public partial class Object : IJavaObject
	{
		static IntPtr java_class_handle;

		/// <summary>The JNI handle of this object's Java object; zero until it has one.</summary>
		public IntPtr Handle { get; internal set; }

		protected virtual IntPtr ThresholdClass => JNIEnv.FindClass ("java/lang/Object", ref java_class_handle);

		protected virtual Type ThresholdType => typeof (Object);

		/// <summary>Makes this the wrapper of an existing Java object; with DoNotTransfer it takes a reference of its own.</summary>
		protected void SetHandle (IntPtr value, JniHandleOwnership transfer)
		{
			Handle = value != IntPtr.Zero && transfer == JniHandleOwnership.DoNotTransfer ? JNIEnv.NewGlobalRef (value) : value;
			if (Handle != IntPtr.Zero)
				JNIEnv.Wrap (Handle, this);
		}

		/// <summary>The handle's managed peer, or a wrapper of type T (an interface through its Invoker).</summary>
		public static T GetObject<T> (IntPtr handle, JniHandleOwnership transfer) where T : class
		{
			if (handle == IntPtr.Zero)
				return null;
			var r = (T) JNIEnv.GetObject (JNIEnv.Get (handle), typeof (T));
			if (transfer != JniHandleOwnership.DoNotTransfer)
				JNIEnv.DeleteLocalRef (handle);
			return r;
		}

		public static T GetObject<T> (IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class => GetObject<T> (handle, transfer);

		public void Dispose ()
		{
			Dispose (true);
			JNIEnv.Release (this);
			GC.SuppressFinalize (this);
		}

		protected virtual void Dispose (bool disposing) { }

		/// <summary>A C# string as a Java object (java.lang.String).</summary>
		public static implicit operator Object (string value) => value == null ? null : new JavaString (value);

		/// <summary>An int as a Java object (java.lang.Integer), and back.</summary>
		public static implicit operator Object (int value) => new JavaInteger (value);
		public static explicit operator int (Object value) => ((JavaInteger) value).Value;
	}

	[Register ("java/lang/Integer", DoNotGenerateAcw = true)]
	sealed class JavaInteger : Object
	{
		public JavaInteger (int value) { Value = value; }
		public int Value { get; }
	}

	[Register ("java/lang/String", DoNotGenerateAcw = true)]
	sealed class JavaString : Object
	{
		readonly string value;
		public JavaString (string value) { this.value = value; }
		public override string ToString () => value;
		public override bool Equals (object obj) => obj is JavaString s && s.value == value;
		public override int GetHashCode () => value.GetHashCode ();
	}

	[Register ("java/lang/Runnable")]
	public interface IRunnable : IJavaObject
	{
		void Run ();
	}
}
