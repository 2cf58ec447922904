namespace DorsaVia.OnlineMaps
{
    /// <summary>
    /// A position in degrees.
    /// </summary>
    public class Geocode
    {
        double myLatitude;
        double myLongitude;

        /// <summary>
        /// Values are stored as given, in degrees, with no range check or wrapping.
        /// </summary>
        public Geocode(double latitude, double longitude)
        {
            myLatitude = latitude;
            myLongitude = longitude;
        }

        public double Latitude { get { return myLatitude; } }
        public double Longitude { get { return myLongitude; } }
    }
}
