// Stand-in for Android.Widget.RemoteViews and RemoteViewsService of Mono.Android: RemoteViews
// record their operations, which the stand-in home screen (StandIn.Launcher) applies onto the
// widget's views; a RemoteViewsService's factory gives the items of a widget's list.
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;

namespace Android.Widget
{
	public class RemoteViews : Java.Lang.Object
	{
		/// <summary>One recorded operation: its kind, the view it is for, its argument.</summary>
		internal readonly List<(string op, int viewId, object arg)> Ops = new List<(string, int, object)>();

		public RemoteViews(string packageName, int layoutId)
		{
			Package = packageName;
			LayoutId = layoutId;
		}

		public string Package { get; }
		public int LayoutId { get; }

		public void SetTextViewText(int viewId, string text) => Ops.Add(("text", viewId, text));
		public void SetViewVisibility(int viewId, ViewStates visibility) => Ops.Add(("visibility", viewId, visibility));
		public void SetImageViewBitmap(int viewId, Bitmap bitmap) => Ops.Add(("bitmap", viewId, bitmap));
		public void SetOnClickPendingIntent(int viewId, PendingIntent pendingIntent) => Ops.Add(("click", viewId, pendingIntent));
		public void SetPendingIntentTemplate(int viewId, PendingIntent pendingIntentTemplate) => Ops.Add(("template", viewId, pendingIntentTemplate));
		public void SetOnClickFillInIntent(int viewId, Intent fillInIntent) => Ops.Add(("fillin", viewId, fillInIntent));
		public void SetRemoteAdapter(int viewId, Intent intent) => Ops.Add(("adapter", viewId, intent));
		/// <summary>Android looks the empty view up by id in the widget; an id that names no view there (such as a layout id) shows none.</summary>
		public void SetEmptyView(int viewId, int emptyViewId) => Ops.Add(("empty", viewId, emptyViewId));
	}

	public abstract class RemoteViewsService : Service
	{
		public abstract IRemoteViewsFactory OnGetViewFactory(Intent intent);

		public override IBinder OnBind(Intent intent) => null;

		public interface IRemoteViewsFactory
		{
			int Count { get; }
			bool HasStableIds { get; }
			RemoteViews LoadingView { get; }
			int ViewTypeCount { get; }
			long GetItemId(int position);
			RemoteViews GetViewAt(int position);
			void OnCreate();
			void OnDataSetChanged();
			void OnDestroy();
		}
	}
}
