/*
 * The tests cover an order in progress: detail, calling, cancelling, cancelling while waiting,
 * favourites and the worker profile. Book signs in and drives the booking screens with a list of
 * commands, putting any extra commands before the number of persons, then returns the last order
 * on the server. OpenCard restarts the app and opens the home card's order. Accepted chains Book,
 * one accept per worker and OpenCard, and returns the detail screen. Put clones a booked order
 * into a new row with other fields, which gives car and tutor orders without their booking
 * screens. Orders and Store read the server's state for the checks.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
	// An order in progress: detail, call, cancel, cancel while waiting, favourites, worker profile.
	public class OrderTests
	{
		/// <summary>
		/// Passed as the worker parameter, so tests with two persons know which worker is on which
		/// page.
		/// </summary>
		const string W1 = "6f1c2a10-0000-4000-8000-000000000001", W2 = "6f1c2a10-0000-4000-8000-000000000002";

		// Signs in, books "Dọn dẹp 2 giờ" (2 days ahead, 15:30) through the booking screens and returns the order.
		internal static JObject Book(PhoneSession p, string mobile, int persons = 1, params string[] extra)
		{
			// SignIn runs first, so Book can be called only once per session.
			p.SignIn(mobile);
			foreach (var c in new[] { "item lstListService 0", "item lst_chossenServices 0", "tap btnRegNext", "tap txtWorkerIDDateOrder",
				"type datePicker " + DateTime.Today.AddDays(2).ToString("yyyy-MM-dd"), "button OK", "tap txtWorkerIDTimeOrder", "type timePicker_to 9:00", "tap btnTimeFinish" }
				.Concat(extra).Concat(new[] { "item cbPerNumOrder " + (persons - 1), "tap btnRegNext" }))
				p.Do(c);
			// A thank-you dialog may appear on this step; OK closes it before continuing.
			if (p.Until("tag=orderService2").Contains("Cám ơn bạn đã tin tưởng")) p.Do("button OK");
			p.Do("tap btnRegNext");
			p.Until("tag=waiting");
			// Returns the last order on the server's list.
			return Orders(p).Last();
		}

		internal static JObject[] Orders(PhoneSession p) => JObject.Parse(p.Call("/worker/orders"))["data"].Cast<JObject>().ToArray();

		// Restarts the app (the waiting screen stays) and taps the home card's order.
		internal static void OpenCard(PhoneSession p)
		{
			p.Quit();
			p.Start();
			p.Until("tag=Main");
			p.Do("tap swipe_layout_mainmenu");
			p.Until("layoutWork");
			p.Do("tap layoutWork");
		}

		static string Accepted(PhoneSession p, string mobile, params string[] workers)
		{
			// One person per worker, so each worker fills one place.
			var id = (string)Book(p, mobile, workers.Length)["ID"];
			foreach (var w in workers) p.Call("/worker/accept?order=" + id + "&worker=" + w);
			OpenCard(p);
			return p.Until("tag=detailServices");
		}

		[Fact]
		public void AcceptedOrder_DetailWithWorkerAndPriceBreakdown()
		{
			using (var p = new PhoneSession())
			{
				var s = Accepted(p, "0919000020", W1);
				Assert.Contains("lblNameWorker \"Nguyễn Văn An\"", p.Until("RatingBar ratingbarDetail 4.5/5"));
				Assert.Contains("lblPriceServicesX \"160.000đ\"", s);
				Assert.Contains("marker Nguyễn Văn An", p.Until("polyline"));
				Assert.Contains("lblTotalFinalPerP \"160.000đ\"", p.Do("tap txtAddress"));
				Assert.Contains("Phí quản lý", p.Do("tap btnXShareUser"));
			}
		}

		[Fact]
		public void TwoWorkers_PagerWithBoth()
		{
			using (var p = new PhoneSession())
			{
				Assert.Contains("pagerMultiPerson page 1/2", Accepted(p, "0919000120", W1, W2));
				Assert.Contains("LblNameWorkerM \"Trần Thị Bình\"", p.Do("item pagerMultiPerson 1"));
				Assert.Contains("DIAL tel:0901000002", p.Do("tap btnCallWorker"));
			}
		}

		[Fact]
		public void ThreeWorkers_TwoTook_WaitingDetailMarksBoth()
		{
			using (var p = new PhoneSession())
			{
				// Three places and two accepts: the order is still waiting, yet the map marks both
				// workers.
				var id = (string)Book(p, "0919000124", 3)["ID"];
				foreach (var w in new[] { W1, W2 }) p.Call("/worker/accept?order=" + id + "&worker=" + w);
				OpenCard(p);
				p.Until("tag=detailServices");
				Assert.Contains("marker Trần Thị Bình", p.Until("marker Nguyễn Văn An"));
			}
		}

		[Fact]
		public void CallWorker_Dials()
		{
			using (var p = new PhoneSession())
			{
				Accepted(p, "0919000021", W1);
				Assert.Contains("DIAL tel:0901000001", p.Do("tap btnCallWorker"));
			}
		}

		[Fact]
		public void Cancel_EmptyReasonRefused_ThenCancelledWithFee()
		{
			using (var p = new PhoneSession())
			{
				Accepted(p, "0919000022", W1);
				// Opening the cancel form shows a charge of 0đ.
				Assert.Contains("lblChargeCancel \"0đ\"", p.Do("tap btnCancelOrder"));
				Assert.Contains("Lý do hủy", p.Do("tap btnSendCancel"));
				p.Do("button Đóng");
				p.Do("type txtContentCancel Bận việc");
				p.Do("tap btnSendCancel");
				Assert.Contains("tag=Main", p.Until("Bạn đã hủy dịch vụ thành công."));
				// Every stored order must be cancelled, Status -1.
				Assert.All(Orders(p), o => Assert.Equal(-1, (int)o["Status"]));
			}
		}

		[Fact]
		public void PeriodicOrder_CancelAllSessions()
		{
			using (var p = new PhoneSession())
			{
				// Start 2 days ahead and end 4 days ahead with every day ticked give the days 2, 3
				// and 4, so cancelling all counts 3.
				var id = (string)Book(p, "0919000122", 1, "tap cbPeriodic", "tap cbMon", "tap cbTue", "tap cbWeb", "tap cbThu", "tap cbFri", "tap cbSat", "tap cbSun",
					"tap txtWorkerIDEndDateOrder", "type datePicker " + DateTime.Today.AddDays(4).ToString("yyyy-MM-dd"), "button OK")["ID"];
				p.Call("/worker/accept?order=" + id);
				OpenCard(p);
				p.Until("tag=detailServices");
				p.Do("tap btnCancelOrder");
				Assert.Contains("Số đơn hủy: 3", p.Do("tap cbDelAll"));
				p.Do("type txtContentCancel Chuyển nhà");
				p.Do("tap btnSendCancel");
				p.Until("Bạn đã hủy dịch vụ thành công.");
				Assert.All(Orders(p), o => Assert.Equal(-1, (int)o["Status"]));
			}
		}

		[Fact]
		public void PeriodicOrder_ParentNotStored_CancelAllCountsSessions()
		{
			using (var p = new PhoneSession())
			{
				var id = (string)Book(p, "0919000125", 1, "tap cbPeriodic", "tap cbMon", "tap cbTue", "tap cbWeb", "tap cbThu", "tap cbFri", "tap cbSat", "tap cbSun",
					"tap txtWorkerIDEndDateOrder", "type datePicker " + DateTime.Today.AddDays(4).ToString("yyyy-MM-dd"), "button OK")["ID"];
				p.Call("/worker/accept?order=" + id);
				// Deleting the booked order itself leaves only its sessions, yet cancelling all
				// still counts 3.
				p.Call("/admin/delete?table=BeanOrder&key=" + id);
				OpenCard(p);
				p.Until("tag=detailServices");
				p.Do("tap btnCancelOrder");
				Assert.Contains("Số đơn hủy: 3", p.Do("tap cbDelAll"));
			}
		}

		[Fact]
		public void WaitingOrder_CancelledFromDetail()
		{
			using (var p = new PhoneSession())
			{
				Book(p, "0919000023");
				OpenCard(p);
				// The waiting screen is closed before the cancel button is reached.
				p.Until("imgClose");
				p.Do("tap imgClose");
				Assert.Contains("Bạn thực sự muốn hủy đơn hàng này?", p.Do("tap btnCancelOrderWaiting"));
				p.Do("button Có");
				p.Until("tag=Main");
				// A waiting order cancelled here is removed entirely, where an accepted one stays
				// with Status -1.
				Assert.Empty(Orders(p));
			}
		}

		[Fact]
		public void WaitingCarAndTutorOrders_Cancelled()
		{
			using (var p = new PhoneSession())
			{
				var o = Book(p, "0919000123");
				// The booked row is replaced by a car row, so the home card opens the car detail
				// screen.
				p.Call("/admin/delete?table=BeanOrder&key=" + o["ID"]);
				Put(p, o, new JObject { ["ID"] = "car-1", ["IsCar"] = true, ["ServiceId"] = 1, ["ServiceCategoryId"] = "62", ["CarAddress"] = "Chợ Đà Lạt", ["CarAdLat"] = 11.94, ["CarAdLong"] = 108.43 });
				OpenCard(p);
				p.Until("tag=CarDetailService");
				p.Do("tap linear_huy0");
				p.Do("button Có");
				p.Until("tag=Main");
				// A second clone becomes a tutor order with one attached file.
				Put(p, o, new JObject { ["ID"] = "tutor-1", ["ServiceId"] = 501, ["ServiceCategoryId"] = "51", ["Files"] = "[{\"Path\":\"\\\\Data\\\\Adv\\\\1.png\"}]" });
				OpenCard(p);
				p.Until("tag=choketnoi");
				p.Do("tap img_huy");
				p.Until("tag=Main");
				Assert.Empty(Orders(p));
			}
		}

		// A waiting order of the same customer, from a booked one with other fields.
		static void Put(PhoneSession p, JObject o, JObject fields)
		{
			// Cloning leaves the booked order unchanged, and Merge writes the new ID and fields
			// over the clone.
			var row = (JObject)o.DeepClone();
			row.Merge(fields);
			using (var c = new HttpClient())
				c.PostAsync(p.Url + "/admin/row?table=BeanOrder", new StringContent(row.ToString(), Encoding.UTF8, "application/json")).Wait();
		}

		[Fact]
		public void Favourite_AddedOnDetail_RemovedOnProfile()
		{
			using (var p = new PhoneSession())
			{
				Accepted(p, "0919000024", W1);
				Assert.Contains("Thêm nhân viên này vào danh sách yêu thích?", p.Do("tap lnCountLoveO"));
				p.Do("button Có");
				Assert.Contains("lblCountLove \"1\"", p.Until("iconfavouritey"));
				// Adding a favourite stores FlgDel false; removing it sets FlgDel true.
				Assert.Contains("\"FlgDel\": false", Store(p));
				p.Do("tap lnWorkerInfo");
				Assert.Contains("Bỏ nhân viên này khỏi danh sách yêu thích?", p.Until("lblFav \"Bỏ ưa thích\"") + p.Do("tap btnFarvirite"));
				p.Do("button Có");
				Assert.Contains("lblLoveCountProD \"0\"", p.Until("lblFav \"Ưa thích\""));
				Assert.Contains("\"FlgDel\": true", Store(p));
				// Adding again from the profile brings the count back to 1.
				p.Do("tap btnFarvirite");
				p.Do("button Có");
				Assert.Contains("lblLoveCountProD \"1\"", p.Until("lblFav \"Bỏ ưa thích\""));
			}
		}

		static string Store(PhoneSession p) => File.ReadAllText(Path.Combine(p.Dir, "server", "store.json"));

		[Fact]
		public void WorkerProfile_DetailsAndServices()
		{
			using (var p = new PhoneSession())
			{
				Accepted(p, "0919000025", W1);
				p.Do("tap lnWorkerInfo");
				var s = p.Until("tag=profileWorker");
				// The profile shows the worker's phone with its last digits masked.
				Assert.Contains("txtPhoneProW [\"090100****\"]", s);
				Assert.Contains("txtInfProW [\"021111111\"]", s);
				Assert.Contains("txtHometownWorker [\"Long An\"]", s);
				Assert.Contains("txtServiceProW [\"Dọn dẹp theo giờ, Tổng vệ sinh\"]", p.Until("Tổng vệ sinh"));
				// The avatar is shown as a loaded bitmap.
				Assert.Contains("imgAvatarW <bitmap", s);
			}
		}
	}
}
