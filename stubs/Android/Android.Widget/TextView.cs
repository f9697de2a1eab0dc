// Stand-in of Android.Widget text views and buttons (Mono.Android): they keep text and state and raise their events.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Host;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Java.Lang;

namespace Android.Widget
{
	public class TextView : View
	{
		public interface IOnEditorActionListener : Android.Runtime.IJavaObject { bool OnEditorAction(TextView v, ImeAction actionId, KeyEvent e); }
		public class EditorActionEventArgs : EventArgs
		{
			public EditorActionEventArgs(bool handled, ImeAction actionId, KeyEvent e) { Handled = handled; ActionId = actionId; Event = e; }
			public bool Handled { get; set; }
			public ImeAction ActionId { get; }
			public KeyEvent Event { get; }
		}

		public TextView(Context context) : base(context) { }
		public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

		string text = "";
		readonly List<ITextWatcher> watchers = new List<ITextWatcher>();
		IOnEditorActionListener editorListener;

		public virtual string Text
		{
			get => text;
			set
			{
				var old = text;
				var now = value ?? "";
				foreach (var w in watchers.ToArray()) w.BeforeTextChanged(new Java.Lang.String(old), 0, old.Length, now.Length);
				BeforeTextChanged?.Invoke(this, new TextChangedEventArgs(old, 0, old.Length, now.Length));
				text = now;
				foreach (var w in watchers.ToArray()) w.OnTextChanged(new Java.Lang.String(now), 0, old.Length, now.Length);
				TextChanged?.Invoke(this, new TextChangedEventArgs(now, 0, old.Length, now.Length));
				foreach (var w in watchers.ToArray()) w.AfterTextChanged(new TextValue(text));
				AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(new TextValue(text)));
			}
		}
		public ICharSequence TextFormatted { get => new TextValue(text); set => Text = value?.ToString(); }
		public string Hint { get; set; }
		public ICharSequence HintFormatted { get => Hint == null ? null : new TextValue(Hint); set => Hint = value?.ToString(); }
		public string Error { get; set; }
		public GravityFlags Gravity { get; set; }
		public ImeAction ImeOptions { get; set; }
		public InputTypes InputType { get; set; }
		public PaintFlags PaintFlags { get; set; }
		public float TextSize { get; set; } = 14;
		public ITransformationMethod TransformationMethod { get; set; }
		public Typeface Typeface { get; private set; }
		public Color CurrentTextColor { get; private set; }
		public int MaxLines { get; set; }
		public int SelectionStart { get; private set; }
		public int SelectionEnd { get; private set; }
		public int Length() => text.Length;

		public event EventHandler<TextChangedEventArgs> TextChanged;
		public event EventHandler<TextChangedEventArgs> BeforeTextChanged;
		public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;
		public event EventHandler<EditorActionEventArgs> EditorAction;

		/// <summary>
		/// The buffer type is ignored here, while Android would store the text as spannable or
		/// editable.
		/// </summary>
		public void SetText(string value, BufferType type) => Text = value;
		public void SetText(int resId) => Text = Resources.GetString(resId);
		public void SetHint(int resId) => Hint = Resources.GetString(resId);
		public void Append(string value) => Text = text + value;
		public void SetTextColor(Color color) => CurrentTextColor = color;
		/// <summary>
		/// The style is ignored here, unlike Android, which picks the bold or italic form of the
		/// typeface.
		/// </summary>
		public void SetTypeface(Typeface tf, TypefaceStyle style) => Typeface = tf;
		public void SetTypeface(Typeface tf) => Typeface = tf;
		/// <summary>
		/// The unit is ignored, so TextSize keeps the raw number, whereas Android converts it to
		/// pixels.
		/// </summary>
		public void SetTextSize(ComplexUnitType unit, float size) => TextSize = size;
		/// <summary>
		/// These setters do nothing here, unlike Android, which changes the line count,
		/// select-on-focus, cursor or drawables.
		/// </summary>
		public void SetSingleLine(bool singleLine) { }
		public void SetLines(int lines) { }
		public void SetMaxLines(int maxLines) => MaxLines = maxLines;
		public void SetSelectAllOnFocus(bool selectAllOnFocus) { }
		public void SetCursorVisible(bool visible) { }
		public void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom) { }
		public void AddTextChangedListener(ITextWatcher watcher) => watchers.Add(watcher);
		public void RemoveTextChangedListener(ITextWatcher watcher) => watchers.Remove(watcher);
		public void SetOnEditorActionListener(IOnEditorActionListener l) => editorListener = l;
		/// <summary>
		/// An index past the end is clamped to the length here, where Android's EditText throws
		/// IndexOutOfBoundsException.
		/// </summary>
		public void SetSelection(int index) { SelectionStart = SelectionEnd = System.Math.Min(index, text.Length); }
		public void SetSelection(int start, int stop) { SelectionStart = start; SelectionEnd = stop; }
		public void SelectAll() { SelectionStart = 0; SelectionEnd = text.Length; }

		/// <summary>The soft keyboard's action key (done/next...) pressed in this view.</summary>
		internal bool OnEditorActionKey()
		{
			var action = ImeOptions == ImeAction.ImeNull ? ImeAction.Done : ImeOptions;
			if (editorListener != null && editorListener.OnEditorAction(this, action, null)) return true;
			if (EditorAction == null) return false;
			var e = new EditorActionEventArgs(true, action, null);
			EditorAction(this, e);
			return e.Handled;
		}

		internal override void ApplyAttribute(string name, string value)
		{
			switch (name)
			{
				case "text": Text = AppState.ResolveString(value); break;
				case "hint": Hint = AppState.ResolveString(value); break;
				// Only a password type takes effect, and only as a mask; InputType stays unset,
				// while Android applies the whole input type.
				case "inputType": if (value.Contains("Password")) TransformationMethod = PasswordTransformationMethod.Instance; break;
				case "imeOptions": if (value.Contains("Next")) ImeOptions = ImeAction.Next; else if (value.Contains("Done")) ImeOptions = ImeAction.Done; break;
				default: base.ApplyAttribute(name, value); break;
			}
		}
		internal override string ScreenState()
		{
			var shown = TransformationMethod is PasswordTransformationMethod ? new string('•', text.Length) : text;
			var s = "\"" + shown.Replace("\n", "\\n") + "\"";
			if (text.Length == 0 && !string.IsNullOrEmpty(Hint)) s += " hint=\"" + Hint + "\"";
			if (!string.IsNullOrEmpty(Error)) s += " error=\"" + Error + "\"";
			return s;
		}
	}
	public enum BufferType { Normal = 0, Spannable = 1, Editable = 2 }

	public class EditText : TextView
	{
		public EditText(Context context) : base(context) { Focusable = FocusableInTouchMode = true; }
		public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { Focusable = FocusableInTouchMode = true; }
		public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Focusable = FocusableInTouchMode = true; }
		internal override bool OnTap() { RequestFocus(); Host.AppState.KeyboardShown = true; base.OnTap(); return true; }
		internal override void OnHostType(string value)
		{
			RequestFocus();
			Host.AppState.KeyboardShown = true;
			var enter = value.EndsWith("\n");
			Text = enter ? value.Substring(0, value.Length - 1) : value;
			SetSelection(Text.Length);
			if (enter) OnEditorActionKey();
		}
		internal override string ScreenState() => "[" + base.ScreenState() + "]";
	}

	public class Button : TextView
	{
		public Button(Context context) : base(context) { Clickable = true; }
		public Button(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; }
		public Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Clickable = true; }
	}

	public abstract class CompoundButton : Button
	{
		public interface IOnCheckedChangeListener : Android.Runtime.IJavaObject { void OnCheckedChanged(CompoundButton buttonView, bool isChecked); }
		public class CheckedChangeEventArgs : EventArgs
		{
			public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
			public bool IsChecked { get; }
		}
		protected CompoundButton(Context context) : base(context) { }
		protected CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
		protected CompoundButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

		bool isChecked;
		IOnCheckedChangeListener checkedListener;
		public event EventHandler<CheckedChangeEventArgs> CheckedChange;
		public virtual bool Checked
		{
			get => isChecked;
			set
			{
				if (isChecked == value) return;
				isChecked = value;
				checkedListener?.OnCheckedChanged(this, value);
				CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
				(Parent as RadioGroup)?.ChildChecked(this);
			}
		}
		public void SetOnCheckedChangeListener(IOnCheckedChangeListener l) => checkedListener = l;
		public virtual void Toggle() => Checked = !Checked;
		internal override bool OnTap() { Toggle(); base.OnTap(); return true; }
		internal override void ApplyAttribute(string name, string value)
		{
			if (name == "checked") isChecked = value == "true"; else base.ApplyAttribute(name, value);
		}
		internal override string ScreenState() => (Checked ? "[x] " : "[ ] ") + base.ScreenState();
	}
	public class CheckBox : CompoundButton
	{
		public CheckBox(Context context) : base(context) { }
		public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}
	public class RadioButton : CompoundButton
	{
		public RadioButton(Context context) : base(context) { }
		public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public override void Toggle() { if (!Checked) Checked = true; }
	}
	public class Switch : CompoundButton
	{
		public Switch(Context context) : base(context) { }
		public Switch(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}
	public class ToggleButton : CompoundButton
	{
		public ToggleButton(Context context) : base(context) { }
		public ToggleButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}
}
