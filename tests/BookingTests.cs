/*
 * Drives bookings end to end, each test signing in with its own mobile number. ToOrder1 reaches
 * orderService1, ToOrder2 fills the address and time and closes the voucher notice, and
 * OfferAndAccept sends the order and has the worker stub accept the newest one. LastOrder and the
 * final count read orders back from /worker/orders.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
	// Booking a home service, a voucher, note/tip/photos, a favourite worker's free slot, order again.
	public class BookingTests
	{
		/// <summary>
		/// Tomorrow is in the yyyy-MM-dd form the date picker is typed with. Place answers the
		/// address prompt with |-separated parts: the address later shown in txtWorkerAdressOrder,
		/// then two numbers.
		/// </summary>
		static readonly string Tomorrow = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd"), Place = "answer 12 Nguyễn Huệ, Quận 1, Hồ Chí Minh|10.7740|106.7030";

		// Signed in, with a 4-second search for workers (T1), on OrderService1 of "Dọn dẹp 2 giờ".
		static PhoneSession ToOrder1(string mobile)
		{
			var p = new PhoneSession();
			// If a setup step fails, the session is disposed before rethrowing. On success the
			// caller owns it and disposes it through using.
			try
			{
				p.SignIn(mobile);
				// BeanSettings is keyed by KEY, so this post replaces any earlier T1 row instead
				// of adding one.
				using (var c = new HttpClient())
					c.PostAsync(p.Url + "/admin/row?table=BeanSettings", new StringContent("{\"KEY\":\"T1\",\"VALUE\":\"4\",\"DEVICE\":1}", Encoding.UTF8, "application/json")).Wait();
				p.Do("item lstListService 0");
				Assert.Contains("Tổng vệ sinh căn hộ", p.Do("item lst_chossenParentServices 0"));
				Assert.Contains("Điều kiện", p.Do("item lst_chossenServices 0"));
				p.Do("tap btnRegNext");
				p.Until("tag=orderService1");
			}
			catch { p.Dispose(); throw; }
			return p;
		}

		static void When(PhoneSession p, string date, string time)
		{
			p.Do("tap txtWorkerIDDateOrder");
			p.Do("type datePicker " + date);
			p.Do("button OK");
			// A null time leaves the time unset, which ColectData uses to reach the time check.
			if (time == null) return;
			p.Do("tap txtWorkerIDTimeOrder");
			p.Do("type timePicker_to " + time);
			p.Do("tap btnTimeFinish");
		}

		// OrderService1 filled (tomorrow 9:00 unless the date is fixed) -> OrderService2 with the auto voucher's notice closed.
		static void ToOrder2(PhoneSession p, bool fixedDate = false)
		{
			p.Do("tap txtWorkerAdressOrder");
			p.Do(Place);
			if (!fixedDate) When(p, Tomorrow, "9:00");
			p.Do("tap btnRegNext");
			p.Until("bạn được khuyến mại");
			p.Do("button OK");
		}

		/// <summary>
		/// Store.Put appends new rows, so this is the newest order. After an accept it can be a
		/// child order added by Worker.Accept, with Status 1.
		/// </summary>
		static JObject LastOrder(PhoneSession p) => (JObject)JObject.Parse(p.Call("/worker/orders"))["data"].Last;

		static void OfferAndAccept(PhoneSession p)
		{
			p.Do("tap btnRegNext");
			p.Until("tag=waiting");
			// With no worker= parameter, Accept takes the first invited user, or else category
			// worker, who hasn't yet taken the order.
			p.Call("/worker/accept?order=" + LastOrder(p)["ID"]);
			p.Until("lblNameWorker \"Nguyễn Văn An\"", 40);
		}

		[Fact]
		public void Book_WorkerAccepts_DetailShowsTheWorker_NoneAccepts_WaitingList()
		{
			using (var p = ToOrder1("0913000001"))
			{
				ToOrder2(p);
				Assert.Contains("lblPriceServices \"160.000đ\"", p.Screen);
				Assert.Contains("lblHour \"09:00\"", p.Screen);
				// Going back with imgReg2 must keep the 9:00 chosen on orderService1.
				Assert.Contains("txtWorkerIDTimeOrder [\"9:00\"]", p.Do("tap imgReg2"));
				p.Do("tap btnRegNext");
				p.Until("bạn được khuyến mại");
				p.Do("button OK");
				OfferAndAccept(p);
				Assert.Contains("Dọn dẹp 2 giờ", p.Screen);
				Assert.Equal(1, (int)LastOrder(p)["Status"]);
				p.Do("tap imgMenuRight");
				p.Do("item lstListService 0");
				p.Do("item lst_chossenServices 0");
				p.Do("tap btnRegNext");
				ToOrder2(p);
				p.Do("tap btnRegNext");
				// No accept call follows this second booking, so it must end on the waiting list
				// within the longer wait.
				p.Until("danh sách chờ", 40);
				Assert.Contains("Đang tìm người", p.Screen);
			}
		}

		[Fact]
		public void ColectData_EachCheckShowsItsMessage()
		{
			using (var p = ToOrder1("0913000002"))
			{
				// Each check must show its message and leave the app on orderService1; Đóng closes
				// the dialog before the next field is filled.
				string Next(string message) { p.Do("tap btnRegNext"); Assert.Contains(message, p.Screen); Assert.Contains("tag=orderService1", p.Screen); return p.Do("button Đóng"); }
				p.Do("tap imgMap");
				Next("Vui lòng nhập địa chỉ");
				p.Do("tap txtWorkerAdressOrder");
				p.Do(Place);
				Next("Vui lòng chọn ngày làm việc");
				When(p, Tomorrow, null);
				Next("Vui lòng chọn giờ làm việc");
				When(p, Tomorrow, "6:00");
				When(p, DateTime.Now.ToString("yyyy-MM-dd"), null);
				// Today at 6:00 is at least 3 hours ahead only before 3:00 (at 02:30 it is 3.5
				// hours away), so the message is expected only from 3:00 on.
				if (DateTime.Now.Hour >= 3) Next("Vui lòng đặt dịch vụ trước ít nhất 3 giờ");
				When(p, Tomorrow, "9:00");
				p.Do("tap cbPeriodic");
				Next("Vui lòng chọn ngày lặp lại");
				p.Do("tap cbMon");
				Next("Vui lòng chọn ngày kết thúc");
				p.Do("tap txtWorkerIDEndDateOrder");
				p.Do("type datePicker " + Tomorrow);
				p.Do("button OK");
				// The end date equals the start date here, which must count as not after it.
				Next("Ngày kết thúc phải sau ngày bắt đầu");
			}
		}

		[Fact]
		public void Voucher_ApplyChangesThePrice_RemoveShowsItsToast()
		{
			using (var p = ToOrder1("0913000003"))
			{
				ToOrder2(p);
				Assert.Contains("lblTotalPer \"110.000\"", p.Screen);
				var autoid = Regex.Match(p.Do("tap tv_voucher"), @"autoid=(\w+)").Groups[1].Value;
				Assert.Contains("CHAOBAN - Chào bạn mới", p.Screen);
				p.ApplyVoucher(autoid, 1);
				Assert.Contains("toast: Bạn đã áp dụng mã thành công", p.Screen);
				Assert.Contains("tv_voucher \"CHAOBAN\"", p.Screen);
				// Applying CHAOBAN moves lblTotalPer from 110.000 to 140.000.
				Assert.Contains("lblTotalPer \"140.000\"", p.Screen);
				p.Do("tap tv_voucher");
				// The removeSuccess URL is typed into the web view with the same autoid to bring
				// up the removal toast.
				Assert.Contains("toast: Bạn đã hủy áp dụng mã thành công", p.Do($"type web_voucher {p.Url}/introl/removeSuccess?autoid={autoid}&ID=1"));
			}
		}

		[Fact]
		public void NoteTipAndPhotos_AreSentWithTheOrder()
		{
			using (var p = ToOrder1("0913000004"))
			{
				var png = Path.Combine(p.Dir, "room.png");
				File.WriteAllBytes(png, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg=="));
				ToOrder2(p);
				p.Do("tap txtNoteEx2");
				p.Do("type txtNoteFav Nhà có chó");
				Assert.Contains("\"20.000đ\"", p.Do("type txtnBonusCustomer 20000"));
				foreach (var source in new[] { "Chọn ảnh từ thư viện", "Chụp ảnh" })
				{
					p.Do("tap etCamera");
					p.Do("button " + source);
					p.Do("answer " + png);
				}
				Assert.Equal(2, Regex.Matches(p.Screen, "lblTitleFile").Count);
				// The service price of 160.000đ plus the 20.000đ tip gives 180.000đ.
				Assert.Contains("lblPriceServices \"180.000đ\"", p.Do("button Đồng ý"));
				p.Do("tap txtNoteEx2");
				// Editing the tip again replaces it, so the stored order must carry 35000, not
				// 20000.
				Assert.Contains("\"35.000đ\"", p.Do("type txtnBonusCustomer 35000"));
				p.Do("button Đồng ý");
				p.Do("tap btnRegNext");
				p.Until("tag=waiting");
				var o = LastOrder(p);
				Assert.Equal("Nhà có chó", (string)o["Notes"]);
				Assert.Equal(35000, (long)o["CustomerBonus"]);
				Assert.Equal(2, Directory.GetFiles(Path.Combine(p.Dir, "server", "files", "Orders", (string)o["ID"])).Length);
			}
		}

		[Fact]
		public void FavouriteWorkersFreeSlot_BooksThatWorker()
		{
			using (var p = ToOrder1("0913000005"))
			{
				ToOrder2(p);
				OfferAndAccept(p);
				p.Do("tap lnWorkerInfo");
				p.Do("tap btnFarvirite");
				p.Do("button Có");
				p.Do("tap btnCalendar");
				p.Do("tap LayoutCalendar");
				p.Do("type datePicker " + Tomorrow);
				p.Do("button OK");
				Assert.Contains("\"11:00\" <bg:transparent>", p.Screen);
				// The 11:00 and 15:00 slots differ in background, and the test books 15:00.
				Assert.Contains("\"15:00\" <bg:custom_background_calendar>", p.Screen);
				Assert.Contains("Vui lòng chọn dịch vụ và giờ làm việc", p.Do("tap btn_reg_next"));
				p.Do("button Đóng");
				p.Do("button 15:00");
				p.Do("tap LayoutCalendar"); // another day: the time picked for tomorrow is not kept
				p.Do("type datePicker " + DateTime.Now.AddDays(2).ToString("yyyy-MM-dd"));
				p.Do("button OK");
				Assert.Contains("Vui lòng chọn dịch vụ và giờ làm việc", p.Do("tap btn_reg_next"));
				p.Do("button Đóng");
				p.Do("tap LayoutCalendar");
				p.Do("type datePicker " + Tomorrow);
				p.Do("button OK");
				p.Do("button 15:00");
				p.Do("tap btn_reg_next");
				p.Do("item lst_chossenServices 0");
				p.Do("tap btnRegNext");
				Assert.Contains("txtWorkerIDTimeOrder [\"15:00\"]", p.Until("tag=orderService1"));
				// fixedDate skips When, so the date and the 15:00 carried over from the calendar
				// stay.
				ToOrder2(p, true);
				Assert.Equal(2, Regex.Matches(p.Screen, "marker ").Count);
				OfferAndAccept(p);
			}
		}

		[Fact]
		public void OrderAgain_OpensOrder1FilledFromTheOrder()
		{
			using (var p = ToOrder1("0913000006"))
			{
				ToOrder2(p);
				OfferAndAccept(p);
				p.Do("tap btnOrderMore");
				Assert.Contains("tag=orderService1", p.Screen);
				Assert.Contains("txtWorkerAdressOrder [\"12 Nguyễn Huệ, Quận 1, Hồ Chí Minh\"]", p.Screen);
				// The date is typed as yyyy-MM-dd but shown as dd/MM/yyyy.
				Assert.Contains("txtWorkerIDDateOrder [\"" + DateTime.Now.AddDays(1).ToString("dd/MM/yyyy") + "\"]", p.Screen);
				Assert.Contains("txtWorkerIDTimeOrder [\"9:00\"]", p.Screen);
			}
		}
	

		[Fact]
		public void NoTutorAccepted_Order2OffersFindAgainChangeTimeOrWaitingList()
		{
			using (var p = TutorTests.Start())
			{
				TutorTests.ToSendService(p);
				TutorTests.Send(p);
				p.Until("ChoKetNoiFragment");
				p.Do("tap relative_close");
				p.Do("item lstListService 0");
				p.Do("item lst_chossenParentServices 0");
				p.Do("item lst_chossenServices 0");
				p.Do("tap btnRegNext");
				p.Until("tag=orderService1");
				ToOrder2(p);
				// Each offer sends the order, leaves the waiting screen and must get the "Chờ
				// người làm" dialog.
				void Offer(string tap) { p.Do(tap); p.Until("tag=waiting"); p.Do("tap imgBtnBackWait"); Assert.Contains("Chờ người làm", p.Do("button OK")); }
				Offer("tap btnRegNext");
				Offer("tap btn_no");
				Assert.DoesNotContain("btn_watting", p.Do("tap btn_close"));
				Offer("tap btnRegNext");
				Assert.Contains("tag=orderService1", p.Do("tap btn_yes"));
				ToOrder2(p, true);
				Offer("tap btnRegNext");
				p.Do("tap btn_watting");
				p.Until("tag=detailServices");
				// Counts status 0 orders with ServiceCategoryId 11 in the whole store;
				// /worker/orders compares the status as a string.
				Assert.Equal(4, JObject.Parse(p.Call("/worker/orders?status=0"))["data"].Count(o => (string)o["ServiceCategoryId"] == "11"));
			}
		}
	}
}
