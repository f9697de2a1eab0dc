/*
 * The tests check the history screens of an order that a worker has taken and then finished or
 * cancelled. History books through OrderTests.Book and ends the order through the worker
 * endpoints. It then restarts the app so the home screen reloads, dismisses a rating prompt if one
 * shows, and opens the done tab. Store reads the server's store.json directly, so complaints can
 * be checked as the server saved them. Each test uses its own session, and Book signs in, so each
 * session books only once.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
	// Order history, a finished or cancelled order, rating a worker, complaints.
	public class HistoryTests
	{
		// Books an order, has a worker take it and then finish (or cancel) it, and opens the history's done tab.
		static string History(PhoneSession p, string mobile, string end = "finish")
		{
			// Book begins with SignIn, so the session must still be on the welcome screen.
			var id = (string)OrderTests.Book(p, mobile)["ID"];
			p.Call("/worker/accept?order=" + id);
			// The end becomes the endpoint name, either /worker/finish or /worker/cancel.
			p.Call("/worker/" + end + "?order=" + id);
			// Quit and Start reuse the same files folder, so the app reloads as after a phone
			// restart and sees the new status.
			p.Quit();
			p.Start();
			p.Until("tag=Main");
			// The menu tap may bring up the rating prompt; back closes it so the account tap
			// reaches history.
			if (p.Do("tap swipe_layout_mainmenu").Contains("btnSendRate")) p.Do("back");
			p.Do("tap imgAccountCus");
			p.Until("tag=Historynew");
			return p.Do("tap relative_dahoanthanh");
		}

		static string Store(PhoneSession p) => File.ReadAllText(Path.Combine(p.Dir, "server", "store.json"));

		[Fact]
		public void History_DoneTabAndCategoryChips()
		{
			using (var p = new PhoneSession())
			{
				History(p, "0919000026");
				Assert.Contains("tv_price \"160.000đ\"", p.Until("tv_status \"Hoàn thành\""));
				// The only order is finished, so the waiting tab lists no status.
				Assert.DoesNotContain("tv_status", p.Do("tap relative_chothuchien"));
				p.Do("tap relative_dahoanthanh");
				// Chip 1 filters the finished order out and chip 0 shows it again.
				Assert.DoesNotContain("tv_status", p.Do("tap tv_mess[1]"));
				Assert.Contains("tv_status \"Hoàn thành\"", p.Do("tap tv_mess[0]"));
				Assert.Contains("tag=closedOrders", p.Do("item lv_his 0"));
				// The worker's heart: add, then remove, counts from the shown number.
				p.Do("tap btnCountLoveC");
				p.Do("button Có");
				// The heart goes from 0 to 1 with the full icon, then back to 0 with the empty
				// one.
				Assert.Contains("lblCountLoveC \"1\"", p.Until("icon_heart_full"));
				p.Do("tap btnCountLoveC");
				p.Do("button Có");
				Assert.Contains("lblCountLoveC \"0\"", p.Until("icon_heart_empty"));
			}
		}

		[Fact]
		public void PeriodicOrder_SubOrdersOpenDetail()
		{
			using (var p = new PhoneSession())
			{
				// Every weekday is ticked and the end date is 3 days ahead, so the periodic order
				// has sub-orders.
				var id = (string)OrderTests.Book(p, "0919000126", 1, "tap cbPeriodic", "tap cbMon", "tap cbTue", "tap cbWeb", "tap cbThu", "tap cbFri", "tap cbSat", "tap cbSun",
					"tap txtWorkerIDEndDateOrder", "type datePicker " + System.DateTime.Today.AddDays(3).ToString("yyyy-MM-dd"), "button OK")["ID"];
				// Only accepted, not finished, so the order is still open in history.
				p.Call("/worker/accept?order=" + id);
				p.Quit();
				p.Start();
				p.Until("tag=Main");
				p.Do("tap swipe_layout_mainmenu");
				p.Do("tap imgAccountCus");
				Assert.Contains("tv_periodic \"Định kỳ", p.Until("tv_periodic_date"));
				Assert.Contains("lblTotalH \"160.000đ\"", p.Do("item lv_his 0"));
				// The second sub-order opens a detail screen whose right menu icon is the back
				// icon.
				p.Do("item listSupHistory 1");
				Assert.Contains("imgMenuRight <res:back>", p.Until("tag=detailServices"));
			}
		}

		[Fact]
		public void TwoWorkers_ClosedOrderPager()
		{
			using (var p = new PhoneSession())
			{
				var id = (string)OrderTests.Book(p, "0919000127", 2)["ID"];
				// Both workers accept one two-person order, giving the closed-order pager two
				// pages.
				foreach (var w in new[] { "1", "2" }) p.Call("/worker/accept?order=" + id + "&worker=6f1c2a10-0000-4000-8000-00000000000" + w);
				p.Call("/worker/finish?order=" + id);
				p.Quit();
				p.Start();
				p.Until("tag=Main");
				if (p.Do("tap swipe_layout_mainmenu").Contains("btnSendRate")) p.Do("back");
				p.Do("tap imgAccountCus");
				p.Do("tap relative_dahoanthanh");
				Assert.Contains("pagerService page 1/2", p.Do("item lv_his 0"));
				// Page 1 is the second worker's page.
				Assert.Contains("LblNameWorkerM \"Trần Thị Bình\"", p.Do("item pagerService 1"));
				// Her heart: add, then remove, counts from the shown number.
				p.Do("tap btnCountLoveM");
				p.Do("button Có");
				Assert.Contains("LblCountLoveM \"1\"", p.Until("<res:nowork>"));
				p.Do("tap btnCountLoveM");
				p.Do("button Có");
				Assert.Contains("LblCountLoveM \"0\"", p.Until("<res:work>"));
			}
		}

		[Fact]
		public void CancelledByWorker_ClosedOrderAndBreakdown()
		{
			using (var p = new PhoneSession())
			{
				// The worker cancels instead of finishing, so the closed order shows the cancelled
				// status.
				History(p, "0919000027", "cancel");
				var s = p.Do("item lv_his 0");
				Assert.Contains("lblNameWorkerC \"Nguyễn Văn An\"", s);
				Assert.Contains("lblStatusOrderDetailC \"Đã hủy\"", s);
				// Tapping the status opens the price breakdown with the full 160.000.
				Assert.Contains("lblTotalPerP \"160.000\"", p.Do("tap lblProccessStatusC"));
			}
		}

		[Fact]
		public void HomePrompt_ZeroStarsRefused_RatingReachesServer()
		{
			using (var p = new PhoneSession())
			{
				var id = (string)OrderTests.Book(p, "0919000028")["ID"];
				p.Call("/worker/accept?order=" + id);
				p.Call("/worker/finish?order=" + id);
				for (var i = 0; i < 2; i++)
				{
					p.Quit();
					p.Start();
					p.Until("tag=Main");
					p.Do("tap swipe_layout_mainmenu");
				}
				Assert.Contains("Nguyễn Văn An cung cấp dịch vụ cho bạn như thế nào?", p.Until("btnSendRate"));
				p.Do("tap btnSendRate");
				// The like button on and off again: back to the worker's count.
				Assert.Contains("tv_like \"0\"", p.Until("tv_addlike \"THÊM VÀO ƯA THÍCH\""));
				Assert.Contains("tv_like \"1\"", p.Do("tap linear_addlike"));
				Assert.Contains("tv_like \"0\"", p.Do("tap linear_addlike"));
				// Sending with no stars is refused.
				Assert.Contains("Vui lòng chọn số sao", p.Do("tap tv_gui"));
				p.Do("button Đóng");
				p.Do("type rating_big 4");
				p.Do("type edt_note Làm rất sạch");
				p.Do("tap tv_gui");
				// The cast to int? lets orders without a rating compare as false, so Single finds
				// exactly the one rated order.
				var o = OrderTests.Orders(p).Single(x => (int?)x["WorkerRateNum"] > 0);
				// Four stars are stored as 8.
				Assert.Equal(8, (int)o["WorkerRateNum"]);
				Assert.Equal("Làm rất sạch", (string)o["WorkerRateText"]);
			}
		}

		[Fact]
		public void Complaints_DirectAndWithText_ReachServer()
		{
			using (var p = new PhoneSession())
			{
				History(p, "0919000029");
				p.Do("item lv_his 0");
				p.Do("tap layoutComplainC");
				// The first preset complaint is sent at once; the other one needs the typed text.
				Assert.Contains("Thành công", p.Do("tap compant_service_lunch_1"));
				p.Do("button Đóng");
				p.Do("tap layoutComplainC");
				p.Do("tap compant_service_lunch");
				p.Do("type edt_note Nhân viên đến muộn");
				Assert.Contains("Thành công", p.Do("tap tv_gui"));
				var store = Store(p);
				// The store must hold the complaint title with the order number, the preset reason
				// and the typed text.
				Assert.Contains("Khiếu nại (#DH000001-1)", store);
				Assert.Contains("Nhân viên không đến làm nhưng vẫn báo hoàn thành", store);
				Assert.Contains("Nhân viên đến muộn", store);
			}
		}
	}
}
