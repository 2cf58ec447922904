namespace DorsaVia.Sensors
{
	/// <summary>
	/// The sensors of HTC phones that HTCSensorOpen opens.
	/// </summary>
	public enum HTCSensor
	{
		GSensor = 1
	}
}
