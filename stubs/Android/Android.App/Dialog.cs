// Stand-in of the framework dialogs (Mono.Android): shown on the phone host's screen until dismissed; their buttons can be tapped.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Host;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
	public enum DialogButtonType { Positive = -1, Negative = -2, Neutral = -3 }

	public class Dialog : Java.Lang.Object, IDialogInterface
	{
		public Dialog(Context context) { Context = context; Window = new Window(context); }
		/// <summary>
		/// The theme resource is ignored here, whereas Android applies it to the dialog window; the
		/// AlertDialog, Builder and ProgressDialog theme constructors ignore it too.
		/// </summary>
		public Dialog(Context context, int themeResId) : this(context) { }
		protected Dialog(Context context, bool cancelable, EventHandler cancelHandler) : this(context) { Cancelable = cancelable; if (cancelHandler != null) CancelEvent += cancelHandler; }

		bool created;
		IDialogInterfaceOnDismissListener dismissListener;
		IDialogInterfaceOnCancelListener cancelListener;
		internal DialogFragment OwnerFragment;
		internal bool Cancelable = true;
		internal string TitleText;

		public Context Context { get; }
		public Window Window { get; }
		public bool IsShowing { get; private set; }
		public Activity OwnerActivity { get; set; }
		public event EventHandler DismissEvent;
		public event EventHandler CancelEvent;
		public event EventHandler ShowEvent;

		protected virtual void OnCreate(Bundle savedInstanceState) { }
		protected virtual void OnStart() { }
		protected virtual void OnStop() { }
		public virtual void Show()
		{
			if (!Loop.IsMainThread) { Loop.Post(Show); return; }
			if (!created) { created = true; OnCreate(null); }
			if (IsShowing) return;
			IsShowing = true;
			AppState.Dialogs.Add(this);
			OnStart();
			ShowEvent?.Invoke(this, EventArgs.Empty);
		}
		public virtual void Dismiss()
		{
			if (!Loop.IsMainThread) { Loop.Post(Dismiss); return; }
			if (!IsShowing) return;
			IsShowing = false;
			AppState.Dialogs.Remove(this);
			OnStop();
			dismissListener?.OnDismiss(this);
			DismissEvent?.Invoke(this, EventArgs.Empty);
			OwnerFragment?.OnDismiss(this);
		}
		public virtual void Hide() { IsShowing = false; AppState.Dialogs.Remove(this); }
		public virtual void Cancel()
		{
			cancelListener?.OnCancel(this);
			CancelEvent?.Invoke(this, EventArgs.Empty);
			OwnerFragment?.OnCancel(this);
			Dismiss();
		}
		public virtual void OnBackPressed() { if (Cancelable) Cancel(); }
		public void SetCancelable(bool flag) => Cancelable = flag;
		/// <summary>
		/// Ignored in this stub, whereas Android cancels the dialog when the user touches outside
		/// its window, if this was set to true.
		/// </summary>
		public void SetCanceledOnTouchOutside(bool cancel) { }
		/// <summary>
		/// Returns true and leaves the window unchanged, whereas Android returns whether the
		/// feature is supported and throws if the content was already set.
		/// </summary>
		public bool RequestWindowFeature(int featureId) => true;
		public virtual void SetTitle(string title) => TitleText = title;
		public void SetTitle(int titleId) => SetTitle(Context.Resources.GetString(titleId));
		public void SetContentView(View view) => Window.SetContentView(view);
		public void SetContentView(int layoutResID) => Window.SetContentView(LayoutInflater.From(Context).Inflate(layoutResID, null));
		public void SetContentView(View view, ViewGroup.LayoutParams @params) { view.LayoutParameters = @params; Window.SetContentView(view); }
		public View FindViewById(int id) => Window.FindViewById(id);
		public T FindViewById<T>(int id) where T : View => (T)Window.FindViewById(id);
		public void SetOnDismissListener(IDialogInterfaceOnDismissListener listener) => dismissListener = listener;
		public void SetOnCancelListener(IDialogInterfaceOnCancelListener listener) => cancelListener = listener;

		// The alert parts (message, frame buttons, item list): used by the alert dialogs (framework and AppCompat).
		internal string MessageText;
		internal string[] Items;
		internal Action<int> ItemClicked;
		internal readonly SortedDictionary<int, KeyValuePair<string, Action>> Buttons = new SortedDictionary<int, KeyValuePair<string, Action>>();
		internal void SetButtonAction(int which, string text, EventHandler<DialogClickEventArgs> handler, IDialogInterfaceOnClickListener listener = null)
		{
			Buttons[which] = new KeyValuePair<string, Action>(text, () =>
			{
				handler?.Invoke(this, new DialogClickEventArgs(which));
				listener?.OnClick(this, which);
				Dismiss();
			});
		}
		// Android orders the frame buttons neutral, negative, positive.
		/// <summary>Buttons of the dialog frame (not its content views), in screen order.</summary>
		internal virtual IEnumerable<KeyValuePair<string, Action>> FrameButtons()
		{
			foreach (var which in new[] { -3, -2, -1 })
				if (Buttons.TryGetValue(which, out var b)) yield return b;
			if (Items != null)
				for (var i = 0; i < Items.Length; i++) { var n = i; yield return new KeyValuePair<string, Action>(Items[i], () => { ItemClicked?.Invoke(n); Dismiss(); }); }
		}
		internal virtual string ScreenTitle() => TitleText;
		internal virtual IEnumerable<string> ScreenLines() => MessageText == null ? Enumerable.Empty<string>() : new[] { MessageText };
	}

	public class AlertDialog : Dialog
	{
		protected AlertDialog(Context context) : base(context) { }
		protected AlertDialog(Context context, int themeResId) : base(context) { }
		public virtual void SetMessage(string message) => MessageText = message;
		public void SetView(View view) => SetContentView(view);
		public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler) => SetButtonAction(whichButton, text, handler);
		public void SetButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButtonAction((int)DialogButtonType.Positive, text, handler);
		public void SetButton2(string text, EventHandler<DialogClickEventArgs> handler) => SetButtonAction((int)DialogButtonType.Negative, text, handler);
		/// <summary>
		/// Returns null in this stub for every button, whereas Android returns the dialog's Button
		/// for the given position once the dialog has been shown.
		/// </summary>
		public Android.Widget.Button GetButton(int whichButton) => null;

		public class Builder : Java.Lang.Object
		{
			readonly AlertSpec spec;
			public Builder(Context context) { spec = new AlertSpec(context); }
			public Builder(Context context, int themeResId) : this(context) { }
			public Context Context => spec.Context;
			public Builder SetTitle(string value) { spec.Title = value; return this; }
			public Builder SetTitle(int id) { spec.Title = spec.Str(id); return this; }
			public Builder SetMessage(string value) { spec.Message = value; return this; }
			public Builder SetMessage(int id) { spec.Message = spec.Str(id); return this; }
			/// <summary>
			/// The icon is ignored here, whereas Android shows it next to the dialog title.
			/// </summary>
			public Builder SetIcon(int iconId) => this;
			public Builder SetView(View value) { spec.View = value; return this; }
			public Builder SetCancelable(bool value) { spec.Cancelable = value; return this; }
			public Builder SetOnDismissListener(IDialogInterfaceOnDismissListener l) { spec.Dismiss = l; return this; }
			public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { spec.Button(-1, text, handler); return this; }
			public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) { spec.Button(-1, spec.Str(textId), handler); return this; }
			public Builder SetPositiveButton(string text, IDialogInterfaceOnClickListener listener) { spec.Button(-1, text, null, listener); return this; }
			public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { spec.Button(-2, text, handler); return this; }
			public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) { spec.Button(-2, spec.Str(textId), handler); return this; }
			public Builder SetNegativeButton(string text, IDialogInterfaceOnClickListener listener) { spec.Button(-2, text, null, listener); return this; }
			public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) { spec.Button(-3, text, handler); return this; }
			public Builder SetItems(string[] values, IDialogInterfaceOnClickListener listener) { spec.SetItems(values, (d, i) => listener?.OnClick(d, i)); return this; }
			public Builder SetItems(string[] values, EventHandler<DialogClickEventArgs> handler) { spec.SetItems(values, (d, i) => handler?.Invoke(d, new DialogClickEventArgs(i))); return this; }
			public AlertDialog Create() { var d = new BuiltAlertDialog(spec.Context); spec.Fill(d); return d; }
			public AlertDialog Show() { var d = Create(); d.Show(); return d; }
		}
		sealed class BuiltAlertDialog : AlertDialog { public BuiltAlertDialog(Context c) : base(c) { } }
	}

	/// <summary>What an alert dialog builder collects (shared by the framework and AppCompat builders).</summary>
	internal sealed class AlertSpec
	{
		public readonly Context Context;
		public string Title, Message;
		public View View;
		public bool Cancelable = true;
		public IDialogInterfaceOnDismissListener Dismiss;
		string[] items;
		Action<Dialog, int> itemClicked;
		readonly List<Action<Dialog>> buttons = new List<Action<Dialog>>();
		public AlertSpec(Context context) { Context = context; }
		public string Str(int id) => Context.Resources.GetString(id);
		public void Button(int which, string text, EventHandler<DialogClickEventArgs> handler, IDialogInterfaceOnClickListener listener = null) =>
			buttons.Add(d => d.SetButtonAction(which, text, handler, listener));
		public void SetItems(string[] values, Action<Dialog, int> clicked) { items = values; itemClicked = clicked; }
		public void Fill(Dialog d)
		{
			d.TitleText = Title;
			d.MessageText = Message;
			d.Cancelable = Cancelable;
			if (View != null) d.SetContentView(View);
			foreach (var b in buttons) b(d);
			if (items != null) { d.Items = items; d.ItemClicked = i => itemClicked(d, i); }
			if (Dismiss != null) d.SetOnDismissListener(Dismiss);
		}
	}

	public enum ProgressDialogStyle { Spinner = 0, Horizontal = 1 }
	public class ProgressDialog : AlertDialog
	{
		public ProgressDialog(Context context) : base(context) { }
		public ProgressDialog(Context context, int theme) : base(context) { }
		public bool Indeterminate { get; set; }
		public int Max { get; set; } = 100;
		public int Progress { get; set; }
		/// <summary>
		/// Ignored in this stub, whereas Android uses the style to choose between a spinning
		/// indicator and a horizontal progress bar.
		/// </summary>
		public void SetProgressStyle(ProgressDialogStyle style) { }
		public static ProgressDialog Show(Context context, string title, string message) => Show(context, title, message, false);
		public static ProgressDialog Show(Context context, string title, string message, bool indeterminate)
		{
			var d = new ProgressDialog(context) { Indeterminate = indeterminate };
			d.SetTitle(title);
			d.SetMessage(message);
			d.Show();
			return d;
		}
		internal override IEnumerable<string> ScreenLines() => base.ScreenLines().Append("(progress)");
	}

	public class DatePickerDialog : AlertDialog
	{
		public interface IOnDateSetListener : Android.Runtime.IJavaObject { void OnDateSet(DatePicker view, int year, int month, int dayOfMonth); }
		public class DateSetEventArgs : EventArgs
		{
			public DateSetEventArgs(DateTime date) { Date = date; }
			public DateTime Date { get; }
		}
		public DatePickerDialog(Context context, int themeResId, IOnDateSetListener listener, int year, int monthOfYear, int dayOfMonth) : base(context)
		{
			DatePicker = new DatePicker(context) { Id = AppState.IdOf("@+id/datepicker") };
			DatePicker.UpdateDate(year, monthOfYear, dayOfMonth);
			SetContentView(DatePicker);
			// The Cancel and OK captions are fixed English strings here, whereas Android takes
			// them from its localized system string resources.
			SetButtonAction(-2, "Cancel", null);
			Buttons[-1] = new KeyValuePair<string, Action>("OK", () => { listener?.OnDateSet(DatePicker, DatePicker.Year, DatePicker.Month, DatePicker.DayOfMonth); Dismiss(); });
		}
		public DatePickerDialog(Context context, IOnDateSetListener listener, int year, int monthOfYear, int dayOfMonth) : this(context, 0, listener, year, monthOfYear, dayOfMonth) { }
		public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : this(context, 0, null, year, monthOfYear, dayOfMonth)
		{
			Buttons[-1] = new KeyValuePair<string, Action>("OK", () => { callBack?.Invoke(this, new DateSetEventArgs(new DateTime(DatePicker.Year, DatePicker.Month + 1, DatePicker.DayOfMonth))); Dismiss(); });
		}
		public DatePicker DatePicker { get; }
		public void UpdateDate(int year, int month, int dayOfMonth) => DatePicker.UpdateDate(year, month, dayOfMonth);
	}

	public class TimePickerDialog : AlertDialog
	{
		public interface IOnTimeSetListener : Android.Runtime.IJavaObject { void OnTimeSet(TimePicker view, int hourOfDay, int minute); }
		readonly TimePicker picker;
		/// <summary>
		/// is24HourView is ignored in this stub, whereas Android uses it to choose between a
		/// 24-hour display and an AM/PM display in the picker.
		/// </summary>
		public TimePickerDialog(Context context, int themeResId, IOnTimeSetListener listener, int hourOfDay, int minute, bool is24HourView) : base(context)
		{
			picker = new TimePicker(context) { Id = AppState.IdOf("@+id/timepicker"), CurrentHour = new Java.Lang.Integer(hourOfDay), CurrentMinute = new Java.Lang.Integer(minute) };
			SetContentView(picker);
			SetButtonAction(-2, "Cancel", null);
			Buttons[-1] = new KeyValuePair<string, Action>("OK", () => { listener?.OnTimeSet(picker, (int)picker.CurrentHour, (int)picker.CurrentMinute); Dismiss(); });
		}
		public TimePickerDialog(Context context, IOnTimeSetListener listener, int hourOfDay, int minute, bool is24HourView) : this(context, 0, listener, hourOfDay, minute, is24HourView) { }
		public void UpdateTime(int hourOfDay, int minute) { picker.CurrentHour = new Java.Lang.Integer(hourOfDay); picker.CurrentMinute = new Java.Lang.Integer(minute); }
	}
}
