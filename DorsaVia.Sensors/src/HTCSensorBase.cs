/*
 * Gives subclasses the native HTCSensorSDK calls: open returns a handle for a sensor, and close
 * takes that handle.
 */
namespace DorsaVia.Sensors
{
	using System;
	using System.Runtime.InteropServices;

	public class HTCSensorBase
	{
		[DllImport("HTCSensorSDK")]
		protected static extern IntPtr HTCSensorOpen(HTCSensor sensor);

		[DllImport("HTCSensorSDK")]
		protected static extern void HTCSensorClose(IntPtr handle);
	}
}
