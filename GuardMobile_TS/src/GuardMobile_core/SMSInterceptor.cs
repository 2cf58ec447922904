using System;
using System.Globalization;
using InTheHand.WindowsMobile.PocketOutlook;
using InTheHand.WindowsMobile.PocketOutlook.MessageInterception;
using Microsoft.WindowsMobile.Samples.Location;
using GuardMobile_TS;

namespace GuardMobile_core
{
	/// <summary>
	/// The guard: while active, obeys "GM#" commands by SMS from its clients. A command has the
	/// layout "GM#", two-digit type, one separator, the PIN, "#", the rest; "GM#01 PIN#" asks for
	/// the position.
	/// </summary>
	public class SMSInterceptor
	{
		const string LocateCommand = "01";
		private static MessageInterceptor _smsInterceptor = null;

		public static bool IsActive
		{
			get { return ConfigManager.Get("Active", "False") == "True"; }
		}

		public static void ActivateIntercepting()
		{
			ConfigManager.Set("Active", "True");
			ConfigManager.Save();
		}

		public static void DeactivateIntercepting()
		{
			ConfigManager.Set("Active", "False");
			ConfigManager.Save();
		}

		public static void Start()
		{
			Stop();
			_smsInterceptor = new MessageInterceptor(InterceptionAction.Notify);
			_smsInterceptor.MessageCondition = new MessageCondition(MessageProperty.Body,
				MessagePropertyComparisonType.StartsWith, "GM#", false);
			_smsInterceptor.MessageReceived += new MessageInterceptorEventHandler(SmsInterceptor_MessageReceived);
		}

		public static void Stop()
		{
			if (_smsInterceptor != null)
			{
				_smsInterceptor.Dispose();
				_smsInterceptor = null;
			}
		}

		private static void SmsInterceptor_MessageReceived(object sender, MessageInterceptorEventArgs e)
		{
			string answer = Obey(e.Message.From.Address, ((SmsMessage)e.Message).Body);
			if (answer != null)
			{
				new SmsMessage(e.Message.From.Address, answer).Send();
			}
		}

		/// <summary>
		/// The answer to a command, or null when there is none: for types the guard does not know,
		/// and for refused commands, which go into the fail log.
		/// </summary>
		internal static string Obey(string from, string body)
		{
			string type;
			string pin;
			try
			{
				type = body.Substring(3, 2);
				pin = body.Substring(6, body.IndexOf("#", 6) - 6);
			}
			catch (Exception)
			{
				return null;
			}
			if (type != LocateCommand)
			{
				return null;
			}
			if (ConfigManager.ClientRestrictionEnabled && !IsClient(from))
			{
				Refuse(from, "not a client");
				return null;
			}
			if (pin != ConfigManager.SecretPIN)
			{
				Refuse(from, "wrong PIN");
				return null;
			}
			return PositionMessage(ConfigManager.myLanguageManager.Translate("Located"));
		}

		static bool IsClient(string from)
		{
			string number = ClientInterceptor.parseSMSNumber(from);
			string[] clients = new string[] { ConfigManager.Client1, ConfigManager.Client2, ConfigManager.Client3 };
			foreach (string client in clients)
			{
				if (client.Length > 0 && ClientInterceptor.parseSMSNumber(client) == number)
				{
					return true;
				}
			}
			return false;
		}

		static void Refuse(string from, string why)
		{
			ConfigManager.FailLogAdd(DateTime.Now.ToString("yyyy-MM-dd HH:mm") + " " + from + ": " + ConfigManager.myLanguageManager.Translate(why));
		}

		/// <summary>
		/// A status message with the phone's position, as ClientInterceptor reads it:
		/// "GM#10 DeviceName#text lat(N|S),lon(E|W),status". The status holds no space.
		/// </summary>
		internal static string PositionMessage(string status)
		{
			Gps gps = new Gps();
			gps.Open();
			GpsPosition position = gps.GetPosition();
			gps.Close();
			double latitude = 0.0;
			double longitude = 0.0;
			if (position.LatitudeValid && position.LongitudeValid)
			{
				latitude = position.Latitude;
				longitude = position.Longitude;
			}
			else
			{
				status = status + "/" + ConfigManager.myLanguageManager.Translate("No-GPS-fix");
			}
			return "GM#10 " + ConfigManager.DeviceName + "#" + ConfigManager.myLanguageManager.Translate("Position:") + " "
				+ latitude.ToString("0.000000", CultureInfo.InvariantCulture) + (latitude < 0 ? "S" : "N") + ","
				+ longitude.ToString("0.000000", CultureInfo.InvariantCulture) + (longitude < 0 ? "W" : "E") + ","
				+ status;
		}
	}
}
