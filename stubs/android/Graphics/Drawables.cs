// Stand-in for Android.Graphics.Drawables and Android.Content.Res.ColorStateList of Mono.Android:
// drawables remember what they show (a colour, a bitmap, or a drawable resource id).
using Android.Content.Res;
using StandIn;

namespace Android.Graphics.Drawables
{
	public class Drawable : Java.Lang.Object
	{
		/// <summary>The drawable resource this was loaded from, 0 when none.</summary>
		public int ResourceId { get; internal set; }

		public override string ToString() => ResourceId != 0 ? "@" + AppRes.Kind(ResourceId) + "/" + AppRes.Name(ResourceId) : GetType().Name;
	}

	public class ColorDrawable : Drawable
	{
		public ColorDrawable(Color color) { Color = color; }
		public Color Color { get; set; }
		public override string ToString() => Color.ToString();
	}

	public class BitmapDrawable : Drawable
	{
		public BitmapDrawable(Bitmap bitmap) { Bitmap = bitmap; }
		public Bitmap Bitmap { get; }
	}
}

namespace Android.Content.Res
{
	/// <summary>A colour per view state; the stand-in keeps only the default colour.</summary>
	public class ColorStateList : Java.Lang.Object
	{
		private ColorStateList(int color) { DefaultColor = color; }

		public int DefaultColor { get; }

		public static ColorStateList ValueOf(Android.Graphics.Color color) => new ColorStateList(color.ToArgb());

		public override string ToString() => new Android.Graphics.Color(DefaultColor).ToString();
	}
}
