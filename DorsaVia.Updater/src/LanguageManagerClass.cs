using System;
using System.Collections;
using System.Reflection;
using System.IO;
using DorsaVia.Updater;


namespace DorsaVia.Updater
{
	/// <summary>
	/// Klasse mit Funktionen zur Spracherkennung und Übersetzung von Strings.
	/// </summary>
	public class LanguageManagerClass
	{
		private static ArrayList langEN = new ArrayList();
		private static ArrayList langDE = new ArrayList();
		public static string lang = "EN";

		/// <summary>
		/// Lädt die Übersetzungen.
		/// </summary>
		/// <returns></returns>
		public static bool LoadLocalizations()
		{
			bool returnvalue = true;
			langEN = new ArrayList();
			langDE = new ArrayList();
			string line = "";
			try
			{
				StreamReader file = new StreamReader( Assembly.GetExecutingAssembly().GetManifestResourceStream("DorsaVia.Updater.localizations.csv") , System.Text.Encoding.Default);
				string trenner = @";";
				string[] ergebnis = null;
				while((line = file.ReadLine()) != null)
				{
					try
					{						 
						ergebnis = line.Split( trenner.ToCharArray() );
						langDE.Add(ergebnis[1]);
						langEN.Add(ergebnis[0]);
					}
					catch(Exception)
					{
						returnvalue = false;
					}
					
				}
				file.Close();
			}
			catch(Exception)
			{
				returnvalue = false;
			}
			return returnvalue;
		}

		/// <summary>
		/// Übersetzt einen String in die gewünschte Sprache.
		/// </summary>
        /// <param name="englishtext"></param>
        /// <returns></returns>
		public static string GetText( string englishtext )
		{
			string retval = englishtext;
			try
			{
			int searchindex = -1;
			if( lang.CompareTo("EN") != 0 )
			{
				
					for(int i=0;i<langEN.Count;i++)
					{
						if( ((string)langEN[i]).CompareTo(englishtext) == 0 )
						{
							searchindex = i;
							i=langEN.Count;
						}
					}
				}
				if( searchindex == -1 ) return englishtext.Replace("<WEBSITE>", GetWebsite() );
				if( lang.CompareTo("DE") == 0 ) retval = (string)langDE[searchindex];
			}
			catch(Exception)
			{
				return englishtext.Replace("<WEBSITE>", GetWebsite() );
			}
			if( retval.Trim().Length == 0 ) return englishtext.Replace("<WEBSITE>", GetWebsite() ); else return retval.Replace("<WEBSITE>", GetWebsite() );
		}

		/// <summary>
		/// Übersetzt einen String in die gewünschte Sprache (wie GetText).
		/// </summary>
		public string Translate( string englishtext )
		{
			return GetText( englishtext );
		}

		/// <summary>
		/// Gibt die Website für die gewünschte Sprache zurück.
		/// </summary>
		/// <returns></returns>
		public static string GetWebsite()
		{
			if( lang.CompareTo("DE") == 0 ) return "http://www.vendor-de.example"; else return "http://www.vendor.example";
		}
	}
}
