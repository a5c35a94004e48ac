// Stand-in for the Android Support Library's RecyclerView (Android.Support.V7.Widget): whenever an
// adapter is set or notifies, the recycler keeps one view holder per item, reusing its holders by
// position (so a holder may be bound to another item than before), creating holders for new
// items and dropping the excess. Its item views are its children.
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;

namespace Android.Support.V7.Widget
{
	public class RecyclerView : ViewGroup
	{
		private readonly List<ViewHolder> _holders = new List<ViewHolder>();
		private Adapter _adapter;
		private LayoutManager _layoutManager;
		private bool _binding;
		private bool _again;

		public RecyclerView(Context context) : base(context) { }

		/// <summary>A new adapter gets new holders for all its items.</summary>
		public void SetAdapter(Adapter adapter)
		{
			_adapter?.Recyclers.Remove(this);
			_adapter = adapter;
			_adapter?.Recyclers.Add(this);
			DropHolders();
			Rebind();
		}

		/// <summary>Items are laid out (bound) only once the recycler has a layout manager.</summary>
		public void SetLayoutManager(LayoutManager layout)
		{
			_layoutManager = layout;
			Rebind();
		}

		public override void RemoveAllViews()
		{
			DropHolders();
			base.RemoveAllViews();
		}

		private void DropHolders()
		{
			foreach (var h in _holders) h.AdapterPosition = -1;
			_holders.Clear();
			base.RemoveAllViews();
		}

		/// <summary>One holder per item, bound to it; the item views become the children.</summary>
		internal void Rebind()
		{
			if (_binding)
			{
				_again = true;
				return;
			}
			_binding = true;
			try
			{
				do
				{
					_again = false;
					BindAll();
				} while (_again);
			}
			finally
			{
				_binding = false;
			}
		}

		private void BindAll()
		{
			if (_adapter == null || _layoutManager == null)
			{
				DropHolders();
				return;
			}
			var count = _adapter.ItemCount;
			for (var i = 0; i < count; i++)
			{
				var type = _adapter.GetItemViewType(i);
				var holder = i < _holders.Count ? _holders[i] : null;
				if (holder == null || holder.ItemViewType != type)
				{
					holder = _adapter.OnCreateViewHolder(this, type);
					holder.ItemViewType = type;
					if (i < _holders.Count) _holders[i] = holder;
					else _holders.Add(holder);
				}
				holder.AdapterPosition = i;
				_adapter.OnBindViewHolder(holder, i);
			}
			for (var i = _holders.Count - 1; i >= count; i--)
			{
				_holders[i].AdapterPosition = -1;
				_holders.RemoveAt(i);
			}
			base.RemoveAllViews();
			foreach (var h in _holders) AddView(h.ItemView);
		}

		public override bool ConsoleItems => true;

		public override string Describe() => "RecyclerView " + _holders.Count + (_holders.Count == 1 ? " item" : " items") + StateText();

		public abstract class Adapter : Java.Lang.Object
		{
			internal readonly List<RecyclerView> Recyclers = new List<RecyclerView>();

			public abstract int ItemCount { get; }
			public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
			public abstract void OnBindViewHolder(ViewHolder holder, int position);
			public virtual int GetItemViewType(int position) => 0;

			/// <summary>Rebinds the recyclers showing this adapter (none before it is set on one).</summary>
			public void NotifyDataSetChanged()
			{
				foreach (var r in Recyclers.ToArray()) r.Rebind();
			}
		}

		public abstract class ViewHolder : Java.Lang.Object
		{
			protected ViewHolder(View itemView)
			{
				ItemView = itemView ?? throw new System.ArgumentException("itemView may not be null");
			}

			public View ItemView { get; }
			public int AdapterPosition { get; internal set; } = -1;
			public int ItemViewType { get; internal set; }
		}

		public abstract class LayoutManager : Java.Lang.Object
		{
		}
	}

	public class LinearLayoutManager : RecyclerView.LayoutManager
	{
		public const int Vertical = 1;

		public LinearLayoutManager(Context context) : this(context, Vertical, false) { }

		public LinearLayoutManager(Context context, int orientation, bool reverseLayout)
		{
			Orientation = orientation;
			ReverseLayout = reverseLayout;
		}

		public int Orientation { get; set; }
		public bool ReverseLayout { get; set; }
	}

	public class GridLayoutManager : LinearLayoutManager
	{
		public GridLayoutManager(Context context, int spanCount) : base(context)
		{
			SpanCount = spanCount;
		}

		public int SpanCount { get; set; }
	}
}
