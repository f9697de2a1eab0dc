// Stand-in for the backend's /ApiUser.ashx and /ApiLogin.ashx: sign-in by SMS OTP (printed on the
// console) or password, profile, workers, favourites, ratings.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Server
{
    public static class ApiUser
    {
        static readonly Random Rnd = new Random();
        static readonly string[] Locked = { "ID", "Mobile", "Money", "MoneyPromotion", "Point", "PointSave", "Status", "PinCode", "Level", "LevelName", "Rate", "RateNum", "LoveCount", "Created", "Modified" };

        public static readonly Dictionary<string, Func<Req, JObject>> Funcs = new Dictionary<string, Func<Req, JObject>>
        {
            ["login"] = Login,
            ["checkUserExists"] = r => (int?)r.S.User((string)r.Data["Mobile"])?["Status"] == 1 ? Req.Ok(null) : Req.Err("-1", "Tài khoản không tồn tại"),
            ["GetLoginOtp"] = GetLoginOtp,
            ["RequestOTP"] = r =>
            {
                var u = r.S.User((string)r.Data["Mobile"]);
                if (u == null) return Req.Err("-1", "Tài khoản không tồn tại");
                SendOtp(r.S, u);
                return Req.Ok(null);
            },
            ["ChangePassword"] = r =>
            {
                var d = r.Data;
                var u = r.S.User((string)d["Mobile"]);
                if (u == null || !Store.Same(Store.Md5((string)d["RefernceCode"]), (string)u["_Otp"])) return Req.Err("997", "Mã OTP không đúng");
                u["_Pass"] = d["OtpCode"];
                u.Remove("_Otp");
                r.S.Put("BeanUser", u);
                return Req.Ok(null);
            },
            ["CusConfirmOTP"] = ConfirmOtp,
            ["signout"] = r =>
            {
                var s = r.S.Get("Sessions", r.Ctx.Request.Cookies[Req.Cookie]);
                if (s != null) { s.Remove(); r.S.Dirty = true; }
                return Req.Ok(null);
            },
            ["getMoneyOfUser"] = r => Req.Ok(new JObject { ["Money"] = (long?)r.User["Money"] ?? 0, ["MoneyPromotion"] = (long?)r.User["MoneyPromotion"] ?? 0 }),
            ["updateInfo"] = r =>
            {
                var u = r.User;
                var d = Store.Parse(r["data"]);
                foreach (string c in r.List("cols"))
                    if (c == "OtpCode") u["_Pass"] = d["OtpCode"];
                    else if (!Locked.Contains(c)) u[c] = d[c];
                foreach (var f in r.Files) r.SaveFile(f, "Users/" + r.Uid + "/avatar.jpg");
                r.S.Put("BeanUser", u);
                return Req.Ok(null);
            },
            ["workerRegistedCates"] = r => { r.User["_Cates"] = r.List("cates"); r.S.Put("BeanUser", r.User); return Req.Ok(null); },
            ["GetMyCateServices"] = r => Req.Ok((r.User["_Cates"] ?? new JArray()).ToString(Newtonsoft.Json.Formatting.None)),
            ["getjobnotify"] = r => r.Sync(r.S.Tab("BeanUserJobNotify")),
            ["income"] = r =>
            {
                DateTime day = DateTime.TryParse(r["getDate"], out day) ? day.Date : DateTime.Today;
                var uid = r.Uid;
                var items = r.S.Where("BeanOrder", o => o["ParentId"]?.Type == JTokenType.String && HasWorker(o, uid) && (int)o["Status"] >= 4 && ((DateTime?)o["StartDate"])?.Date == day).Select(o => new JObject
                {
                    ["ID"] = o["ID"], ["OrderId"] = o["OrderId"], ["Status"] = o["Status"], ["CustomerName"] = o["CustomerName"], ["ServicesName"] = o["ServiceTitle"],
                    ["PriceService"] = o["PriceService"], ["PriceMaterial"] = o["PriceMaterial"] ?? 0, ["WorkerPriceBonus"] = o["WorkerPriceBonus"] ?? 0,
                    ["FeeCharge"] = ((long?)o["Price"] ?? 0) / 10, ["StartDate"] = o["StartDate"], ["Created"] = o["Created"]
                });
                return Req.Ok(new JObject { ["ListData"] = new JArray(items) });
            },
            ["GetWorkersRoundLocation"] = r =>
            {
                var o = r.Data;
                float lat = (float?)o["AdLat"] ?? 0, lng = (float?)o["AdLong"] ?? 0;
                return Req.Ok(new JArray(Workers(r.S, CateOf(r.S, o)).OrderBy(w => Math.Pow((float)w["AdLat"] - lat, 2) + Math.Pow((float)w["AdLong"] - lng, 2)).Select(w => Show(r.S, w))));
            },
            ["getUsersInfo"] = r => { _ = r.User; return Req.Ok(new JArray(r.List("luser").Select(id => r.S.User((string)id)).Where(u => u != null).Select(u => Show(r.S, u)))); },
            ["GetWorkerCateServices"] = r =>
            {
                var cates = (r.S.User((string)r.Data["ID"])?["_Cates"] as JArray ?? new JArray()).Select(c => (int)c).ToList();
                return Req.Ok(new JArray(r.S.Where("BeanServiceCategory", c => cates.Contains((int)c["ID"])).Select(Store.Public)));
            },
            ["AddWorkerFavourite"] = r => Favourite(r, false),
            ["RemoveWokerFavourite"] = r => Favourite(r, true),
            ["GetWorkerFavourites"] = r => { var uid = r.Uid; return r.Sync(r.S.Where("BeanFavorite", f => (string)f["UserId"] == uid)); },
            ["evaluateworker"] = r =>
            {
                var d = r.Data;
                var o = ApiOrder.Own(r, (string)d["ID"]);
                var w = r.S.User((string)o["WorkerId"]) ?? throw new Exception("Đơn hàng chưa có nhân viên");
                int num = (int?)d["WorkerRateNum"] ?? 0;
                o["WorkerRateText"] = d["WorkerRateText"];
                o["WorkerRateNum"] = num;
                if (num >= 1 && num <= 10 && (string)d["WorkerRateText"] != "notRate")
                {
                    int n = ((int?)w["RateNum"] ?? 0) + 1, sum = ((int?)w["_RateSum"] ?? ((int?)w["Rate"] ?? 0) * (n - 1)) + num;
                    w["RateNum"] = n; w["_RateSum"] = sum; w["Rate"] = (int)Math.Round(sum / (double)n);
                    r.S.Put("BeanUser", w);
                }
                r.S.Put("BeanOrder", o);
                return Req.Ok((int?)w["Rate"] ?? 0);
            },
            ["mobileAutoLoginWeb"] = r =>
            {
                var t = Guid.NewGuid().ToString("N");
                r.S.Put("AutoIds", new JObject { ["ID"] = t, ["UserId"] = r.Uid, ["Odv"] = r["odv"] });
                return Req.Ok(t);
            },
            ["GetWorkerApprovedJob"] = r =>
            {
                var o = ApiOrder.Own(r, (string)r.Data["ID"]);
                return Req.Ok(new JArray(Accepted(o).Select(id => r.S.User(id)).Where(u => u != null).Select(u => Show(r.S, u))));
            },
        };

        public static JObject Login(Req r)
        {
            var u = r.S.User(r["userName"] ?? r["Mobile"]);
            string p = r["password"] ?? r["OtpCode"];
            if (u == null || (int?)u["Status"] != 1) return Req.Err("-1", "Tài khoản không tồn tại");
            if (!Store.Same(p, (string)u["_Pass"]) && !Store.Same(p, (string)u["_OtpLogin"])) return Req.Err("996", "Sai mật khẩu");
            KeepDevice(u, r["deviceInfo"]);
            r.S.Put("BeanUser", u);
            r.StartSession(u);
            return Req.Ok(Store.Public(u));
        }

        static JObject GetLoginOtp(Req r)
        {
            var d = r.Data;
            string mobile = ((string)d["Mobile"])?.Trim();
            if (string.IsNullOrEmpty(mobile) || mobile.Length < 8) return Req.Err("-1", "Số điện thoại không hợp lệ");
            var u = r.S.User(mobile);
            string flg = (int?)u?["Status"] == 1 ? "1" : "0";
            if (u == null)
                u = new JObject
                {
                    ["ID"] = Store.NewId(), ["Mobile"] = mobile, ["Tel"] = mobile, ["FullName"] = "", ["Status"] = 0, ["Level"] = 1, ["LevelName"] = "Thành viên",
                    ["Money"] = 0, ["MoneyPromotion"] = 0, ["Point"] = 0, ["PointSave"] = 0, ["Created"] = Store.Now,
                    ["MyRefernceCode"] = "AL" + Rnd.Next(100000, 999999), ["PinCode"] = Store.Md5(Guid.NewGuid().ToString())
                };
            if (flg == "0")
            {
                foreach (var k in new[] { "FullName", "Email", "RefernceCode", "PinCode" })
                    if (!string.IsNullOrEmpty((string)d[k])) u[k] = d[k];
                if (!string.IsNullOrEmpty((string)d["OtpCode"])) u["_Pass"] = d["OtpCode"];
            }
            string otp = SendOtp(r.S, u);
            return Req.Ok(new JObject { ["ID"] = u["ID"], ["Mobile"] = mobile, ["MyRefernceCode"] = u["MyRefernceCode"], ["FlgResult"] = flg, ["Opt"] = Store.Md5(otp), ["UserId"] = u["ID"] });
        }

        static string SendOtp(Store s, JObject u)
        {
            string otp = Rnd.Next(0, 1000000).ToString("D6");
            u["_Otp"] = Store.Md5(otp);
            s.Put("BeanUser", u);
            Console.WriteLine("[SMS to " + u["Mobile"] + "] Mã OTP của bạn là " + otp);
            System.IO.File.AppendAllText(System.IO.Path.Combine(s.DataDir, "sms.txt"), u["Mobile"] + " " + otp + Environment.NewLine);
            return otp;
        }

        static JObject ConfirmOtp(Req r)
        {
            var d = r.Data;
            var u = r.S.User((string)d["ID"]) ?? r.S.User((string)d["Mobile"]);
            string code = (string)d["VerifyCode"] ?? (string)d["OtpCode"];
            if (u == null || !Store.Same(Store.Md5(code), (string)u["_Otp"])) return Req.Err("997", "Mã OTP không đúng");
            u["_OtpLogin"] = u["_Otp"];
            u.Remove("_Otp");
            u["Status"] = 1;
            KeepDevice(u, r["deviceInfo"]);
            KeepDevice(u, (string)d["DeviceInfo"]);
            r.S.Put("BeanUser", u);
            r.StartSession(u);
            return Req.Ok(Store.Public(u));
        }

        // Keeps the push token of the DeviceInfo JSON the app sends at sign-in.
        static void KeepDevice(JObject u, string info)
        {
            if (string.IsNullOrEmpty(info)) return;
            var token = (string)Store.Parse(info)["DevicePushToken"];
            if (string.IsNullOrEmpty(token)) return;
            u["_DeviceToken"] = token;
            u["DeviceInfo"] = info;
        }

        static JObject Favourite(Req r, bool remove)
        {
            var d = r.Data;
            string uid = r.Uid, wid = (string)d["FavoriteId"];
            var w = r.S.User(wid) ?? throw new Exception("Không tìm thấy nhân viên");
            var f = r.S.Where("BeanFavorite", x => (string)x["UserId"] == uid && (string)x["FavoriteId"] == wid).FirstOrDefault()
                ?? new JObject { ["ID"] = Store.NewId(), ["UserId"] = uid, ["FavoriteId"] = wid, ["Created"] = Store.Now };
            f["FlgDel"] = remove;
            r.S.Put("BeanFavorite", f);
            w["LoveCount"] = r.S.Where("BeanFavorite", x => (string)x["FavoriteId"] == wid && !(bool)x["FlgDel"]).Count();
            r.S.Put("BeanUser", w);
            f["WorkerName"] = w["FullName"]; f["Rate"] = w["Rate"]; f["RateNum"] = w["RateNum"]; f["LoveCount"] = w["LoveCount"];
            f["ServiceCates"] = string.Join(",", w["_Cates"] ?? new JArray());
            return Req.Ok(Store.Public(f));
        }

        public static int CateOf(Store s, JObject o) =>
            int.TryParse((string)o["ServiceCategoryId"], out var c) && c > 0 ? c : (int?)s.Get("BeanService", (string)o["ServiceId"])?["ServiceCategory"] ?? 0;

        public static IEnumerable<JObject> Workers(Store s, int cate) =>
            s.Where("BeanUser", u => (string)u["_Role"] == "worker" && (cate == 0 || (u["_Cates"] as JArray ?? new JArray()).Any(c => (int)c == cate)));

        public static List<string> Accepted(JObject o) => ((string)o["ListWorkers"] ?? "").Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        public static bool HasWorker(JObject o, string uid) => (string)o["WorkerId"] == uid || Accepted(o).Contains(uid);

        // A user as others see it, with UserBusy computed from the orders in progress.
        static JObject Show(Store s, JObject u)
        {
            var p = Store.Public(u);
            p.Remove("PinCode"); p.Remove("DeviceInfo");
            string id = (string)u["ID"];
            p["UserBusy"] = s.Where("BeanOrder", o => HasWorker(o, id) && (int)o["Status"] >= 1 && (int)o["Status"] <= 3).Any();
            return p;
        }
    }
}
