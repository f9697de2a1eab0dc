// Stand-in of the Java.Lang value and runtime types (Mono.Android) that the app names.
using System;
using System.Reflection;
using Android.Runtime;

namespace Java.Lang
{
	public interface ICharSequence : IJavaObject
	{
		int Length();
		char CharAt(int index);
	}
	public interface IRunnable : IJavaObject { void Run(); }

	public sealed class String : Object, ICharSequence
	{
		readonly string value;
		public String(string value) { this.value = value ?? ""; }
		public int Length() => value.Length;
		public char CharAt(int index) => value[index];
		public override string ToString() => value;
		public override bool Equals(object obj) => obj is String s && s.value == value;
		public override int GetHashCode() => value.GetHashCode();
	}
	public sealed class Boolean : Object
	{
		public bool Value { get; }
		public Boolean(bool value) { Value = value; }
		public static Boolean True { get; } = new Boolean(true);
		public static Boolean False { get; } = new Boolean(false);
		public static implicit operator bool(Boolean b) => b.Value;
		public override string ToString() => Value ? "true" : "false";
	}
	public sealed class Integer : Object
	{
		public int Value { get; }
		public Integer(int value) { Value = value; }
		public static int ParseInt(string s)
		{
			// int.Parse accepts surrounding whitespace, which Java's parseInt rejects with
			// NumberFormatException.
			try { return int.Parse(s, System.Globalization.CultureInfo.InvariantCulture); }
			catch (System.Exception e) { throw new NumberFormatException(e.Message); }
		}
		public static Integer ValueOf(string s) => new Integer(ParseInt(s));
		public static Integer ValueOf(int i) => new Integer(i);
		public static implicit operator int(Integer i) => i.Value;
		public override string ToString() => Value.ToString();
	}
	public sealed class Long : Object
	{
		public long Value { get; }
		public Long(long value) { Value = value; }
		public override string ToString() => Value.ToString();
	}
	public static class Math
	{
		public static float Abs(float a) => System.Math.Abs(a);
		/// <summary>
		/// For int.MinValue this throws OverflowException, while Java's Math.abs returns the value
		/// unchanged.
		/// </summary>
		public static int Abs(int a) => System.Math.Abs(a);
		public static float Min(float a, float b) => System.Math.Min(a, b);
		public static int Min(int a, int b) => System.Math.Min(a, b);
		public static float Max(float a, float b) => System.Math.Max(a, b);
	}
	public class Class : Object
	{
		public Type Type { get; }
		Class(Type type) { Type = type; }
		public static Class FromType(Type type) => new Class(type);
		public string Name => Type.FullName;
		/// <summary>
		/// Searches base types too, whereas Java's getDeclaredField looks only in the class itself.
		/// </summary>
		public Reflect.Field GetDeclaredField(string name)
		{
			for (var t = Type; t != null; t = t.BaseType)
			{
				var f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
				if (f != null) return new Reflect.Field(f);
			}
			throw new NoSuchFieldException(name);
		}
	}
	public class ClassLoader : Object { }

	public class Throwable : System.Exception, IJavaObject
	{
		public Throwable() { }
		public Throwable(string message) : base(message) { }
		public Throwable(string message, System.Exception inner) : base(message, inner) { }
		public IntPtr Handle => new IntPtr(1);
		public void Dispose() { }
	}
	public class Exception : Throwable
	{
		public Exception() { }
		public Exception(string message) : base(message) { }
		public Exception(string message, System.Exception inner) : base(message, inner) { }
	}
	public class RuntimeException : Exception
	{
		public RuntimeException() { }
		public RuntimeException(string message) : base(message) { }
		public RuntimeException(string message, System.Exception inner) : base(message, inner) { }
	}
	public class UnsupportedOperationException : RuntimeException { public UnsupportedOperationException(string m) : base(m) { } }
	public class IllegalStateException : RuntimeException { public IllegalStateException(string m) : base(m) { } }
	public class IllegalArgumentException : RuntimeException { public IllegalArgumentException(string m) : base(m) { } }
	public class NumberFormatException : RuntimeException { public NumberFormatException(string m) : base(m) { } }
	public class ReflectiveOperationException : Exception { public ReflectiveOperationException(string m) : base(m) { } }
	public class NoSuchFieldException : ReflectiveOperationException { public NoSuchFieldException(string m) : base(m) { } }
	public class Error : Throwable
	{
		public Error() { }
		public Error(string message) : base(message) { }
	}
	public class VirtualMachineError : Error { }
	public class OutOfMemoryError : VirtualMachineError { }

	public class Runnable : Object, IRunnable
	{
		readonly Action action;
		public Runnable(Action action) { this.action = action; }
		public void Run() => action?.Invoke();
	}
	public class Thread : Object, IRunnable
	{
		readonly Action action;
		System.Threading.Thread thread;
		public Thread() { }
		public Thread(Action action) { this.action = action; }
		public Thread(IRunnable runnable) { action = runnable.Run; }
		public virtual void Run() => action?.Invoke();
		public void Start()
		{
			// A background thread here, so it does not keep the process alive as a default Java
			// thread would; a second Start also runs again rather than throwing.
			thread = new System.Threading.Thread(Run) { IsBackground = true };
			thread.Start();
		}
	}
}

namespace Java.Lang.Reflect
{
	public class Field : Java.Lang.Object
	{
		readonly FieldInfo field;
		internal Field(FieldInfo field) { this.field = field; }
		/// <summary>
		/// Only stored; Get and Set reach private fields without it, unlike Java, which throws
		/// IllegalAccessException until it is set.
		/// </summary>
		public bool Accessible { get; set; }
		public Java.Lang.Object Get(Java.Lang.Object obj) => field.GetValue(obj) as Java.Lang.Object;
		public void Set(Java.Lang.Object obj, Java.Lang.Object value) => field.SetValue(obj, value);
	}
}
