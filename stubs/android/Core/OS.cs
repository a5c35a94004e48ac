// Stand-in for Android.OS, Android.Net.Uri, Android.Util's TypedValue/DisplayMetrics and Java.IO.File
// of Mono.Android: only what the app calls. Handlers post to the stand-in's main looper.
using System;
using System.Collections.Generic;
using System.Linq;
using Java.Lang;
using StandIn;

namespace Android.OS
{
	public enum BuildVersionCodes
	{
		M = 23,
		O = 26,
		R = 30
	}

	public static class Build
	{
		/// <summary>
		/// SdkInt can be set here, while on a device it is fixed by the installed OS.
		/// </summary>
		public static class VERSION
		{
			/// <summary>The stand-in phone runs Android 11.</summary>
			public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.R;
		}
	}

	public interface IBinder { }

	public class Handler : Java.Lang.Object
	{
		public Handler() { }

		public bool Post(Action action)
		{
			MainLoop.Post(action, 0, this, action);
			return true;
		}

		public bool Post(IRunnable runnable)
		{
			MainLoop.Post(runnable.Run, 0, this, runnable);
			return true;
		}

		public bool PostDelayed(IRunnable runnable, long delayMillis)
		{
			MainLoop.Post(runnable.Run, delayMillis, this, runnable);
			return true;
		}

		public void RemoveCallbacks(IRunnable runnable) => MainLoop.Remove(this, runnable);

		public void RemoveCallbacksAndMessages(Java.Lang.Object token) => MainLoop.Remove(this, token);
	}

	public class Bundle : Java.Lang.Object
	{
		internal readonly Dictionary<string, object> Map = new Dictionary<string, object>();

		public Bundle() { }
		public Bundle(Bundle other) { foreach (var kv in other.Map) Map[kv.Key] = kv.Value; }

		public void PutString(string key, string value) => Map[key] = value;
		public void PutInt(string key, int value) => Map[key] = value;
		public void PutBoolean(string key, bool value) => Map[key] = value;
		public void PutIntArray(string key, int[] value) => Map[key] = value;
		public object Get(string key) => Map.TryGetValue(key, out var v) ? v : null;
		public string GetString(string key) => Get(key) as string;
		public int GetInt(string key, int defaultValue = 0) => Get(key) is int i ? i : defaultValue;
		public bool GetBoolean(string key, bool defaultValue = false) => Get(key) is bool b ? b : defaultValue;
		public ICollection<string> KeySet() => Map.Keys.ToList();
		public override string ToString() => "{" + string.Join(", ", Map.Select(kv => kv.Key + "=" + Describe(kv.Value))) + "}";

		internal static string Describe(object v) => v is int[] a ? "[" + string.Join(",", a) + "]" : v?.ToString() ?? "null";
	}
}

namespace Android.Net
{
	public class Uri : Java.Lang.Object
	{
		private readonly string _text;
		private Uri(string text) { _text = text; }
		public static Uri Parse(string text) => new Uri(text);
		/// <summary>
		/// The segment is escaped with System.Uri.EscapeDataString, which also escapes ! ' ( ) *,
		/// characters that Android's Uri.encode leaves as they are.
		/// </summary>
		public static Uri WithAppendedPath(Uri baseUri, string pathSegment) =>
			new Uri(baseUri._text.TrimEnd('/') + "/" + System.Uri.EscapeDataString(pathSegment));
		public override string ToString() => _text;
		public override bool Equals(object obj) => obj is Uri u && u._text == _text;
		public override int GetHashCode() => _text.GetHashCode();
	}
}

namespace Android.Util
{
	public enum DataType
	{
		Reference = 1,
		String = 3,
		FirstColorInt = 28,
		IntColorArgb8 = 28,
		LastColorInt = 31
	}

	public class TypedValue : Java.Lang.Object
	{
		public DataType Type { get; set; }
		public int Data { get; set; }
		public int ResourceId { get; set; }
		public string String { get; set; }
	}

	public class DisplayMetrics : Java.Lang.Object
	{
		public const float DeviceDensity = 2.75f;
		/// <summary>
		/// Every DisplayMetrics here starts with the fixed density 2.75; a real one reports the
		/// density of the device it runs on.
		/// </summary>
		public float Density { get; set; } = DeviceDensity;
	}
}

namespace Java.IO
{
	public class File : Java.Lang.Object
	{
		/// <summary>
		/// GetFullPath resolves "." and ".." segments, while Java's getAbsolutePath keeps them;
		/// only getCanonicalPath resolves them.
		/// </summary>
		public File(string path) { AbsolutePath = System.IO.Path.GetFullPath(path); }
		public string AbsolutePath { get; }
		public override string ToString() => AbsolutePath;
	}
}

namespace Android.OS
{
	/// <summary>Counts down on the main looper: OnTick every interval, then OnFinish.</summary>
	public abstract class CountDownTimer : Java.Lang.Object
	{
		private readonly long _millisInFuture;
		private readonly long _interval;
		private readonly object _token = new object();
		private long _end;

		protected CountDownTimer(long millisInFuture, long countDownInterval)
		{
			_millisInFuture = millisInFuture;
			_interval = System.Math.Max(1, countDownInterval);
		}

		public abstract void OnTick(long millisUntilFinished);
		public abstract void OnFinish();

		public CountDownTimer Start()
		{
			_end = MainLoop.Now + _millisInFuture;
			MainLoop.Post(Tick, 0, this, _token);
			return this;
		}

		private void Tick()
		{
			var left = _end - MainLoop.Now;
			if (left <= 0)
			{
				OnFinish();
				return;
			}
			OnTick(left);
			MainLoop.Post(Tick, System.Math.Min(_interval, left), this, _token);
		}
	}
}
