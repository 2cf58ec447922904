using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using DorsaVia.Updater;

namespace GuardMobile_core
{
	/// <summary>
	/// The program's settings, kept in a plain settings file beside the exe ("key=value" lines),
	/// read at first use and written by Save(); its translation, version and fail log.
	/// </summary>
	public class ConfigManager
	{
		public static LanguageManagerClass myLanguageManager = new LanguageManagerClass();
		public static string[] LangIDs = new string[] { "EN", "DE" };

		const string DefaultPIN = "1234";
		const string BubbleKey = @"Software\Microsoft\Inbox\Settings";
		const string BubbleValue = "SMSNoSentMsg";
		static string settingsFile = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "GuardMobile_TS.settings");
		static Hashtable settings = null;
		static Version version = Assembly.GetExecutingAssembly().GetName().Version;

		static ConfigManager()
		{
			LanguageManagerClass.LoadLocalizations();
			Load();
		}

		/// <summary>
		/// Reads the settings file; a missing file leaves every setting at its default.
		/// </summary>
		internal static void Load()
		{
			settings = new Hashtable();
			if (File.Exists(settingsFile))
			{
				foreach (string line in File.ReadAllLines(settingsFile))
				{
					if (line.IndexOf("=") > 0)
					{
						settings[line.Substring(0, line.IndexOf("="))] = line.Substring(line.IndexOf("=") + 1);
					}
				}
			}
			LanguageManagerClass.lang = LangID;
		}

		public static void Save()
		{
			StreamWriter file = new StreamWriter(settingsFile, false, new System.Text.UTF8Encoding(false));
			foreach (DictionaryEntry entry in settings)
			{
				file.WriteLine(entry.Key + "=" + entry.Value);
			}
			file.Close();
		}

		internal static string Get(string key, string defaultValue)
		{
			if (settings.ContainsKey(key))
			{
				return (string)settings[key];
			}
			return defaultValue;
		}

		internal static void Set(string key, string value)
		{
			settings[key] = value == null ? "" : value.Replace("\r", "").Replace("\n", " ");
		}

		/// <summary>
		/// The licence check. This code holds no unlock-key check, so it is never registered.
		/// </summary>
		public static bool IsRegistered
		{
			get { return false; }
		}

		public static void ShowUnregisteredMessage()
		{
			MessageBox.Show(myLanguageManager.Translate("This is the unregistered version of GuardMobile. An unlock key is needed to register it."),
				myLanguageManager.Translate("Unregistered version"),
				MessageBoxButtons.OK,
				MessageBoxIcon.Exclamation,
				MessageBoxDefaultButton.Button1);
		}

		public static void ShowAboutDialogPocketPC(bool vga)
		{
			string registration = IsRegistered ? "Registered version" : "Unregistered version";
			MessageBox.Show("GuardMobile\r\n" + myLanguageManager.Translate("Version") + " " + major + "." + minor + "." + build + "\r\n" + myLanguageManager.Translate(registration),
				myLanguageManager.Translate("About"),
				MessageBoxButtons.OK,
				MessageBoxIcon.Asterisk,
				MessageBoxDefaultButton.Button1);
		}

		public static string major { get { return version.Major.ToString(); } }
		public static string minor { get { return version.Minor.ToString(); } }
		public static string build { get { return version.Build.ToString(); } }
		public static string VersionCustom { get { return version.Revision.ToString(); } }

		/// <summary>
		/// The PIN; the unregistered version keeps the default PIN.
		/// </summary>
		public static string SecretPIN
		{
			get { return IsRegistered ? Get("SecretPIN", DefaultPIN) : DefaultPIN; }
			set { Set("SecretPIN", value); }
		}

		public static string DeviceName
		{
			get { return Get("DeviceName", "GuardMobile"); }
			set { Set("DeviceName", value); }
		}

		public static string Client1
		{
			get { return Get("Client1", ""); }
			set { Set("Client1", value); }
		}

		public static string Client2
		{
			get { return Get("Client2", ""); }
			set { Set("Client2", value); }
		}

		public static string Client3
		{
			get { return Get("Client3", ""); }
			set { Set("Client3", value); }
		}

		public static bool ClientRestrictionEnabled
		{
			get { return Get("ClientRestrictionEnabled", "False") == "True"; }
			set { Set("ClientRestrictionEnabled", value.ToString()); }
		}

		public static bool AllowUninstall
		{
			get { return Get("AllowUninstall", "False") == "True"; }
			set { Set("AllowUninstall", value.ToString()); }
		}

		/// <summary>
		/// The number told of a wiggle alarm; empty for none.
		/// </summary>
		public static string WiggleAlarmNotifyer
		{
			get { return Get("WiggleAlarmNotifyer", ""); }
			set { Set("WiggleAlarmNotifyer", value); }
		}

		public static string LangID
		{
			get { return Get("LangID", "EN"); }
			set
			{
				Set("LangID", value);
				LanguageManagerClass.lang = value;
			}
		}

		/// <summary>
		/// Whether the phone notifies each sent SMS; kept in the registry.
		/// </summary>
		public static bool SMSBubbleEnabled
		{
			get
			{
				try
				{
					RegistryKey key = Registry.LocalMachine.OpenSubKey(BubbleKey);
					if (key != null)
					{
						object value = key.GetValue(BubbleValue);
						key.Close();
						return value == null || Convert.ToInt32(value) != 1;
					}
				}
				catch (Exception)
				{
				}
				return true;
			}
		}

		/// <summary>
		/// Switches the SMS-sent notification off (or on); false when it can't be written.
		/// </summary>
		public static bool DisableSMSBubble(bool disable)
		{
			try
			{
				RegistryKey key = Registry.LocalMachine.CreateSubKey(BubbleKey);
				key.SetValue(BubbleValue, disable ? 1 : 0);
				key.Close();
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		static ArrayList FailLog
		{
			get
			{
				ArrayList entries = new ArrayList();
				string log = Get("FailLog", "");
				if (log.Length > 0)
				{
					entries.AddRange(log.Split('\t'));
				}
				return entries;
			}
		}

		public static int FailLogCount
		{
			get { return FailLog.Count; }
		}

		public static string FailLogGet(int i)
		{
			return (string)FailLog[i];
		}

		/// <summary>
		/// Adds an entry at the end of the fail log and saves it.
		/// </summary>
		internal static void FailLogAdd(string entry)
		{
			ArrayList entries = FailLog;
			entries.Add(entry.Replace("\t", " "));
			Set("FailLog", String.Join("\t", (string[])entries.ToArray(typeof(string))));
			Save();
		}

		public static void FailLogClear()
		{
			Set("FailLog", "");
			Save();
		}
	}
}
