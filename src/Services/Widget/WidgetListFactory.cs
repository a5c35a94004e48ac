using Android.Widget;

namespace RokuRemote.Services.Widget
{
    /// <summary>
    /// What the widget list factories share: one plain row type, positions as ids, and the rows
    /// read again whenever the list is created or told its data changed.
    /// </summary>
    abstract class WidgetListFactory : Java.Lang.Object, RemoteViewsService.IRemoteViewsFactory
    {
        public abstract int Count { get; }

        public bool HasStableIds => false;

        public RemoteViews LoadingView => null;

        public int ViewTypeCount => 1;

        public void OnCreate()
        {
            Load();
        }

        public void OnDataSetChanged()
        {
            Load();
        }

        public void OnDestroy()
        {
        }

        public long GetItemId(int position)
        {
            return position;
        }

        public abstract RemoteViews GetViewAt(int position);

        protected abstract void Load();
    }
}
