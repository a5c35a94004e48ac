// Stand-in for the view side of Android.App.Activity of Mono.Android: the content view inflated by
// SetContentView, view lookup, inflaters and the options menu callbacks.
using System.Reflection;
using Android.Views;
using Android.Widget;
using StandIn;

namespace Android.App
{
	public partial class Activity
	{
		/// <summary>The activity's content frame; SetContentView puts the layout into it.</summary>
		internal FrameLayout ContentFrame;

		public LayoutInflater LayoutInflater => new LayoutInflater(this);

		public MenuInflater MenuInflater => new MenuInflater(this);

		/// <summary>The activity's label from its [Activity] attribute, resolved; a toolbar may show another.</summary>
		public string Title
		{
			get => _title ?? AppRes.Resolve(GetType().GetCustomAttribute<ActivityAttribute>()?.Label);
			set => _title = value;
		}

		private string _title;

		public virtual void SetContentView(int layoutResID)
		{
			var frame = NewContentFrame();
			LayoutInflater.Inflate(layoutResID, frame, true);
		}

		public virtual void SetContentView(View view)
		{
			NewContentFrame().AddView(view);
		}

		private FrameLayout NewContentFrame()
		{
			ContentFrame = new FrameLayout(this)
			{
				LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent)
			};
			return ContentFrame;
		}

		public View FindViewById(int id) => ContentFrame?.FindViewById(id);

		public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

		public virtual bool OnCreateOptionsMenu(IMenu menu) => true;

		public virtual bool OnPrepareOptionsMenu(IMenu menu) => true;

		public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

		[DeviceBoot]
		private static void BootContent()
		{
			DeviceConsole.ContentOf = a => a.ContentFrame;
		}
	}
}
