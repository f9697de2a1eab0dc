// Stand-in for the worker, driver and tutor apps and the back office, which this product lacks:
// plain calls under /worker/... and /admin/... that change state and queue the pushes the customer
// app expects (MyGcmListenerService).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Server
{
    public static class Worker
    {
        public static readonly Dictionary<string, Func<Req, JObject>> Funcs = new Dictionary<string, Func<Req, JObject>>
        {
            ["list"] = r => Req.Ok(new JArray(ApiUser.Workers(r.S, 0).Select(w => new JObject { ["ID"] = w["ID"], ["FullName"] = w["FullName"], ["Mobile"] = w["Mobile"], ["Cates"] = w["_Cates"] }))),
            ["orders"] = r => Req.Ok(new JArray(r.S.Where("BeanOrder", o => r["status"] == null || (string)o["Status"] == r["status"]).Select(Store.Public))),
            ["accept"] = Accept,
            ["start"] = r => Change(r, 3, "410", "Nhân viên đã bắt đầu làm việc", x => x["BeginJobTime"] = Store.Now),
            ["finish"] = r => Change(r, 4, "412", "Công việc đã hoàn thành", x => x["CompleteJobTime"] = Store.Now),
            ["cancel"] = r => Change(r, -2, "411", "Nhân viên đã hủy công việc", x => x["WorkerCancelReason"] = short.TryParse(r["reason"], out var c) ? c : (short)1),
            ["chat"] = r =>
            {
                var o = Order(r);
                var w = r.S.User(r["worker"] ?? (string)o["WorkerId"]) ?? throw new Exception("worker?");
                var conv = r.S.Where("BeanTutorMessageConversation", x => (string)x["_OrderId"] == (string)o["ID"]).FirstOrDefault();
                var m = ApiOther.AddMessage(r.S, new JObject { ["Content"] = r["text"], ["OrderId"] = o["ID"], ["Author"] = w["ID"], ["MessConversationId"] = conv?["ID"] ?? 0, ["Type"] = 1 });
                Push(r.S, (string)o["CustomerId"], "1000", (string)w["FullName"], r["text"], (string)o["ID"], content: Store.Public(m).ToString(Formatting.None));
                return Req.Ok(Store.Public(m));
            },
            ["mail"] = r => Req.Ok(Mail(r, 2, "200", r["voucher"] == null ? null : r.S.Get("Vouchers", r["voucher"]) ?? throw new Exception("no such voucher"))),
            ["promotion"] = r =>
            {
                var v = r["voucher"] == null ? r.S.Tab("Vouchers").First() : r.S.Get("Vouchers", r["voucher"]) ?? throw new Exception("no such voucher");
                ApiOrder.Vouchers(r.S, (string)Customer(r)["ID"]);
                return Req.Ok(Mail(r, 6, "207", v));
            },
            ["topup"] = r => { var u = Customer(r); ApiOrder.Money(r.S, u, long.Parse(r["amount"]), 1, "Nạp tiền"); return Req.Ok((long)u["Money"]); },
            ["push"] = r =>
            {
                var b = r.Query.Concat(r.Form).Where(p => p.Key != "user").ToDictionary(p => p.Key, p => p.Value);
                r.S.Push((string)Customer(r)["ID"], b);
                return Req.Ok(JObject.FromObject(b));
            },
        };

        public static readonly Dictionary<string, Func<Req, JObject>> AdminFuncs = new Dictionary<string, Func<Req, JObject>>
        {
            ["row"] = r => Req.Ok(r.S.Put(r["table"], Store.Parse(r.Body))),
            ["delete"] = r => { var row = r.S.Get(r["table"], r["key"]) ?? throw new Exception("no such row"); r.S.Delete(r["table"], row, null); return Req.Ok(null); },
        };

        static JObject Order(Req r) => r.S.Get("BeanOrder", r["order"]) ?? throw new Exception("no such order");
        static JObject Customer(Req r) => r.S.User(r["user"]) ?? throw new Exception("no such user");

        static JObject Accept(Req r)
        {
            var o = Order(r);
            if ((int)o["Status"] != 0 || !string.IsNullOrEmpty((string)o["ParentId"])) return Req.Err("1", "order is not waiting");
            var acc = ApiUser.Accepted(o);
            var pool = (o["_Invited"] as JArray ?? new JArray()).Select(x => r.S.User((string)x)).Where(x => x != null).ToList();
            var w = r["worker"] != null ? r.S.User(r["worker"]) : (pool.Count > 0 ? pool : ApiUser.Workers(r.S, ApiUser.CateOf(r.S, o))).FirstOrDefault(x => !acc.Contains((string)x["ID"]));
            if (w == null || (string)w["_Role"] != "worker") return Req.Err("1", "no such worker");
            if (acc.Contains((string)w["ID"])) return Req.Err("1", "worker already took this order");
            acc.Add((string)w["ID"]);
            o["ListWorkers"] = string.Join(";", acc);
            if (string.IsNullOrEmpty((string)o["WorkerId"])) { o["WorkerId"] = w["ID"]; o["WorkerName"] = w["FullName"]; o["WorkerMobile"] = w["Mobile"]; }
            int need = Math.Max(1, (int?)o["PersonNum"] ?? 1);
            var days = ApiOrder.Sessions(o);
            foreach (var d in days)
            {
                var c = Store.Public(o);
                c["ID"] = Store.NewId(); c["ParentId"] = o["ID"]; c["OrderId"] = o["OrderId"] + "-" + (ApiOrder.Children(r.S, o).Count() + 1);
                c["WorkerId"] = w["ID"]; c["WorkerName"] = w["FullName"]; c["WorkerMobile"] = w["Mobile"]; c["ListWorkers"] = w["ID"];
                c["Status"] = 1; c["StartDate"] = d; c["ServiceNum"] = ((int?)o["WeekDays"] ?? 0) > 0 ? 1 : o["ServiceNum"];
                foreach (var k in new[] { "Price", "PriceDiscount", "TotalPriceDiscount", "PromotionValue" }) c[k] = ((long?)o[k] ?? 0) / (need * days.Count);
                c["Created"] = Store.Now;
                r.S.Put("BeanOrder", c);
            }
            if (acc.Count < need) { r.S.Put("BeanOrder", o); return Req.Ok(Store.Public(o)); }
            return Change(r, 1, "409", w["FullName"] + " đã nhận đơn hàng", worker: (string)w["ID"]);
        }

        // Sets the order status (a parent order: with its open children) and pushes the template the app shows for it,
        // naming the worker's job (the child order: the tutor's chat, the ride the app rates), as the app opens it.
        static JObject Change(Req r, int status, string template, string message, Action<JObject> also = null, string worker = null)
        {
            var o = Order(r);
            ApiOrder.SetStatus(r.S, o, status, also);
            var job = ApiOrder.Children(r.S, o).FirstOrDefault(c => worker == null || (string)c["WorkerId"] == worker) ?? o;
            Push(r.S, (string)o["CustomerId"], template, "Đơn hàng " + o["OrderId"], message, (string)job["ID"], category: "1");
            return Req.Ok(Store.Public(o));
        }

        static JObject Mail(Req r, int category, string template, JObject voucher)
        {
            var u = Customer(r);
            var m = r.S.Put("BeanMailbox", new JObject
            {
                ["ID"] = r.S.NextId("BeanMailbox"), ["FromId"] = "admin", ["FromName"] = "Alnefen", ["ToId"] = u["ID"], ["ToName"] = u["FullName"],
                ["Subject"] = r["subject"] ?? voucher?["Title"] ?? "Thông báo", ["Content"] = r["content"] ?? voucher?["Descriptions"] ?? "", ["CategoryId"] = category,
                ["VoucherId"] = voucher?["ID"], ["FlgRead"] = false, ["IsMustRead"] = false, ["Created"] = Store.Now
            });
            Push(r.S, (string)u["ID"], template, (string)m["Subject"], (string)m["Content"], null, (string)(voucher?["ID"] ?? m["ID"]), "2");
            return Store.Public(m);
        }

        static void Push(Store s, string userId, string template, string title, string message, string orderId, string itemId = null, string category = null, string content = null)
        {
            var b = new Dictionary<string, string> { ["TemplateId"] = template, ["Title"] = title, ["Message"] = message, ["ItemId"] = itemId ?? orderId };
            if (orderId != null) b["OrderId"] = orderId;
            if (category != null) b["CategoryId"] = category;
            if (content != null) b["Content"] = content;
            s.Push(userId, b);
        }
    }
}
