// Stand-in of Android.OS.BaseBundle / Bundle (Mono.Android): a string-keyed value map.
using System.Collections.Generic;
using System.Linq;

namespace Android.OS
{
	public interface IParcelable : Android.Runtime.IJavaObject { }

	public class BaseBundle : Java.Lang.Object
	{
		internal readonly Dictionary<string, object> Map = new Dictionary<string, object>();
		public bool ContainsKey(string key) => Map.ContainsKey(key);
		public bool IsEmpty => Map.Count == 0;
		public int Size() => Map.Count;
		/// <summary>
		/// KeySet gives a copy here, so removing keys from it leaves the bundle unchanged;
		/// Android's keySet is the live key view of the bundle's map.
		/// </summary>
		public ICollection<string> KeySet() => Map.Keys.ToList();
		public void Remove(string key) => Map.Remove(key);
		public void Clear() => Map.Clear();
		public Java.Lang.Object Get(string key) => Map.TryGetValue(key, out var v) ? ToJava(v) : null;
		internal void Put(string key, object value) => Map[key] = value;
		/// <summary>
		/// Any non-null value comes back as its ToString() text here; Android's getString gives
		/// null when the stored value is not a string.
		/// </summary>
		public string GetString(string key) => Map.TryGetValue(key, out var v) ? v?.ToString() : null;
		public string GetString(string key, string defaultValue) => GetString(key) ?? defaultValue;
		public int GetInt(string key) => GetInt(key, 0);
		public int GetInt(string key, int defaultValue) => Map.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public long GetLong(string key) => Map.TryGetValue(key, out var v) && v is long l ? l : 0;
		public bool GetBoolean(string key) => GetBoolean(key, false);
		public bool GetBoolean(string key, bool defaultValue) => Map.TryGetValue(key, out var v) && v is bool b ? b : defaultValue;
		public double GetDouble(string key) => Map.TryGetValue(key, out var v) && v is double d ? d : 0;
		public void PutString(string key, string value) => Map[key] = value;
		public void PutInt(string key, int value) => Map[key] = value;
		public void PutLong(string key, long value) => Map[key] = value;
		public void PutBoolean(string key, bool value) => Map[key] = value;
		public void PutDouble(string key, double value) => Map[key] = value;
		static Java.Lang.Object ToJava(object v) => v switch
		{
			null => null,
			Java.Lang.Object o => o,
			string s => new Java.Lang.String(s),
			int i => new Java.Lang.Integer(i),
			long l => new Java.Lang.Long(l),
			bool b => new Java.Lang.Boolean(b),
			_ => new Java.Lang.String(v.ToString()),
		};
		public override string ToString() => "{" + string.Join(", ", Map.Select(p => p.Key + "=" + p.Value)) + "}";
	}

	public class Bundle : BaseBundle, IParcelable
	{
		public Bundle() { }
		public Bundle(Bundle other) { if (other != null) PutAll(other); }
		public void PutAll(Bundle other) { foreach (var p in other.Map) Map[p.Key] = p.Value; }
		public Bundle GetBundle(string key) => Map.TryGetValue(key, out var v) ? v as Bundle : null;
		public void PutBundle(string key, Bundle value) => Map[key] = value;
		public void PutParcelable(string key, IParcelable value) => Map[key] = value;
		public void PutStringArrayList(string key, IList<string> value) => Map[key] = value?.ToList();
		public IList<string> GetStringArrayList(string key) => Map.TryGetValue(key, out var v) ? v as IList<string> : null;
	}
}
