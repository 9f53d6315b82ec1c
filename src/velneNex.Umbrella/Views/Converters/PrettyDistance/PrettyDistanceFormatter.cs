/*
 * Passes the distance, culture, optional unit and km-or-miles flag unchanged to
 * DistanceHelper.GetPrettyDistance, including null culture and unit.
 */
using System.Globalization;
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.Views.Converters.PrettyDistance
{
	public class PrettyDistanceFormatter : IPrettyDistanceFormatter
	{
		public string Format(double distanceInMeters, CultureInfo cultureInfo = null, DistanceUnit? distanceOutType = null, bool forceKmOrMiles = false)
		{
			return DistanceHelper.GetPrettyDistance(distanceInMeters, cultureInfo, distanceOutType, forceKmOrMiles);
		}
	}
}
