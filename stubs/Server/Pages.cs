// Stand-in for the static files and web pages of the backend's domain: /Data/... files (uploaded
// ones, else a small generated PNG), /introl/... pages (info pages, vouchers, top-up), tutor guide
// and referral pages, all plain HTML.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json.Linq;

namespace Server
{
    public static class Pages
    {
        public static void Map(WebApplication app, Store s)
        {
            app.MapGet("/Data/{**path}", (string path) =>
            {
                var file = Path.GetFullPath(Path.Combine(s.FilesDir, path));
                if (file.StartsWith(s.FilesDir) && File.Exists(file)) return Results.File(file, "image/" + Path.GetExtension(file).TrimStart('.').Replace("jpg", "jpeg"));
                return new[] { ".png", ".jpg", ".jpeg" }.Contains(Path.GetExtension(path).ToLower()) ? Results.Bytes(Png(path), "image/png") : Results.NotFound();
            });
            IResult Locked(HttpContext c, string slug) { lock (s.Lock) { var h = Page(c, s, slug); if (s.Dirty) s.Save(); return h; } }
            app.MapGet("/introl/{slug}", (HttpContext c, string slug) => Locked(c, slug));
            app.MapGet("/giasu/huongdan", (HttpContext c) => Locked(c, "giasu-huongdan"));
            app.MapGet("/ref/{code}", (string code) => Html("Lời mời", "<p>Tải ứng dụng Alnefen và nhập mã giới thiệu <b>" + E(code) + "</b> khi đăng ký.</p>"));
        }

        static IResult Page(HttpContext c, Store s, string slug)
        {
            var q = c.Request.Query;
            string autoid = q["autoid"], odv = q["odv"];
            var user = s.User((string)s.Get("AutoIds", autoid)?["UserId"]) ?? s.User(q["mobile"]);
            string Link(string page, string args) => "/introl/" + page + "?autoid=" + WebUtility.UrlEncode(autoid) + args + (string.IsNullOrEmpty(odv) ? "" : "&odv=" + WebUtility.UrlEncode(odv));
            switch (slug)
            {
                case "voucherlist":
                case "voucherdetail":
                    if (user == null) return Html("Mã khuyến mãi", "<p>Phiên không hợp lệ, vui lòng mở lại từ ứng dụng.</p>");
                    int sid = (int?)(string.IsNullOrEmpty(odv) ? null : Store.Parse(odv))?["ServiceId"] ?? 0;
                    var mine = ApiOrder.Vouchers(s, (string)user["ID"]);
                    if (slug == "voucherlist")
                        return Html("Mã khuyến mãi", "<ul>" + string.Concat(mine.Select(v => "<li><a href=\"" + Link("voucherdetail", "&ID=" + v["VoucherId"]) + "\">" + E(v["VoucherCode"] + " - " + v["Title"]) + "</a> (" + Uses(v) + ")</li>")) + "</ul>");
                    var vu = mine.FirstOrDefault(v => (string)v["VoucherId"] == q["ID"]);
                    if (vu == null) return Html("Mã khuyến mãi", "<p>Không tìm thấy mã.</p>");
                    bool ok = ApiOrder.Usable(s, vu, sid);
                    return Html((string)vu["Title"], "<p>Mã: <b>" + E(vu["VoucherCode"]) + "</b></p><p>" + E(vu["Descriptions"]) + "</p><p>Điều kiện: " + E(vu["DescriptionCondition"]) + "</p><p>Giảm " + (long)vu["Value"] + "đ mỗi lần, " + Uses(vu) + "</p>"
                        + (ok ? "<p><a href=\"/introl/applySuccess?autoid=" + WebUtility.UrlEncode(autoid) + "&ID=" + vu["VoucherId"] + "&VUID=" + vu["ID"] + "&Code=" + WebUtility.UrlEncode((string)vu["VoucherCode"]) + "\">Áp dụng</a></p>" : "<p>Mã không dùng được cho dịch vụ này.</p>")
                        + "<p><a href=\"" + Link("removeSuccess", "&ID=" + vu["VoucherId"]) + "\">Bỏ áp dụng</a></p><p><a href=\"" + Link("voucherlist", "") + "\">Danh sách mã</a></p>");
                case "applySuccess": return Html("Đã áp dụng mã", "<p>Mã " + E(q["Code"]) + " đã được áp dụng cho đơn hàng.</p>");
                case "removeSuccess": return Html("Đã bỏ áp dụng mã", "<p>Đơn hàng không dùng mã khuyến mãi.</p>");
                case "bankcharge":
                case "bankchargeaddprofilemobile":
                    return Html("Nạp tiền vào tài khoản", (user != null ? "<p>Số dư: " + user["Money"] + "đ</p>" : "") + "<form action=\"/introl/topup\"><input type=\"hidden\" name=\"autoid\" value=\"" + E(autoid) + "\">"
                        + (user == null ? "<p>Số điện thoại: <input name=\"mobile\"></p>" : "") + "<p>Số tiền: <input name=\"amount\" value=\"100000\"></p><p><button type=\"submit\">Nạp tiền</button></p></form>");
                case "topup":
                    if (user == null || !long.TryParse(q["amount"], out var amount) || amount <= 0) return Html("Nạp tiền", "<p>Thông tin không hợp lệ.</p>");
                    ApiOrder.Money(s, user, amount, 1, "Nạp tiền");
                    return Html("Nạp tiền thành công", "<p>Đã nạp " + amount + "đ. Số dư: " + user["Money"] + "đ.</p>");
            }
            var p = s.Get("Pages", slug);
            return p == null ? Results.NotFound() : Html((string)p["Title"], (string)p["Body"]);
        }

        static string Uses(JObject v) => "đã dùng " + v["ApplyNum"] + "/" + v["ApplyNumMax"] + " lần";
        static string E(object o) => (o?.ToString() ?? "").Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
        static IResult Html(string title, string body) =>
            Results.Content("<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>" + E(title) + "</title></head><body><h1>" + E(title) + "</h1>" + body + "</body></html>", "text/html; charset=utf-8");

        // A one-colour 48x48 PNG whose colour comes from the path.
        static byte[] Png(string key)
        {
            int h = key.Aggregate(17, (a, ch) => a * 31 + ch), w = 48;
            var raw = new byte[w * (w * 3 + 1)];
            for (int i = 0; i < raw.Length; i++) raw[i] = (i % (w * 3 + 1)) == 0 ? (byte)0 : (byte)(h >> (8 * ((i % (w * 3 + 1) - 1) % 3)) | 0x40);
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) zs.Write(raw);
            var ms = new MemoryStream();
            ms.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(ms, "IHDR", new byte[] { 0, 0, 0, (byte)w, 0, 0, 0, (byte)w, 8, 2, 0, 0, 0 });
            Chunk(ms, "IDAT", z.ToArray());
            Chunk(ms, "IEND", new byte[0]);
            return ms.ToArray();
        }

        static void Chunk(Stream ms, string type, byte[] data)
        {
            var body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            uint crc = 0xffffffff;
            foreach (var b in body) { crc ^= b; for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1; }
            void BE(uint v) => ms.Write(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v });
            BE((uint)data.Length);
            ms.Write(body);
            BE(~crc);
        }
    }
}
