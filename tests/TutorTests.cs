/*
 * Covers the tutoring flow on the phone: a photo question is cropped and sent with a note and a
 * package, it waits for a tutor, and a chat follows. Worker endpoint calls play the tutor's side.
 * Start saves a setting and restarts the app so it reads the setting, signs in the fixed mobile
 * and can top up the balance. ToSendService, Send and ToChat build on one another, so each test
 * can begin deeper in the flow.
 */
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using Xunit;

namespace Tests
{
	// A photo question to a tutor, the waiting list, the chat (tutor side through the server's calls).
	public class TutorTests
	{
		internal const string Mobile = "0907000001";

		internal static PhoneSession Start(bool money = true)
		{
			var p = new PhoneSession();
			// Posts setting T51 with value 5, then restarts the app so it reads the setting at
			// start.
			using (var c = new HttpClient())
				c.PostAsync(p.Url + "/admin/row?table=BeanSettings", new StringContent("{\"KEY\":\"T51\",\"VALUE\":\"5\",\"DEVICE\":1}", Encoding.UTF8, "application/json")).Wait();
			p.Quit();
			p.Start();
			p.SignIn(Mobile);
			// The 500000 top-up is skipped when money is false, which leads to the balance-short
			// path.
			if (money) p.Call("/worker/topup?user=" + Mobile + "&amount=500000");
			return p;
		}

		// Home -> tutor tile -> subject "Toán" -> camera picture -> crop -> SendService.
		internal static void ToSendService(PhoneSession p, bool refresh = false)
		{
			var photo = Path.Combine(p.Dir, "q.png");
			// A blank 200x150 PNG serves as the camera's answer.
			using (var img = new Image<Rgb24>(200, 150)) img.SaveAsPng(photo);
			p.Do("item lstListService 2");
			p.Until("tv_ItemParentCategory_Title \"Toán\"");
			p.Do("item lvMonHoc 0");
			p.Do("tap button_capture");
			// The crop screen shows the answer as a 768x1024 bitmap, and a refresh must keep that
			// size.
			Assert.Contains("crop_hinh <bitmap 768x1024>", p.Do("answer " + photo));
			if (refresh) Assert.Contains("crop_hinh <bitmap 768x1024>", p.Do("tap crop_refesh"));
			p.Do("tap crop_xoay");
			p.Do("tap crop_button");
			p.Until("SendServiceFragment");
		}

		// Note, package, send, agree to the bill: the order is offered; returns its ID.
		internal static string Send(PhoneSession p)
		{
			p.Do("tap linear_themgichu");
			p.Do("type edt_text Giải giúp em bài hình");
			p.Do("tap btn_send");
			p.Do("tap textview_lichsugiaodich");
			p.Do("tap btn_gui");
			p.Until("btn_dongy");
			p.Do("tap btn_dongy");
			p.Until("WaitingChuyenGiaFragment");
			// Single throws unless exactly one order is waiting, so this relies on a fresh session
			// with no earlier offer.
			return (string)JObject.Parse(p.Call("/worker/orders?status=0"))["data"].Single()["ID"];
		}

		internal static string ToChat(PhoneSession p)
		{
			ToSendService(p);
			var id = Send(p);
			p.Call("/worker/accept?order=" + id);
			p.Until("ChatFragment");
			// Accepting creates an order whose ParentId is the question's ID. Chat calls go to
			// that order, not the question.
			return (string)JObject.Parse(p.Call("/worker/orders"))["data"].Single(o => (string)o["ParentId"] == id)["ID"];
		}

		[Fact]
		public void PhotoQuestion_CroppedPhotoSent_ChatOpensWhenATutorAccepts()
		{
			using (var p = Start())
			{
				ToSendService(p, true);
				// The cropped picture is 614x614 on send, and exactly one file with that width
				// must reach the server under the order's folder.
				Assert.Contains("img_anh <bitmap 614x614>", p.Screen);
				var id = Send(p);
				var sent = Directory.GetFiles(Path.Combine(p.Dir, "server", "files", "Orders", id)).Single();
				Assert.Equal(614, Image.Identify(sent).Width);
				p.Call("/worker/accept?order=" + id);
				p.Until("ChatFragment");
				Assert.Contains("tv_Chat_Title \"Phạm Thu Dung\"", p.Screen);
			}
		}

		[Fact]
		public void SendService_AsksNoteThenPackage_AndOffersTopUpWhenBalanceShort()
		{
			using (var p = Start(false))
			{
				ToSendService(p);
				// Sending without a note opens the note box; without a package only a toast
				// appears.
				Assert.Contains("edt_text", p.Do("tap btn_gui"));
				p.Do("type edt_text Bài 3");
				p.Do("tap btn_send");
				Assert.Contains("toast: Vui lòng chọn gói dịch vụ cần hỗ trợ, xin cảm ơn.", p.Do("tap btn_gui"));
				p.Do("tap textview_lichsugiaodich");
				p.Do("tap btn_gui");
				// With no top-up the balance is short, so the agree step is replaced by a top-up
				// button that leads to payment info.
				p.Until("btn_napthemthenoidia");
				p.Do("tap btn_napthemthenoidia");
				p.Until("PaymentInfoFragment");
			}
		}

		[Fact]
		public void WaitingList_ShowsTheQuestion_CancelReturnsHome()
		{
			using (var p = Start())
			{
				ToSendService(p);
				var id = Send(p);
				p.Until("ChoKetNoiFragment");
				p.Until("img_anh <bitmap 614x614>");
				Assert.Contains("tv_note \"Giải giúp em bài hình\"", p.Screen);
				Assert.Contains("tv_title \"Toán\"", p.Screen);
				p.Do("tap img_huy");
				p.Until("tag=Main");
				// Cancelling from the waiting screen removes the order from the server's list.
				Assert.DoesNotContain(id, p.Call("/worker/orders"));
			}
		}

		[Fact]
		public void Chat_MessagesBothWays_PushOpensTheChat()
		{
			using (var p = Start())
			{
				var child = ToChat(p);
				p.Do("type edt_Chat_Chat Em chào cô");
				p.Do("tap img_Chat_SendMess");
				p.Until("tv_TextChatCus_TextChat \"Em chào cô\"");
				// The customer's message must be saved in the server's store file.
				Assert.Contains("Em chào cô", File.ReadAllText(Path.Combine(p.Dir, "server", "store.json")));
				p.Call("/worker/chat?order=" + child + "&text=Cô đây");
				p.Until("tv_TextChatWork_TextChat \"Cô đây\"");
				// Once the chat is closed, the next tutor message arrives as a notification. Its
				// index is read from the screen text Until returns, and tapping it reopens the
				// chat.
				p.Do("tap relative_Chat_Close");
				p.Call("/worker/chat?order=" + child + "&text=Xem lời giải");
				var n = Regex.Match(p.Until("Xem lời giải"), @"notification \[(\d+)\] .*Xem lời giải").Groups[1].Value;
				p.Do("notification " + n);
				p.Until("tv_TextChatWork_TextChat \"Xem lời giải\"");
			}
		}
	}
}
