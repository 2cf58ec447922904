using System;
using System.Globalization;
using System.Runtime.InteropServices;

namespace DorsaVia
{
	/// <summary>
	/// Small helpers around numbers and the device.
	/// </summary>
	public class Core
	{
		[DllImport("CoreDll")]
		private static extern void SystemIdleTimerReset();

		/// <summary>
		/// Writes the number's decimal point as the current culture does, so that Double.Parse
		/// reads it.
		/// </summary>
		public static string ReplaceFloatPointChar(string number)
		{
			return number.Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
		}

		/// <summary>
		/// Resets the device's idle timer, so that it does not fall asleep.
		/// </summary>
		public static void ResetSystemIdleTimer()
		{
			SystemIdleTimerReset();
		}
	}
}
