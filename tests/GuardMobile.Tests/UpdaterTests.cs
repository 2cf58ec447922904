using System;
using System.IO;
using System.Windows.Forms;
using Xunit;
using DorsaVia.Updater;

namespace GuardMobile.Tests
{
	public class UpdaterTests
	{
		string programFolder = Path.GetDirectoryName(typeof(UpdateManager).Assembly.GetModules()[0].FullyQualifiedName);
		string seenVersions;
		int mostProgress;

		public UpdaterTests()
		{
			StandIn.Start();
		}

		[Fact]
		public void NoNewVersionWhenTheServersIsNotNewer()
		{
			Assert.Equal(UpdateManager.UpdateResult.NoNewVersion, UpdateManager.DoUpdateCheck("TEST_PRODUCT", "", 1, 2, 3, "EN", false, false));
			// An equal version (1.2.3) and a newer local version (1.3.0) both count as no new
			// version.
			Assert.Equal(UpdateManager.UpdateResult.NoNewVersion, UpdateManager.DoUpdateCheck("TEST_PRODUCT", "", 1, 3, 0, "EN", false, false));
		}

		[Fact]
		public void FailedToConnectWhenTheServerRefusesTheProduct()
		{
			Assert.Equal(UpdateManager.UpdateResult.FailedToConnect, UpdateManager.DoUpdateCheck("UNKNOWN_PRODUCT", "", 1, 0, 0, "EN", false, false));
		}

		[Fact]
		public void NoInternetConnectionOnlyWhenCheckedAndNotConnected()
		{
			UpdateManager.UpdateResult expected = UpdateManager.IsConnected() ? UpdateManager.UpdateResult.NoNewVersion : UpdateManager.UpdateResult.NoInternetConnection;
			// Version 9.0.0 means that, when connected, the answer is NoNewVersion. Only when not
			// connected does checking the connection give NoInternetConnection.
			Assert.Equal(expected, UpdateManager.DoUpdateCheck("TEST_PRODUCT", "", 9, 0, 0, "EN", false, true));
		}

		[Fact]
		public void UpdateDownloadsTheNewerVersionIntoTheProgramFolder()
		{
			// The file is deleted first, so its content proves that it was downloaded again.
			File.Delete(Path.Combine(programFolder, "release.bin"));
			Timer answer = Answer(false);
			UpdateManager.UpdateResult result = UpdateManager.DoUpdateCheck("TEST_PRODUCT", "", 1, 2, 2, "EN", true, false);
			answer.Dispose();

			Assert.Equal(UpdateManager.UpdateResult.Ok, result);
			// The 500000 bytes are shown as 500kB. The date is the release column read as year,
			// month and day.
			Assert.Equal("V1.2.2 V1.2.3 " + new DateTime(2026, 12, 1).ToShortDateString() + " 500kB", seenVersions);
			Assert.InRange(mostProgress, 1, 500000);
			Assert.Equal(new string('r', 500000), File.ReadAllText(Path.Combine(programFolder, "release.bin")));

			File.Delete(Path.Combine(programFolder, "sub.bin"));
			answer = Answer(false);
			UpdateManager.DoUpdateCheck("SUBFOLDER_PRODUCT", "", 1, 0, 0, "EN", false, false);
			answer.Dispose();
			Assert.Equal(new string('r', 500000), File.ReadAllText(Path.Combine(programFolder, "sub.bin")));
		}

		[Fact]
		public void ARelativeChangesUrlIsNotOpened()
		{
			UpdateAvailableDialog dialog = new UpdateAvailableDialog();
			Assert.Null(Record.Exception(delegate() { dialog.ChangesURL = "updateinfo.php?pid=1"; }));
			dialog.Dispose();
		}

		[Fact]
		public void CancelStopsTheDownload()
		{
			Timer answer = Answer(true);
			UpdateManager.DoUpdateCheck("BIG_PRODUCT", "", 1, 0, 0, "EN", false, false);
			answer.Dispose();

			// The progress stayed below the full 16000000 bytes, and the file on disk is shorter
			// than the full release.
			Assert.InRange(mostProgress, 1, 16000000 - 1);
			Assert.True(new FileInfo(Path.Combine(programFolder, "big.bin")).Length < 16000000);
		}

		[Fact]
		public void GetTextIsGermanOnlyForDE()
		{
			LanguageManagerClass.LoadLocalizations();
			LanguageManagerClass.lang = "DE";
			Assert.Equal("Abbrechen", LanguageManagerClass.GetText("Cancel"));
			Assert.Equal("More: http://www.vendor-de.example", LanguageManagerClass.GetText("More: <WEBSITE>"));
			LanguageManagerClass.lang = "FR";
			// A language other than DE falls back to English.
			Assert.Equal("Cancel", LanguageManagerClass.GetText("Cancel"));
			LanguageManagerClass.lang = "EN";
			Assert.Equal("Cancel", LanguageManagerClass.GetText("Cancel"));
			Assert.Equal("More: http://www.vendor.example", LanguageManagerClass.GetText("More: <WEBSITE>"));
		}

		/// <summary>
		/// Answers the update dialog with UPDATE, as the user would, and watches the download's
		/// progress; cancels the download once it has begun when asked to. Closes a message, such
		/// as the one saying that the release here, which is no program, failed to start.
		/// </summary>
		Timer Answer(bool cancel)
		{
			Timer timer = new Timer();
			timer.Interval = 10;
			timer.Tick += delegate(object sender, EventArgs e)
			{
				// Each branch returns after acting, so OpenForms is not enumerated further once a
				// click or Close may have changed it.
				foreach (Form form in Application.OpenForms)
				{
					if (form is UpdateAvailableDialog && form.Visible)
					{
						seenVersions = Text(form, "LBL_currentversion_value") + " " + Text(form, "LBL_latestversion_value") + " "
							+ Text(form, "LBL_releasedate") + " " + Text(form, "LBL_filesize");
						((Button)form.Controls.Find("BTN_update", true)[0]).PerformClick();
						return;
					}
					if (form.GetType().Name == "MessageBoxForm")
					{
						form.Close();
						return;
					}
					if (form is DownloadInstallDialog)
					{
						mostProgress = ((DownloadInstallDialog)form).Value;
						// Cancelling waits for progress above zero, so the test proves that the
						// download had begun.
						if (cancel && mostProgress > 0)
						{
							((Button)form.Controls.Find("BTN_cancel", true)[0]).PerformClick();
						}
					}
				}
			};
			timer.Start();
			return timer;
		}

		static string Text(Form form, string name)
		{
			return form.Controls.Find(name, true)[0].Text;
		}
	}
}
