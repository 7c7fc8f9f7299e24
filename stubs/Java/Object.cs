// Stand-in for Java.Lang.Object's JNI side (Handle, SetHandle, Dispose). The JNI part of the device fills it out.
using System;
using Android.Runtime;

namespace Java.Lang
{
	public partial class Object
	{
		public IntPtr Handle { get; private set; }

		protected void SetHandle (IntPtr value, JniHandleOwnership transfer)
		{
			Handle = value;
		}

		public void Dispose ()
		{
			Dispose (true);
			GC.SuppressFinalize (this);
		}

		protected virtual void Dispose (bool disposing) { }
	}
}
