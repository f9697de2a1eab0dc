/*
 * Drives the customer app through a phone session and asserts on the text of its screens. Some
 * tests change server state between taps through /worker/... and /admin/... calls, or read the
 * session's server/store.json to see what the app stored.
 */
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
	// Money, vouchers, grade, mailbox and favourite workers of a signed-in customer.
	public class AccountTests
	{
		const string Mobile = TutorTests.Mobile;

		// Index of the list row that shows the text.
		static string Row(string screen, string text) =>
			Regex.Matches(screen.Substring(0, screen.IndexOf(text)), @"\[(\d+)\] ").Last().Groups[1].Value;

		/// <summary>
		/// The header shows the balance unformatted as 500000đ, while the history writes it with
		/// dot separators as 500.000, so the expected strings differ.
		/// </summary>
		[Fact]
		public void PaymentPage_ThenHistoryWithBalanceAndMonthRows()
		{
			using (var p = TutorTests.Start())
			{
				p.Do("tap imgHisCus");
				p.Until("Số dư: 500000đ");
				p.Do("tap img_paymenthistory");
				p.Until("tv_amount \"+500.000đ\"");
				Assert.Contains("lblTotalBanlance \"500.000\"", p.Screen);
				Assert.Contains("tv_Notes \"Nạp tiền\"", p.Screen);
				Assert.DoesNotContain("tv_amount", p.Do("tap imgBefore"));
			}
		}

		[Fact]
		public void VoucherList_DetailOpensInTheApp_CloseGoesBack()
		{
			using (var p = TutorTests.Start(false))
			{
				p.Do("tap imgMenuLeft");
				p.Do("tap lblVoucher");
				// Takes the URL inside the angle brackets after web_voucher, swaps voucherlist for
				// voucherdetail and adds &ID=1, then types it into the web view as if voucher 1
				// were followed.
				var url = Regex.Match(p.Until("CHAOBAN - Chào bạn mới"), @"web_voucher <([^>]+)>").Groups[1].Value.Replace("voucherlist", "voucherdetail") + "&ID=1";
				p.Do("type web_voucher " + url);
				Assert.Contains("Giảm 20.000đ cho 3 lần", p.Until("voucherdetail"));
				Assert.DoesNotContain("opened:", p.Screen);
				// The first close must return to the list page; the second leaves the voucher
				// screen for Main.
				Assert.Contains("voucherlist", p.Do("tap img_voucher_close"));
				p.Do("tap img_voucher_close");
				p.Until("tag=Main");
			}
		}

		[Fact]
		public void Grade_PointsAndFinishedOrders_RedeemOpensVouchers()
		{
			using (var p = TutorTests.Start())
			{
				var child = TutorTests.ToChat(p);
				p.Do("tap relative_Chat_Close");
				// The finish call sets the child order to status 4 and queues push 412, whose
				// message the next wait looks for.
				p.Call("/worker/finish?order=" + child);
				p.Until("Công việc đã hoàn thành");
				p.Do("tap imgMenuLeft");
				p.Do("tap ln_diemhang");
				p.Until("lblServicesName \"Gia sư Toán\"");
				Assert.Contains("txt_grade_vn \"Thành viên\"", p.Screen);
				Assert.Contains("txt_grade_en \"Member\"", p.Screen);
				Assert.Contains("lblTotalNew \"200.000đ\"", p.Screen);
				p.Do("tap BT_doidiem");
				p.Until("voucherlist");
			}
		}

		[Fact]
		public void Mailbox_GiftOpensItsVoucher_NoticeOpensItsContent()
		{
			using (var p = TutorTests.Start(false))
			{
				// Both mails go through Worker.Mail with category 2. The second also carries
				// VoucherId 1, which its push uses as ItemId.
				p.Call("/worker/mail?user=" + Mobile + "&subject=Chào mừng&content=Cảm ơn bạn");
				p.Call("/worker/mail?user=" + Mobile + "&subject=Quà tặng&content=Tặng bạn mã&voucher=1");
				p.Do("wait 4");
				p.Quit();
				p.Start();
				p.Until("tag=Main");
				Assert.Contains("tv_sothongbao \"2\"", p.Do("tap imgMenuLeft"));
				p.Do("tap lblNotifyLeft");
				// Row takes the last "[n] " marker before the first match of the text, so a screen
				// "... [0] ... [1] lbMailBoxSubject "Quà tặng"" gives 1.
				p.Do("item lstMailBox " + Row(p.Until("lbMailBoxSubject \"Quà tặng\""), "Quà tặng"));
				p.Until("voucherdetail?autoid=");
				Assert.Contains("&ID=1>", p.Screen);
				p.Do("tap img_voucher_close");
				p.Do("item lstMailBox " + Row(p.Until("MailBoxFragment"), "Chào mừng"));
				p.Until("webViewMailDetail <data:> Cảm ơn bạn");
				p.Quit();
				p.Start();
				p.Until("tag=Main");
				Assert.DoesNotContain("tv_sothongbao", p.Do("tap imgMenuLeft")); // both mails read
				// The two rows were written by the /worker/mail calls above, so this checks that
				// the read state of both reached the server.
				Assert.All(JObject.Parse(File.ReadAllText(Path.Combine(p.Dir, "server", "store.json")))["BeanMailbox"], m => Assert.True((bool)m["FlgRead"]));
			}
		}

		[Fact]
		public void Favourites_FromServer_TabFilters_RowOpensProfile()
		{
			using (var p = TutorTests.Start(false))
			{
				var me = (string)JObject.Parse(File.ReadAllText(Path.Combine(p.Dir, "server", "store.json")))["BeanUser"].First(u => (string)u["Mobile"] == Mobile)["ID"];
				// Each row is put by its ID through /admin/row. For w = 1 the FavoriteId ends in
				// 000000000001, and UserId is the ID read from store.json above.
				using (var c = new HttpClient())
					foreach (var (w, name, cates) in new[] { (1, "Nguyễn Văn An", "11,12"), (4, "Phạm Thu Dung", "51,52") })
						c.PostAsync(p.Url + "/admin/row?table=BeanFavorite", new StringContent(new JObject { ["ID"] = "f" + w, ["UserId"] = me, ["FavoriteId"] = "6f1c2a10-0000-4000-8000-00000000000" + w,
							["WorkerName"] = name, ["ServiceCates"] = cates, ["FlgDel"] = false }.ToString(), Encoding.UTF8, "application/json")).Wait();
				p.Do("tap imgLove");
				p.Until("Phạm Thu Dung");
				Assert.Contains("Nguyễn Văn An", p.Screen);
				// Tab 3 must hide Nguyễn Văn An, whose ServiceCates are 11,12, which leaves Phạm
				// Thu Dung as row 0.
				Assert.DoesNotContain("Nguyễn Văn An", p.Do("item tab_layout 3"));
				p.Do("item lstFarvorite 0");
				p.Until("txtFullnameWorker \"Phạm Thu Dung\"");
			}
		}
	}
}
