/*
 * The tests book car rides through a PhoneSession and check both the app's screens and the
 * server's order list. Ride signs in a customer tied to the tile and reaches the fare screen. Book
 * taps the book button there and returns the ID of the last waiting order on the server. Accepted
 * accepts that order through the worker endpoint and waits for the driver card. Server-side events
 * (accept, finish, top-up) go through Call, while the app is checked through Screen, Until or the
 * text Do returns. Each test disposes its session, which stops the app process and the server and
 * deletes the temporary folder.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
	// Car rides booked, changed, paid, followed, cancelled and reviewed from MainActivity on the phone host.
	public class CarTests
	{
		// Signs in, opens car tile n (3 long-distance, 4 airport, 5 city) and picks the drop-off: typed (geocoding list) or, for the airport, the first station.
		static PhoneSession Ride(int tile, string to)
		{
			var p = new PhoneSession();
			// The number is built from the tile, so each tile signs in its own customer; tile 4
			// gives 0907000411, the user the top-up call tops up.
			p.SignIn("0907000" + tile + "11");
			p.Do("item lstListService " + tile);
			p.Until("tag=CarChooseAdressB1");
			p.Do("tap linear_chooseto");
			// With a null drop-off nothing is typed, and the first entry of the list as it opens
			// is picked.
			if (to != null) p.Do("type edt_to " + to);
			p.Until("tv_CarItemListPlace_Name");
			p.Do("item lv 0");
			return p;
		}

		/// <summary>
		/// Waits for the fare before tapping book, so the tap never lands on a screen that is still
		/// loading.
		/// </summary>
		static string Book(PhoneSession p)
		{
			p.Until("90.000đ");
			p.Do("tap tv_datxe");
			p.Until("tag=WaitingCar");
			// Takes the last Status 0 order in the list's order; Last throws, failing the test, if
			// the server lists no waiting order.
			return (string)JObject.Parse(p.Call("/worker/orders"))["data"].Last(o => (int)o["Status"] == 0)["ID"];
		}

		static string Accepted(PhoneSession p)
		{
			var id = Book(p);
			p.Call("/worker/accept?order=" + id);
			p.Until("tv_bienso \"51A-123.45\"", 40);
			return id;
		}

		[Fact]
		public void BooksALaterCityRide_NoDriverGoesToTheWaitingList()
		{
			using (var p = Ride(5, "Bến xe Miền Đông"))
			{
				p.Until("90.000đ");
				p.Do("tap linear_timedi");
				// Tomorrow's date keeps the 09:30 pickup in the future whenever the test runs,
				// unlike the 00:00 of the past-time test.
				p.Do("type datePicker " + System.DateTime.Today.AddDays(1).ToString("yyyy-MM-dd"));
				p.Do("type timePicker 09:30");
				p.Do("tap tv_chon");
				p.Do("item recycle 0");
				var id = Book(p);
				// The stored order keeps the tile's number as its ServiceId.
				Assert.Equal(5, (int)JObject.Parse(p.Call("/worker/orders"))["data"].Single(o => (string)o["ID"] == id)["ServiceId"]); // route "Quận 1 - Bến xe Miền Đông"
				// No accept call is made, so the app reaches its no-driver message on its own; 40
				// seconds are allowed for it.
				p.Until("Rất tiếc chưa có tài xế nhận chuyến xe", 40);
				p.Do("tap set_tv_pop_manhinh");
				p.Until("tv_title \"Đang tìm xe\"");
				Assert.Contains("tv_to \"292 Đinh Bộ Lĩnh, Bình Thạnh, Hồ Chí Minh\"", p.Screen);
			}
		}

		[Fact]
		public void RouteNotServed_IsRefused()
		{
			using (var p = Ride(3, "Landmark"))
			{
				p.Until("Tuyến đường bạn chọn không có sẵn");
				p.Do("button Đồng ý");
				p.Do("tap img_back"); // back on B1: pickup in tv_from, drop-off in tv_to
				Assert.Contains("tv_from \"Công trường Lam Sơn, Quận 1, Hồ Chí Minh\"", p.Screen);
				Assert.Contains("tv_to \"720A Điện Biên Phủ, Bình Thạnh, Hồ Chí Minh\"", p.Screen);
			}
		}

		[Fact]
		public void PickupTimeInThePast_IsRefused()
		{
			using (var p = Ride(5, "Bến xe Miền Đông"))
			{
				p.Until("90.000đ");
				p.Do("tap linear_timedi");
				// Only the time is set and the date stays today, so 00:00 is earlier than now and
				// the choice is refused.
				p.Do("type timePicker 00:00");
				Assert.Contains("toast: Thời gian đi phải lớn hơn thời gian hiện tại", p.Do("tap tv_chon"));
			}
		}

		[Fact]
		public void Voucher_TakesItsValueOffTheFare()
		{
			using (var p = Ride(4, null))
			{
				p.Until("150.000đ");
				// The screen returned by the voucher tap carries the autoid of the voucher page;
				// ApplyVoucher opens voucher 1's detail there and follows its apply link.
				p.ApplyVoucher(System.Text.RegularExpressions.Regex.Match(p.Do("tap linear_voucher"), @"autoid=(\w+)").Groups[1].Value, 1);
				p.Until("tv_voucher \"CHAOBAN\"");
				// The fare line still shows 150.000đ; the 20.000đ off appears only in the info
				// breakdown as 130.000đ.
				p.Until("150.000đ");
				Assert.Contains("tt \"130.000đ\"", p.Do("tap img_CarItemServiceCar_Info"));
			}
		}

		[Fact]
		public void ChangesThePickupFromTheRideScreen()
		{
			using (var p = Ride(5, "Bến xe Miền Đông"))
			{
				p.Until("90.000đ");
				p.Do("tap linear_from");
				p.Until("tag=CarChooseAdress,");
				// The name is typed in two steps, and the result list is awaited only after the
				// full name.
				p.Do("type r_carmove_edt_from Chợ");
				p.Do("type r_carmove_edt_from Chợ Bến Thành");
				p.Until("tv_CarItemListPlace_Name \"Chợ Bến Thành\"");
				p.Do("item r_placeAC_lv_searchresults 0");
				p.Until("tv_from \"Lê Lợi, Phường Bến Thành, Quận 1, Hồ Chí Minh\"");
				Assert.Contains("tag=CarOrderService", p.Screen);
			}
		}

		[Fact]
		public void AlnefenPay_NeedsBalance_GivesItsDiscount_AndTopUpOpensPayment()
		{
			using (var p = Ride(4, null))
			{
				p.Until("150.000đ");
				p.Do("tap linear_thahtoan");
				// With a zero balance the wallet choice is refused by a toast.
				Assert.Contains("toast: Tiền trong tài khoản AlneFen không đủ!", p.Do("tap relayokiafpay"));
				p.Do("tap tv_chon");
				// Tops up tile 4's customer with 500.000đ, so the second wallet choice is
				// accepted.
				p.Call("/worker/topup?user=0907000411&amount=500000");
				p.Do("tap linear_thahtoan");
				p.Until("tv_okiafpay \"500.000đ\"");
				p.Do("tap relayokiafpay");
				p.Do("tap tv_chon");
				Assert.Contains("giamgia \"-8.000\"", p.Do("tap img_CarItemServiceCar_Info"));
				p.Do("tap close");
				p.Do("tap linear_thahtoan");
				p.Do("tap tv_nap");
				p.Until("tag=payment");
			}
		}

		[Fact]
		public void FollowsTheRide_DialsDriverAndSos_CancelNeedsAReason()
		{
			using (var p = Ride(5, "Bến xe Miền Đông"))
			{
				Accepted(p);
				Assert.Contains("tv_name \"Hoàng Văn Em\"", p.Screen);
				Assert.Contains("tel:0901000005", p.Do("tap linear_call"));
				Assert.Contains("tel:00000000", p.Do("tap linear_sos0"));
				p.Do("tap linear_huy0");
				p.Do("button Có");
				// Sending without a reason opens a dialog asking for one instead of cancelling.
				Assert.Contains("Lý do hủy", p.Do("tap btnSendCancel"));
				p.Do("button Đóng");
				p.Do("type txtContentCancel Đổi kế hoạch");
				p.Do("tap btnSendCancel");
				p.Until("tag=Main");
				// A cancelled ride is stored with Status -1.
				Assert.Contains("\"Status\":-1", p.Call("/worker/orders"));
			}
		}

		[Fact]
		public void FinishedRide_RatingZeroRefused_RatingSaved()
		{
			using (var p = Ride(5, "Bến xe Miền Đông"))
			{
				var id = Accepted(p);
				// The driver screen is left before the finish call.
				p.Do("tap img_back");
				p.Call("/worker/finish?order=" + id);
				p.Until("Công việc đã hoàn thành");
				p.Do("notification 1");
				p.Until("tag=CarDetailService");
				Assert.Contains("Vui lòng chọn số sao", p.Do("tap tv_gui"));
				p.Do("button Đóng");
				p.Do("type rating_danhgia 4");
				p.Do("type edt_note Tài xế tốt");
				p.Do("tap tv_gui");
				// Four stars are stored as WorkerRateNum 8, twice the stars, as the history rating
				// test also expects.
				Assert.Contains("\"WorkerRateNum\":8", p.Call("/worker/orders"));
				p.Until("tag=Main");
				// After the wait the home screen must not show the rating prompt again for a ride
				// already rated.
				p.Do("wait 3");
				Assert.DoesNotContain("lblMessRater", p.Screen);
			}
		}
	}
}
