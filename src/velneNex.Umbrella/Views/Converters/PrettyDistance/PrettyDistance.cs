/*
 * Contract formatting a distance in meters as text; culture and unit default to null and forcing
 * kilometers or miles defaults to false.
 */
namespace velneNex.Umbrella.Views.Converters.PrettyDistance
{
    public interface IPrettyDistanceFormatter 
    {
		string Format (double distanceInMeters, System.Globalization.CultureInfo cultureInfo = null, DistanceUnit? distanceOutType=default(DistanceUnit?), bool forceKmOrMiles = false);
	}

	public enum DistanceUnit
	{
		Metric,
		Imperial
	}
}
