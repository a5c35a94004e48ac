// Stand-in for Android.Widget's layouts and bars of Mono.Android: LinearLayout, RelativeLayout,
// FrameLayout, ScrollView, ListView (a group that the home-screen widget host fills), ProgressBar
// and SeekBar.
using System;
using Android.Content;
using Android.Content.Res;
using Android.Views;
using StandIn;

namespace Android.Widget
{
	/// <summary>
	/// Layouts only hold their children here. Progress bars clamp Progress to Min..Max, and a
	/// SeekBar raises ProgressChanged only when the clamped value changes.
	/// </summary>
	public enum Orientation { Horizontal = 0, Vertical = 1 }

	public class LinearLayout : ViewGroup
	{
		public LinearLayout(Context context) : base(context) { }

		public Orientation Orientation { get; set; } = Orientation.Horizontal;

		protected internal override void ApplyXmlAttribute(string name, string value)
		{
			if (name == "orientation") Orientation = value == "vertical" ? Orientation.Vertical : Orientation.Horizontal;
			else base.ApplyXmlAttribute(name, value);
		}
	}

	public class RelativeLayout : ViewGroup
	{
		public RelativeLayout(Context context) : base(context) { }
	}

	public class FrameLayout : ViewGroup
	{
		public FrameLayout(Context context) : base(context) { }
	}

	public class ScrollView : FrameLayout
	{
		public ScrollView(Context context) : base(context) { }
	}

	/// <summary>A list of item views; the console numbers its items.</summary>
	public class ListView : ViewGroup
	{
		public ListView(Context context) : base(context) { }

		public override bool ConsoleItems => true;
	}

	public class ProgressBar : View
	{
		private int _progress;

		/// <summary>A plain ProgressBar is Android's spinner (indeterminate); a horizontal style
		/// or a SeekBar shows its progress.</summary>
		public ProgressBar(Context context) : base(context) { Indeterminate = !(this is SeekBar); }

		/// <summary>
		/// Lowering Max here leaves a larger Progress unchanged, whereas Android's setMax lowers
		/// the progress to the new maximum.
		/// </summary>
		public int Max { get; set; } = 100;
		public int Min { get; set; }
		public bool Indeterminate { get; set; }
		public ColorStateList ProgressTintList { get; set; }
		public ColorStateList IndeterminateTintList { get; set; }

		public int Progress
		{
			get => _progress;
			set => SetProgress(value, false);
		}

		internal virtual void SetProgress(int value, bool fromUser) => _progress = Math.Max(Min, Math.Min(Max, value));

		protected internal override void ApplyXmlAttribute(string name, string value)
		{
			switch (name)
			{
				case "max":
					Max = int.Parse(value);
					break;
				case "min":
					Min = int.Parse(value);
					break;
				case "progress":
					// The XML value is stored without clamping, unlike Android, which clamps it to
					// min..max.
					_progress = int.Parse(value);
					break;
				case "indeterminate":
					Indeterminate = value == "true";
					break;
				case "style":
					if (value.Contains("Horizontal")) Indeterminate = false;
					break;
				default:
					base.ApplyXmlAttribute(name, value);
					break;
			}
		}

		public override string Describe() =>
			GetType().Name + (Indeterminate ? " (spinning)" : " " + Progress + "/" + Max) + StateText();
	}

	public class SeekBar : ProgressBar, IConsoleText
	{
		public SeekBar(Context context) : base(context) { Clickable = true; }

		public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

		internal override void SetProgress(int value, bool fromUser)
		{
			var before = Progress;
			base.SetProgress(value, fromUser);
			if (Progress == before) return;
			ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(this, Progress, fromUser));
		}

		/// <summary>The console drags the bar to a value: `text ID 80`.</summary>
		public void EnterText(string value)
		{
			SetProgress(int.Parse(value), true);
		}

		public class ProgressChangedEventArgs : EventArgs
		{
			public ProgressChangedEventArgs(SeekBar seekBar, int progress, bool fromUser)
			{
				SeekBar = seekBar;
				Progress = progress;
				FromUser = fromUser;
			}

			public SeekBar SeekBar { get; }
			public int Progress { get; }
			public bool FromUser { get; }
		}
	}
}
