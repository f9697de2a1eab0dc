// Stand-in for the app's backend: host, routing and the request/envelope helpers shared by the
// handlers (ApiUser.cs, ApiOrder.cs, ApiOther.cs, Worker.cs, Pages.cs, Google.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Server
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string Arg(string n, string d) { int i = Array.IndexOf(args, n); return i >= 0 && i + 1 < args.Length ? args[i + 1] : d; }
            ServerHost.Start(Arg("--urls", "http://127.0.0.1:5180"), Arg("--data", Path.Combine(Directory.GetCurrentDirectory(), File.Exists("Server.csproj") ? "data" : "stubs/Server/data"))).WaitForShutdown();
        }
    }

    public static class ServerHost
    {
        public static WebApplication Start(string url, string dataDir)
        {
            var store = new Store(dataDir, Path.Combine(AppContext.BaseDirectory, "seed.json"));
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            var app = builder.Build();
            app.Urls.Add(url);
            void Api(string path, Dictionary<string, Func<Req, JObject>> funcs) => app.Map(path, (HttpContext c) => Handle(c, store, funcs));
            Api("/ApiLogin.ashx", new Dictionary<string, Func<Req, JObject>> { [""] = ApiUser.Login });
            Api("/ApiUser.ashx", ApiUser.Funcs);
            Api("/ApiOrder.ashx", ApiOrder.Funcs);
            Api("/ApiVoucher.ashx", ApiOrder.VoucherFuncs);
            Api("/ApiPromotion.ashx", ApiOrder.PromotionFuncs);
            Api("/ApiPublic.ashx", ApiOther.PublicFuncs);
            Api("/ApiMailbox.ashx", ApiOther.MailFuncs);
            Api("/ApiTutor.ashx", ApiOther.TutorFuncs);
            Api("/worker/{action}", Worker.Funcs);
            Api("/admin/{action}", Worker.AdminFuncs);
            app.MapGet("/push/poll", (HttpContext c) => { lock (store.Lock) { var a = store.TakePushes(c.Request.Query["token"]); if (store.Dirty) store.Save(); return Results.Text(a.ToString(Formatting.None), "application/json"); } });
            Google.Map(app, store);
            Pages.Map(app, store);
            app.Start();
            Console.WriteLine("Server (backend stand-in) on " + string.Join(", ", app.Urls) + ", data in " + store.DataDir);
            return app;
        }

        static async Task Handle(HttpContext c, Store store, Dictionary<string, Func<Req, JObject>> funcs)
        {
            var r = await Req.Read(c, store);
            JObject res;
            lock (store.Lock)
            {
                try
                {
                    string f = (string)c.GetRouteValue("action") ?? r.Func ?? "";
                    Func<Req, JObject> h;
                    if (r["bname"] == "BeanItemDeleted") h = ApiOther.Deleted;
                    else if (!funcs.TryGetValue(f, out h) && !funcs.TryGetValue("", out h)) h = x => Req.Err("404", "Unknown func: " + f);
                    res = r["HC"] != null && !r.PinOk() ? Req.Err("995", "Mã PIN không đúng") : h(r);
                }
                catch (NeedLogin) { res = Req.Err("998", "Chưa đăng nhập hoặc phiên đã hết hạn"); }
                catch (Exception e) { res = Req.Err("999", e.Message); Console.WriteLine(e); }
                if (store.Dirty) store.Save();
            }
            c.Response.ContentType = "application/json; charset=utf-8";
            await c.Response.WriteAsync(res.ToString(Formatting.None));
        }
    }

    public class NeedLogin : Exception { }

    // One API request: query and form values together (query first), uploaded files, session user.
    public class Req
    {
        public const string Cookie = "ASP.NET_SessionId";
        public HttpContext Ctx;
        public Store S;
        public Dictionary<string, string> Query = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public Dictionary<string, string> Form = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public List<IFormFile> Files = new List<IFormFile>();
        public string Body;

        public static async Task<Req> Read(HttpContext c, Store s)
        {
            var r = new Req { Ctx = c, S = s };
            foreach (var q in c.Request.Query) r.Query[q.Key] = q.Value.ToString();
            if (c.Request.HasFormContentType)
            {
                var form = await c.Request.ReadFormAsync();
                foreach (var f in form) r.Form[f.Key] = f.Value.ToString();
                r.Files.AddRange(form.Files);
            }
            else r.Body = await new StreamReader(c.Request.Body).ReadToEndAsync();
            return r;
        }

        public string this[string name] => Query.TryGetValue(name, out var v) || Form.TryGetValue(name, out v) ? v : null;
        public string Func => this["func"];
        public JObject Data => Store.Parse(this["data"] ?? "{}");
        public JArray List(string name) => string.IsNullOrEmpty(this[name]) ? new JArray() : JArray.Parse(this[name]);

        public JObject UserOrNull
        {
            get
            {
                var sid = Ctx.Request.Cookies[Cookie];
                var ses = S.Get("Sessions", sid);
                return ses == null ? null : S.Get("BeanUser", (string)ses["UserId"]);
            }
        }
        public JObject User => UserOrNull ?? throw new NeedLogin();
        public string Uid => (string)User["ID"];

        public void StartSession(JObject user)
        {
            var sid = Guid.NewGuid().ToString("N");
            S.Put("Sessions", new JObject { ["Token"] = sid, ["UserId"] = user["ID"], ["Created"] = Store.Now });
            Ctx.Response.Cookies.Append(Cookie, sid, new CookieOptions { Path = "/", HttpOnly = true });
        }

        // The PinCode/HC hash of ProviderBase: MD5(pin + values of the keys listed in HC, HC itself last).
        public bool PinOk()
        {
            var keys = JArray.Parse(this["HC"]).Select(k => (string)k);
            string full = (string)User["PinCode"] + string.Concat(keys.Select(k => k == "HC" ? this["HC"] : this[k]));
            return Store.Same(Store.Md5(full), Form.TryGetValue("PinCode", out var p) ? p : null);
        }

        public static JObject Ok(object data) => Env("SUCCESS", "", "", data);
        public static JObject Err(string key, string mess, object data = null) => Env("ERR", key, mess, data);
        static JObject Env(string status, string key, string mess, object data) => new JObject
        {
            ["status"] = status,
            ["mess"] = new JObject { ["Key"] = key, ["Value"] = mess },
            ["data"] = data == null ? JValue.CreateNull() : data as JToken ?? JToken.FromObject(data),
            ["dateNow"] = Store.Now.ToString("yyyy-MM-dd HH:mm:ss")
        };

        // Rows changed since the client's Modified (all when it is empty or unreadable).
        public JObject Sync(IEnumerable<JObject> rows)
        {
            DateTime since;
            bool all = !DateTime.TryParse(this["Modified"], System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out since);
            return Ok(new JArray(rows.Where(x => all || x["Modified"] == null || (DateTime)x["Modified"] >= since).Select(Store.Public)));
        }

        // Saves an uploaded file under <data>/files/<rel> and returns its address on the domain.
        public string SaveFile(IFormFile f, string rel)
        {
            var path = Path.Combine(S.FilesDir, rel);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var fs = File.Create(path)) f.CopyTo(fs);
            return "/Data/" + rel;
        }
    }
}
