// Stand-in of Android.Content dialog interfaces, preferences and the clipboard/content services (Mono.Android).
using System;
using System.Collections.Generic;
using System.IO;
using Android.Host;
using Newtonsoft.Json;

namespace Android.Content
{
	public interface IDialogInterface : Android.Runtime.IJavaObject
	{
		void Cancel();
		void Dismiss();
	}
	public interface IDialogInterfaceOnClickListener : Android.Runtime.IJavaObject { void OnClick(IDialogInterface dialog, int which); }
	public interface IDialogInterfaceOnDismissListener : Android.Runtime.IJavaObject { void OnDismiss(IDialogInterface dialog); }
	public interface IDialogInterfaceOnCancelListener : Android.Runtime.IJavaObject { void OnCancel(IDialogInterface dialog); }
	public class DialogClickEventArgs : EventArgs
	{
		public DialogClickEventArgs(int which) { Which = which; }
		public int Which { get; }
	}

	public interface ISharedPreferences : Android.Runtime.IJavaObject
	{
		bool Contains(string key);
		string GetString(string key, string defValue);
		int GetInt(string key, int defValue);
		long GetLong(string key, long defValue);
		bool GetBoolean(string key, bool defValue);
		float GetFloat(string key, float defValue);
		IDictionary<string, object> All { get; }
		ISharedPreferencesEditor Edit();
	}
	public interface ISharedPreferencesEditor : Android.Runtime.IJavaObject
	{
		ISharedPreferencesEditor PutString(string key, string value);
		ISharedPreferencesEditor PutInt(string key, int value);
		ISharedPreferencesEditor PutLong(string key, long value);
		ISharedPreferencesEditor PutBoolean(string key, bool value);
		ISharedPreferencesEditor PutFloat(string key, float value);
		ISharedPreferencesEditor Remove(string key);
		ISharedPreferencesEditor Clear();
		bool Commit();
		void Apply();
	}

	/// <summary>Preferences kept as a JSON file under the app's folder (shared_prefs/&lt;name&gt;.json).</summary>
	internal sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
	{
		static readonly Dictionary<string, SharedPreferences> open = new Dictionary<string, SharedPreferences>();
		readonly string path;
		readonly Dictionary<string, object> values;
		SharedPreferences(string path)
		{
			this.path = path;
			values = File.Exists(path) ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(path)) ?? new Dictionary<string, object>() : new Dictionary<string, object>();
		}
		internal static ISharedPreferences Get(string name)
		{
			lock (open)
			{
				var path = Path.Combine(AppState.DataDir, "shared_prefs", name + ".json");
				if (!open.TryGetValue(path, out var p)) open[path] = p = new SharedPreferences(path);
				return p;
			}
		}
		T Read<T>(string key, T def)
		{
			// Convert.ChangeType turns a stored value of another type into the requested one in
			// this stub, so an int read with GetString gives its text. Android throws
			// ClassCastException here.
			lock (values) return values.TryGetValue(key, out var v) && v != null ? (T)Convert.ChangeType(v, typeof(T)) : def;
		}
		public bool Contains(string key) { lock (values) return values.ContainsKey(key); }
		public string GetString(string key, string defValue) => Read(key, defValue);
		public int GetInt(string key, int defValue) => Read(key, defValue);
		public long GetLong(string key, long defValue) => Read(key, defValue);
		public bool GetBoolean(string key, bool defValue) => Read(key, defValue);
		public float GetFloat(string key, float defValue) => Read(key, defValue);
		public IDictionary<string, object> All { get { lock (values) return new Dictionary<string, object>(values); } }
		public ISharedPreferencesEditor Edit() => new Editor(this);

		sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
		{
			readonly SharedPreferences prefs;
			readonly List<Action<Dictionary<string, object>>> changes = new List<Action<Dictionary<string, object>>>();
			public Editor(SharedPreferences prefs) { this.prefs = prefs; }
			/// <summary>
			/// A null value is stored as a key with no value: Contains then reports true and reads
			/// give the default. In Android, putting a null string removes the key.
			/// </summary>
			ISharedPreferencesEditor Put(string key, object value) { changes.Add(d => d[key] = value); return this; }
			public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);
			public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);
			public ISharedPreferencesEditor PutLong(string key, long value) => Put(key, value);
			public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);
			public ISharedPreferencesEditor PutFloat(string key, float value) => Put(key, value);
			public ISharedPreferencesEditor Remove(string key) { changes.Add(d => d.Remove(key)); return this; }
			/// <summary>
			/// Changes run in call order in this stub, so a Clear erases earlier puts. Android
			/// always applies clear first, whatever order the calls were made in.
			/// </summary>
			public ISharedPreferencesEditor Clear() { changes.Add(d => d.Clear()); return this; }
			public bool Commit()
			{
				lock (prefs.values)
				{
					foreach (var c in changes) c(prefs.values);
					changes.Clear();
					Directory.CreateDirectory(Path.GetDirectoryName(prefs.path));
					File.WriteAllText(prefs.path, JsonConvert.SerializeObject(prefs.values, Formatting.Indented));
				}
				return true;
			}
			/// <summary>
			/// Writes the file at once on the calling thread in this stub, unlike Android, which
			/// writes to disk in the background.
			/// </summary>
			public void Apply() => Commit();
		}
	}

	public class ClipData : Java.Lang.Object
	{
		ClipData(string label, string text) { Label = label; Text = text; }
		public string Label { get; }
		public string Text { get; }
		public static ClipData NewPlainText(string label, string text) => new ClipData(label, text);
	}
	public class ClipboardManager : Java.Lang.Object
	{
		ClipData clip;
		public ClipData PrimaryClip { get => clip; set { clip = value; AppState.Record("clipboard: " + value?.Text); } }
		public bool HasPrimaryClip => clip != null;
	}
}
