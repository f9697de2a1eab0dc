// Stand-in for the backend's /ApiOrder.ashx, /ApiVoucher.ashx and /ApiPromotion.ashx: prices,
// orders and their life cycle on the customer side, vouchers and promotion codes.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Server
{
    public static class ApiOrder
    {
        public static readonly Dictionary<string, Func<Req, JObject>> Funcs = new Dictionary<string, Func<Req, JObject>>
        {
            ["GetAllCustomerOrder"] = AllCustomerOrder,
            ["getMaterialDetail"] = r => { var mine = Mine(r).Select(o => (string)o["ID"]).ToList(); return r.Sync(r.S.Where("BeanOrderMaterialDetail", m => mine.Contains((string)m["OrderId"]))); },
            ["CheckOrderInfo"] = r => Req.Ok(Quote(r, r.Data)),
            ["getdisc"] = r =>
            {
                var o = Quote(r, r.Data);
                return Req.Ok(new JObject { ["PercentDiscount"] = o["PercentDiscount"], ["PriceDiscount"] = o["PriceDiscount"], ["TotalPercentDiscount"] = o["PercentDiscount"], ["TotalPriceAfterDiscount"] = o["Price"], ["TotalPriceDiscount"] = o["TotalPriceDiscount"] });
            },
            ["callser"] = Create,
            ["selWorkerBid"] = r =>
            {
                var o = Own(r, (string)r.Data["ID"]);
                // A periodic request's Order is its first session (child) order, as the home card and the history hand it to DetailService.
                var c = (int?)o["WeekDays"] > 0 ? Children(r.S, o).OrderBy(x => (DateTime?)x["StartDate"]).FirstOrDefault() : null;
                return Req.Ok(new JObject { ["Order"] = Store.Public(c ?? o), ["ListWorkersBid"] = (string)o["ListWorkers"] ?? "", ["OrderCount"] = Math.Max(0, Need(o) - ApiUser.Accepted(o).Count) });
            },
            ["cancelorder"] = Cancel,
            ["cancelOrder"] = Cancel,
            ["GetChildOrders"] = r => { var id = r["oid"]; return Req.Ok(new JArray(Mine(r).Where(o => Store.Same((string)o["ParentId"], id)).Select(Store.Public))); },
            ["getCustomerCancelCost"] = r => Req.Ok(Fee(r.S, Own(r, r["oid"]))),
            ["orderWaiting"] = r => { var o = Own(r, r["oid"]); o["_Waiting"] = true; r.S.Put("BeanOrder", o); return Req.Ok(null); },
            ["cancelOrderWaiting"] = r =>
            {
                var o = Own(r, r["oid"]);
                if ((int)o["Status"] != 0) return Req.Err("1", "Đơn hàng đã có người nhận");
                r.S.Delete("BeanOrder", o, r.Uid);
                return Req.Ok(null);
            },
            ["getWorkerSchedule"] = r =>
            {
                DateTime from = DateTime.TryParse(r["StartDate"], out from) ? from : DateTime.Today;
                var wid = r["wid"];
                return Req.Ok(new JArray(r.S.Where("BeanOrder", o => o["ParentId"]?.Type == JTokenType.String && ApiUser.HasWorker(o, wid) && (int)o["Status"] >= 1 && (int)o["Status"] <= 3 && (DateTime?)o["StartDate"] >= from)
                    .Select(o => new JObject { ["StartDate"] = o["StartDate"], ["DueDate"] = ((DateTime)o["StartDate"]).AddHours((int?)r.S.Get("BeanService", (string)o["ServiceId"])?["MaxHours"] ?? 2), ["JobType"] = 1 })));
            },
            ["orderComplete"] = r =>
            {
                if (r["HC"] == null) return Req.Err("995", "Thiếu mã PIN");
                var o = Own(r, (string)r.Data["ID"]);
                SaveMaterials(r.S, o, r.List("lstMaterial"));
                long online = long.TryParse(r["PricePaymentOnline"], out online) ? online : 0;
                o["OnlineAmount"] = online;
                SetStatus(r.S, o, 4, x => x["CompleteJobTime"] = Store.Now);
                if (online > 0) Money(r.S, r.User, -online, 2, "Thanh toán đơn " + o["OrderId"], (string)o["ID"]);
                return Req.Ok("4");
            },
        };

        public static readonly Dictionary<string, Func<Req, JObject>> VoucherFuncs = new Dictionary<string, Func<Req, JObject>>
        {
            ["getMyVoucher"] = r => Req.Ok(Voucher(r.S, r["vid"], r.Uid) is JObject v ? Store.Public(v) : new JObject { ["ID"] = 0 }),
            ["AutoGetVoucher"] = r =>
            {
                int sid = int.TryParse(r["sid"], out sid) ? sid : 0;
                var best = Vouchers(r.S, r.Uid).Where(v => Usable(r.S, v, sid)).OrderByDescending(v => (long)v["Value"]).FirstOrDefault();
                return Req.Ok(best != null ? Store.Public(best) : new JObject { ["ID"] = 0 });
            },
        };

        public static readonly Dictionary<string, Func<Req, JObject>> PromotionFuncs = new Dictionary<string, Func<Req, JObject>>
        {
            ["getPromotionCode"] = r =>
            {
                var p = Codes(r, null).FirstOrDefault();
                return p == null ? Req.Err("404", "Không có mã khuyến mãi") : Req.Ok(new JObject { ["Key"] = p["PromotionCode"], ["Value"] = p["Title"] });
            },
            ["getCode"] = r =>
            {
                var l = Codes(r, r["data"]?.Trim()).Select(Store.Public).ToList();
                return l.Count == 0 ? Req.Err("404", "Mã khuyến mãi không hợp lệ", new JArray()) : Req.Ok(new JArray(l));
            },
        };

        static IEnumerable<JObject> Codes(Req r, string code)
        {
            _ = r.User;
            var now = Store.Now;
            return r.S.Where("BeanPromotionCode", p => (int?)p["Status"] == 1 && (int?)p["Num"] != 0 && (code == null || Store.Same((string)p["PromotionCode"], code))
                && !((DateTime?)p["StartDate"] > now) && !((DateTime?)p["EndDate"] < now));
        }

        public static IEnumerable<JObject> Mine(Req r) { var uid = r.Uid; return r.S.Where("BeanOrder", o => (string)o["CustomerId"] == uid); }
        public static JObject Own(Req r, string id) => Mine(r).FirstOrDefault(o => Store.Same((string)o["ID"], id)) ?? throw new Exception("Không tìm thấy đơn hàng");
        static int Need(JObject o) => Math.Max(1, (int?)o["PersonNum"] ?? 1);
        // The cancel fee that DetailService's conditions tell: free up to an hour before the start; each open session starting
        // sooner costs its management fee and 30% of its service fee.
        static long Fee(Store s, JObject o) => Children(s, o).DefaultIfEmpty(o).Where(c => (int)c["Status"] >= 1 && (int)c["Status"] <= 3 && (DateTime?)c["StartDate"] < Store.Now.AddHours(1))
            .Sum(c => ((long?)c["CostManage"] ?? 0) + ((long?)c["CostService"] ?? 0) * 3 / 10);

        // The order sync, and the ProviderOrder calls whose own func the client drops (api.md 9.1),
        // told apart by their form fields.
        static JObject AllCustomerOrder(Req r)
        {
            string oid = r["oid"], data = r["data"];
            if (oid == null && data == null) return r.Sync(Mine(r));
            if (oid == null) return Req.Err("404", "Không có thông báo công việc");
            var o = Own(r, oid);
            if (r["canceltype"] != null) return Req.Err("403", "Chỉ nhân viên được hủy theo cách này", "");
            if (data == null) return Req.Ok(Fee(r.S, o));
            data = data.Trim();
            if (data.StartsWith("["))
            {
                SaveMaterials(r.S, o, JArray.Parse(data));
                r.S.Put("BeanOrder", o);
                return Req.Ok(new JArray(r.S.Where("BeanOrderMaterialDetail", m => (string)m["OrderId"] == (string)o["ID"]).Select(Store.Public)));
            }
            if (long.TryParse(data, out _)) return Req.Ok((long?)r.User["Money"] ?? 0);
            SetStatus(r.S, o, -3, x => x["RejectReason"] = data);
            return Req.Ok(-3);
        }

        // Prices of a draft order from the seed's service (or car routing) and the user's voucher.
        static JObject Quote(Req r, JObject o)
        {
            int sid = (int?)o["ServiceId"] ?? 0, n = Math.Max(1, (int?)o["ServiceNum"] ?? 1), persons = Need(o);
            long service, manage = 0, transport = 0, pay = 0;
            int sale = 0;
            if ((bool?)o["IsCar"] == true || r.S.Get("BeanService", sid) == null && r.S.Get("BeanCarRouting", sid) != null)
            {
                o["IsCar"] = true;
                var rt = r.S.Get("BeanCarRouting", sid) ?? throw new Exception("Không có tuyến xe này");
                var rd = r.S.Where("BeanCarRoutingDetail", d => (int)d["CarRoutingId"] == sid).FirstOrDefault();
                service = (long?)rd?["Price"] ?? 0;
                o["CarOrverLongWay"] = Math.Max(0, ((int?)o["CarRouteLong"] ?? 0) - ((int?)rt["LongWay"] ?? 0));
                o["CarPriceOver"] = (long?)rd?["OverFee"] ?? 0;
                transport = (int)o["CarOrverLongWay"] * (long)o["CarPriceOver"];
                // Alnefen Pay: the fare's DiscountPaymentByAlnefenPay percent, rounded to thousands as the app's bill does.
                if ((int?)o["PaymentMethodId"] == 2) pay = (long)Math.Round(service * ((long?)rd?["DiscountPaymentByAlnefenPay"] ?? 0) / 100 / 1000m, MidpointRounding.AwayFromZero) * 1000;
                o["ServiceTitle"] = rt["Title"];
            }
            else
            {
                var sv = r.S.Get("BeanService", sid) ?? throw new Exception("Không có dịch vụ này");
                service = (long)sv["CostService"]; manage = (long)sv["CostManage"]; transport = (long)sv["CostTransport"]; sale = (int)sv["Sale"];
                o["ServiceTitle"] = sv["Title"]; o["ServiceTitleEN"] = sv["TitleEN"];
                if (string.IsNullOrEmpty((string)o["ServiceCategoryId"]) || (string)o["ServiceCategoryId"] == "0") o["ServiceCategoryId"] = sv["ServiceCategory"].ToString();
            }
            var cat = r.S.Get("BeanServiceCategory", (string)o["ServiceCategoryId"]);
            o["ServiceCateTitle"] = cat?["Title"]; o["ServiceCateTitleEN"] = cat?["TitleEN"];
            long unit = service + manage + transport, disc = unit * persons * sale / 100;
            o["PriceService"] = service; o["CostService"] = service; o["CostManage"] = manage; o["CostTransport"] = transport;
            o["ServiceNum"] = n; o["PersonNum"] = persons;
            o["PercentDiscount"] = sale; o["PriceDiscount"] = disc; o["TotalPriceDiscount"] = disc * n + pay;
            o["Price"] = (unit * persons - disc) * n;
            o["VAT"] = 0; o["Tax"] = 0;
            var v = Voucher(r.S, (string)o["VoucherId"], (string)r.UserOrNull?["ID"]);
            o["PromotionValue"] = v != null && Usable(r.S, v, sid) ? (long)v["Value"] * Math.Min(n, (int)v["ApplyNumMax"] - (int)v["ApplyNum"]) : 0;
            return o;
        }

        static JObject Create(Req r)
        {
            var u = r.User;
            var o = Quote(r, r.Data);
            string id = Store.NewId();
            o["ID"] = id;
            o["OrderId"] = "DH" + r.S.NextId("OrderNo").ToString("D6");
            o["CustomerId"] = u["ID"]; o["CustomerName"] = u["FullName"]; o["CustomerMobile"] = u["Mobile"]; o["CreatedBy"] = u["ID"];
            o["Status"] = 0; o["ParentId"] = null; o["Created"] = Store.Now; o["WorkerRateNum"] = 0; o["WorkerId"] = null; o["WorkerName"] = null; o["ListWorkers"] = "";
            if (r.Files.Count > 0)
                o["Files"] = JsonConvert.SerializeObject(r.Files.Select((f, i) => new { Path = r.SaveFile(f, "Orders/" + id + "/" + i + "_" + System.IO.Path.GetFileName(f.FileName)).Replace('/', '\\'), Type = 1, Title = f.FileName }));
            var invited = r.List("datauser").Select(x => (string)x["ID"]).Where(x => x != null).ToList();
            o["_Invited"] = new JArray(invited);
            var v = Voucher(r.S, (string)o["VoucherId"], r.Uid);
            if (v != null && (long)o["PromotionValue"] != 0)
            {
                v["ApplyNum"] = (int)v["ApplyNum"] + (int)((long)o["PromotionValue"] / (long)v["Value"]);
                if ((int)v["ApplyNum"] >= (int)v["ApplyNumMax"]) v["Status"] = 0;
                r.S.Put("BeanVourcherUser", v);
            }
            r.S.Put("BeanOrder", o);
            int count = invited.Count > 0 ? invited.Count : ApiUser.Workers(r.S, ApiUser.CateOf(r.S, o)).Count();
            return Req.Ok(new JObject { ["Order"] = Store.Public(o), ["WorkerCount"] = count });
        }

        static JObject Cancel(Req r)
        {
            var o = Own(r, (string)r.Data["ID"]);
            int s = (int)o["Status"];
            if (s < 0 || s >= 4) return Req.Err("1", "Đơn hàng không thể hủy", 0);
            long fee = Fee(r.S, o);
            SetStatus(r.S, o, -1, x => x["RejectReason"] = r["cancelReason"]);
            if (fee > 0) Money(r.S, r.User, -fee, 3, "Phí hủy đơn " + o["OrderId"], (string)o["ID"]);
            return Req.Ok(-1);
        }

        // A request is a parent order; each worker who takes it gets child orders (one per session
        // of a periodic order). A status set on a parent goes to its open children; a parent's
        // status follows its children.
        public static void SetStatus(Store s, JObject o, int status, Action<JObject> also = null)
        {
            foreach (var x in Children(s, o).Where(c => (int)c["Status"] >= 0 && (int)c["Status"] < 4).Prepend(o))
            {
                x["Status"] = status;
                also?.Invoke(x);
                s.Put("BeanOrder", x);
            }
            var p = s.Get("BeanOrder", (string)o["ParentId"]);
            if (p == null) return;
            var all = Children(s, p).Select(c => (int)c["Status"]).ToList();
            p["Status"] = all.Any(x => x >= 0 && x < 4) ? all.Where(x => x >= 0 && x < 4).Max() : all.Any(x => x >= 4) ? 4 : status;
            s.Put("BeanOrder", p);
        }

        public static IEnumerable<JObject> Children(Store s, JObject p) { var id = (string)p["ID"]; return s.Where("BeanOrder", c => (string)c["ParentId"] == id); }

        // The start times of an order's sessions: the start date, then the days of WeekDays (bit 1 << DayOfWeek) after it up to DueDate.
        public static List<DateTime> Sessions(JObject o)
        {
            var start = (DateTime?)o["StartDate"] ?? Store.Now;
            int days = (int?)o["WeekDays"] ?? 0, n = Math.Max(1, (int?)o["ServiceNum"] ?? 1);
            var due = (DateTime?)o["DueDate"] ?? start;
            var l = Enumerable.Range(0, Math.Max(0, (int)(due.Date - start.Date).TotalDays) + 1).Select(i => start.AddDays(i)).Where(d => d == start || (days & (1 << (int)d.DayOfWeek)) != 0).Take(n).ToList();
            return days > 0 && l.Count > 0 ? l : new List<DateTime> { start };
        }

        static void SaveMaterials(Store s, JObject o, JArray list)
        {
            string oid = (string)o["ID"];
            foreach (var m in s.Where("BeanOrderMaterialDetail", m => (string)m["OrderId"] == oid).ToList()) s.Delete("BeanOrderMaterialDetail", m, (string)o["CustomerId"]);
            long sum = 0;
            foreach (JObject m in list)
            {
                int id = s.NextId("BeanOrderMaterialDetail");
                m["ID"] = id; m["TempID"] = id; m["OrderId"] = oid; m["FlgDelete"] = false; m["Created"] = Store.Now;
                sum += ((long?)m["Price"] ?? 0) * ((int?)m["Num"] ?? 1);
                s.Put("BeanOrderMaterialDetail", m);
            }
            o["PriceMaterial"] = sum;
        }

        // Adds (or takes, when negative) money and writes the BeanMoneyHistory row.
        public static void Money(Store s, JObject u, long amount, int action, string notes, string orderId = null)
        {
            long cur = ((long?)u["Money"] ?? 0) + amount;
            u["Money"] = cur;
            s.Put("BeanUser", u);
            s.Put("BeanMoneyHistory", new JObject
            {
                ["ID"] = Store.NewId(), ["UserId"] = u["ID"], ["ActionCategoryId"] = action, ["ActionCategoryTitle"] = s.Get("BeanActionCategory", action.ToString())?["Title"],
                ["TransactionId"] = orderId, ["Amount"] = amount, ["CurrentMoney"] = cur, ["Notes"] = notes, ["Created"] = Store.Now
            });
        }

        // The user's copies of the seed vouchers (BeanVourcherUser), made on first use.
        public static List<JObject> Vouchers(Store s, string uid)
        {
            foreach (var v in s.Where("Vouchers", v => (int?)v["Status"] == 1))
                if (!s.Where("BeanVourcherUser", x => (string)x["UserId"] == uid && (int)x["VoucherId"] == (int)v["ID"]).Any())
                    s.Put("BeanVourcherUser", new JObject
                    {
                        ["ID"] = s.NextId("BeanVourcherUser"), ["UserId"] = uid, ["VoucherId"] = v["ID"], ["ApplyNumMax"] = v["ApplyNumMax"], ["ApplyNum"] = 0, ["Status"] = 1,
                        ["VoucherCode"] = v["Code"], ["Title"] = v["Title"], ["Descriptions"] = v["Descriptions"], ["DescriptionCondition"] = v["DescriptionCondition"],
                        ["Value"] = (long)v["Discount"], ["Created"] = Store.Now
                    });
            return s.Where("BeanVourcherUser", x => (string)x["UserId"] == uid).ToList();
        }

        static JObject Voucher(Store s, string vuid, string uid) => uid == null ? null : s.Where("BeanVourcherUser", x => (string)x["UserId"] == uid && (string)x["ID"] == vuid).FirstOrDefault();

        public static bool Usable(Store s, JObject vu, int serviceId)
        {
            var ids = s.Get("Vouchers", (string)vu["VoucherId"])?["ServiceIds"] as JArray;
            return (int)vu["Status"] == 1 && (int)vu["ApplyNum"] < (int)vu["ApplyNumMax"] && (serviceId == 0 || ids == null || ids.Count == 0 || ids.Any(i => (int)i == serviceId));
        }
    }
}
