// Stand-in for Android.Widget's text views of Mono.Android (TextView, EditText
// and Button): text, hint, colours, input type, and text watchers raised with the real
// start/before/count of each change.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Text;
using Android.Views;
using StandIn;

namespace StandIn
{
	/// <summary>A view the console's `text` command can type into.</summary>
	public interface IConsoleText
	{
		void EnterText(string value);
	}
}

namespace Android.Widget
{
	public class TextView : View
	{
		private readonly List<ITextWatcher> _watchers = new List<ITextWatcher>();
		private string _text = "";

		public TextView(Context context) : base(context) { }

		public string Text
		{
			get => _text;
			set => Replace(0, _text.Length, value ?? "");
		}

		public string Hint { get; set; }
		public InputTypes InputType { get; set; } = InputTypes.ClassText;
		public ColorStateList TextColors { get; private set; } = ColorStateList.ValueOf(Color.Black);
		public int CurrentTextColor => TextColors.DefaultColor;

		public event EventHandler<TextChangedEventArgs> BeforeTextChanged;
		public event EventHandler<TextChangedEventArgs> TextChanged;
		public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;

		public void SetTextColor(Color color) => TextColors = ColorStateList.ValueOf(color);

		public void AddTextChangedListener(ITextWatcher watcher) => _watchers.Add(watcher);
		public void RemoveTextChangedListener(ITextWatcher watcher) => _watchers.Remove(watcher);

		/// <summary>Replaces `before` characters at start with insert, raising the watchers and the
		/// text events as Android does for one edit.</summary>
		public void Replace(int start, int before, string insert)
		{
			insert ??= "";
			var old = _text;
			var watchers = _watchers.ToArray();
			var oldSeq = new SpannableStringBuilder(old);
			foreach (var w in watchers) w.BeforeTextChanged(oldSeq, start, before, insert.Length);
			BeforeTextChanged?.Invoke(this, new TextChangedEventArgs(old, start, before, insert.Length));
			_text = old.Substring(0, start) + insert + old.Substring(start + before);
			var now = new SpannableStringBuilder(_text);
			foreach (var w in watchers) w.OnTextChanged(now, start, before, insert.Length);
			TextChanged?.Invoke(this, new TextChangedEventArgs(_text, start, before, insert.Length));
			foreach (var w in watchers) w.AfterTextChanged(now);
			AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(now));
		}

		protected internal override void ApplyXmlAttribute(string name, string value)
		{
			switch (name)
			{
				case "text":
					_text = AppRes.Resolve(value) ?? "";
					break;
				case "hint":
					Hint = AppRes.Resolve(value);
					break;
				case "textColor":
					var colors = XmlColor(value);
					if (colors != null) TextColors = colors;
					break;
				default:
					base.ApplyXmlAttribute(name, value);
					break;
			}
		}

		public override string Describe() => GetType().Name + " " + Quote(_text) + StateText();

		/// <summary>Text in quotes on one line, for the console.</summary>
		internal static string Quote(string text) => "\"" + (text ?? "").Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\"", "\\\"") + "\"";
	}

	public class EditText : TextView, IConsoleText
	{
		public EditText(Context context) : base(context)
		{
			Clickable = true;
			FocusableInTouchMode = true;
		}

		/// <summary>The console's typing: "VALUE" replaces the text in one change, "+X" types X one
		/// character at a time, "-" deletes the last character.</summary>
		public void EnterText(string value)
		{
			value = (value ?? "").Replace("\\n", "\n");
			// A person's keystrokes come apart in time: work each one started gets to run.
			if (value == "-")
			{
				if (Text.Length > 0) Replace(Text.Length - 1, 1, "");
				MainLoop.RunReal(0.2);
				return;
			}
			if (value.StartsWith("+") && value.Length > 1)
			{
				foreach (var c in value.Substring(1))
				{
					Replace(Text.Length, 0, c.ToString());
					MainLoop.RunReal(0.2);
				}
				return;
			}
			Text = value;
		}

		public override string Describe() =>
			GetType().Name + " " + Quote(Text) + (string.IsNullOrEmpty(Hint) ? "" : " hint " + Quote(Hint)) + StateText();
	}

	public class Button : TextView
	{
		public Button(Context context) : base(context) { Clickable = true; }
	}
}
