// Stand-in of Support v7 AppCompat (Xamarin.Android.Support.v7.AppCompat): the activity base and the alert dialog.
using System;
using Android.Content;
using Android.OS;
using AView = Android.Views.View;

namespace Android.Support.V7.App
{
	/// <summary>
	/// Theme ids and icons are ignored throughout these dialogs.
	/// </summary>
	public class AppCompatActivity : Android.Support.V4.App.FragmentActivity
	{
		public AppCompatActivity() { }
		/// <summary>
		/// Always null, where AppCompat returns the bar unless the theme has none.
		/// </summary>
		public ActionBar SupportActionBar => null;
	}
	public abstract class ActionBar : Java.Lang.Object
	{
		public abstract void Hide();
		public abstract void Show();
	}

	public class AppCompatDialog : Android.App.Dialog
	{
		public AppCompatDialog(Context context) : base(context) { }
		public AppCompatDialog(Context context, int theme) : base(context) { }
	}

	public class AlertDialog : AppCompatDialog
	{
		protected AlertDialog(Context context) : base(context) { }
		protected AlertDialog(Context context, int themeResId) : base(context) { }
		public void SetMessage(string message) => MessageText = message;
		public void SetView(AView view) => SetContentView(view);
		public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler) => SetButtonAction(whichButton, text, handler);

		public class Builder : Java.Lang.Object
		{
			readonly Android.App.AlertSpec spec;
			public Builder(Context context) { spec = new Android.App.AlertSpec(context); }
			public Builder(Context context, int themeResId) : this(context) { }
			public Context Context => spec.Context;
			public Builder SetTitle(string value) { spec.Title = value; return this; }
			public Builder SetTitle(int id) { spec.Title = spec.Str(id); return this; }
			public Builder SetMessage(string value) { spec.Message = value; return this; }
			public Builder SetMessage(int id) { spec.Message = spec.Str(id); return this; }
			/// <summary>
			/// The icon is ignored, unlike Android, which shows it beside the title.
			/// </summary>
			public Builder SetIcon(int iconId) => this;
			public Builder SetView(AView value) { spec.View = value; return this; }
			public Builder SetCancelable(bool value) { spec.Cancelable = value; return this; }
			public Builder SetOnDismissListener(IDialogInterfaceOnDismissListener l) { spec.Dismiss = l; return this; }
			public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { spec.Button(-1, text, handler); return this; }
			public Builder SetPositiveButton(string text, IDialogInterfaceOnClickListener listener) { spec.Button(-1, text, null, listener); return this; }
			public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { spec.Button(-2, text, handler); return this; }
			public Builder SetNegativeButton(string text, IDialogInterfaceOnClickListener listener) { spec.Button(-2, text, null, listener); return this; }
			public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) { spec.Button(-3, text, handler); return this; }
			public Builder SetItems(string[] values, IDialogInterfaceOnClickListener listener) { spec.SetItems(values, (d, i) => listener?.OnClick(d, i)); return this; }
			public Builder SetItems(string[] values, EventHandler<DialogClickEventArgs> handler) { spec.SetItems(values, (d, i) => handler?.Invoke(d, new DialogClickEventArgs(i))); return this; }
			public AlertDialog Create() { var d = new Built(spec.Context); spec.Fill(d); return d; }
			public AlertDialog Show() { var d = Create(); d.Show(); return d; }
		}
		sealed class Built : AlertDialog { public Built(Context c) : base(c) { } }
	}
}
