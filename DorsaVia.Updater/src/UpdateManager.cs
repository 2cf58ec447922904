using System;
using System.Net;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Diagnostics;
using System.Resources;

namespace DorsaVia.Updater
{
	/// <summary>
	/// Stellt Funktionen für die Updateprüfung zur Verfügung.
	/// </summary>
	public class UpdateManager
	{

		#region public enums

		/// <summary>
		/// Benennt die möglichen Rückgabewerte.
		/// </summary>
		public enum UpdateResult
		{
			/// <summary>
			/// Updatedatei konnte aus dem Internet geladen werden. Es stehen keine weiteren Informationen zur Verfügung.
			/// </summary>
			Ok,

			/// <summary>
			/// Es ist kein Update verfügbar.
			/// </summary>
			NoNewVersion,

			/// <summary>
			/// Der PC hat keine ausgehende Verbindung.
			/// </summary>
			NoInternetConnection,

			/// <summary>
			/// Updateserver konnte nicht erreicht werden.
			/// </summary>
			FailedToConnect,

			/// <summary>
			/// Die gewählte Produktnummer wurde auf dem Server nicht gefunden.
			/// </summary>
			FileNotFound
		}

		#endregion

		/// <summary>
		/// Lädt die Daten der aktuellsten Version und gibt sie zurück. Das Ergebnis gibt an, ob die Suche erfolgreich war.
		/// </summary>
		/// <param name="productid">Produktnummer</param>
		/// <param name="custom">Kundenspezifische Kennung, die an den Server übergeben wird</param>
		/// <param name="currentmajor">Die derzeitige Version (Major)</param>
		/// <param name="currentminor">Die derzeitige Version (Minor)</param>
		/// <param name="currentpatch">Die derzeitige Version (Patch)</param>
		/// <param name="lang">Versionssprache ("DE" oder "EN")</param>
		/// <param name="sounds">TRUE für Multimediasounds</param>
		/// <param name="checkconnected">TRUE zum prüfen auf ausgehende Verbindung</param>
		/// <returns></returns>
		public static UpdateResult DoUpdateCheck( string productid, string custom, int currentmajor, int currentminor, int currentpatch, string lang, bool sounds, bool checkconnected )
		{
            LanguageManagerClass.LoadLocalizations();

			UpdateManager.currentmajor = currentmajor;
			UpdateManager.currentminor = currentminor;
			UpdateManager.currentpatch = currentpatch;
			UpdateManager.productid = productid;
			UpdateManager.sounds = sounds;
			UpdateManager.custom = custom;
            LanguageManagerClass.lang = lang;

			UpdateResult retval = UpdateResult.Ok;

			if( checkconnected && !IsConnected() )
			{
				return UpdateResult.NoInternetConnection;
			}
							
			try
			{
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://www.vendor-de.example/updater/check.php?pid=" + productid + "&custom=" + custom );
				request.Method = "GET";
				HttpWebResponse response = (HttpWebResponse)request.GetResponse();
				StreamReader mystream = new StreamReader( response.GetResponseStream() );
				string content;
				try
				{
					content = mystream.ReadToEnd();
				}
				finally
				{
					mystream.Close();
					response.Close();
				}

				string trenner = @";";
				string[] ergebnis = null;
				if( content != null )
				{
					ergebnis = content.Split( trenner.ToCharArray() );

					major = Int32.Parse( ergebnis[0] );
					minor = Int32.Parse( ergebnis[1] );
					patch = Int32.Parse( ergebnis[2] );
					releasedate = new DateTime( Int32.Parse( ergebnis[3].Substring( 0, 4 )), Int32.Parse( ergebnis[3].Substring( 4, 2 )), Int32.Parse( ergebnis[3].Substring( 6, 2 )) );
					url = ergebnis[4];
					filename = ergebnis[5];
					filesize = Int32.Parse( ergebnis[6] );

					if(  (major > currentmajor)  ||
						 (major == currentmajor && minor > currentminor) ||
						 (major == currentmajor && minor == currentminor && patch > currentpatch) )
					{
						ShowUpdateForm();
					}
					else retval = UpdateResult.NoNewVersion;
				}
				else retval = UpdateResult.FileNotFound;
			}
			catch(Exception)
			{
				retval = UpdateResult.FailedToConnect;
			}
			return retval;
		}

		/// <summary>
		/// Gibt an ob der Rechner eine ausgehende Internetverbindung hat.
		/// </summary>
		/// <returns></returns>
		public static bool IsConnected()
		{     
			bool returnValue = false;
			try
			{
				// Prüft, ob die erste Adresse des Rechners von 127.0.0.1 abweicht.
				string hostname = Dns.GetHostName();
				IPHostEntry host = Dns.GetHostEntry(hostname);
				string IPadresse = host.AddressList[0].ToString();
				if( IPadresse.CompareTo( IPAddress.Parse("127.0.0.1").ToString() ) != 0 ) returnValue = true;
			}
			catch(Exception)
			{
				//Tue nichts...
			}
			return returnValue;
		}

		private static int major = 0;
		private static int minor = 0;
		private static int patch = 0;
		private static DateTime releasedate = System.DateTime.Now;
		private static int filesize = 0;
		private static string url = "";
		private static string homepath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName) + @"\";
		private static string productid = "";
		private static int currentmajor = 0;
		private static int currentminor = 0;
		private static int currentpatch = 0;
		private static string custom = "";
		private static bool sounds = false;
		private static string filename = "";
		private static bool cancelupdate = false;

		private static void ShowUpdateForm()
		{
			UpdateAvailableDialog d = new UpdateAvailableDialog();
			d.CurrentVersion	= "V" + currentmajor + "." + currentminor + "." + currentpatch;
            d.LatestVersion = "V" + major + "." + minor + "." + patch;
			d.Filesize			= filesize;
			d.ChangesURL		= "http://www.vendor-de.example/updater/updateinfo.php?pid=" + productid + "&lang=" + LanguageManagerClass.lang;
            d.ReleaseDate		= releasedate;

			if( sounds )
			{
				Sound sound = new Sound( Assembly.GetExecutingAssembly().GetManifestResourceStream("DorsaVia.Updater.update.wav") );
				sound.Play();
				sound = null;
			}

			DialogResult result = d.ShowDialog();
			d.Dispose();
			d = null;	
			if( result == DialogResult.Yes )
			{
				cancelupdate = false;
				DownloadAndInstallUpdate();
			}
		}

		/// <summary>
		/// Bricht das laufende Update ab.
		/// </summary>
		public static void CancelUpdate()
		{
			cancelupdate = true;
		}

		/// <summary>
		/// Lädt das Update herunter und startet die Installation.
		/// </summary>
		private static void DownloadAndInstallUpdate()
		{
			HttpWebResponse response = null;
			FileStream file = null;
			DownloadInstallDialog d = null;
			try
			{
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url + filename);
				request.Method = "GET";
				response = (HttpWebResponse)request.GetResponse();
				Stream stream = response.GetResponseStream();

				file = new FileStream( homepath + Path.GetFileName( filename ), FileMode.Create );

				byte[] buffer = new byte[4096];
				int bytesread = stream.Read(buffer,0,buffer.Length);

				d = new DownloadInstallDialog();
				d.Minimum	= 0;
				d.Maximum	= filesize;
				d.Show();							
				d.Update();

				while(bytesread>0 && !cancelupdate)
				{
					d.Value = d.Value + bytesread;
					if( filesize > 1000000 ) d.StatusText = Math.Round(((double)d.Value)/1000000.0,1) + "MB / " + Math.Round(((double)filesize)/1000000.0,1) + "MB";
					else if( filesize > 1000 ) d.StatusText = Math.Round(((double)d.Value)/1000.0) + "kB / " + Math.Round(((double)filesize)/1000.0) + "kB";
					else d.StatusText = d.Value + " Bytes / " + filesize + " Bytes";
					
					file.Write(buffer,0,bytesread);
					bytesread = stream.Read(buffer,0,buffer.Length);
					Application.DoEvents();
				}
				if( !cancelupdate && d.Value < filesize ) throw new IOException( "Download incomplete" );
				if( cancelupdate ) d.StatusText = LanguageManagerClass.GetText("Cancelling download") + "...";
				stream.Close();
				file.Close();
				file = null;
				d.Close();
				d.Dispose();
				d = null;
				
				if(!cancelupdate)
				{
					Process process = new Process();
					process.StartInfo = new ProcessStartInfo( homepath + Path.GetFileName( filename ),  "");
					process.Start();
					Application.Exit();
				}					
			}
			catch(Exception)
			{
				if( response != null ) response.Close();
				if( file != null )
				{
					file.Close();
					File.Delete( file.Name );
				}
				if( d != null ) d.Dispose();
				MessageBox.Show( LanguageManagerClass.GetText("Failed!"), LanguageManagerClass.GetText("Downloading update") );
			}
		}
	}
}
