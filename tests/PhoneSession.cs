using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.AspNetCore.Builder;
using Xunit;

namespace Tests
{
	// The app started from MainActivity on the phone host (stubs/Phone, its own process), against the
	// server replacement on a free loopback port; commands are typed as a person would.
	public sealed class PhoneSession : IDisposable
	{
		public readonly string Url, Dir;
		public string Screen { get; private set; }
		readonly WebApplication server;
		Process phone;

		public PhoneSession()
		{
			var l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			Url = "http://127.0.0.1:" + ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			Dir = Path.Combine(Path.GetTempPath(), "phone_" + Path.GetRandomFileName());
			server = Server.ServerHost.Start(Url, Path.Combine(Dir, "server"));
			Start();
		}

		/// <summary>Starts the app (again) with the same files folder, as after the phone's restart.</summary>
		public void Start()
		{
			var psi = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false, StandardOutputEncoding = Encoding.UTF8 };
			foreach (var a in new[] { Path.Combine(AppContext.BaseDirectory, "Phone.dll"), Path.Combine(Dir, "app"), "--server", Url })
				psi.ArgumentList.Add(a);
			phone = Process.Start(psi);
			Screen = Read();
		}

		string Read()
		{
			var sb = new StringBuilder();
			string line;
			while ((line = phone.StandardOutput.ReadLine()) != null && line != Phone.Program.EndOfScreen)
				sb.AppendLine(line);
			if (line == null) throw new InvalidOperationException("The phone host stopped:\n" + sb);
			return sb.ToString();
		}

		/// <summary>Types one command (tap, type, item, button, back, answer, notification, wait, screen) and returns the screen.</summary>
		public string Do(string command)
		{
			phone.StandardInput.WriteLine(command);
			return Screen = Read();
		}

		/// <summary>Looks at the screen until it shows the text.</summary>
		public string Until(string text, int seconds = 45)
		{
			for (var end = DateTime.Now.AddSeconds(seconds); !Screen.Contains(text); Thread.Sleep(300))
				if (DateTime.Now > end) Assert.Fail("The screen never showed \"" + text + "\":\n" + Screen);
				else Do("screen");
			return Screen;
		}

		/// <summary>Signs the customer in from the welcome screen (phone, OTP; a new customer's name) and ends on the home screen.</summary>
		public void SignIn(string mobile)
		{
			Until("linear_dangnhap");
			Do("tap linear_dangnhap");
			Do("type edt_sdt " + mobile);
			Do("tap tv_tieptheo");
			Until("Mã OTP đã được gửi");
			Do("button Đóng");
			var otp = Otp(mobile.StartsWith("0") ? mobile : "0" + mobile);
			for (var i = 0; i < 6; i++) Do("type edt_otp" + (i + 1) + " " + otp[i]);
			Do("tap tv_tieptheo");
			for (var end = DateTime.Now.AddSeconds(20); !Screen.Contains("tag=Main") && !Screen.Contains("tag=nhapthongtintk"); Thread.Sleep(300))
				if (DateTime.Now > end) Assert.Fail("No home after the OTP:\n" + Screen);
				else Do("screen");
			if (Screen.Contains("tag=nhapthongtintk"))
			{
				Do("type edt_NhapThongTinTK_Name Khách " + mobile);
				Do("tap tv_NhapThongTinTK_TiepTheo");
			}
			Until("tag=Main");
		}

		/// <summary>The last OTP the SMS stand-in sent to this mobile number.</summary>
		public string Otp(string mobile) =>
			Regex.Matches(File.ReadAllText(Path.Combine(Dir, "server", "sms.txt")), Regex.Escape(mobile) + @"\D+(\d{6})").Last().Groups[1].Value;

		/// <summary>A worker, driver, tutor or back-office call on the server replacement.</summary>
		public string Call(string path)
		{
			using (var c = new HttpClient())
				return c.PostAsync(Url + path, new StringContent("")).Result.Content.ReadAsStringAsync().Result;
		}

		/// <summary>Opens voucher id's detail in the voucher page opened with autoid and follows its apply link.</summary>
		public string ApplyVoucher(string autoid, int id)
		{
			var detail = $"{Url}/introl/voucherdetail?autoid={autoid}&ID={id}";
			Do("type web_voucher " + detail);
			string page;
			using (var c = new HttpClient()) page = c.GetStringAsync(detail).Result;
			return Do("type web_voucher " + Url + WebUtility.HtmlDecode(Regex.Match(page, "href=\"(/introl/applySuccess[^\"]+)\"").Groups[1].Value));
		}

		public void Quit()
		{
			if (phone == null || phone.HasExited) return;
			phone.StandardInput.WriteLine("quit");
			if (!phone.WaitForExit(10000)) phone.Kill(true);
		}

		public void Dispose()
		{
			Quit();
			server.StopAsync().Wait();
			try { Directory.Delete(Dir, true); } catch (IOException) { }
		}
	}
}
