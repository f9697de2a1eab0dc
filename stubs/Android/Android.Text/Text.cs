// Stand-in of Android.Text (Mono.Android): text watchers, change event args, HTML text.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using Java.Lang;

namespace Android.Text
{
	/// <summary>
	/// ISpanned and IEditable carry no span or editing methods here, and Html.FromHtml gives plain
	/// text without the styling spans Android builds.
	/// </summary>
	public interface ISpanned : ICharSequence { }
	public interface IEditable : ICharSequence { }
	public interface ITextWatcher : Android.Runtime.IJavaObject
	{
		void AfterTextChanged(IEditable s);
		void BeforeTextChanged(ICharSequence s, int start, int count, int after);
		void OnTextChanged(ICharSequence s, int start, int before, int count);
	}

	/// <summary>A text value that is every text interface the callers read (ISpanned, IEditable).</summary>
	internal sealed class TextValue : Java.Lang.Object, ISpanned, IEditable
	{
		readonly string text;
		public TextValue(string text) { this.text = text ?? ""; }
		public int Length() => text.Length;
		public char CharAt(int index) => text[index];
		public override string ToString() => text;
	}

	public class TextChangedEventArgs : EventArgs
	{
		public TextChangedEventArgs(IEnumerable<char> text, int start, int beforeCount, int afterCount) { Text = text; Start = start; BeforeCount = beforeCount; AfterCount = afterCount; }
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

	public enum FromHtmlOptions { ModeLegacy = 0, ModeCompact = 63 }
	public static class Html
	{
		/// <summary>The text of the HTML: line breaks for br/p, tags dropped, entities decoded.</summary>
		public static ISpanned FromHtml(string source) => new TextValue(ToText(source));
		/// <summary>
		/// The flags are ignored.
		/// </summary>
		public static ISpanned FromHtml(string source, FromHtmlOptions flags) => FromHtml(source);
		internal static string ToText(string html)
		{
			if (html == null) return "";
			var s = Regex.Replace(html, @"<\s*br\s*/?\s*>|</\s*p\s*>", "\n", RegexOptions.IgnoreCase);
			s = Regex.Replace(s, "<[^>]*>", "");
			return WebUtility.HtmlDecode(s).Trim();
		}
	}

	[Flags]
	public enum InputTypes { Null = 0, ClassText = 1, ClassNumber = 2, ClassPhone = 3, TextVariationPassword = 0x80, NumberVariationPassword = 0x10, TextVariationEmailAddress = 0x20 }
}
