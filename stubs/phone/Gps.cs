// Stand-in for the phone's GPS (the GPS intermediate driver): the position is the setting
// GPS_POSITION ("lat,lon", degrees with a decimal point); without it there is no fix.
using System;
using System.Globalization;

namespace Microsoft.WindowsMobile.Samples.Location
{
	public class GpsPosition
	{
		private bool valid;
		private double latitude;
		private double longitude;

		internal GpsPosition(bool valid, double latitude, double longitude)
		{
			this.valid = valid;
			this.latitude = latitude;
			this.longitude = longitude;
		}

		public bool LatitudeValid { get { return valid; } }
		public bool LongitudeValid { get { return valid; } }
		public double Latitude { get { return latitude; } }
		public double Longitude { get { return longitude; } }
	}

	public class Gps
	{
		public void Open()
		{
		}

		public void Close()
		{
		}

		public GpsPosition GetPosition()
		{
			string setting = Environment.GetEnvironmentVariable("GPS_POSITION");
			string[] parts = setting == null ? new string[0] : setting.Split(',');
			double latitude, longitude;
			if (parts.Length == 2
				&& Double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out latitude)
				&& Double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out longitude))
			{
				return new GpsPosition(true, latitude, longitude);
			}
			return new GpsPosition(false, 0.0, 0.0);
		}
	}
}
