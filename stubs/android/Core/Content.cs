// Stand-in for Android.Content and Android.Content.Res of Mono.Android: contexts, intents, shared
// preferences kept in a file of the device's data folder, resources and themes read from the
// app's own values XML. Only what the app calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Content.Res;
using Android.OS;
using Android.Util;
using StandIn;

namespace Android.Content
{
	public enum FileCreationMode { Private = 0 }

	[Flags]
	public enum ActivityFlags { NewTask = 0x10000000, ClearTask = 0x8000 }

	public enum IntentUriType { Scheme = 1, AndroidAppScheme = 2 }

	[Flags]
	public enum FillInFlags { }

	public abstract partial class Context : Java.Lang.Object
	{
		public const string WindowService = "window";
		public const string LayoutInflaterService = "layout_inflater";
		public const string InputMethodService = "input_method";

		/// <summary>System services by name; each part of the stand-in registers its own.</summary>
		public static readonly Dictionary<string, Func<Context, Java.Lang.Object>> SystemServices = new Dictionary<string, Func<Context, Java.Lang.Object>>();

		private int _themeId;

		public virtual string PackageName => Device.PackageName;
		public virtual Context ApplicationContext => Android.App.Application.Context;
		/// <summary>
		/// Every context shares Resources.System here; Android's Resources.System holds only
		/// framework resources, and a context's Resources holds the app's.
		/// </summary>
		public virtual Resources Resources => Resources.System;
		public virtual Java.IO.File FilesDir
		{
			get
			{
				var dir = Path.Combine(Device.DataDir, "files");
				Directory.CreateDirectory(dir);
				return new Java.IO.File(dir);
			}
		}

		/// <summary>The theme last given to SetTheme, else the one the class or manifest declares.</summary>
		public virtual Resources.Theme Theme => new Resources.Theme(_themeId != 0 ? AppRes.Name(_themeId)?.Replace('_', '.') : DeclaredTheme());

		protected virtual string DeclaredTheme() => "AppTheme";

		public virtual void SetTheme(int resId) => _themeId = resId;

		public virtual Java.Lang.Object GetSystemService(string name) =>
			SystemServices.TryGetValue(name, out var make) ? make(this) : null;

		public virtual void StartActivity(Intent intent) => Device.StartActivity(intent);

		public virtual ComponentName StartService(Intent service) => Device.StartService(this, service);

		public virtual ComponentName StartForegroundService(Intent service) => Device.StartService(this, service);

		public virtual bool StopService(Intent service) => Device.StopService(service.ComponentType);

		public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => SharedPreferences.Open(name);

		public TypedArray ObtainStyledAttributes(int resid, int[] attrs)
		{
			var style = AppRes.Kind(resid) == "style" ? AppRes.Name(resid).Replace('_', '.') : Theme.Name;
			return new TypedArray(attrs.Select(a => Resources.Theme.Lookup(style, a)).ToArray());
		}
	}

	public class ContextWrapper : Context
	{
		public ContextWrapper() { }
	}

	public class ComponentName : Java.Lang.Object
	{
		public ComponentName(Context context, Type type) { ClassName = type.FullName; }
		public string ClassName { get; }
	}

	public abstract class BroadcastReceiver : Java.Lang.Object
	{
		public abstract void OnReceive(Context context, Intent intent);
	}

	public class Intent : Java.Lang.Object
	{
		public const string ActionView = "android.intent.action.VIEW";
		public const string ActionSendto = "android.intent.action.SENDTO";
		public const string ActionChooser = "android.intent.action.CHOOSER";
		public const string ExtraIntent = "android.intent.extra.INTENT";
		public const string ExtraTitle = "android.intent.extra.TITLE";

		private Bundle _extras;

		public Intent() { }
		public Intent(string action) { Action = action; }
		public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
		public Intent(Context packageContext, Type type) { ComponentType = type; }
		public Intent(Intent other)
		{
			ComponentType = other.ComponentType;
			Action = other.Action;
			Data = other.Data;
			Type = other.Type;
			Flags = other.Flags;
			Package = other.Package;
			if (other._extras != null) _extras = new Bundle(other._extras);
		}

		/// <summary>The class the intent names (its component), or null for an implicit intent.</summary>
		public Type ComponentType { get; set; }
		public string Action { get; set; }
		public Android.Net.Uri Data { get; set; }
		public string Type { get; set; }
		public string Package { get; set; }
		public ActivityFlags Flags { get; set; }
		public Bundle Extras => _extras;

		private Bundle E => _extras ??= new Bundle();

		public Intent SetAction(string action) { Action = action; return this; }
		public Intent SetData(Android.Net.Uri data) { Data = data; return this; }
		public Intent SetType(string type) { Type = type; return this; }
		public Intent SetPackage(string package) { Package = package; return this; }
		public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }

		public Intent PutExtra(string name, string value) { E.PutString(name, value); return this; }
		public Intent PutExtra(string name, int value) { E.PutInt(name, value); return this; }
		public Intent PutExtra(string name, bool value) { E.PutBoolean(name, value); return this; }
		public Intent PutExtra(string name, int[] value) { E.PutIntArray(name, value); return this; }
		public Intent PutExtra(string name, Intent value) { E.Map[name] = value; return this; }
		public Intent PutExtras(Bundle extras) { foreach (var kv in extras.Map) E.Map[kv.Key] = kv.Value; return this; }

		public string GetStringExtra(string name) => _extras?.GetString(name);
		public int GetIntExtra(string name, int defaultValue) => _extras?.GetInt(name, defaultValue) ?? defaultValue;
		public bool GetBooleanExtra(string name, bool defaultValue) => _extras?.GetBoolean(name, defaultValue) ?? defaultValue;
		public int[] GetIntArrayExtra(string name) => _extras?.Get(name) as int[];

		/// <summary>Copies the fields of other into this intent, as a list item's fill-in does.</summary>
		public FillInFlags FillIn(Intent other, FillInFlags flags)
		{
			// Action and data from other replace any already set here, and flags comes back
			// unchanged; Android copies a field only when it is unset here or its FillInFlags bit
			// allows, and returns a mask of the fields it changed.
			if (other.Action != null) Action = other.Action;
			if (other.Data != null) Data = other.Data;
			if (other._extras != null) PutExtras(other._extras);
			return flags;
		}

		public string ToUri(IntentUriType flags)
		{
			// The flags are not read, so AndroidAppScheme gives this intent: form too, where
			// Android gives an android-app: URI.
			var text = "intent:" + (Data?.ToString() ?? "") + "#Intent;";
			if (Action != null) text += "action=" + Action + ";";
			if (ComponentType != null) text += "component=" + ComponentType.FullName + ";";
			return text + "end";
		}

		public static Intent CreateChooser(Intent target, string title)
		{
			var chooser = new Intent(ActionChooser);
			chooser.PutExtra(ExtraIntent, target);
			chooser.PutExtra(ExtraTitle, title);
			return chooser;
		}

		public override string ToString() =>
			"Intent { " + (Action != null ? "act=" + Action + " " : "") + (Data != null ? "dat=" + Data + " " : "") +
			(ComponentType != null ? "cmp=" + ComponentType.Name + " " : "") + (_extras != null && _extras.Map.Count > 0 ? "extras=" + _extras + " " : "") + "}";
	}

	public interface ISharedPreferences
	{
		bool Contains(string key);
		bool GetBoolean(string key, bool defValue);
		int GetInt(string key, int defValue);
		string GetString(string key, string defValue);
		ISharedPreferencesEditor Edit();
	}

	public interface ISharedPreferencesEditor
	{
		ISharedPreferencesEditor PutBoolean(string key, bool value);
		ISharedPreferencesEditor PutInt(string key, int value);
		ISharedPreferencesEditor PutString(string key, string value);
		void Apply();
		bool Commit();
	}

	/// <summary>Shared preferences in data/shared_prefs/NAME.txt, one "type key=value" a line.</summary>
	internal sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
	{
		private static readonly Dictionary<string, SharedPreferences> Open_ = new Dictionary<string, SharedPreferences>();
		private readonly string _path;
		private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

		static SharedPreferences() => Device.ResetParts += () => { lock (Open_) Open_.Clear(); };

		private SharedPreferences(string name)
		{
			var dir = Path.Combine(Device.DataDir, "shared_prefs");
			Directory.CreateDirectory(dir);
			_path = Path.Combine(dir, name + ".txt");
			if (!File.Exists(_path)) return;
			foreach (var line in File.ReadAllLines(_path))
			{
				var space = line.IndexOf(' ');
				var eq = line.IndexOf('=');
				if (space < 0 || eq < space) continue;
				var type = line.Substring(0, space);
				var key = line.Substring(space + 1, eq - space - 1);
				var text = line.Substring(eq + 1);
				_values[key] = type switch
				{
					"bool" => bool.Parse(text),
					"int" => int.Parse(text),
					"long" => long.Parse(text),
					"float" => float.Parse(text, System.Globalization.CultureInfo.InvariantCulture),
					_ => (object)System.Text.RegularExpressions.Regex.Unescape(text)
				};
			}
		}

		public static SharedPreferences Open(string name)
		{
			lock (Open_)
			{
				if (!Open_.TryGetValue(name, out var p)) Open_[name] = p = new SharedPreferences(name);
				return p;
			}
		}

		public bool Contains(string key) => _values.ContainsKey(key);
		/// <summary>
		/// A value stored under another type gives defValue here; Android's getters throw
		/// ClassCastException for it.
		/// </summary>
		public bool GetBoolean(string key, bool defValue) => _values.TryGetValue(key, out var v) && v is bool b ? b : defValue;
		public int GetInt(string key, int defValue) => _values.TryGetValue(key, out var v) && v is int i ? i : defValue;
		public string GetString(string key, string defValue) => _values.TryGetValue(key, out var v) && v is string s ? s : defValue;
		public ISharedPreferencesEditor Edit() => new Editor(this);

		private void Save()
		{
			File.WriteAllLines(_path, _values.Select(kv => (kv.Value switch
			{
				bool _ => "bool",
				int _ => "int",
				long _ => "long",
				float _ => "float",
				_ => "string"
			}) + " " + kv.Key + "=" + (kv.Value is float f ? f.ToString(System.Globalization.CultureInfo.InvariantCulture)
				: kv.Value is string s ? System.Text.RegularExpressions.Regex.Escape(s) : kv.Value.ToString())));
		}

		private sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
		{
			private readonly SharedPreferences _prefs;
			private readonly Dictionary<string, object> _changes = new Dictionary<string, object>();

			public Editor(SharedPreferences prefs) { _prefs = prefs; }
			public ISharedPreferencesEditor PutBoolean(string key, bool value) { _changes[key] = value; return this; }
			public ISharedPreferencesEditor PutInt(string key, int value) { _changes[key] = value; return this; }
			public ISharedPreferencesEditor PutString(string key, string value) { _changes[key] = value; return this; }
			/// <summary>
			/// Writes the file at once; Android's Apply changes memory at once and writes to
			/// storage in the background.
			/// </summary>
			public void Apply() => Commit();

			public bool Commit()
			{
				lock (_prefs._values)
				{
					foreach (var kv in _changes)
					{
						if (kv.Value == null) _prefs._values.Remove(kv.Key);
						else _prefs._values[kv.Key] = kv.Value;
					}
					_prefs.Save();
				}
				// When writing fails, Save throws here; Android's Commit returns false instead.
				return true;
			}
		}
	}
}

namespace Android.Content.Res
{
	public enum Orientation { Undefined = 0, Portrait = 1, Landscape = 2, Square = 3 }

	public class Configuration : Java.Lang.Object
	{
		/// <summary>
		/// Starts as Portrait here; Android's empty Configuration constructor leaves the
		/// orientation Undefined.
		/// </summary>
		public Orientation Orientation { get; set; } = Orientation.Portrait;
	}

	public partial class Resources : Java.Lang.Object
	{
		public static Resources System { get; } = new Resources();

		public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();

		public class Theme : Java.Lang.Object
		{
			public Theme(string name) { Name = name; }

			/// <summary>The style name, e.g. "AppTheme.NoActionBar".</summary>
			public string Name { get; }

			public bool ResolveAttribute(int resid, TypedValue outValue, bool resolveRefs)
			{
				// resolveRefs is not read: an @ reference comes back as a Reference with its id,
				// where Android, given true, follows it to the value it names.
				var found = Lookup(Name, resid);
				if (found == null) return false;
				outValue.Type = found.Type;
				outValue.Data = found.Data;
				outValue.ResourceId = found.ResourceId;
				outValue.String = found.String;
				return true;
			}

			/// <summary>A theme attribute as a typed value: #colours become colour ints, @refs ids.</summary>
			internal static TypedValue Lookup(string style, int attributeId)
			{
				var name = AppRes.Name(attributeId);
				if (name == null) return null;
				var text = AppRes.StyleItem(style, char.ToLowerInvariant(name[0]) + name.Substring(1));
				if (text == null) return null;
				var value = new TypedValue { String = text };
				if (text.StartsWith("#"))
				{
					value.Type = DataType.IntColorArgb8;
					value.Data = Android.Graphics.Color.ParseColor(text).ToArgb();
				}
				else if (text.StartsWith("@"))
				{
					value.Type = DataType.Reference;
					value.ResourceId = AppRes.IdOfReference(text);
				}
				else
				{
					value.Type = DataType.String;
				}
				return value;
			}
		}
	}

	public class TypedArray : Java.Lang.Object
	{
		private readonly TypedValue[] _values;
		internal TypedArray(TypedValue[] values) { _values = values; }

		public int GetColor(int index, int defValue) =>
			_values[index] != null && _values[index].Type >= DataType.FirstColorInt && _values[index].Type <= DataType.LastColorInt ? _values[index].Data : defValue;

		/// <summary>
		/// Does nothing here; Android returns the array to a pool, and using it after that throws.
		/// </summary>
		public void Recycle() { }
	}
}
