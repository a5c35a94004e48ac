// Stand-in for Android.Text of Mono.Android: input types, text watchers and the editable text an
// EditText hands them.
using System;
using System.Collections.Generic;
using Java.Lang;

namespace Android.Text
{
	[Flags]
	public enum InputTypes
	{
		ClassText = 1
	}

	public interface ITextWatcher
	{
		void AfterTextChanged(IEditable s);
		void BeforeTextChanged(ICharSequence s, int start, int count, int after);
		void OnTextChanged(ICharSequence s, int start, int before, int count);
	}

	public interface IEditable : ICharSequence
	{
	}

	/// <summary>The text of an edit field as watchers see it.</summary>
	public class SpannableStringBuilder : Java.Lang.Object, IEditable
	{
		/// <summary>
		/// The text is fixed. Unlike Android's SpannableStringBuilder, this editable offers no
		/// append or replace.
		/// </summary>
		private readonly string _text;
		public SpannableStringBuilder(string text) { _text = text ?? ""; }
		public int Length() => _text.Length;
		public ICharSequence SubSequence(int start, int end) => new Java.Lang.String(_text.Substring(start, end - start));
		public override string ToString() => _text;
	}

	public class TextChangedEventArgs : EventArgs
	{
		public TextChangedEventArgs(IEnumerable<char> text, int start, int beforeCount, int afterCount)
		{
			Text = text;
			Start = start;
			BeforeCount = beforeCount;
			AfterCount = afterCount;
		}

		public IEnumerable<char> Text { get; }
		public int Start { get; }
		public int BeforeCount { get; }
		public int AfterCount { get; }
	}

	public class AfterTextChangedEventArgs : EventArgs
	{
		public AfterTextChangedEventArgs(IEditable editable) { Editable = editable; }
		public IEditable Editable { get; }
	}
}
