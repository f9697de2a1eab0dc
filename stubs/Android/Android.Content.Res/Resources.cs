// Stand-in of Android.Content.Res (Mono.Android): the app's values (strings, colors, arrays) and assets, from its embedded resources.
using System;
using System.Collections.Generic;
using System.IO;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Host;
using Android.Util;

namespace Android.Content.Res
{
	public class Resources : Java.Lang.Object
	{
		public class NotFoundException : Java.Lang.RuntimeException { public NotFoundException(string m) : base(m) { } }
		internal Resources() { }
		public AssetManager Assets { get; } = new AssetManager();
		public DisplayMetrics DisplayMetrics => AppState.Metrics;
		public Configuration Configuration { get; private set; } = new Configuration();
		string Value(string type, int id) => AppState.Value(type, id) ?? throw new NotFoundException($"Resource ID #0x{id:x} ({type})");
		public string GetString(int id) => Value("string", id);
		public string GetString(int id, params Java.Lang.Object[] formatArgs) => string.Format(Value("string", id), (object[])formatArgs);
		public Java.Lang.ICharSequence GetText(int id) => new Java.Lang.String(GetString(id));
		public string[] GetStringArray(int id) => AppState.StringArray(id) ?? throw new NotFoundException($"String array resource ID #0x{id:x}");
		public Color GetColor(int id) => Color.ParseColor(Value("color", id));
		public Color GetColor(int id, Theme theme) => GetColor(id);
		public int GetInteger(int id) => int.Parse(Value("integer", id));
		public bool GetBoolean(int id) => Value("bool", id) == "true";
		public float GetDimension(int id)
		{
			var v = Value("dimen", id);
			// Both "sp" and "mm" are multiplied by Density in this stub, whereas Android scales sp
			// by the scaled density and mm by the screen's dots per inch.
			var n = float.Parse(v.TrimEnd('d', 'i', 'p', 's', 'x', 'm'), System.Globalization.CultureInfo.InvariantCulture);
			return v.EndsWith("px") ? n : n * DisplayMetrics.Density;
		}
		/// <summary>
		/// Truncates in this stub, whereas Android rounds, and gives at least 1 pixel for a nonzero
		/// size.
		/// </summary>
		public int GetDimensionPixelSize(int id) => (int)GetDimension(id);
		/// <summary>A color resource gives a ColorDrawable; an image gives the bitmap decoded from the app's file.</summary>
		public Drawable GetDrawable(int id)
		{
			var color = AppState.Value("color", id);
			if (color != null) return new ColorDrawable(Color.ParseColor(color));
			return new BitmapDrawable(this, BitmapFactory.DecodeResource(this, id));
		}
		public Drawable GetDrawable(int id, Theme theme) => GetDrawable(id);
		public void UpdateConfiguration(Configuration config, DisplayMetrics metrics) => Configuration = config;
		public class Theme : Java.Lang.Object { }
	}

	public class Configuration : Java.Lang.Object
	{
		public Java.Util.Locale Locale { get; set; }
		public void SetLocale(Java.Util.Locale locale) => Locale = locale;
	}

	public class AssetManager : Java.Lang.Object
	{
		internal AssetManager() { }
		public Stream Open(string fileName) => AppState.OpenResource("Assets/" + fileName) ?? throw new Java.IO.FileNotFoundException(fileName);
		public string[] List(string path) => AppState.ListResources("Assets/" + path);
	}
}
