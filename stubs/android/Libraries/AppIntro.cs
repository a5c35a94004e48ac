// Stand-in for the AppIntro library's Xamarin binding (AppIntro.AppIntro2, AppIntro2Fragment): an
// activity that shows the slides it is given, a Skip button (when enabled) and a Done button,
// which call OnSkipPressed and OnDonePressed. On the console they are named "skip" and "done".
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;

namespace AppIntro
{
	/// <summary>One slide: title, description, image and colours.</summary>
	public class AppIntro2Fragment : Java.Lang.Object
	{
		internal string Title;
		internal string Description;
		internal int ImageDrawable;

		/// <summary>
		/// The three colour arguments are ignored, so slides keep only their title, description and
		/// image.
		/// </summary>
		public static AppIntro2Fragment NewInstance(string title, string description, int imageDrawable, int bgColor, int titleColor, int descColor) =>
			new AppIntro2Fragment { Title = title, Description = description, ImageDrawable = imageDrawable };
	}

	public abstract class AppIntro2 : AppCompatActivity
	{
		/// <summary>Whether the Skip button shows.</summary>
		protected bool skipButtonEnabled = true;

		private ViewGroup _slides;
		private IntroButton _skip;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			var root = new IntroGroup(this);
			_slides = new IntroGroup(this);
			_skip = new IntroButton(this, "skip", "SKIP");
			_skip.Click += (s, e) => OnSkipPressed();
			var done = new IntroButton(this, "done", "DONE");
			done.Click += (s, e) => OnDonePressed();
			root.AddView(_slides);
			root.AddView(_skip);
			root.AddView(done);
			SetContentView(root);
		}

		protected override void OnResume()
		{
			base.OnResume();
			_skip.Visibility = skipButtonEnabled ? ViewStates.Visible : ViewStates.Gone;
		}

		public void AddSlide(AppIntro2Fragment fragment) => _slides.AddView(new SlideView(this, fragment, _slides.ChildCount + 1));

		/// <summary>
		/// Does nothing here; the library sets a fade transition between slides.
		/// </summary>
		public void SetFadeAnimation() { }

		public virtual void OnDonePressed() { }

		public virtual void OnSkipPressed() { }

		private sealed class IntroGroup : ViewGroup
		{
			public IntroGroup(Context context) : base(context) { }
			public override string Describe() => null;
		}

		private sealed class SlideView : View
		{
			private readonly AppIntro2Fragment _slide;
			private readonly int _number;

			public SlideView(Context context, AppIntro2Fragment slide, int number) : base(context)
			{
				_slide = slide;
				_number = number;
			}

			public override string ConsoleName => "slide" + _number;

			public override string Describe() => "Slide \"" + _slide.Title + "\" \"" + _slide.Description.Replace("\n", "\\n") + "\"";
		}

		private sealed class IntroButton : View
		{
			private readonly string _name;
			private readonly string _text;

			public IntroButton(Context context, string name, string text) : base(context)
			{
				_name = name;
				_text = text;
			}

			public override string ConsoleName => _name;

			public override string Describe() => "Button \"" + _text + "\"" + StateText();
		}
	}
}
