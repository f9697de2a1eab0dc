// Stand-in for the backend's database: tables of JSON rows kept in memory, seeded from seed.json and
// saved to <data>/store.json after every change. Fields starting with "_" are server-only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Server
{
    public class Store
    {
        public readonly object Lock = new object();
        public readonly string DataDir, FilesDir;
        readonly string file;
        JObject db;
        public bool Dirty;

        public Store(string dataDir, string seedPath)
        {
            DataDir = Path.GetFullPath(dataDir);
            FilesDir = Path.Combine(DataDir, "files");
            Directory.CreateDirectory(FilesDir);
            file = Path.Combine(DataDir, "store.json");
            if (File.Exists(file)) { db = Parse(File.ReadAllText(file)); return; }
            db = Parse(File.ReadAllText(seedPath));
            var now = Now;
            foreach (var p in db.Properties())
                if (p.Value is JArray a)
                    foreach (var r in a.OfType<JObject>())
                        if (r["Modified"] == null) r["Modified"] = now;
            foreach (var w in Tab("Workers")) { w["_Role"] = "worker"; if (w["Created"] == null) w["Created"] = now; Arr("BeanUser").Add(w); }
            db.Remove("Workers");
            Save();
        }

        public static JObject Parse(string s) => JsonConvert.DeserializeObject<JObject>(s, new JsonSerializerSettings { DateTimeZoneHandling = DateTimeZoneHandling.Local });
        public static DateTime Now { get { var n = DateTime.Now; return new DateTime(n.Year, n.Month, n.Day, n.Hour, n.Minute, n.Second); } }
        public static string NewId() => Guid.NewGuid().ToString().ToLower();
        public static string Md5(string s) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(s ?? ""))).ToLower();
        public static bool Same(string a, string b) => !string.IsNullOrEmpty(a) && string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        public static string KeyOf(string table) => table == "BeanSettings" ? "KEY" : table == "Sessions" ? "Token" : "ID";

        public List<JObject> Tab(string name)
        {
            if (!(db[name] is JArray a)) db[name] = a = new JArray();
            return a.Cast<JObject>().ToList();
        }
        JArray Arr(string name) { Tab(name); return (JArray)db[name]; }

        public IEnumerable<JObject> Where(string table, Func<JObject, bool> f) => Tab(table).Where(f);
        public JObject Get(string table, object key)
        {
            string k = KeyOf(table), v = key?.ToString();
            return string.IsNullOrEmpty(v) ? null : Arr(table).Cast<JObject>().FirstOrDefault(r => Same((string)r[k], v));
        }
        public int NextId(string table)
        {
            var seq = (JObject)(db["_seq"] ??= new JObject());
            int n = Math.Max((int?)seq[table] ?? 0, (db[table] as JArray ?? new JArray()).Select(r => (int?)r["ID"] ?? 0).DefaultIfEmpty(0).Max()) + 1;
            seq[table] = n;
            return n;
        }

        // Inserts or replaces by the table's key and stamps Modified.
        public JObject Put(string table, JObject row)
        {
            string k = KeyOf(table);
            var old = Get(table, (string)row[k]);
            if (old == null) Arr(table).Add(row); else if (old != row) old.Replace(row);
            row["Modified"] = Now;
            Dirty = true;
            return row;
        }

        // Removes a row and records it for the BeanItemDeleted sync (userId null: everyone's).
        public void Delete(string table, JObject row, string userId)
        {
            row.Remove();
            Put("BeanItemDeleted", new JObject { ["ID"] = NextId("BeanItemDeleted"), ["TableName"] = table, ["Key"] = KeyOf(table), ["Value"] = ((string)row[KeyOf(table)])?.ToLower(), ["_UserId"] = userId });
        }

        public static JObject Public(JObject row)
        {
            var c = (JObject)row.DeepClone();
            foreach (var p in c.Properties().Where(p => p.Name.StartsWith("_")).ToList()) p.Remove();
            return c;
        }

        public JObject User(string idOrMobile) => Get("BeanUser", idOrMobile) ?? Arr("BeanUser").Cast<JObject>().FirstOrDefault(u => Same((string)u["Mobile"], idOrMobile));

        // Queues a push bundle for the user's device token (what GCM would deliver).
        public void Push(string userId, Dictionary<string, string> bundle)
        {
            var token = (string)User(userId)?["_DeviceToken"];
            Console.WriteLine("[push] " + (token ?? "(no device token, dropped)") + " " + JsonConvert.SerializeObject(bundle));
            if (string.IsNullOrEmpty(token)) return;
            Arr("Pushes").Add(new JObject { ["Token"] = token, ["Bundle"] = JObject.FromObject(bundle) });
            Dirty = true;
        }

        public JArray TakePushes(string token)
        {
            var mine = Arr("Pushes").Cast<JObject>().Where(p => (string)p["Token"] == token).ToList();
            foreach (var p in mine) p.Remove();
            if (mine.Count > 0) Dirty = true;
            return new JArray(mine.Select(p => p["Bundle"]));
        }

        public void Save()
        {
            File.WriteAllText(file + ".tmp", db.ToString(Formatting.Indented));
            File.Move(file + ".tmp", file, true);
            Dirty = false;
        }
    }
}
