// Stand-in of Android.Content.Intent, IntentFilter, BroadcastReceiver (Mono.Android).
using System;
using System.Collections.Generic;
using Android.OS;

namespace Android.Content
{
	[Flags]
	public enum ActivityFlags { NewTask = 0x10000000, ClearTop = 0x04000000, SingleTop = 0x20000000, ClearWhenTaskReset = 0x00080000, NewDocument = 0x00080000, NoHistory = 0x40000000, ClearTask = 0x00008000 }

	public class Intent : Java.Lang.Object
	{
		public const string ActionView = "android.intent.action.VIEW", ActionDial = "android.intent.action.DIAL", ActionCall = "android.intent.action.CALL",
			ActionGetContent = "android.intent.action.GET_CONTENT", ActionPick = "android.intent.action.PICK", ActionSend = "android.intent.action.SEND",
			ActionChooser = "android.intent.action.CHOOSER", ActionBootCompleted = "android.intent.action.BOOT_COMPLETED", ActionMain = "android.intent.action.MAIN",
			ExtraText = "android.intent.extra.TEXT", ExtraIntent = "android.intent.extra.INTENT", ExtraTitle = "android.intent.extra.TITLE",
			CategoryLauncher = "android.intent.category.LAUNCHER", CategoryOpenable = "android.intent.category.OPENABLE";

		public Intent() { }
		public Intent(string action) { Action = action; }
		public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
		/// <summary>
		/// The packageContext is ignored in this stub, and the component is kept as a Type rather
		/// than Android's ComponentName.
		/// </summary>
		public Intent(Context packageContext, Type type) { Component = type; }
		public Intent(Intent o) { Action = o.Action; Data = o.Data; Type = o.Type; Flags = o.Flags; Component = o.Component; if (o.extras != null) extras = new Bundle(o.extras); }

		Bundle extras;
		public string Action { get; set; }
		public Android.Net.Uri Data { get; set; }
		public string Type { get; set; }
		public ActivityFlags Flags { get; set; }
		public Type Component { get; set; }
		public List<string> Categories { get; } = new List<string>();
		public Bundle Extras => extras;

		public Intent SetAction(string action) { Action = action; return this; }
		/// <summary>
		/// SetData and SetType each leave the other value in place in this stub, whereas Android
		/// clears the type on SetData and the data on SetType.
		/// </summary>
		public Intent SetData(Android.Net.Uri data) { Data = data; return this; }
		public Intent SetType(string type) { Type = type; return this; }
		public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }
		public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
		public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
		public Intent AddCategory(string category) { Categories.Add(category); return this; }
		public Intent SetClass(Context context, Type type) { Component = type; return this; }
		Bundle Ensure() => extras ??= new Bundle();
		public Intent PutExtras(Bundle bundle) { if (bundle != null) Ensure().PutAll(bundle); return this; }
		public Intent PutExtra(string name, string value) { Ensure().PutString(name, value); return this; }
		public Intent PutExtra(string name, int value) { Ensure().PutInt(name, value); return this; }
		public Intent PutExtra(string name, long value) { Ensure().PutLong(name, value); return this; }
		public Intent PutExtra(string name, bool value) { Ensure().PutBoolean(name, value); return this; }
		public Intent PutExtra(string name, Java.Lang.Object value) { Ensure().Put(name, value); return this; }
		public Intent PutExtra(string name, IParcelable value) { Ensure().Put(name, value); return this; }
		public string GetStringExtra(string name) => extras?.GetString(name);
		public int GetIntExtra(string name, int defaultValue) => extras != null && extras.ContainsKey(name) ? extras.GetInt(name) : defaultValue;
		public bool GetBooleanExtra(string name, bool defaultValue) => extras != null && extras.ContainsKey(name) ? extras.GetBoolean(name) : defaultValue;
		public bool HasExtra(string name) => extras != null && extras.ContainsKey(name);
		public static Intent CreateChooser(Intent target, string title) => new Intent(ActionChooser).PutExtra(ExtraIntent, target).PutExtra(ExtraTitle, title);

		/// <summary>
		/// The text format is this stub's own, not Android's "Intent { act=… }" form. A chooser
		/// shows its inner intent instead of its extras.
		/// </summary>
		public override string ToString()
		{
			var s = "Intent(" + (Action ?? Component?.Name ?? "");
			if (Data != null) s += " " + Data;
			if (Type != null) s += " type=" + Type;
			if (Action == ActionChooser && extras?.Get(ExtraIntent) is Intent inner) s += " " + inner;
			else if (extras != null && extras.Size() > 0) s += " " + extras;
			return s + ")";
		}
	}

	public class IntentFilter : Java.Lang.Object
	{
		public IntentFilter() { }
		public IntentFilter(string action) { actions.Add(action); }
		readonly List<string> actions = new List<string>();
		public void AddAction(string action) => actions.Add(action);
		public bool HasAction(string action) => actions.Contains(action);
	}

	public abstract class BroadcastReceiver : Java.Lang.Object
	{
		public abstract void OnReceive(Context context, Intent intent);
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class BroadcastReceiverAttribute : Attribute
	{
		public string Permission { get; set; }
		public bool Enabled { get; set; }
		public bool Exported { get; set; }
		public string Name { get; set; }
	}
}
