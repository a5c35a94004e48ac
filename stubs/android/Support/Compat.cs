// Stand-in for the Android Support Library's ContextCompat (Android.Support.V4.Content) and
// ColorUtils (Android.Support.V4.Graphics): drawables and colours from the app's resources, and
// the real relative luminance formula.
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using StandIn;

namespace Android.Support.V4.Content
{
	public static class ContextCompat
	{
		/// <summary>A drawable resource: a colour value becomes a ColorDrawable, anything else a
		/// drawable that remembers its id.</summary>
		public static Drawable GetDrawable(Context context, int id)
		{
			if (id == 0) return null;
			if (AppRes.Kind(id) == "color")
			{
				return new ColorDrawable(new Color(GetColor(context, id))) { ResourceId = id };
			}
			return new Drawable { ResourceId = id };
		}

		/// <summary>A colour from values/*.xml (#RRGGBB or #AARRGGBB).</summary>
		public static int GetColor(Context context, int id)
		{
			var text = AppRes.Resolve("@color/" + AppRes.Name(id));
			if (text == null || !text.StartsWith("#"))
			{
				throw new Android.Content.Res.Resources.NotFoundException("Resource ID #0x" + id.ToString("x"));
			}
			return Color.ParseColor(text);
		}
	}
}

namespace Android.Content.Res
{
	public partial class Resources
	{
		public class NotFoundException : Exception
		{
			public NotFoundException(string message) : base(message) { }
		}
	}
}

namespace Android.Support.V4.Graphics
{
	public static class ColorUtils
	{
		/// <summary>Relative luminance (0 black, 1 white) of an ARGB colour, from its linearised sRGB channels.</summary>
		public static double CalculateLuminance(int color)
		{
			double Linear(int c)
			{
				var v = c / 255.0;
				return v <= 0.03928 ? v / 12.92 : Math.Pow((v + 0.055) / 1.055, 2.4);
			}
			return 0.2126 * Linear((color >> 16) & 0xFF) + 0.7152 * Linear((color >> 8) & 0xFF) + 0.0722 * Linear(color & 0xFF);
		}
	}
}
