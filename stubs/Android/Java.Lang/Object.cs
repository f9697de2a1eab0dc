// Stand-in of Java.Lang.Object (Mono.Android): a plain managed object with a fake peer handle.
using System;
using System.Threading;
using Android.Runtime;

namespace Java.Lang
{
	/// <summary>
	/// Wraps managed values without a Java peer: Dispose releases nothing and Handle stays set,
	/// whereas Mono.Android's Dispose frees the peer's JNI reference.
	/// </summary>
	public class Object : IJavaObject, IDisposable
	{
		static long lastHandle;
		IntPtr handle = new IntPtr(Interlocked.Increment(ref lastHandle));
		public IntPtr Handle => handle;
		public Class Class => Class.FromType(GetType());
		public void Dispose() { Dispose(true); }
		protected virtual void Dispose(bool disposing) { }

		public static implicit operator Object(string value) => value == null ? null : new String(value);
		public static implicit operator Object(bool value) => new Boolean(value);
		public static implicit operator Object(int value) => new Integer(value);
		public static implicit operator Object(long value) => new Long(value);
		public static implicit operator Object(Object[] value) => value == null ? null : new JavaArray(value);
		public static explicit operator string(Object value) => value?.ToString();
		public static explicit operator int(Object value) => value is Integer i ? i.Value : Convert.ToInt32(value?.ToString());
		public static explicit operator long(Object value) => value is Long l ? l.Value : Convert.ToInt64(value?.ToString());
		public static explicit operator bool(Object value) => value is Boolean b ? b.Value : bool.Parse(value?.ToString());
	}

	/// <summary>A Java array held in a Java.Lang.Object (Object[] -> Object conversion).</summary>
	public sealed class JavaArray : Object
	{
		public Object[] Items { get; }
		public JavaArray(Object[] items) { Items = items; }
		public override string ToString() => string.Join(", ", (object[])Items);
	}
}
