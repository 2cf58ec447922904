using System;
using System.Reflection;
using System.Windows.Forms;
using InTheHand.WindowsMobile.PocketOutlook;
using DorsaVia.Sensors;
using DorsaVia.Updater;

namespace GuardMobile_core
{
	/// <summary>
	/// The wiggle alarm: once armed, a tilt change past a threshold sets off the alarm sound, which
	/// repeats until stopped, and tells WiggleAlarmNotifyer by SMS once per alarm.
	/// </summary>
	public class ActionManager
	{
		const int Threshold = 300;
		static HTCGSensor sensor = null;
		static HTCGSensorData rest;
		static Timer pollTimer = null;
		static Sound alarmSound = null;
		static bool alarm = false;

		public static bool WiggleAlarmEnabled
		{
			get { return pollTimer != null; }
		}

		/// <summary>
		/// Whether the phone has a G-sensor that opens.
		/// </summary>
		public static bool WiggleAlarmSupported
		{
			get
			{
				try
				{
					HTCGSensor gsensor = new HTCGSensor();
					bool opened = gsensor.Open();
					gsensor.Close();
					return opened;
				}
				catch (Exception)
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Takes the current tilt as rest and polls the sensor.
		/// </summary>
		public static void StartWiggleAlarm()
		{
			StopWiggleAlarm();
			sensor = new HTCGSensor();
			if (!sensor.Open())
			{
				sensor = null;
				return;
			}
			rest = sensor.GetData();
			alarm = false;
			alarmSound = new Sound(Assembly.GetExecutingAssembly().GetManifestResourceStream("GuardMobile_TS.alarm.wav"));
			pollTimer = new Timer();
			pollTimer.Interval = 250;
			pollTimer.Tick += new EventHandler(pollTimer_Tick);
			pollTimer.Enabled = true;
		}

		public static void StopWiggleAlarm()
		{
			if (pollTimer != null)
			{
				pollTimer.Dispose();
				pollTimer = null;
			}
			if (alarmSound != null)
			{
				alarmSound.Stop();
				alarmSound = null;
			}
			if (sensor != null)
			{
				sensor.Close();
				sensor = null;
			}
			alarm = false;
		}

		private static void pollTimer_Tick(object sender, EventArgs e)
		{
			HTCGSensorData tilt = sensor.GetData();
			int change = Math.Abs(tilt.TiltX - rest.TiltX) + Math.Abs(tilt.TiltY - rest.TiltY) + Math.Abs(tilt.TiltZ - rest.TiltZ);
			if (!alarm && change > Threshold)
			{
				alarm = true;
				if (ConfigManager.WiggleAlarmNotifyer.Length > 0)
				{
					new SmsMessage(ConfigManager.WiggleAlarmNotifyer, SMSInterceptor.PositionMessage(ConfigManager.myLanguageManager.Translate("Wiggle-alarm!"))).Send();
				}
			}
			if (alarm)
			{
				alarmSound.Play();
			}
		}
	}
}
