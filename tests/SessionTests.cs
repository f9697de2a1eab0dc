/*
 * Walks the phone app through session screens: start, phone and OTP entry, details of a new
 * customer, auto sign-in on restart, sign-out, a refused saved sign-in and push registration.
 * ToOtpScreen is the shared path from the welcome screen to the OTP boxes, and phone.Otp reads the
 * code the server sent. Server state is changed between Quit and Start so the app meets it on its
 * next launch.
 */
using System.Net.Http;
using System.Text;
using Xunit;

namespace Tests
{
	// Start, sign in with phone and OTP, new customer details, auto sign-in, sign out, push registration.
	public class SessionTests
	{
		/// <summary>
		/// Goes from the welcome screen to the OTP boxes and closes the "code sent" dialog.
		/// </summary>
		static void ToOtpScreen(PhoneSession phone, string mobile)
		{
			phone.Until("linear_dangnhap");
			phone.Do("tap linear_dangnhap");
			phone.Do("type edt_sdt " + mobile);
			phone.Do("tap tv_tieptheo");
			phone.Until("Mã OTP đã được gửi");
			phone.Do("button Đóng");
		}

		[Fact]
		public void Start_SavedSignInGoesHome_OlderAppGetsUpdateDialog()
		{
			using (var phone = new PhoneSession())
			{
				phone.SignIn("0912000001");
				phone.Quit();
				phone.Start();
				phone.Until("tag=Main");
				// Sets the customer Android version setting to 1.1, so after a restart the
				// installed app counts as older and shows the update dialog.
				using (var c = new HttpClient())
					c.PostAsync(phone.Url + "/admin/row?table=BeanSettings", new StringContent("{\"KEY\":\"CUSTOMER_ANDROID_VER\",\"VALUE\":\"1.1\",\"DEVICE\":1}", Encoding.UTF8, "application/json")).Wait();
				phone.Quit();
				phone.Start();
				phone.Until("Đã có phiên bản mới");
				// Agreeing to update returns output that contains the app store link.
				Assert.Contains("play.google.com", phone.Do("button Đồng ý"));
			}
		}

		[Fact]
		public void SignIn_NewCustomer_DetailsShownInDrawerAndProfile()
		{
			using (var phone = new PhoneSession())
			{
				// The number is given without its leading zero. The profile shows it with one
				// (0912000002), while the default name keeps it as typed.
				phone.SignIn("912000002");
				Assert.Contains("tv_left_name \"Khách 912000002\"", phone.Do("tap imgMenuLeft"));
				Assert.Contains("Hạng: Thành viên", phone.Screen);
				Assert.Contains("txtPhone [\"0912000002\"]", phone.Do("tap lblProfileLeft"));
				Assert.Contains("txtNamePro \"Khách 912000002\"", phone.Screen);
			}
		}

		[Fact]
		public void SignIn_ShortNumberDoesNothing_WrongOtpIsRefused()
		{
			using (var phone = new PhoneSession())
			{
				phone.Until("linear_dangnhap");
				phone.Do("tap linear_dangnhap");
				phone.Do("type edt_sdt 0912");
				phone.Do("tap tv_tieptheo");
				// A four-digit number opens no dialog after a one-second wait and stays on the
				// number screen.
				Assert.DoesNotContain("dialog", phone.Do("wait 1"));
				Assert.Contains("tag=nhapsdt", phone.Screen);
				phone.Do("tap img_back");
				ToOtpScreen(phone, "0912000003");
				// Picks a digit unlike the real code: six zeros are typed unless the code is
				// 000000, in which case six ones are.
				var wrong = phone.Otp("0912000003") == "000000" ? "1" : "0";
				for (var i = 1; i <= 6; i++) phone.Do("type edt_otp" + i + " " + wrong);
				phone.Do("tap tv_tieptheo");
				phone.Until("Nhập sai OTP ! Xin vui lòng nhập lại");
			}
		}

		[Fact]
		public void ResendOtp_NewCodeSignsIn_ClearEmptiesBoxes()
		{
			using (var phone = new PhoneSession())
			{
				ToOtpScreen(phone, "0912000004");
				phone.Do("type edt_otp1 5");
				// After one digit is typed, clear leaves the first box empty.
				Assert.Contains("edt_otp1 [\"\"]", phone.Do("tap tv_xoa"));
				var first = phone.Otp("0912000004");
				phone.Do("tap tv_guilaiOTP");
				phone.Until("Mã OTP đã được gửi");
				phone.Do("button Đóng");
				var otp = phone.Otp("0912000004");
				// A resend must produce a different code, and only the new one is typed, one digit
				// per box.
				Assert.NotEqual(first, otp);
				for (var i = 0; i < 6; i++) phone.Do("type edt_otp" + (i + 1) + " " + otp[i]);
				phone.Do("tap tv_tieptheo");
				// A number not seen before lands on the new-account details screen.
				phone.Until("tag=nhapthongtintk");
			}
		}

		[Fact]
		public void SignOut_FromProfile_WipesAndShowsWelcome()
		{
			using (var phone = new PhoneSession())
			{
				phone.SignIn("0912000005");
				phone.Do("tap imgMenuLeft");
				phone.Do("tap lblProfileLeft");
				phone.Do("tap btnChangePassPro");
				phone.Until("Bạn có muốn đăng xuất không?");
				phone.Do("button Có");
				phone.Until("tag=startviewnew");
				// The welcome screen after a restart shows that sign-out also wiped the saved
				// sign-in.
				phone.Quit();
				phone.Start();
				phone.Until("tag=startviewnew");
			}
		}

		[Fact]
		public void SavedSignInRefused_AgreeLeadsToWelcome()
		{
			using (var phone = new PhoneSession())
			{
				phone.SignIn("0912000006");
				phone.Quit();
				// the customer signs in on another phone: the saved OTP is no longer valid
				phone.Call("/ApiUser.ashx?func=GetLoginOtp&data=" + System.Uri.EscapeDataString("{\"Mobile\":\"0912000006\"}"));
				// The confirm call needs the code that the first call just sent, so the order of
				// these two calls matters.
				phone.Call("/ApiUser.ashx?func=CusConfirmOTP&data=" + System.Uri.EscapeDataString("{\"Mobile\":\"0912000006\",\"VerifyCode\":\"" + phone.Otp("0912000006") + "\"}"));
				phone.Start();
				phone.Until("Thông tin đăng nhập không chính xác");
				phone.Do("button Đồng ý");
				phone.Until("tag=startviewnew");
			}
		}

		[Fact]
		public void PushRegistration_ServerPushReachesThisDevice()
		{
			using (var phone = new PhoneSession())
			{
				phone.SignIn("0912000007");
				phone.Call("/worker/promotion?user=0912000007");
				// A promotion push appearing as the first notification shows that sign-in
				// registered this device.
				phone.Until("notification [0]", 30);
			}
		}
	}
}
