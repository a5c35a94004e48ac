// Stand-in for Android.App.Fragment, FragmentManager and FragmentTransaction of Mono.Android:
// a transaction's Replace puts the fragment's view into the activity's container and runs the
// fragment's lifecycle along with its activity's (followed through Device.ActivityStage).
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;
using StandIn;

namespace Android.App
{
	public partial class Activity
	{
		private FragmentManager _fragmentManager;

		public FragmentManager FragmentManager => _fragmentManager ??= new FragmentManager(this);
	}

	public class Fragment : Java.Lang.Object
	{
		/// <summary>How far the fragment's lifecycle has gone: 0 none, 1 created, 2 started, 3 resumed, -1 gone.</summary>
		internal int State;

		public Activity Activity { get; internal set; }
		public Context Context => Activity;
		public View View { get; internal set; }

		public virtual void OnCreate(Bundle savedInstanceState) { }
		public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
		public virtual void OnStart() { }
		public virtual void OnResume() { }
		public virtual void OnPause() { }
		public virtual void OnStop() { }
		public virtual void OnDestroy() { }

		public void StartActivity(Intent intent) => Activity.StartActivity(intent);
	}

	public class FragmentManager : Java.Lang.Object
	{
		private readonly Activity _activity;
		private readonly List<(Fragment fragment, int container)> _added = new List<(Fragment, int)>();
		private readonly List<FragmentTransaction> _pending = new List<FragmentTransaction>();

		/// <summary>The activity's lifecycle as the fragments follow it: 0 before create ends, 1 created, 2 started, 3 resumed, -1 destroyed.</summary>
		private int _activityState;

		internal FragmentManager(Activity activity) { _activity = activity; }

		public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

		/// <summary>The fragments shown, in the order they were added.</summary>
		internal IEnumerable<Fragment> Fragments => _added.Select(a => a.fragment).ToList();

		/// <summary>Runs the committed transactions, once the activity is created.</summary>
		internal bool ExecutePendingTransactions()
		{
			if (_activityState == 0 || _pending.Count == 0) return false;
			var work = _pending.ToList();
			_pending.Clear();
			foreach (var t in work) Execute(t);
			return true;
		}

		internal void Commit(FragmentTransaction transaction)
		{
			_pending.Add(transaction);
			// Android runs a commit later on the main looper; one made in the activity's OnCreate
			// runs as the activity's creation ends, before it starts.
			if (_activityState != 0) MainLoop.Post(() => ExecutePendingTransactions());
		}

		private void Execute(FragmentTransaction transaction)
		{
			if (_activityState < 0) return;
			foreach (var (fragment, container) in transaction.Replaces)
			{
				foreach (var old in _added.Where(a => a.container == container).ToList())
				{
					_added.Remove(old);
					Remove(old.fragment);
				}
				_added.Add((fragment, container));
				Add(fragment, container);
			}
		}

		private void Add(Fragment fragment, int container)
		{
			fragment.Activity = _activity;
			fragment.State = 0;
			fragment.OnCreate(null);
			fragment.State = 1;
			var parent = DeviceConsole.ContentOf(_activity)?.FindViewById(container) as ViewGroup;
			fragment.View = fragment.OnCreateView(LayoutInflater.From(_activity), parent, null);
			if (fragment.View != null) parent?.AddView(fragment.View);
			MoveTo(fragment, _activityState);
		}

		private void Remove(Fragment fragment)
		{
			MoveTo(fragment, 1);
			fragment.View?.Parent?.RemoveView(fragment.View);
			fragment.View = null;
			fragment.OnDestroy();
			fragment.State = -1;
		}

		/// <summary>Moves a fragment up or down its lifecycle to the given state (1..3).</summary>
		private static void MoveTo(Fragment fragment, int state)
		{
			while (fragment.State >= 1 && fragment.State < state)
			{
				if (fragment.State == 1) fragment.OnStart();
				else fragment.OnResume();
				fragment.State++;
			}
			while (fragment.State > state && fragment.State > 1)
			{
				if (fragment.State == 3) fragment.OnPause();
				else fragment.OnStop();
				fragment.State--;
			}
		}

		/// <summary>Follows the activity: creates waiting fragments once its OnCreate ends, then
		/// starts, resumes, pauses, stops and destroys them with it.</summary>
		internal void OnActivityStage(string stage)
		{
			switch (stage)
			{
				case "create":
					_activityState = 1;
					ExecutePendingTransactions();
					return;
				case "start": _activityState = 2; break;
				case "resume": _activityState = 3; break;
				case "pause": _activityState = 2; break;
				case "stop": _activityState = 1; break;
				case "destroy":
					_activityState = -1;
					_pending.Clear();
					foreach (var a in _added.ToList()) Remove(a.fragment);
					_added.Clear();
					return;
				default: return;
			}
			foreach (var a in _added.ToList()) MoveTo(a.fragment, _activityState);
		}

		[DeviceBoot]
		private static void Boot()
		{
			Device.ActivityStage += (activity, stage) => activity.FragmentManager.OnActivityStage(stage);
		}
	}

	public class FragmentTransaction : Java.Lang.Object
	{
		private readonly FragmentManager _manager;
		internal readonly List<(Fragment fragment, int container)> Replaces = new List<(Fragment, int)>();

		internal FragmentTransaction(FragmentManager manager) { _manager = manager; }

		public FragmentTransaction Replace(int containerViewId, Fragment fragment)
		{
			Replaces.Add((fragment, containerViewId));
			return this;
		}

		public int Commit()
		{
			_manager.Commit(this);
			return 0;
		}
	}
}
