/*
 * Declares stylus init, in and out events, and each handler receives the sensor that raised it.
 */
namespace DorsaVia.Sensors
{
	public interface IStylusSensor
	{
		event StyleEventHandler OnStylusInit;
		event StyleEventHandler OnStylusIn;
		event StyleEventHandler OnStylusOut;
	}

	public delegate void StyleEventHandler(IStylusSensor sensor);
}
