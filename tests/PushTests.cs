/*
 * Drives a simulated phone through a booking, then calls the server's worker endpoints (accept,
 * cancel, finish, chat, promotion, push) to send pushes. Each test waits for the notification on
 * the screen, taps it and checks which screen opens. Book makes the order through the app's own
 * booking screens. Order posts a row straight to the server's store through the admin endpoint and
 * has a worker accept it. Tap finds a notification's index in the screen dump by its text. Each
 * test uses its own mobile number and its own PhoneSession, disposed at the end.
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
	// Pushes from the server's worker-side calls reach the phone as notifications; a tap opens their screen.
	public class PushTests
	{
		// Signs in, books a 2-hour cleaning through the booking screens, comes back home; returns the order's ID.
		static string Book(PhoneSession phone, string mobile)
		{
			phone.SignIn(mobile);
			// Picks the first service and the first chosen service, then a date three days ahead
			// in yyyy-MM-dd form, confirms it and sets the time.
			foreach (var c in new[] { "item lstListService 0", "item lst_chossenServices 0", "tap btnRegNext", "tap txtWorkerIDDateOrder",
				"type datePicker " + DateTime.Today.AddDays(3).ToString("yyyy-MM-dd"), "button OK", "tap txtWorkerIDTimeOrder", "tap btnTimeFinish" })
				phone.Do(c);
			// Waits until the screen dump shows the address field with a value beginning as given,
			// so next is pressed only once that field is filled.
			phone.Until("txtWorkerAdressOrder [\"C");
			phone.Do("tap btnRegNext");
			phone.Until("Số lượt còn lại");
			phone.Do("button OK");
			phone.Do("tap btnRegNext");
			// Sending the order leads to the waiting screen. Backing out of it brings the same
			// count dialog back, which is dismissed before the four back taps to home.
			phone.Until("tag=waiting");
			phone.Do("tap imgBtnBackWait");
			phone.Until("Số lượt còn lại");
			foreach (var c in new[] { "button OK", "tap imgReg2", "tap imgBackOrder", "tap imgBackSer", "tap img_back" })
				phone.Do(c);
			phone.Until("tag=Main");
			// Takes the first "ID" string in the status-0 order list. If the list has none,
			// Groups[1].Value is empty and the callers' worker calls get an empty order parameter.
			return Regex.Match(phone.Call("/worker/orders?status=0"), "\"ID\":\"([^\"]+)\"").Groups[1].Value;
		}

		// Waits for the notification that shows the text and taps it.
		static string Tap(PhoneSession phone, string text)
		{
			// The 30 is passed to Until as its limit, since a push can arrive later than an
			// ordinary screen change.
			phone.Until(text, 30);
			// The pattern stays on one line ([^\n]*), and Regex.Escape makes the text match
			// literally. For a dump line "notification [2] ... text", this sends "notification 2".
			// If no line matches, the index is empty.
			return phone.Do("notification " + Regex.Match(phone.Screen, @"notification \[(\d+)\][^\n]*" + Regex.Escape(text)).Groups[1].Value);
		}

		[Fact]
		public void Accepted409_HomeRefreshes_TapOpensTheOrder()
		{
			using (var phone = new PhoneSession())
			{
				phone.Call("/worker/accept?order=" + Book(phone, "0914000001"));
				// Per the test name, home refreshes after the accept push: its menu label must
				// show the accepting worker's name before the notification is tapped.
				phone.Until("lblWorkerNameMenu \"Nguyễn Văn An\"", 30);
				Tap(phone, "Nguyễn Văn An đã nhận đơn hàng");
				phone.Until("tag=detailServices");
				Assert.Contains("txtServicesTitle \"Dọn dẹp 2 giờ\"", phone.Screen);
				Assert.Contains("lblNameWorker \"Nguyễn Văn An\"", phone.Screen);
			}
		}

		[Fact]
		public void WorkerCancelled411_TapOpensClosedOrder()
		{
			using (var phone = new PhoneSession())
			{
				var id = Book(phone, "0914000002");
				// The order is accepted before it is cancelled or finished, so the push comes from
				// an assigned worker.
				phone.Call("/worker/accept?order=" + id);
				phone.Call("/worker/cancel?order=" + id);
				Tap(phone, "Nhân viên đã hủy công việc");
				phone.Until("tag=closedOrders");
				Assert.Contains("lblStatusOrderDetailC \"Nhân viên hủy\"", phone.Screen);
			}
		}

		[Fact]
		public void WorkerFinished412_TapOpensClosedOrder()
		{
			using (var phone = new PhoneSession())
			{
				var id = Book(phone, "0914000003");
				phone.Call("/worker/accept?order=" + id);
				phone.Call("/worker/finish?order=" + id);
				Tap(phone, "Công việc đã hoàn thành");
				phone.Until("tag=closedOrders");
				Assert.Contains("lblStatusOrderDetailC \"Hoàn thành\"", phone.Screen);
			}
		}

		[Fact]
		public void ChatMessage1000_TapOpensChat()
		{
			using (var phone = new PhoneSession())
			{
				var id = Book(phone, "0914000004");
				phone.Call("/worker/accept?order=" + id);
				phone.Call("/worker/chat?order=" + id + "&text=Chào chị");
				Tap(phone, "Nguyễn Văn An: Chào chị");
				phone.Until("tv_TextChatWork_TextChat \"Chào chị\"");
			}
		}

		[Fact]
		public void Promotion207_TapOpensVoucherDetail()
		{
			using (var phone = new PhoneSession())
			{
				phone.SignIn("0914000005");
				phone.Call("/worker/promotion?user=0914000005");
				Tap(phone, "Chào bạn mới");
				phone.Until("tag=Voucher");
				Assert.Contains("/introl/voucherdetail?", phone.Screen);
			}
		}

		[Fact]
		public void PushWithoutTemplate_TapOpensProfile()
		{
			using (var phone = new PhoneSession())
			{
				phone.SignIn("0914000006");
				// The title and message given here do not appear in the expected notification,
				// which shows a fixed text instead.
				phone.Call("/worker/push?user=0914000006&Title=Hi&Message=Test");
				Tap(phone, "ALNEFEN: Test push notify template");
				// Tapping this push opens the profile, which shows the signed-in number.
				phone.Until("txtPhone [\"0914000006\"]");
			}
		}

		// A back-office order of this customer in the category, waiting for a worker.
		static string Order(PhoneSession phone, string mobile, int cate, int service, bool car)
		{
			// Reads the customer straight from the server's store file. First throws if no
			// BeanUser has this mobile, so the phone must already be signed in.
			var me = JObject.Parse(File.ReadAllText(Path.Combine(phone.Dir, "server", "store.json")))["BeanUser"].First(u => (string)u["Mobile"] == mobile);
			// A new GUID is the row key. OrderId is "DH9" plus the category (62 gives "DH962").
			// StartDate is tomorrow at 09:00 in sortable "s" form, e.g. 2000-01-02T09:00:00.
			var row = new JObject { ["ID"] = Guid.NewGuid().ToString(), ["OrderId"] = "DH9" + cate, ["CustomerId"] = me["ID"], ["ServiceCategoryId"] = cate, ["ServiceId"] = service, ["IsCar"] = car,
				["Status"] = 0, ["StartDate"] = DateTime.Today.AddDays(1).AddHours(9).ToString("s"), ["PersonNum"] = 1, ["WeekDays"] = 0, ["ServiceNum"] = 1, ["Price"] = 100000, ["Address"] = "12 Nguyễn Huệ" };
			// Wait blocks until the post completes; the response is not checked.
			using (var c = new HttpClient())
				c.PostAsync(phone.Url + "/admin/row?table=BeanOrder", new StringContent(row.ToString(), Encoding.UTF8, "application/json")).Wait();
			phone.Call("/worker/accept?order=" + row["ID"]);
			return (string)row["ID"];
		}

		[Fact]
		public void ByKind_FinishedRideOpensRideReview_CancelledTutoringOpensChat()
		{
			using (var phone = new PhoneSession())
			{
				phone.SignIn("0914000007");
				// Category 62 is a car order (IsCar true). Finishing it and tapping the push
				// should open the car info screen.
				phone.Call("/worker/finish?order=" + Order(phone, "0914000007", 62, 1, true));
				Tap(phone, "Công việc đã hoàn thành");
				phone.Until("CarInfoServiceFragment");
				var question = Order(phone, "0914000007", 51, 501, false);
				// Accepting the category 51 order yields another order whose ParentId is its ID.
				// Single throws unless exactly one matches, and the chat message goes to that
				// order.
				phone.Call("/worker/chat?order=" + JObject.Parse(phone.Call("/worker/orders"))["data"].Single(o => (string)o["ParentId"] == question)["ID"] + "&text=Cô đây");
				// Per the test name, cancelling the parent order sends a push whose tap opens the
				// chat with the message sent just before.
				phone.Call("/worker/cancel?order=" + question);
				Tap(phone, "Nhân viên đã hủy công việc");
				phone.Until("tv_TextChatWork_TextChat \"Cô đây\"");
			}
		}
	}
}
