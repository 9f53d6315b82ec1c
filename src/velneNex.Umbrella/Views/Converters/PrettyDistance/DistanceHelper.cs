using System;
using System.Globalization;

namespace velneNex.Umbrella.Views.Converters.PrettyDistance
{
	/// <summary>
	/// Formats distances for people: meters and kilometers, or feet and miles.
	/// </summary>
	public static class DistanceHelper
	{
		private const double MetersPerMile = 1609.344;
		private const double FeetPerMeter = 3.28084;

		/// <summary>
		/// Formats a distance given in meters. Without a unit, the unit system of the culture is
		/// used (imperial where the region does not use the metric system). Short distances are
		/// given in meters (or feet), unless <paramref name="forceKmOrMiles"/>.
		/// </summary>
		public static string GetPrettyDistance(double distanceInMeters, CultureInfo cultureInfo = null, DistanceUnit? unit = null, bool forceKmOrMiles = false)
		{
			var culture = cultureInfo ?? CultureInfo.CurrentCulture;
			var system = unit ?? GetUnit(culture);

			if (system == DistanceUnit.Imperial)
			{
				var miles = distanceInMeters / MetersPerMile;
				if (forceKmOrMiles || miles >= 0.1)
				{
					return string.Format(culture, miles < 10 ? "{0:0.#} mi" : "{0:N0} mi", miles);
				}

				return string.Format(culture, "{0:N0} ft", distanceInMeters * FeetPerMeter);
			}

			var kilometers = distanceInMeters / 1000;
			if (forceKmOrMiles || kilometers >= 1)
			{
				return string.Format(culture, kilometers < 10 ? "{0:0.#} km" : "{0:N0} km", kilometers);
			}

			return string.Format(culture, "{0:N0} m", distanceInMeters);
		}

		private static DistanceUnit GetUnit(CultureInfo culture)
		{
			try
			{
				return culture.IsNeutralCulture || new RegionInfo(culture.Name).IsMetric
					? DistanceUnit.Metric
					: DistanceUnit.Imperial;
			}
			catch (ArgumentException)
			{
				// Invariant or unknown regions use the metric system.
				return DistanceUnit.Metric;
			}
		}
	}
}
