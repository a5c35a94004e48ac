// Stand-in for Android.Widget.ImageView and ImageButton of Mono.Android: the image (a resource id,
// bitmap or drawable), its tint, colour filter, alpha and scale type.
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using StandIn;

namespace Android.Widget
{
	public class ImageView : View
	{
		public ImageView(Context context) : base(context) { }

		/// <summary>The drawable or mipmap id last set (0 when the image is a bitmap or drawable).</summary>
		public int ImageResource { get; private set; }
		public Bitmap ImageBitmap { get; private set; }
		public Drawable Drawable { get; private set; }
		public ColorStateList ImageTintList { get; set; }
		/// <summary>The colour of the last SetColorFilter, null when none.</summary>
		public Color? ColorFilterColor { get; private set; }
		public int ImageAlpha { get; set; } = 255;
		public bool AdjustViewBounds { get; private set; }

		public void SetImageResource(int resId)
		{
			ImageResource = resId;
			ImageBitmap = null;
			Drawable = resId == 0 ? null : Android.Support.V4.Content.ContextCompat.GetDrawable(Context, resId);
		}

		public void SetImageBitmap(Bitmap bm)
		{
			ImageResource = 0;
			ImageBitmap = bm;
			Drawable = bm == null ? null : new BitmapDrawable(bm);
		}

		public void SetColorFilter(Color color) => ColorFilterColor = color;
		public void SetAdjustViewBounds(bool adjustViewBounds) => AdjustViewBounds = adjustViewBounds;
		public void SetScaleType(ScaleType scaleType) { }

		protected internal override void ApplyXmlAttribute(string name, string value)
		{
			switch (name)
			{
				case "src":
				case "srcCompat":
					SetImageResource(AppRes.IdOfReference(value));
					break;
				case "tint":
					ImageTintList = XmlColor(value);
					break;
				case "adjustViewBounds":
					AdjustViewBounds = value == "true";
					break;
				default:
					base.ApplyXmlAttribute(name, value);
					break;
			}
		}

		/// <summary>e.g. `ImageButton ic_home tint #FF662D91 alpha 125`.</summary>
		public override string Describe()
		{
			var text = GetType().Name;
			if (ImageResource != 0) text += " " + (AppRes.Name(ImageResource) ?? ImageResource.ToString());
			else if (ImageBitmap != null) text += " bitmap " + ImageBitmap.Width + "x" + ImageBitmap.Height;
			if (ImageTintList != null) text += " tint " + new Color(ImageTintList.DefaultColor);
			if (ColorFilterColor != null) text += " filter " + ColorFilterColor.Value;
			if (ImageAlpha != 255) text += " alpha " + ImageAlpha;
			return text + StateText();
		}

		/// <summary>How the image is fitted into the view (Java's enum ImageView.ScaleType).</summary>
		public sealed class ScaleType : Java.Lang.Object
		{
			private readonly string _name;
			private ScaleType(string name) { _name = name; }
			public static readonly ScaleType FitCenter = new ScaleType("FIT_CENTER");
			public override string ToString() => _name;
		}
	}

	public class ImageButton : ImageView
	{
		public ImageButton(Context context) : base(context)
		{
			Clickable = true;
		}
	}
}
