// Stand-in for Android.Preferences of Mono.Android: preferences with key, title, summary and
// value, kept in the default shared preferences as Android keeps them. A person's change (a tap,
// or the console's pick/toggle/text) raises PreferenceChange first and stores the value only when
// the handlers leave it Handled; a value assigned in code is stored without the event.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using StandIn;

namespace Android.Preferences
{
	public static class PreferenceManager
	{
		public static ISharedPreferences GetDefaultSharedPreferences(Context context) =>
			SharedPreferences.Open((context?.PackageName ?? Device.PackageName) + "_preferences");
	}

	public class Preference : Java.Lang.Object
	{
		private bool _enabled = true;

		public Preference(Context context) { Context = context; }

		public Context Context { get; }
		public string Key { get; set; }
		public string Title { get; set; }
		public string Summary { get; set; }
		internal bool Persistent = true;

		public bool Enabled
		{
			get => _enabled;
			set
			{
				_enabled = value;
				if (ItemView != null) ItemView.Enabled = value;
			}
		}

		/// <summary>The row that shows this preference on its fragment's screen, once there is one.</summary>
		internal View ItemView;

		public event EventHandler<PreferenceChangeEventArgs> PreferenceChange;
		public event EventHandler<PreferenceClickEventArgs> PreferenceClick;

		public class PreferenceChangeEventArgs : EventArgs
		{
			public PreferenceChangeEventArgs(bool handled, Preference preference, object newValue)
			{
				Handled = handled;
				Preference = preference;
				NewValue = newValue;
			}

			/// <summary>Left true, the new value is stored; a handler sets false to refuse it.</summary>
			public bool Handled { get; set; }
			public Preference Preference { get; }
			/// <summary>A string for list and text preferences, a bool for a switch.</summary>
			public object NewValue { get; }
		}

		public class PreferenceClickEventArgs : EventArgs
		{
			public PreferenceClickEventArgs(bool handled, Preference preference)
			{
				Handled = handled;
				Preference = preference;
			}

			public bool Handled { get; set; }
			public Preference Preference { get; }
		}

		protected ISharedPreferences SharedPreferences => PreferenceManager.GetDefaultSharedPreferences(Context);

		protected bool ShouldPersist => Persistent && !string.IsNullOrEmpty(Key);

		/// <summary>Raises PreferenceChange; true when the value may be stored.</summary>
		protected internal bool CallChangeListener(object newValue)
		{
			var handler = PreferenceChange;
			if (handler == null) return true;
			var args = new PreferenceChangeEventArgs(true, this, newValue);
			handler(this, args);
			return args.Handled;
		}

		/// <summary>A tap, as Android's performClick: the preference's own click (a switch flips,
		/// a list or text preference opens its dialog), then the PreferenceClick handlers.</summary>
		internal void PerformClick()
		{
			if (!Enabled) return;
			OnClick();
			PreferenceClick?.Invoke(this, new PreferenceClickEventArgs(true, this));
		}

		protected virtual void OnClick() { }

		/// <summary>Called once the preference is in a screen: a stored value is read back, else the
		/// XML's default value is taken (and stored), as Android's onSetInitialValue.</summary>
		internal void Attach(string defaultValue)
		{
			if (ShouldPersist && SharedPreferences.Contains(Key)) SetInitialValue(true, null);
			else if (defaultValue != null) SetInitialValue(false, defaultValue);
		}

		internal virtual void SetInitialValue(bool restore, string defaultValue) { }

		/// <summary>The row's text on the console: type, title, summary, then the value.</summary>
		internal virtual string Describe() =>
			GetType().Name + " \"" + Title + "\"" + (string.IsNullOrEmpty(Summary) ? "" : " summary \"" + Summary.Replace("\n", "\\n") + "\"") +
			(ValueText() == null ? "" : " " + ValueText()) + (Enabled ? "" : " [disabled]");

		internal virtual string ValueText() => null;
	}

	public class PreferenceGroup : Preference
	{
		private readonly List<Preference> _preferences = new List<Preference>();

		public PreferenceGroup(Context context) : base(context) { }

		public bool AddPreference(Preference preference)
		{
			_preferences.Add(preference);
			return true;
		}

		public Preference FindPreference(string key)
		{
			foreach (var p in _preferences)
			{
				if (p.Key == key) return p;
				if (p is PreferenceGroup g && g.FindPreference(key) is Preference found) return found;
			}
			return null;
		}

		/// <summary>This group's preferences and those of its groups, in screen order.</summary>
		internal IEnumerable<Preference> All() =>
			_preferences.SelectMany(p => p is PreferenceGroup g ? new[] { p }.Concat(g.All()) : new[] { p });
	}

	public class PreferenceScreen : PreferenceGroup
	{
		public PreferenceScreen(Context context) : base(context) { }
	}

	public class PreferenceCategory : PreferenceGroup
	{
		public PreferenceCategory(Context context) : base(context) { }
	}

	public class SwitchPreference : Preference
	{
		private bool _checked;

		public SwitchPreference(Context context) : base(context) { }

		/// <summary>Assigned in code it is stored, without PreferenceChange.</summary>
		public bool Checked
		{
			get => _checked;
			set
			{
				_checked = value;
				if (ShouldPersist) SharedPreferences.Edit().PutBoolean(Key, value).Apply();
			}
		}

		/// <summary>A person flips it: PreferenceChange first, then it is stored.</summary>
		internal void Toggle()
		{
			var newValue = !Checked;
			if (CallChangeListener(newValue)) Checked = newValue;
			Device.Print("preference", Key + " " + (Checked ? "on" : "off"));
		}

		protected override void OnClick() => Toggle();

		internal override void SetInitialValue(bool restore, string defaultValue) =>
			Checked = restore ? SharedPreferences.GetBoolean(Key, _checked) : bool.TryParse(defaultValue, out var b) && b;

		internal override string ValueText() => Checked ? "on" : "off";
	}

	public class ListPreference : Preference
	{
		private string _value;

		public ListPreference(Context context) : base(context) { }

		public void SetEntries(string[] entries) => Entries = entries;
		public void SetEntryValues(string[] entryValues) => EntryValues = entryValues;

		internal string[] Entries = new string[0];
		internal string[] EntryValues = new string[0];

		/// <summary>Assigned in code it is stored, without PreferenceChange.</summary>
		public string Value
		{
			get => _value;
			set
			{
				_value = value;
				if (ShouldPersist && value != null) SharedPreferences.Edit().PutString(Key, value).Apply();
			}
		}

		/// <summary>The entry shown for the value, or null.</summary>
		internal string Entry
		{
			get
			{
				var i = FindIndexOfValue(_value);
				return i >= 0 && i < Entries.Length ? Entries[i] : null;
			}
		}

		internal int FindIndexOfValue(string value) => value == null ? -1 : Array.IndexOf(EntryValues, value);

		public void SetValueIndex(int index) => Value = EntryValues[index];

		/// <summary>A person picks an entry (by value or by its shown text): PreferenceChange first, then it is stored.</summary>
		internal bool Pick(string wanted)
		{
			var i = Array.FindIndex(EntryValues, v => string.Equals(v, wanted, StringComparison.OrdinalIgnoreCase));
			if (i < 0) i = Array.FindIndex(Entries, v => string.Equals(v, wanted, StringComparison.OrdinalIgnoreCase));
			if (i < 0 || i >= EntryValues.Length) return false;
			if (CallChangeListener(EntryValues[i])) Value = EntryValues[i];
			Device.Print("preference", Key + " = " + Value);
			return true;
		}

		/// <summary>The dialog a tap opens: its choices, the current one starred.</summary>
		protected override void OnClick() =>
			Device.Print("dialog", "\"" + Title + "\": " + string.Join(" | ", Entries.Select((e, i) => (i < EntryValues.Length && EntryValues[i] == _value ? "*" : "") + e)) +
				"  (pick " + Key + " VALUE)");

		internal override void SetInitialValue(bool restore, string defaultValue) =>
			Value = restore ? SharedPreferences.GetString(Key, _value) : defaultValue;

		internal override string ValueText() => "value \"" + (Entry ?? _value) + "\"";
	}

	public class EditTextPreference : Preference
	{
		private string _text;

		public EditTextPreference(Context context) : base(context) { }

		/// <summary>Assigned in code it is stored, without PreferenceChange.</summary>
		public string Text
		{
			get => _text;
			set
			{
				_text = value;
				if (ShouldPersist && value != null) SharedPreferences.Edit().PutString(Key, value).Apply();
			}
		}

		/// <summary>A person types a value and presses OK: PreferenceChange first, then it is stored.</summary>
		internal void Enter(string value)
		{
			if (CallChangeListener(value)) Text = value;
			Device.Print("preference", Key + " = \"" + Text + "\"");
		}

		protected override void OnClick() =>
			Device.Print("dialog", "\"" + Title + "\": text \"" + _text + "\"  (text " + Key + " VALUE)");

		internal override void SetInitialValue(bool restore, string defaultValue) =>
			Text = restore ? SharedPreferences.GetString(Key, _text) : defaultValue;

		internal override string ValueText() => "text \"" + _text + "\"";
	}
}
