// Stand-in for Android.Preferences.PreferenceFragment of Mono.Android: reads the app's preference
// screen XML (res/xml) into preferences and shows them as one row view per preference, whose
// console name is the key: `screen` lists them, `tap KEY` clicks one, `text KEY VALUE` types
// into a text preference, `pick KEY VALUE` chooses a list value, `toggle KEY` flips a switch.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using StandIn;

namespace Android.Preferences
{
	public abstract class PreferenceFragment : Fragment
	{
		private PreferenceListView _list;

		internal PreferenceScreen PreferenceScreen { get; private set; }

		/// <summary>Reads res/xml/NAME.xml: each element a preference type, with android:key, title,
		/// summary, defaultValue, enabled, entries and entryValues (from values/arrays).</summary>
		public void AddPreferencesFromResource(int preferencesResId)
		{
			PreferenceScreen ??= new PreferenceScreen(Activity);
			foreach (var element in AppRes.Xml(preferencesResId).Root.Elements())
			{
				Inflate(element, PreferenceScreen);
			}
			_list?.Show(PreferenceScreen);
		}

		private void Inflate(XElement element, PreferenceGroup parent)
		{
			string Attr(string name) => AppRes.Resolve((string)element.Attribute(AppRes.AndroidNs + name));
			var name = element.Name.LocalName;
			name = name.Substring(name.LastIndexOf('.') + 1);
			var type = typeof(Preference).Assembly.GetType("Android.Preferences." + name);
			if (type == null || !typeof(Preference).IsAssignableFrom(type)) type = typeof(Preference);
			var preference = (Preference)Activator.CreateInstance(type, Activity);
			preference.Key = Attr("key");
			preference.Title = Attr("title");
			preference.Summary = Attr("summary");
			if (Attr("enabled") == "false") preference.Enabled = false;
			if (Attr("persistent") == "false") preference.Persistent = false;
			if (preference is ListPreference list)
			{
				list.SetEntries(AppRes.Array((string)element.Attribute(AppRes.AndroidNs + "entries")).ToArray());
				list.SetEntryValues(AppRes.Array((string)element.Attribute(AppRes.AndroidNs + "entryValues")).ToArray());
			}
			parent.AddPreference(preference);
			preference.Attach(Attr("defaultValue"));
			if (preference is PreferenceGroup group)
			{
				foreach (var child in element.Elements()) Inflate(child, group);
			}
		}

		public Preference FindPreference(string key) => PreferenceScreen?.FindPreference(key);

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			_list = new PreferenceListView(Activity);
			if (PreferenceScreen != null) _list.Show(PreferenceScreen);
			return _list;
		}

		/// <summary>The preference of that key on the top activity's preference screens, or null.</summary>
		internal static Preference Find(string key) =>
			Device.TopActivity?.FragmentManager.Fragments.OfType<PreferenceFragment>()
				.Select(f => f.FindPreference(key)).FirstOrDefault(p => p != null);

		[ConsoleCommand("pick", "pick KEY VALUE  (chooses a list preference's value, by value or shown entry)")]
		private static void Pick(string[] args)
		{
			if (args.Length < 2 || !(Find(args[0]) is ListPreference list))
			{
				Device.Print("preference", "no list preference " + (args.Length > 0 ? args[0] : "") + " on screen");
				return;
			}
			if (!list.Enabled)
			{
				Device.Print("preference", list.Key + " is disabled");
				return;
			}
			var wanted = string.Join(" ", args.Skip(1));
			if (!list.Pick(wanted))
			{
				Device.Print("preference", list.Key + " has no choice \"" + wanted + "\"; choices: " + string.Join(" | ", list.Entries));
			}
		}

		[ConsoleCommand("toggle", "toggle KEY  (flips a switch preference)")]
		private static void Toggle(string[] args)
		{
			if (args.Length < 1 || !(Find(args[0]) is SwitchPreference sw))
			{
				Device.Print("preference", "no switch preference " + (args.Length > 0 ? args[0] : "") + " on screen");
				return;
			}
			if (!sw.Enabled)
			{
				Device.Print("preference", sw.Key + " is disabled");
				return;
			}
			sw.Toggle();
		}
	}

	/// <summary>The fragment's view: one row per preference (category rows too), in screen order.</summary>
	internal sealed class PreferenceListView : ViewGroup
	{
		public PreferenceListView(Context context) : base(context) { }

		public void Show(PreferenceScreen screen)
		{
			RemoveAllViews();
			foreach (var p in screen.All())
			{
				var row = p is EditTextPreference ? new PreferenceTextRowView(Context, p) : new PreferenceRowView(Context, p);
				p.ItemView = row;
				AddView(row);
			}
		}

		public override string Describe() => null;
	}

	/// <summary>One preference on screen; its console name is the preference's key.</summary>
	internal class PreferenceRowView : View
	{
		protected readonly Preference Preference;

		public PreferenceRowView(Context context, Preference preference) : base(context)
		{
			Preference = preference;
			Enabled = preference.Enabled;
		}

		public override string ConsoleName => Preference.Key;

		public override string Describe() => Preference.Describe();

		public override bool PerformClick()
		{
			if (!Preference.Enabled) return false;
			Preference.PerformClick();
			return true;
		}
	}

	/// <summary>An EditTextPreference's row: the console's `text KEY VALUE` types into its dialog and presses OK.</summary>
	internal sealed class PreferenceTextRowView : PreferenceRowView, IConsoleText
	{
		public PreferenceTextRowView(Context context, Preference preference) : base(context, preference) { }

		public void EnterText(string value)
		{
			if (Preference.Enabled) ((EditTextPreference)Preference).Enter(value);
		}
	}
}
