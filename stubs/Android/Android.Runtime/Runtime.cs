// Stand-in of Android.Runtime (Mono.Android): peer interface, casts and resource id helpers.
using System;
using System.Linq;

namespace Android.Runtime
{
	public interface IJavaObject : IDisposable
	{
		IntPtr Handle { get; }
	}
	public static class Extensions
	{
		/// <summary>
		/// Only a managed as-cast here, unlike Mono.Android's JavaCast, which checks the Java type
		/// and can return a new peer for an interface.
		/// </summary>
		public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class, IJavaObject
		{
			if (instance == null) return null;
			return instance as TResult ?? throw new InvalidCastException($"{instance.GetType().FullName} is not {typeof(TResult).FullName}");
		}
	}
	[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
	public sealed class GeneratedEnumAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Constructor | AttributeTargets.Field)]
	public sealed class RegisterAttribute : Attribute
	{
		public RegisterAttribute(string name) { Name = name; }
		public string Name { get; }
	}
	public static class ResourceIdManager
	{
		/// <summary>The ids of the app's Resource class are fixed constants here; nothing to update.</summary>
		public static void UpdateIdValues() { }
	}
	public static class CharSequence
	{
		public static Java.Lang.ICharSequence[] ArrayFromStringArray(string[] values) =>
			values?.Select(v => (Java.Lang.ICharSequence)new Java.Lang.String(v)).ToArray();
	}
}
