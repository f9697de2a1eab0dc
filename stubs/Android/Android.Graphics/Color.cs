// Stand-in of Android.Graphics.Color (Mono.Android): an ARGB colour value.
using System;
using System.Globalization;

namespace Android.Graphics
{
	public struct Color
	{
		readonly int argb;
		public Color(int argb) { this.argb = argb; }
		public Color(int r, int g, int b) : this(r, g, b, 255) { }
		public Color(int r, int g, int b, int a) { argb = (a & 255) << 24 | (r & 255) << 16 | (g & 255) << 8 | (b & 255); }

		public byte A => (byte)(argb >> 24);
		public byte R => (byte)(argb >> 16);
		public byte G => (byte)(argb >> 8);
		public byte B => (byte)argb;
		public int ToArgb() => argb;

		public static Color Black => new Color(unchecked((int)0xFF000000));
		public static Color Gray => new Color(unchecked((int)0xFF888888));
		public static Color White => new Color(-1);
		public static Color Transparent => new Color(0);

		public static Color ParseColor(string colorString)
		{
			var s = colorString?.Trim() ?? throw new ArgumentException("Unknown color");
			if (s.StartsWith("#") && (s.Length == 7 || s.Length == 9) && uint.TryParse(s.Substring(1), NumberStyles.HexNumber, null, out uint v))
				return new Color((int)(s.Length == 7 ? v | 0xFF000000 : v));
			// Only these names are known here; Android also accepts others such as cyan, magenta,
			// yellow and lightgray, which throw in this stub.
			switch (s.ToLowerInvariant())
			{
				case "black": return Black;
				case "gray": case "grey": return Gray;
				case "white": return White;
				case "transparent": return Transparent;
				case "red": return new Color(255, 0, 0);
				case "green": return new Color(0, 255, 0);
				case "blue": return new Color(0, 0, 255);
			}
			throw new ArgumentException("Unknown color");
		}

		public static implicit operator int(Color c) => c.argb;
		public static bool operator ==(Color a, Color b) => a.argb == b.argb;
		public static bool operator !=(Color a, Color b) => a.argb != b.argb;
		public override bool Equals(object obj) => obj is Color c && c.argb == argb;
		public override int GetHashCode() => argb;
		public override string ToString() => "#" + argb.ToString("X8");
	}
}
