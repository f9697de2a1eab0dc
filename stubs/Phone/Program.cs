// Stand-in of the phone: starts the app's launcher activity on the Android stand-in, shows the screen
// as text after each command a person types, and hands the app the pushes the server queued for it.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using Android.Host;
using Newtonsoft.Json;

namespace Phone
{
	public static class Program
	{
		/// <summary>The line that ends each screen, so that a program driving the phone knows the screen is whole.</summary>
		public const string EndOfScreen = "-- end of screen --";
		const string Help = "commands: tap <id> | type <id> <text> | item <id> <n> | button <text> | back | answer <path|place> | notification <n> | wait <seconds> | screen | quit";

		public static int Main(string[] args)
		{
			var app = typeof(JalvoNo.Droid.MainActivity).Assembly;
			var server = Array.IndexOf(args, "--server");
			if (server >= 0) Android.Locations.Geocoder.ServiceUrl = JalvoNo.Droid.MainActivity.GoogleApi = (Alnefen.Class.CmmVariable.M_Domain = args[server + 1]) + "/google";
			Host.Start(app, args.Length > 0 && server != 0 ? args[0] : "appdata");
			using (var poll = new Timer(_ => PollPushes(app), null, 2000, 2000))
			{
				Host.WaitIdle(TimeSpan.FromSeconds(15));
				Console.WriteLine(Host.Screen());
				Console.WriteLine(Help);
				Console.WriteLine(EndOfScreen);
				string line;
				while ((line = Console.ReadLine()) != null)
				{
					line = line.Trim();
					if (line.Length == 0) continue;
					if (line == "quit") break;
					try { Command(line); }
					catch (Exception e) { Console.WriteLine("! " + e.Message); }
					Host.WaitIdle(TimeSpan.FromSeconds(15));
					Console.WriteLine(Host.Screen());
					Console.WriteLine(EndOfScreen);
				}
			}
			return 0;
		}

		/// <summary>Runs one command line of the person holding the phone.</summary>
		public static void Command(string line)
		{
			var parts = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			string Arg(int i) => parts.Length > i ? parts[i] : throw new ArgumentException(Help);
			string Rest() => line.Substring(line.IndexOf(' ') + 1);
			switch (parts[0])
			{
				case "tap": Host.Tap(Arg(1)); break;
				case "type": Host.Type(Arg(1), parts.Length > 2 ? parts[2] : ""); break;
				case "item": Host.Item(Arg(1), int.Parse(Arg(2))); break;
				case "button": Arg(1); Host.Button(Rest()); break;
				case "back": Host.Back(); break;
				case "answer": Host.Answer(parts.Length > 1 ? Rest() : ""); break;
				case "notification": Host.TapNotification(int.Parse(Arg(1))); break;
				case "wait": Thread.Sleep(TimeSpan.FromSeconds(double.Parse(Arg(1), System.Globalization.CultureInfo.InvariantCulture))); break;
				case "screen": break;
				default: throw new ArgumentException(Help);
			}
		}

		static readonly HttpClient http = new HttpClient();

		/// <summary>Asks the server for the pushes queued for this install's GCM token and delivers them.</summary>
		public static void PollPushes(System.Reflection.Assembly app)
		{
			try
			{
				var domain = Alnefen.Class.CmmVariable.M_Domain.TrimEnd('/');
				var token = Host.Invoke(() => Android.Gms.Iid.InstanceID.GetInstance(Android.App.Application.Context).GetToken(null, "GCM", null));
				var json = http.GetStringAsync(domain + "/push/poll?token=" + Uri.EscapeDataString(token)).Result;
				foreach (var push in JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(json))
					Host.Push(push);
			}
			catch (Exception) { }
		}
	}
}
