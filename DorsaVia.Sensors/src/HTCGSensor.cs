namespace DorsaVia.Sensors
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// The tilt the G-sensor reads on each axis.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct HTCGSensorData
	{
		public short TiltX;
		public short TiltY;
		public short TiltZ;
	}

	/// <summary>
	/// The phone's G-sensor: Open, read the tilt with GetData, Close.
	/// </summary>
	public class HTCGSensor : HTCSensorBase
	{
		private IntPtr handle = IntPtr.Zero;

		[DllImport("HTCSensorSDK")]
		private static extern int HTCSensorGetDataOutput(IntPtr handle, out HTCGSensorData data);

		/// <summary>
		/// Opens the sensor; false when the phone has none.
		/// </summary>
		public bool Open()
		{
			handle = HTCSensorOpen(HTCSensor.GSensor);
			return handle != IntPtr.Zero;
		}

		public HTCGSensorData GetData()
		{
			HTCGSensorData data;
			HTCSensorGetDataOutput(handle, out data);
			return data;
		}

		public void Close()
		{
			if (handle != IntPtr.Zero)
			{
				HTCSensorClose(handle);
				handle = IntPtr.Zero;
			}
		}
	}
}
