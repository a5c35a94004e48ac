// Stand-in for Android.Resource (the platform's own resource ids) and Android.Graphics.Color of
// Mono.Android: only the ids and members the app uses.
using System;

namespace Android
{
	public sealed class Resource
	{
		public sealed class Id
		{
			public const int Home = 16908332;
		}

		public sealed class Attribute
		{
			public const int WindowBackground = 16842836;
			public const int TextColorPrimary = 16842806;
			public const int TextColorSecondary = 16842808;
		}

		public sealed class Drawable
		{
			public const int DialogHoloDarkFrame = 17301656;
			public const int DialogHoloLightFrame = 17301657;
		}
	}
}

namespace Android.Graphics
{
	public struct Color : IEquatable<Color>
	{
		private readonly int _argb;

		public Color(int argb) { _argb = argb; }

		public static Color White => new Color(unchecked((int)0xFFFFFFFF));
		public static Color Black => new Color(unchecked((int)0xFF000000));

		public int ToArgb() => _argb;

		/// <summary>
		/// Hex is accepted with or without the leading '#', and colour names are refused; Android's
		/// parseColor requires the '#' for hex and also knows names such as "red".
		/// </summary>
		public static Color ParseColor(string text)
		{
			var hex = text.TrimStart('#');
			if (hex.Length == 6) hex = "FF" + hex;
			if (hex.Length != 8) throw new ArgumentException("Unknown color: " + text);
			return new Color(unchecked((int)Convert.ToUInt32(hex, 16)));
		}

		public static implicit operator int(Color c) => c._argb;
		public static bool operator ==(Color a, Color b) => a._argb == b._argb;
		public static bool operator !=(Color a, Color b) => a._argb != b._argb;
		public bool Equals(Color other) => other._argb == _argb;
		public override bool Equals(object obj) => obj is Color c && c._argb == _argb;
		public override int GetHashCode() => _argb;
		public override string ToString() => "#" + ((uint)_argb).ToString("X8");
	}
}
