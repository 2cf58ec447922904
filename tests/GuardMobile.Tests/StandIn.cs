using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GuardMobile.Tests
{
	/// <summary>
	/// Starts the stand-in server once, with its own releases, and points http_proxy, SMS_DIR and
	/// SMS_NUMBER at this run's folder.
	/// </summary>
	static class StandIn
	{
		public const string OwnNumber = "+491700000";
		public static string Dir;

		public static void Start()
		{
			if (Dir != null)
			{
				return;
			}
			Dir = Path.Combine(Path.GetTempPath(), "guardmobile-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Dir);
			File.WriteAllText(Path.Combine(Dir, "releases.csv"),
				"TEST_PRODUCT;1;2;3;20261201;http://www.vendor-de.example/updater/files/;release.bin;release.bin\n" +
				"BIG_PRODUCT;2;0;0;20261202;http://www.vendor-de.example/updater/files/;big.bin;big.bin\n" +
				"SUBFOLDER_PRODUCT;1;1;0;20261203;http://www.vendor-de.example/updater/files/;setup/sub.bin;release.bin\n");
			File.WriteAllText(Path.Combine(Dir, "release.bin"), new string('r', 500000));
			File.WriteAllBytes(Path.Combine(Dir, "big.bin"), new byte[16000000]);
			Stubs.UpdateServer server = new Stubs.UpdateServer(0, Path.Combine(Dir, "releases.csv"));
			server.Start();
			Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + server.Port);
			Environment.SetEnvironmentVariable("SMS_DIR", Path.Combine(Dir, "sms"));
			Environment.SetEnvironmentVariable("SMS_NUMBER", OwnNumber);
		}

		public delegate bool Condition();

		/// <summary>
		/// Runs the message loop until the condition holds or the time is up.
		/// </summary>
		public static bool PumpUntil(Condition condition, int milliseconds)
		{
			DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
			while (!condition())
			{
				if (DateTime.Now > end)
				{
					return false;
				}
				Application.DoEvents();
				Thread.Sleep(20);
			}
			return true;
		}

		/// <summary>
		/// The messages that arrived in a number's folder.
		/// </summary>
		public static string[] Inbox(string number)
		{
			string folder = Path.Combine(Path.Combine(Dir, "sms"), number);
			return Directory.Exists(folder) ? Directory.GetFiles(folder, "*.txt") : new string[0];
		}

		/// <summary>
		/// Drops a message into the own number's folder, as another phone's Send does.
		/// </summary>
		public static void Receive(string from, string body)
		{
			string folder = Path.Combine(Path.Combine(Dir, "sms"), OwnNumber);
			Directory.CreateDirectory(folder);
			File.WriteAllText(Path.Combine(folder, DateTime.Now.Ticks + ".txt"), from + "\n" + body);
		}
	}
}
