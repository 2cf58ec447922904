namespace DorsaVia.OnlineMaps
{
    /// <summary>
    /// One step of a route in Directions.
    /// </summary>
    public class Segment
    {
    }
}
