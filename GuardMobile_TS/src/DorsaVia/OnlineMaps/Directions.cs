namespace DorsaVia.OnlineMaps
{
    /// <summary>
    /// Plain holder for route data; each array stays null until a caller sets it.
    /// </summary>
    public class Directions
    {
        Geocode[] myPolyLines;
        int[] myLevels;
        Segment[] mySegments;

        public Directions()
        {
        }

        public Geocode[] PolyLines { get { return myPolyLines; } set { myPolyLines = value; } }
        public int[] Levels { get { return myLevels; } set { myLevels = value; } }
        public Segment[] Segments { get { return mySegments; } set { mySegments = value; } }
    }
}
