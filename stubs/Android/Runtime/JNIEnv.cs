// Stand-in for Mono.Android's JNIEnv (the JNI calls binding code makes). No Java VM runs here: Java objects
// live in a handle table (JObject: class name, field values, the managed peer if any). A handle is a reference
// to a JObject; class, method and field ids name their class and member. Field get and set work on the table.
// A call runs the Java-side stand-in of the object's class (stubs/JavaSide) when it has that method, else the
// managed peer's method of that name (startScanning -> StartScanning, getX -> property X).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Android.Runtime
{
	/// <summary>A Java object: its class, field values, and the managed object that is it (Peer) or wraps it.</summary>
	internal sealed class JObject
	{
		public readonly string Class;
		public readonly Dictionary<string, object> Fields = new Dictionary<string, object> ();
		public object Peer, Wrapper;
		public JObject (string cls) { Class = cls; }
	}

	public static class JNIEnv
	{
		sealed class Member { public string Class, Name, Sig; }

		static readonly object gate = new object ();
		static readonly Dictionary<IntPtr, JObject> refs = new Dictionary<IntPtr, JObject> ();
		static readonly Dictionary<IntPtr, Member> members = new Dictionary<IntPtr, Member> ();
		static readonly Dictionary<object, JObject> peers = new Dictionary<object, JObject> (ReferenceEqualityComparer.Instance);
		static readonly Dictionary<string, JObject> classes = new Dictionary<string, JObject> ();
		static readonly Dictionary<Type, string> names = new Dictionary<Type, string> ();
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type> ();
		static long last;

		// The handle table
		internal static IntPtr Ref (JObject o)
		{
			if (o == null) return IntPtr.Zero;
			lock (gate) { var h = (IntPtr) (++last); refs [h] = o; return h; }
		}

		internal static JObject Get (IntPtr handle)
		{
			if (handle == IntPtr.Zero) return null;
			lock (gate) return refs.TryGetValue (handle, out var o) ? o : throw new ArgumentException ("Invalid JNI handle " + handle);
		}

		/// <summary>The Java object of a managed object; one without a handle becomes the peer of a new one.</summary>
		internal static JObject Of (object value)
		{
			if (value == null || value is JObject) return (JObject) value;
			var jo = value as Java.Lang.Object;
			if (jo != null && jo.Handle != IntPtr.Zero) return Get (jo.Handle);
			lock (gate) {
				if (!peers.TryGetValue (value, out var o))
					peers [value] = o = new JObject (JavaName (value.GetType ())) { Peer = value };
				if (jo != null) jo.Handle = Ref (o);
				return o;
			}
		}

		internal static IntPtr HandleOf (object value) => value is Java.Lang.Object jo ? (Of (jo) == null ? IntPtr.Zero : jo.Handle) : Ref (Of (value));

		internal static void Wrap (IntPtr handle, Java.Lang.Object wrapper)
		{
			var o = Get (handle);
			lock (gate) o.Wrapper ??= wrapper;
		}

		internal static void Release (Java.Lang.Object value)
		{
			lock (gate) {
				if (refs.TryGetValue (value.Handle, out var o) && o.Wrapper == value)
					o.Wrapper = null;
				refs.Remove (value.Handle);
				value.Handle = IntPtr.Zero;
			}
		}

		/// <summary>The managed object of type t for a Java object: its peer, its wrapper, or a new wrapper.</summary>
		internal static object GetObject (JObject o, Type t)
		{
			if (o == null) return null;
			if (t.IsInstanceOfType (o.Peer)) return o.Peer;
			if (t.IsInstanceOfType (o.Wrapper)) return o.Wrapper;
			Type wt;
			lock (gate) wt = t.IsInterface ? t.Assembly.GetType (t.FullName + "Invoker")
				: types.TryGetValue (o.Class, out var k) && t.IsAssignableFrom (k) && !k.IsAbstract ? k : t;
			if (wt == null) throw new InvalidCastException ("No invoker for " + t.FullName);
			return Activator.CreateInstance (wt, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
				new object [] { Ref (o), JniHandleOwnership.TransferLocalRef }, null);
		}

		// Classes
		internal static string JavaName (Type t)
		{
			lock (gate) {
				if (!names.TryGetValue (t, out var n)) {
					n = t.GetCustomAttribute<RegisterAttribute> (false)?.Name
						?? JavaSide.Classes.Values.FirstOrDefault (c => c.PeerType == t.FullName)?.Name
						?? t.FullName.Replace ('.', '/').Replace ('+', '_');
					names [t] = n;
					types.TryAdd (n, t);
				}
				return n;
			}
		}

		static JObject ClassObject (string name)
		{
			lock (gate) {
				if (!classes.TryGetValue (name, out var c))
					classes [name] = c = new JObject ("java/lang/Class") { Fields = { ["name"] = name } };
				return c;
			}
		}

		static string ClassName (IntPtr jclass) => (string) Get (jclass).Fields ["name"];

		/// <summary>Whether class cls is, extends or implements target (in its Java-side stand-in or its managed type).</summary>
		static bool Is (string cls, string target)
		{
			if (cls == null) return false;
			if (cls == target || target == "java/lang/Object") return true;
			if (JavaSide.Classes.TryGetValue (cls, out var c) && (Is (c.Super, target) || c.Interfaces.Any (i => Is (i, target))))
				return true;
			Type t;
			lock (gate) types.TryGetValue (cls, out t);
			return t != null && ((t.BaseType != null && Is (JavaName (t.BaseType), target)) || t.GetInterfaces ().Any (i => JavaName (i) == target));
		}

		/// <summary>The Java-side method key ("name(sig)") in class cls or the classes it extends.</summary>
		static Func<JObject, object [], object> SideMethod (string cls, string key)
		{
			while (cls != null) {
				Type t = null;
				if (JavaSide.Classes.TryGetValue (cls, out var c)) {
					if (c.Methods.TryGetValue (key, out var m)) return m;
					cls = c.Super;
				} else {
					lock (gate) types.TryGetValue (cls, out t);
					cls = t?.BaseType != null ? JavaName (t.BaseType) : null;
				}
			}
			return null;
		}

		public static IntPtr FindClass (string classname) => Ref (ClassObject (classname));

		public static IntPtr FindClass (string classname, ref IntPtr cachedJniClassHandle)
		{
			if (cachedJniClassHandle == IntPtr.Zero)
				cachedJniClassHandle = FindClass (classname);
			return cachedJniClassHandle;
		}

		public static IntPtr GetObjectClass (IntPtr jobject) => Ref (ClassObject (Get (jobject).Class));

		public static bool IsInstanceOf (IntPtr jobject, IntPtr jclass)
		{
			var o = Get (jobject);
			// A null object gives false here. JNI's IsInstanceOf gives true for null, since a null
			// object can be cast to any class.
			return o != null && Is (o.Class, ClassName (jclass));
		}

		public static string GetClassNameFromInstance (IntPtr jobject) => Get (jobject)?.Class.Replace ('/', '.');

		// References
		public static IntPtr NewGlobalRef (IntPtr jobject) => Ref (Get (jobject));

		public static void DeleteLocalRef (IntPtr jobject)
		{
			lock (gate) refs.Remove (jobject);
		}

		/// <summary>
		/// Local and global references are the same table entries here, so either delete removes
		/// the handle. JNI keeps the two kinds apart.
		/// </summary>
		public static void DeleteGlobalRef (IntPtr jobject) => DeleteLocalRef (jobject);

		public static IntPtr ToLocalJniHandle (IJavaObject value) => Ref (Of (value));

		// Member ids
		static IntPtr Id (IntPtr jclass, string name, string sig)
		{
			var m = new Member { Class = ClassName (jclass), Name = name, Sig = sig };
			lock (gate) { var id = (IntPtr) (++last); members [id] = m; return id; }
		}

		static Member MemberOf (IntPtr id)
		{
			lock (gate) return members.TryGetValue (id, out var m) ? m : throw new ArgumentException ("Invalid JNI member id " + id);
		}

		/// <summary>
		/// An id is made for any name and signature without a lookup. A missing method or field
		/// fails only when it is used. JNI's GetMethodID and GetFieldID fail at once with
		/// NoSuchMethodError or NoSuchFieldError.
		/// </summary>
		public static IntPtr GetMethodID (IntPtr kls, string name, string signature) => Id (kls, name, signature);
		public static IntPtr GetStaticMethodID (IntPtr kls, string name, string signature) => Id (kls, name, signature);
		public static IntPtr GetFieldID (IntPtr kls, string name, string signature) => Id (kls, name, signature);

		// Fields
		public static IntPtr GetObjectField (IntPtr jobject, IntPtr jfieldID) => Ref (Of (Field (jobject, jfieldID)));
		public static int GetIntField (IntPtr jobject, IntPtr jfieldID) => (int) (Field (jobject, jfieldID) ?? 0);

		static object Field (IntPtr jobject, IntPtr jfieldID)
		{
			var o = Get (jobject);
			lock (gate) return o.Fields.TryGetValue (MemberOf (jfieldID).Name, out var v) ? v : null;
		}

		public static void SetField (IntPtr jobject, IntPtr jfieldID, IntPtr val) => SetField (Get (jobject), MemberOf (jfieldID).Name, Get (val));
		public static void SetField (IntPtr jobject, IntPtr jfieldID, int val) => SetField (Get (jobject), MemberOf (jfieldID).Name, val);

		static void SetField (JObject o, string name, object value)
		{
			lock (gate) o.Fields [name] = value;
		}

		// Calls
		static List<string> Params (string sig, out string ret)
		{
			var ps = new List<string> ();
			int i = 1;
			while (sig [i] != ')') {
				int s = i;
				while (sig [i] == '[') i++;
				i = sig [i] == 'L' ? sig.IndexOf (';', i) + 1 : i + 1;
				ps.Add (sig.Substring (s, i - s));
			}
			ret = sig.Substring (i + 1);
			return ps;
		}

		static object FromJ (string type, JValue v)
		{
			switch (type [0]) {
			case 'Z': return v.z;
			case 'B': return v.b;
			case 'C': return v.c;
			case 'S': return v.s;
			case 'I': return v.i;
			case 'J': return v.j;
			case 'F': return v.f;
			case 'D': return v.d;
			default: return Get (v.l);
			}
		}

		static unsafe JValue [] Args (IntPtr id, JValue* args)
		{
			var a = new JValue [Params (MemberOf (id).Sig, out _).Count];
			for (int i = 0; i < a.Length; i++) a [i] = args [i];
			return a;
		}

		/// <summary>Runs method id on jobject (null for a static method), looked up from class cls.</summary>
		static object Call (IntPtr jobject, string cls, IntPtr id, JValue [] args)
		{
			var m = MemberOf (id);
			var ps = Params (m.Sig, out var ret);
			var o = Get (jobject);
			var side = SideMethod (cls ?? o.Class, m.Name + m.Sig);
			object r;
			if (side != null)
				r = side (o, ps.Select ((p, i) => FromJ (p, args [i])).ToArray ());
			else if (m.Name == "<init>")
				r = null;
			else if (o?.Peer != null)
				r = CallPeer (o.Peer, m.Name, ps, args);
			else
				throw new InvalidOperationException ($"No method {m.Name}{m.Sig} in Java class {cls ?? o?.Class}");
			return ret [0] == 'L' || ret [0] == '[' ? Ref (Of (r)) : r;
		}

		/// <summary>The peer's method named after the Java method, with the same number of parameters.</summary>
		static object CallPeer (object peer, string name, List<string> ps, JValue [] args)
		{
			string cap = char.ToUpperInvariant (name [0]) + name.Substring (1);
			var cands = new [] { cap, name.StartsWith ("get") || name.StartsWith ("set") ? name.Substring (0, 3) + "_" + name.Substring (3) : null, name.StartsWith ("is") ? "get_" + cap : null };
			var t = peer.GetType ();
			var mi = t.GetMethods ().Concat (t.GetInterfaces ().SelectMany (i => i.GetMethods ()))
				.FirstOrDefault (x => cands.Contains (x.Name) && x.GetParameters ().Length == ps.Count)
				?? throw new InvalidOperationException ($"No method {name} on {t.FullName}");
			var pars = mi.GetParameters ();
			var a = ps.Select ((p, i) => FromJ (p, args [i]) is JObject jo ? GetObject (jo, pars [i].ParameterType)
				: Convert.ChangeType (FromJ (p, args [i]), pars [i].ParameterType)).ToArray ();
			return mi.Invoke (peer, BindingFlags.DoNotWrapExceptions, null, a, null);
		}

		public static void CallVoidMethod (IntPtr jobject, IntPtr jmethod, params JValue [] parms) => Call (jobject, null, jmethod, parms);
		public static unsafe void CallVoidMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) => Call (jobject, null, jmethod, Args (jmethod, parms));
		public static IntPtr CallObjectMethod (IntPtr jobject, IntPtr jmethod, params JValue [] parms) => (IntPtr) Call (jobject, null, jmethod, parms);
		public static unsafe IntPtr CallObjectMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) => (IntPtr) Call (jobject, null, jmethod, Args (jmethod, parms));
		public static IntPtr CallNonvirtualObjectMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue [] parms) => (IntPtr) Call (jobject, ClassName (jclass), jmethod, parms);
		public static IntPtr CallStaticObjectMethod (IntPtr jclass, IntPtr jmethod, params JValue [] parms) => (IntPtr) Call (IntPtr.Zero, ClassName (jclass), jmethod, parms);

		// Construction: Start allocates the Java object, Finish runs its constructor.
		public static IntPtr StartCreateInstance (Type type, string jniCtorSignature, params JValue [] constructorParameters) => Ref (new JObject (JavaName (type)));
		public static IntPtr StartCreateInstance (IntPtr jclass, IntPtr constructorId, params JValue [] constructorParameters) => Ref (new JObject (ClassName (jclass)));

		public static void FinishCreateInstance (IntPtr instance, string jniCtorSignature, params JValue [] constructorParameters)
			=> Call (instance, null, Id (GetObjectClass (instance), "<init>", jniCtorSignature), constructorParameters);

		public static void FinishCreateInstance (IntPtr instance, IntPtr jclass, IntPtr constructorId, params JValue [] constructorParameters)
			=> Call (instance, ClassName (jclass), constructorId, constructorParameters);
	}
}
