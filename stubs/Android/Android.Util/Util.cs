// Stand-in of Android.Util (Mono.Android): log, display metrics, attribute sets.
using System;
using System.Collections.Generic;

namespace Android.Util
{
	/// <summary>
	/// DisplayMetrics starts with fixed numbers (1080 by 1920 pixels, density 3) instead of the
	/// device's.
	/// </summary>
	public enum LogPriority { Verbose = 2, Debug = 3, Info = 4, Warn = 5, Error = 6, Assert = 7 }
	public static class Log
	{
		/// <summary>
		/// Writes to standard error and returns 0, where Android writes to logcat and returns the
		/// bytes written.
		/// </summary>
		public static int WriteLine(LogPriority priority, string tag, string msg) { Console.Error.WriteLine($"[{priority}] {tag}: {msg}"); return 0; }
		public static int Debug(string tag, string msg) => WriteLine(LogPriority.Debug, tag, msg);
		public static int Info(string tag, string msg) => WriteLine(LogPriority.Info, tag, msg);
		public static int Warn(string tag, string msg) => WriteLine(LogPriority.Warn, tag, msg);
		public static int Error(string tag, string msg) => WriteLine(LogPriority.Error, tag, msg);
		/// <summary>
		/// Only the throwable's message is appended, not its stack trace as on Android.
		/// </summary>
		public static int Error(string tag, string msg, Java.Lang.Throwable tr) => WriteLine(LogPriority.Error, tag, msg + " " + tr?.Message);
	}

	public class DisplayMetrics : Java.Lang.Object
	{
		public int WidthPixels = 1080;
		public int HeightPixels = 1920;
		public float Density = 3f;
		public float ScaledDensity = 3f;
		public int DensityDpi = 480;
		public float Xdpi = 480f;
		public float Ydpi = 480f;
	}

	public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2, Pt = 3, In = 4, Mm = 5 }
	public class TypedValue : Java.Lang.Object
	{
		public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics) => unit switch
		{
			ComplexUnitType.Dip => value * metrics.Density,
			ComplexUnitType.Sp => value * metrics.ScaledDensity,
			ComplexUnitType.Pt => value * metrics.Xdpi / 72f,
			ComplexUnitType.In => value * metrics.Xdpi,
			ComplexUnitType.Mm => value * metrics.Xdpi / 25.4f,
			_ => value,
		};
	}

	public interface IAttributeSet : Android.Runtime.IJavaObject
	{
		int AttributeCount { get; }
		string GetAttributeName(int index);
		string GetAttributeValue(int index);
		string GetAttributeValue(string namespaceUri, string name);
		int GetAttributeIntValue(string namespaceUri, string name, int defaultValue);
		bool GetAttributeBooleanValue(string namespaceUri, string name, bool defaultValue);
	}

	/// <summary>The attributes of one layout XML element (local names; the namespace is not kept).</summary>
	internal sealed class XmlAttributeSet : Java.Lang.Object, IAttributeSet
	{
		readonly List<KeyValuePair<string, string>> items;
		public XmlAttributeSet(List<KeyValuePair<string, string>> items) { this.items = items; }
		public int AttributeCount => items.Count;
		public string GetAttributeName(int index) => items[index].Key;
		public string GetAttributeValue(int index) => items[index].Value;
		public string GetAttributeValue(string namespaceUri, string name) => items.Find(p => p.Key == name).Value;
		public int GetAttributeIntValue(string namespaceUri, string name, int defaultValue) => int.TryParse(GetAttributeValue(namespaceUri, name), out var v) ? v : defaultValue;
		public bool GetAttributeBooleanValue(string namespaceUri, string name, bool defaultValue) => bool.TryParse(GetAttributeValue(namespaceUri, name), out var v) ? v : defaultValue;
	}
}
