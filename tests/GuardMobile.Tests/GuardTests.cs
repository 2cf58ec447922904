using System;
using System.IO;
using System.Windows.Forms;
using Xunit;
using InTheHand.WindowsMobile.PocketOutlook;
using GuardMobile_core;
using GuardMobile_TS;

namespace GuardMobile.Tests
{
	public class GuardTests : IDisposable
	{
		string mapSender;
		string mapStatus;
		int costQuestions;

		/// <summary>
		/// StandIn.Start runs only once per run. The GPS position is set again for each test
		/// because one test clears it, and the fail log is cleared so that counts start at zero.
		/// </summary>
		public GuardTests()
		{
			StandIn.Start();
			Environment.SetEnvironmentVariable("GPS_POSITION", "52.52,13.405");
			ConfigManager.DeviceName = "Kitchen";
			ConfigManager.ClientRestrictionEnabled = false;
			ConfigManager.FailLogClear();
		}

		/// <summary>
		/// The interceptors and the language are static settings, so each test stops and resets
		/// them here for the next test.
		/// </summary>
		public void Dispose()
		{
			SMSInterceptor.Stop();
			SMSInterceptor.DeactivateIntercepting();
			ClientInterceptor.StopIntercepting();
			ConfigManager.LangID = "EN";
		}

		[Fact]
		public void SettingsSurviveARestartButThePinStaysTheDefault()
		{
			ConfigManager.Client1 = "+49 170 1";
			ConfigManager.ClientRestrictionEnabled = true;
			ConfigManager.LangID = "DE";
			ConfigManager.SecretPIN = "9876";
			ConfigManager.Save();
			// This change comes after Save, so Load must bring back "Kitchen".
			ConfigManager.DeviceName = "not saved";
			ConfigManager.Load();

			Assert.Equal("Kitchen", ConfigManager.DeviceName);
			Assert.Equal("+49 170 1", ConfigManager.Client1);
			Assert.True(ConfigManager.ClientRestrictionEnabled);
			Assert.Equal("DE", ConfigManager.LangID);
			// The test expects the default 1234 after Load, although 9876 was set before Save.
			Assert.Equal("1234", ConfigManager.SecretPIN);
		}

		[Fact]
		public void TranslateFollowsTheChosenLanguage()
		{
			ConfigManager.LangID = "DE";
			Assert.Equal("Einstellungen", ConfigManager.myLanguageManager.Translate("Settings"));
			ConfigManager.LangID = "EN";
			Assert.Equal("Settings", ConfigManager.myLanguageManager.Translate("Settings"));
		}

		[Fact]
		public void ActiveGuardAnswersALocateWithThePositionAlsoAfterARestart()
		{
			SMSInterceptor.ActivateIntercepting();
			// Activation must outlast a reload of the settings.
			ConfigManager.Load();
			Assert.True(SMSInterceptor.IsActive);
			SMSInterceptor.Start();

			StandIn.Receive("+491702001", "GM#01 1234#");

			Assert.True(StandIn.PumpUntil(delegate() { return StandIn.Inbox("+491702001").Length == 1; }, 5000));
			// The answer file holds the sender line, the own number, and then the body. The
			// coordinates are given with six decimals and N and E.
			Assert.Equal(StandIn.OwnNumber + "\nGM#10 Kitchen#Position: 52.520000N,13.405000E,Located", File.ReadAllText(StandIn.Inbox("+491702001")[0]));
		}

		[Fact]
		public void DeactivatedGuardAnswersNothing()
		{
			SMSInterceptor.ActivateIntercepting();
			SMSInterceptor.Start();
			SMSInterceptor.Stop();
			SMSInterceptor.DeactivateIntercepting();

			StandIn.Receive("+491702002", "GM#01 1234#");

			// This waits 1.5 s, which is several ticks of the interceptor's 500 ms timer.
			Assert.False(StandIn.PumpUntil(delegate() { return StandIn.Inbox("+491702002").Length > 0; }, 1500));
			Assert.False(SMSInterceptor.IsActive);
		}

		[Fact]
		public void WrongPinIsRefusedAndLogged()
		{
			Assert.Null(SMSInterceptor.Obey("+491703333", "GM#01 9999#"));
			Assert.Equal(1, ConfigManager.FailLogCount);
			Assert.EndsWith(" +491703333: wrong PIN", ConfigManager.FailLogGet(0));
			ConfigManager.FailLogClear();
			Assert.Equal(0, ConfigManager.FailLogCount);
		}

		[Fact]
		public void RestrictionRefusesOtherNumbersAndKnowsClientsInAnyNotation()
		{
			ConfigManager.ClientRestrictionEnabled = true;
			// An empty client entry must not match every number.
			ConfigManager.Client1 = "";
			ConfigManager.Client2 = "+49 (170) 2222";

			Assert.Null(SMSInterceptor.Obey("+491709999", "GM#01 1234#"));
			Assert.EndsWith(" +491709999: not a client", ConfigManager.FailLogGet(0));
			// This sender has a name and other punctuation, yet it still matches Client2. Only the
			// refused number is logged.
			Assert.NotNull(SMSInterceptor.Obey("Anna <+49 170-2222>", "GM#01 1234#"));
			Assert.Equal(1, ConfigManager.FailLogCount);
		}

		[Fact]
		public void UnknownAndBrokenCommandsAreLeftAlone()
		{
			// An answer (GM#10) and a command without its PIN part are neither obeyed nor logged.
			Assert.Null(SMSInterceptor.Obey("+491702222", "GM#10 Other#Position: 1.000000N,2.000000E,Located"));
			Assert.Null(SMSInterceptor.Obey("+491702222", "GM#01"));
			Assert.Equal(0, ConfigManager.FailLogCount);
		}

		[Fact]
		public void WithoutAFixTheAnswerSaysSo()
		{
			Environment.SetEnvironmentVariable("GPS_POSITION", null);
			// Without a fix, the answer gives 0,0 and adds "/No-GPS-fix" to the status.
			Assert.Equal("GM#10 Kitchen#Position: 0.000000N,0.000000E,Located/No-GPS-fix", SMSInterceptor.Obey("+491702222", "GM#01 1234#"));
		}

		/// <summary>
		/// The first answer is refused at the cost question, which is asked again for the second.
		/// </summary>
		[Fact]
		public void ClientControlLocateOpensTheMapAtTheGuardedPhonesAnswer()
		{
			Environment.SetEnvironmentVariable("GPS_POSITION", "-33.8688,151.2093");
			SMSInterceptor.ActivateIntercepting();
			SMSInterceptor.Start();
			ClientInterceptor.StartIntercepting();
			Timer answer = new Timer();
			answer.Interval = 50;
			answer.Tick += delegate(object sender, EventArgs e)
			{
				// OpenForms is copied first because closing a form while enumerating it would
				// change the collection.
				Form[] forms = new Form[Application.OpenForms.Count];
				((System.Collections.ICollection)Application.OpenForms).CopyTo(forms, 0);
				foreach (Form form in forms)
				{
					foreach (Control control in form.Controls)
					{
						// The first cost question is answered "No" and every later one "Yes".
						if (form.GetType().Name == "MessageBoxForm" && control.Text == (costQuestions == 0 ? "No" : "Yes"))
						{
							costQuestions++;
							((Button)control).PerformClick();
							// The click may close this form, so its controls are not walked any
							// further.
							break;
						}
					}
					if (form is OnlineMap && form.Visible)
					{
						mapSender = form.Controls.Find("LBL_subheader", true)[0].Text;
						mapStatus = form.Controls.Find("label1", true)[0].Text;
						form.Close();
					}
				}
			};
			answer.Start();

			// The command goes to the own number, so the same folder receives both the command and
			// the answer.
			new SmsMessage(StandIn.OwnNumber, "GM#01 1234#").Send();
			Assert.True(StandIn.PumpUntil(delegate() { return costQuestions == 1; }, 10000));
			// After the refused cost question, no map may open.
			Assert.False(StandIn.PumpUntil(delegate() { return mapStatus != null; }, 1000));
			new SmsMessage(StandIn.OwnNumber, "GM#01 1234#").Send();

			Assert.True(StandIn.PumpUntil(delegate() { return mapStatus != null; }, 10000));
			answer.Dispose();
			Assert.Equal("Kitchen(" + StandIn.OwnNumber + ")", mapSender);
			Assert.Equal("Located", mapStatus);
			Assert.Equal(2, costQuestions);
		}
	}
}
