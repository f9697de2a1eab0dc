/*
 * The tests cover the home screen, banners, support page, notifications, drawer and profile for
 * one customer signed in by Home. Order inserts a waiting order straight into the server's
 * BeanOrder table through /admin/row, skipping the booking screens. The worker endpoints then
 * accept or finish that order. Me reads the customer's row from the server's store.json, so
 * profile edits are checked as the server saved them. A restart through Quit and Start checks what
 * the app shows from saved data.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
	// Home screen, banners, support page, notifications, drawer, profile.
	public class HomeTests
	{
		/// <summary>
		/// Every test uses this number, and each session gets its own random folder and server, so
		/// the tests do not share data.
		/// </summary>
		const string Mobile = "0912000007";

		static PhoneSession Home()
		{
			var p = new PhoneSession();
			p.SignIn(Mobile);
			return p;
		}

		/// <summary>
		/// First throws if no user has this number, so Me is only usable after SignIn.
		/// </summary>
		static JObject Me(PhoneSession p) =>
			JObject.Parse(File.ReadAllText(Path.Combine(p.Dir, "server", "store.json")))["BeanUser"].Cast<JObject>().First(u => (string)u["Mobile"] == Mobile);

		// An order of the customer for tomorrow 09:00, waiting for a worker (as the booking leaves it).
		static string Order(PhoneSession p)
		{
			var id = Guid.NewGuid().ToString();
			// The order number is DH9 followed by the first five characters of the ID, which the
			// notification test rebuilds; Status 0 is waiting, and StartDate is tomorrow 09:00.
			var row = new JObject { ["ID"] = id, ["OrderId"] = "DH9" + id.Substring(0, 5), ["CustomerId"] = Me(p)["ID"], ["ServiceCategoryId"] = 11, ["ServiceId"] = 101, ["ServiceTitle"] = "Dọn dẹp 2 giờ",
				["Status"] = 0, ["StartDate"] = DateTime.Today.AddDays(1).AddHours(9).ToString("s"), ["PersonNum"] = 1, ["WeekDays"] = 0, ["ServiceNum"] = 1, ["Price"] = 160000, ["Address"] = "12 Nguyễn Huệ" };
			using (var c = new HttpClient())
				Assert.Contains("SUCCESS", c.PostAsync(p.Url + "/admin/row?table=BeanOrder", new StringContent(row.ToString(), Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync().Result);
			return id;
		}

		[Fact]
		public void HomeShowsBannersServicesUpcomingOrderAndDrawer()
		{
			using (var p = Home())
			{
				// One mail to the customer, which the drawer's badge later shows as 1.
				p.Call("/worker/mail?user=" + Mobile + "&subject=A&content=B");
				p.Until("menu_viewpager page 1/3");
				Assert.Contains("\"Giúp việc nhà\"", p.Screen);
				Assert.Contains("Bạn chưa có lịch hẹn nào", p.Screen);
				var id = Order(p);
				// Tapping the home menu reloads it, so the inserted order appears.
				p.Do("tap swipe_layout_mainmenu");
				p.Until("\"Đang tìm công nhân\"");
				Assert.Contains("lblGroupName \"Ngày mai\"", p.Screen);
				// After the accept, the home card shows the worker.
				p.Call("/worker/accept?order=" + id);
				p.Until("lblWorkerNameMenu \"Nguyễn Văn An\"");
				p.Do("tap layoutWork");
				p.Until("lblNameWorker \"Nguyễn Văn An\"");
				p.Do("tap imgMenuRight");
				p.Until("tag=Main");
				p.Do("item lstListService 2");
				p.Until("tag=maingiasu");
				p.Do("tap layoutWork"); // the tutor home's card opens the same order
				p.Until("lblNameWorker \"Nguyễn Văn An\"");
				p.Do("tap imgMenuRight");
				p.Until("tag=Main");
				p.Do("tap imgMenuLeft");
				p.Until("tv_left_diem \"0\"");
				Assert.Matches("tv_left_hang \"Hạng: \\w", p.Screen);
				// SignIn names a new customer "Khách " plus the number, which the drawer shows.
				Assert.Contains("tv_left_name \"Khách " + Mobile + "\"", p.Screen);
				Assert.Contains("tv_version \"V : 1.0\"", p.Screen);
				// Each entry is a drawer item, the fragment it must open and the control that
				// closes it.
				foreach (var (item, screen, back) in new[] { ("lblHistoryLeft", "HistoryNewFragment", "relative_close"), ("lblFavLeft", "FavoriteFragment", "ImgMenuLeft"),
					("lblAccInfoLeft", "PaymentInfoFragment", "btn_paymentClose"), ("lblVoucher", "VoucherFragment", "img_voucher_close"), ("lblNotifyLeft", "MailBoxFragment", "imgBackMailBox"), ("ln_diemhang", "CustomerGradeFragment", "btn_Close") })
				{
					p.Do("tap imgMenuLeft");
					p.Do("tap " + item);
					p.Until("fragments: " + screen);
					// The wait is only made when the first close does not reach home; if it still
					// has not, the close is tapped once more.
					if (!p.Do("tap " + back).Contains("tag=Main") && !p.Do("wait 1").Contains("tag=Main")) p.Do("tap " + back); // a web page may go back first
					p.Until("tag=Main");
				}
				p.Do("tap imgMenuLeft");
				// The badge counts the mail sent at the start.
				Assert.Contains("tv_sothongbao \"1\"", p.Screen);
			}
		}

		[Fact]
		public void BannerAndSupportOpenTheirPages()
		{
			using (var p = Home())
			{
				p.Until("ImageView banner");
				p.Do("tap banner");
				p.Until("MenuWebViewFragment");
				Assert.Contains("\"Chương trình khuyến mại\"", p.Screen);
				p.Until("Khách hàng mới nhập mã CHAOBAN");
				p.Do("tap ImgBack");
				p.Until("tag=Main");
				p.Do("tap imgMenuLeft");
				p.Do("tap lblSupportLeft");
				// The support entry opens a page served by the test server.
				p.Until(p.Url + "/introl/16-hotro-khach-hang");
				Assert.Contains("Tổng đài hỗ trợ", p.Screen);
			}
		}

		[Fact]
		public void PushNotificationsListedNewestFirst_BadgeGoesDownWhenRead()
		{
			using (var p = Home())
			{
				var ids = new[] { Order(p), Order(p) };
				// The numbers are rebuilt exactly as Order builds them.
				var no = ids.Select(id => "DH9" + id.Substring(0, 5)).ToArray();
				foreach (var (id, o) in ids.Zip(no))
				{
					p.Call("/worker/accept?order=" + id);
					p.Call("/worker/finish?order=" + id);
					p.Until(o + ": Công việc đã hoàn thành");
					// The notification's index is read from the screen, so the tap opens the one
					// for this order.
					p.Do("notification " + Regex.Match(p.Screen, @"notification \[(\d+)\] Đơn hàng " + o + ": Công việc").Groups[1].Value);
					p.Until("tag=closedOrders");
					p.Do("tap iconRegMenuLeft");
					p.Until("tag=Main");
					// The rating prompt is closed when it shows so the next loop starts on the
					// home screen.
					if (p.Screen.Contains("lblMessRater")) p.Do("back");
				}
				p.Until("tv_notify_count \"2\"");
				p.Do("tap imgNotify");
				p.Until("tag=notification");
				// The second order's number must come before the first's on the list.
				Assert.True(p.Screen.IndexOf(no[1]) < p.Screen.IndexOf(no[0]), "newest first");
				Assert.Equal(2, Regex.Matches(p.Screen, "imgMailBoxThum").Count);
				// Opening one notification marks it read: one thumbnail is left and the badge goes
				// from 2 to 1.
				p.Do("item lstNotification 0");
				p.Until("tag=closedOrders");
				p.Do("tap iconRegMenuLeft");
				p.Until("tag=notification");
				Assert.Single(Regex.Matches(p.Screen, "imgMailBoxThum"));
				p.Do("tap lbNotificationBack");
				p.Until("tag=Main");
				Assert.Contains("tv_notify_count \"1\"", p.Screen);
			}
		}

		[Fact]
		public void ProfileEditSavedOnServer_ShownAfterRestart_AddressKeptWhenNotRepicked()
		{
			using (var p = Home())
			{
				p.Do("tap imgMenuLeft");
				p.Do("tap lblProfileLeft");
				p.Until("tag=cusInfo");
				// The save icon is tapped once before editing and once more to save.
				p.Do("tap imgSaveProfilePro");
				p.Do("tap txtBirthdayPro");
				p.Do("type datePicker 1990-05-20");
				p.Do("button OK");
				p.Do("tap txtAndressPro");
				p.Until("waiting for an answer");
				// The host waits for a picked address, given as text, latitude and longitude
				// separated by bars.
				p.Do("answer 12 Nguyễn Huệ, Quận 1|10.7740|106.7030");
				p.Do("item cbGenderPro 0");
				p.Do("type txtEmailPro van.a@mail.vn");
				p.Do("tap imgSaveProfilePro");
				p.Until("Cập nhật thông tin thành công");
				var u = Me(p);
				// The gender choice 0 is stored as true and the birthday is compared by date only.
				Assert.Equal(("van.a@mail.vn", "12 Nguyễn Huệ, Quận 1", 1, true, new DateTime(1990, 5, 20)), ((string)u["Email"], (string)u["Address"], (int)u["ProvinceId"], (bool)u["Gender"], ((DateTime)u["Birthday"]).Date));
				p.Quit();
				p.Start();
				p.Until("tag=Main");
				p.Do("tap imgMenuLeft");
				p.Do("tap tv_left_name");
				p.Until("tag=cusInfo");
				// After the restart the birthday is shown as day/month/year.
				Assert.Contains("txtBirthdayPro [\"20/05/1990\"]", p.Screen);
				Assert.Contains("txtAndressPro [\"12 Nguyễn Huệ, Quận 1\"]", p.Screen);
				Assert.Contains("TextView \"Nam\"", p.Screen);
				p.Do("tap imgSaveProfilePro");
				p.Do("type txtEmailPro b@mail.vn");
				// Only the email changes; the address field is left alone and must stay as saved.
				p.Do("tap imgSaveProfilePro");
				p.Until("Cập nhật thông tin thành công");
				Assert.Equal(("b@mail.vn", "12 Nguyễn Huệ, Quận 1"), ((string)Me(p)["Email"], (string)Me(p)["Address"]));
			}
		}
	}
}
