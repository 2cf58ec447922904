using System;
using System.IO;
using Xunit;
using GuardMobile_core;

namespace GuardMobile.Tests
{
	public class WiggleTests : IDisposable
	{
		string tiltFile;

		public WiggleTests()
		{
			StandIn.Start();
			tiltFile = Path.Combine(StandIn.Dir, "tilt");
			// Reading "0 0 1000" means the phone rests flat.
			File.WriteAllText(tiltFile, "0 0 1000");
			Environment.SetEnvironmentVariable("HTCSENSOR_FILE", tiltFile);
			Environment.SetEnvironmentVariable("GPS_POSITION", "48.137,11.575");
			ConfigManager.DeviceName = "Car";
		}

		public void Dispose()
		{
			// This stops the alarm so its timer cannot send into a later test.
			ActionManager.StopWiggleAlarm();
			Environment.SetEnvironmentVariable("HTCSENSOR_FILE", null);
		}

		[Fact]
		public void AWiggleSetsOffTheAlarmAndTellsTheNotifierOnce()
		{
			ConfigManager.WiggleAlarmNotifyer = "+491704001";
			Assert.True(ActionManager.WiggleAlarmSupported);
			ActionManager.StartWiggleAlarm();
			Assert.True(ActionManager.WiggleAlarmEnabled);

			File.WriteAllText(tiltFile, "100 0 950");
			// A small tilt must not set off the alarm within 800 ms.
			Assert.False(StandIn.PumpUntil(delegate() { return StandIn.Inbox("+491704001").Length > 0; }, 800));
			File.WriteAllText(tiltFile, "400 0 700");
			Assert.True(StandIn.PumpUntil(delegate() { return StandIn.Inbox("+491704001").Length > 0; }, 3000));
			// The extra wait shows that a lasting tilt sends only one message.
			StandIn.PumpUntil(delegate() { return false; }, 800);

			Assert.Single(StandIn.Inbox("+491704001"));
			Assert.Equal(StandIn.OwnNumber + "\nGM#10 Car#Position: 48.137000N,11.575000E,Wiggle-alarm!", File.ReadAllText(StandIn.Inbox("+491704001")[0]));
		}

		[Fact]
		public void StopEndsTheAlarmAndWithoutTheSensorItIsUnsupported()
		{
			ConfigManager.WiggleAlarmNotifyer = "+491704002";
			ActionManager.StartWiggleAlarm();
			ActionManager.StopWiggleAlarm();
			Assert.False(ActionManager.WiggleAlarmEnabled);
			File.WriteAllText(tiltFile, "400 0 700");
			Assert.False(StandIn.PumpUntil(delegate() { return StandIn.Inbox("+491704002").Length > 0; }, 1000));

			Environment.SetEnvironmentVariable("HTCSENSOR_FILE", null);
			// Without the sensor file, the alarm is unsupported and StartWiggleAlarm leaves it
			// off.
			Assert.False(ActionManager.WiggleAlarmSupported);
			ActionManager.StartWiggleAlarm();
			Assert.False(ActionManager.WiggleAlarmEnabled);
		}
	}
}
