// Stand-in for the backend's /ApiPublic.ashx (master data, settings, banners, UI strings, deleted
// rows), /ApiMailbox.ashx and /ApiTutor.ashx (tutor chat).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Server
{
    public static class ApiOther
    {
        static readonly string[] Master = { "BeanCountry", "BeanProvince", "BeanRegion", "BeanSettings", "BeanServiceCategory", "BeanService", "BeanMailCategory", "BeanActionCategory",
            "BeanOrderStatus", "BeanCarOrderStatus", "BeanCarRouting", "BeanCarRoutingDetail", "BeanCarStation", "BeanCarStationType" };

        public static readonly Dictionary<string, Func<Req, JObject>> PublicFuncs = new Dictionary<string, Func<Req, JObject>>
        {
            ["get"] = r =>
            {
                string b = r["bname"];
                if (b == "BeanMoneyHistory") { var uid = r.Uid; return r.Sync(r.S.Where(b, m => (string)m["UserId"] == uid)); }
                return Master.Contains(b) ? r.Sync(r.S.Tab(b)) : Req.Err("404", "Unknown bname: " + b, new JArray());
            },
            ["getAdvertisment"] = r =>
            {
                string host = r.Ctx.Request.Scheme + "://" + r.Ctx.Request.Host;
                return Req.Ok(new JArray(r.S.Tab("BeanAdvertisement").Select(Store.Public).Select(a => { if (((string)a["Url"])?.StartsWith("/") == true) a["Url"] = host + a["Url"]; return a; })));
            },
            ["getLangData"] = r => Req.Ok(r.S.Tab("Lang").Where(l => (string)l["ID"] == (r["lang"] ?? "VN")).Select(l => l["Strings"]).FirstOrDefault() ?? new JObject()),
        };

        public static JObject Deleted(Req r)
        {
            var uid = (string)r.UserOrNull?["ID"];
            return r.Sync(r.S.Where("BeanItemDeleted", d => string.IsNullOrEmpty((string)d["_UserId"]) || (string)d["_UserId"] == uid));
        }

        public static readonly Dictionary<string, Func<Req, JObject>> MailFuncs = new Dictionary<string, Func<Req, JObject>>
        {
            ["send"] = r =>
            {
                var u = r.User;
                var m = r.Data;
                m["ID"] = r.S.NextId("BeanMailbox");
                m["FromId"] = u["ID"]; m["FromName"] = u["FullName"]; m["ToId"] = "admin"; m["ToName"] = "Alnefen";
                m["FlgRead"] = true; m["Created"] = Store.Now;
                r.S.Put("BeanMailbox", m);
                if ((int?)m["CategoryId"] == 1)
                {
                    var o = r.S.Get("BeanOrder", (string)m["OrderId"]);
                    r.S.Put("BeanComplain", new JObject { ["ID"] = Store.NewId(), ["ComplainUserId"] = u["ID"], ["ComplainedUserId"] = o?["WorkerId"], ["OrderId"] = m["OrderId"], ["ServiceId"] = o?["ServiceId"] ?? 0, ["Content"] = m["Content"], ["Status"] = 0, ["Created"] = Store.Now });
                }
                return Req.Ok(Store.Public(m));
            },
            ["getAllMail"] = r =>
            {
                var uid = r.Uid;
                return r.Sync(r.S.Where("BeanMailbox", m => (string)m["ToId"] == uid || (string)m["FromId"] == uid));
            },
            ["readed"] = r =>
            {
                var uid = r.Uid;
                var mail = r.S.Where("BeanMailbox", m => (string)m["ID"] == r["rid"] && (string)m["ToId"] == uid).FirstOrDefault();
                if (mail == null) return Req.Err("404", "Không tìm thấy thư");
                mail["FlgRead"] = true;
                r.S.Put("BeanMailbox", mail);
                return Req.Ok(null);
            },
        };

        public static readonly Dictionary<string, Func<Req, JObject>> TutorFuncs = new Dictionary<string, Func<Req, JObject>>
        {
            ["createConversation"] = r =>
            {
                var o = ApiOrder.Own(r, (string)r.Data["ID"]);
                var c = r.S.Where("BeanTutorMessageConversation", x => (string)x["_OrderId"] == (string)o["ID"]).FirstOrDefault()
                    ?? r.S.Put("BeanTutorMessageConversation", new JObject { ["ID"] = r.S.NextId("BeanTutorMessageConversation"), ["Title"] = o["ServiceTitle"], ["CustomerId"] = o["CustomerId"], ["WorkerId"] = o["WorkerId"], ["Created"] = Store.Now, ["_OrderId"] = o["ID"] });
                return Req.Ok(Store.Public(c));
            },
            ["add"] = r =>
            {
                var m = r.Data;
                ApiOrder.Own(r, (string)m["OrderId"]);
                m["Author"] = r.Uid;
                foreach (var f in r.Files)
                {
                    m["Content"] = r.SaveFile(f, "Chat/" + m["OrderId"] + "/" + Guid.NewGuid().ToString("N") + System.IO.Path.GetExtension(f.FileName));
                    m["Type"] = ((int?)m["Type"] ?? 0) | 2048;
                }
                return Req.Ok(Store.Public(AddMessage(r.S, m)));
            },
            ["get"] = r => { var mine = ApiOrder.Mine(r).Select(o => (string)o["ID"]).ToList(); return r.Sync(r.S.Where("BeanTutorMessage", m => mine.Contains((string)m["OrderId"]))); },
        };

        public static JObject AddMessage(Store s, JObject m)
        {
            m["ID"] = s.NextId("BeanTutorMessage");
            if ((int?)m["Type"] == null || (int)m["Type"] == 0) m["Type"] = 1;
            m["Created"] = Store.Now;
            return s.Put("BeanTutorMessage", m);
        }
    }
}
