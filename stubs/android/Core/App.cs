// Stand-in for Android.App of Mono.Android: the application, activities with their lifecycle and
// back stack, services and broadcast delivery, run on the stand-in device's main looper.
using System;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.OS;
using StandIn;

namespace Android.App
{
	public enum Result { Canceled = 0, Ok = -1 }

	public enum StartCommandResult { Sticky = 1 }

	[Flags]
	public enum StartCommandFlags { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public string Theme { get; set; }
		public bool MainLauncher { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ServiceAttribute : Attribute
	{
		public string Name { get; set; }
		public string Permission { get; set; }
		public bool Exported { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class IntentFilterAttribute : Attribute
	{
		public IntentFilterAttribute(string[] actions) { Actions = actions; }
		public string[] Actions { get; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class MetaDataAttribute : Attribute
	{
		public MetaDataAttribute(string name) { Name = name; }
		public string Name { get; }
		public string Resource { get; set; }
	}

	public class Application : ContextWrapper
	{
		public static Context Context { get; internal set; }
	}

	public partial class Activity : ContextWrapper
	{
		public Intent Intent { get; set; }
		public bool IsFinishing { get; private set; }
		public bool IsDestroyed { get; private set; }
		internal bool IsResumed;
		internal bool IsStarted;

		protected override string DeclaredTheme() =>
			GetType().GetCustomAttribute<ActivityAttribute>()?.Theme?.Replace("@style/", "") ?? base.DeclaredTheme();

		protected virtual void OnCreate(Bundle savedInstanceState) { }
		protected virtual void OnStart() { }
		protected virtual void OnRestart() { }
		protected virtual void OnResume() { }
		protected virtual void OnPause() { }
		protected virtual void OnStop() { }
		protected virtual void OnDestroy() { }
		protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }

		public virtual void OnBackPressed() => Finish();

		public virtual void Finish()
		{
			if (IsFinishing) return;
			IsFinishing = true;
			MainLoop.Post(() => Device.FinishActivity(this));
		}

		public void RunOnUiThread(Action action) => MainLoop.Post(action);

		internal void Create() { OnCreate(null); Device.RaiseStage(this, "create"); }
		internal void Start() { IsStarted = true; OnStart(); Device.RaiseStage(this, "start"); }
		internal void Restart() => OnRestart();
		internal void Resume() { IsResumed = true; OnResume(); Device.RaiseStage(this, "resume"); }
		internal void Pause() { IsResumed = false; OnPause(); Device.RaiseStage(this, "pause"); }
		internal void Stop() { if (!IsStarted) return; IsStarted = false; OnStop(); Device.RaiseStage(this, "stop"); }
		internal void Destroy() { IsDestroyed = true; OnDestroy(); Device.RaiseStage(this, "destroy"); }
	}

	public abstract partial class Service : ContextWrapper
	{
		public abstract IBinder OnBind(Intent intent);
		public virtual void OnCreate() { }
		public virtual void OnDestroy() { }
		public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId) => StartCommandResult.Sticky;
		public virtual void OnConfigurationChanged(Android.Content.Res.Configuration newConfig) { }
		public void StopSelf() => Device.StopService(GetType());
	}
}

namespace Android.Content
{
	/// <summary>In Xamarin this attribute lives in Android.Content, beside BroadcastReceiver.</summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class BroadcastReceiverAttribute : Attribute
	{
		public bool Enabled { get; set; }
		public bool Exported { get; set; }
		public string Label { get; set; }
	}
}

namespace StandIn
{
	public static partial class Device
	{
		/// <summary>Raised after each lifecycle call of an activity ("create", "start", "resume",
		/// "pause", "stop", "destroy"), for parts such as fragments and menus that follow it.</summary>
		public static event Action<Activity, string> ActivityStage;

		internal static void RaiseStage(Activity activity, string stage) => ActivityStage?.Invoke(activity, stage);

		/// <summary>Starts the activity an intent names, or hands an implicit intent to "another app".</summary>
		internal static void StartActivity(Intent intent)
		{
			if (intent.ComponentType == null)
			{
				OtherApp(intent);
				return;
			}
			MainLoop.Post(() =>
			{
				var previous = TopActivity;
				previous?.Pause();
				var activity = (Activity)Activator.CreateInstance(intent.ComponentType, true);
				activity.Intent = intent;
				Activities.Add(activity);
				Print("activity", "started " + intent.ComponentType.Name);
				activity.Create();
				if (activity.IsFinishing && activity.IsDestroyed) return;
				activity.Start();
				activity.Resume();
				if (previous != null && previous != activity && !previous.IsFinishing)
				{
					previous.Stop();
				}
			});
		}

		internal static void FinishActivity(Activity activity)
		{
			if (!Activities.Contains(activity)) return;
			var wasTop = Activities.LastOrDefault() == activity;
			if (activity.IsResumed) activity.Pause();
			Activities.Remove(activity);
			var next = TopActivity;
			if (wasTop && next != null && !next.IsResumed)
			{
				next.Restart();
				next.Start();
				next.Resume();
			}
			activity.Stop();
			activity.Destroy();
			Print("activity", "ended " + activity.GetType().Name);
		}

		/// <summary>The back key: a part (popup, dialog) may take it first, else the top activity.</summary>
		public static void Back()
		{
			if (BackParts != null && BackParts()) return;
			TopActivity?.OnBackPressed();
			MainLoop.Pump();
		}

		/// <summary>Popups and dialogs answer the back key here; true when one took it.</summary>
		public static Func<bool> BackParts;  // chain: var prev = BackParts; BackParts = () => mine() || (prev?.Invoke() ?? false);

		/// <summary>An intent for another app (mail, browser, settings) is printed; a handler may act on it.</summary>
		internal static void OtherApp(Intent intent)
		{
			if (intent.Action == Intent.ActionChooser && intent.Extras?.Get(Intent.ExtraIntent) is Intent target)
			{
				Print("intent", "chooser \"" + intent.Extras.GetString(Intent.ExtraTitle) + "\": " + target);
				return;
			}
			Print("intent", intent.ToString());
			OtherAppHandlers?.Invoke(intent);
		}

		public static event Action<Intent> OtherAppHandlers;

		internal static ComponentName StartService(Context from, Intent intent)
		{
			var type = intent.ComponentType;
			if (!Services.TryGetValue(type, out var service))
			{
				service = (Service)Activator.CreateInstance(type, true);
				Services[type] = service;
				Print("service", "started " + type.Name);
				service.OnCreate();
			}
			if (Services.ContainsKey(type))
			{
				// Every start gets flags 0 and start id 1 here; Android gives each start request a
				// new, increasing start id.
				service.OnStartCommand(intent, 0, 1);
			}
			return new ComponentName(from, type);
		}

		internal static bool StopService(Type type)
		{
			if (type == null || !Services.TryGetValue(type, out var service)) return false;
			Services.Remove(type);
			service.OnDestroy();
			Print("service", "ended " + type.Name);
			return true;
		}

		internal static void SendBroadcast(Context from, Intent intent)
		{
			// An intent that names no receiver class is dropped here; Android delivers it to
			// registered receivers whose filters match it.
			if (intent.ComponentType == null) return;
			var receiver = (BroadcastReceiver)Activator.CreateInstance(intent.ComponentType, true);
			receiver.OnReceive(from, intent);
		}
	}
}
