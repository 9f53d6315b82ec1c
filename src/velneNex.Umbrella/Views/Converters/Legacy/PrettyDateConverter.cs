/*
 * Legacy XAML value converters that turn values into display text: elapsed time from a DateTime or
 * TimeSpan, distances, byte sizes, lower or upper casing, and an arbitrary transform on a
 * reference type. The formatting itself is delegated to formatter objects that default to shared
 * static instances; the converters only read the input, pick culture and unit, and decide what
 * null or unknown values become. PrettyDateConverter also tells an auto-refresh mechanism how soon
 * its text goes stale, with shorter intervals for more recent times. Every ConvertBack here
 * throws, so all of them are one-way.
 */
using System;
using System.Reactive.Concurrency;
using System.Reflection;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Views.Converters.PrettyDate;
using velneNex.Umbrella.Views.Converters.PrettyDistance;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;

namespace velneNex.Umbrella.Views.Converters.Legacy
{
	/// Please NOTE that the NowGetter will be called to calculate delta in both direction. 
	/// The Mode setting will determine whether or not we need to support the Future. 
	[Legacy("NV0054")]
	public class PrettyDateConverter : IValueConverter, IAutoRefreshConverter
	{
		/// <summary>
		/// Gets or sets if the TimeSpan should be reported in the Past, the Future or Both
		/// </summary>
		public PrettyDateMode Mode { get; set; }

		/// <summary>
		/// Defaults are copied from the static fields at construction, so changing DefaultNowGetter
		/// or DefaultFormatter later only affects converters created afterwards.
		/// </summary>
		public PrettyDateConverter()
		{
			NowGetter = DefaultNowGetter;
			Formatter = DefaultFormatter;
			Mode = PrettyDateMode.Past;
		}

		public object Convert(object value, Type targetType, object parameter, string culture)
		{
			TimeSpan? valueAsTimeSpan = null;

			if (value is DateTime)
			{
				// Now minus the value makes past times positive and future times negative; the
				// formatter uses Mode to decide which direction it reports.
				valueAsTimeSpan = NowGetter() - (DateTime)value;
			}
			else if (value is TimeSpan)
			{
				valueAsTimeSpan = (TimeSpan)value;
			}
			else if (value != null && targetType.GetTypeInfo().IsAssignableFrom(value.GetType().GetTypeInfo()))
			{
				// A value already assignable to the target type, such as a string, passes through
				// untouched.
				return value;
			}

			if (valueAsTimeSpan.HasValue)
			{
				return Formatter.Format(valueAsTimeSpan.Value, culture, Mode);
			}

			// Null and unsupported values yield UnsetValue so the binding falls back to its own
			// default.
			return DependencyProperty.UnsetValue;
		}

		public object ConvertBack(object value, Type targetType, object parameter, string culture)
		{
			throw new NotSupportedException();
		}

		[Obsolete("Try to use the IPrettyDateFormatter instead", true)]
		public static string Convert(DateTime dateTime, string culture)
		{
			// The Obsolete error flag makes any call to this overload fail to compile.
			return DefaultFormatter.Format(DefaultNowGetter() - dateTime, culture, PrettyDateMode.Past);
		}

		/// <summary>
		/// Refresh delay used when GetNextUpdateInterval gets a value that is neither DateTime nor
		/// TimeSpan.
		/// </summary>
		public static TimeSpan DefaultRefreshDelay = TimeSpan.FromSeconds(30);

		public Func<DateTime> NowGetter { get; set; }

		public static Func<DateTime> DefaultNowGetter = () => DateTime.Now;

		public static IPrettyDateFormatter DefaultFormatter = new PrettyDateFormatter();

		public IPrettyDateFormatter Formatter { get; set; }

		public TimeSpan GetNextUpdateInterval(object value, Type targetType, object parameter, string culture)
		{
			TimeSpan? span = null;
			if (value is DateTime)
			{
				span = NowGetter() - (DateTime)value;
			}
			else if (value is TimeSpan)
			{
				span = (TimeSpan)value;
			}

			// Poor hack to shut down the refresher when the value is not a known valid context by the Pretty Date converter
			if (span != null)
			{
				var ts = span.Value;
				// Future times give negative spans and are clamped to zero, so they land in the
				// five-second tier.
				if (ts.TotalSeconds < 0)
				{
					ts = TimeSpan.FromSeconds(0);
				}
				// Older values change their text less often, so the interval grows with age.
				// Example: a value three hours old has TotalDays below 1 and TotalHours at least
				// 1, so it refreshes every 30 minutes.
				if (ts.TotalDays >= 1)
				{
					return TimeSpan.FromHours(1);
				}

				if (ts.TotalHours >= 1)
				{
					return TimeSpan.FromMinutes(30);
				}

				if (ts.TotalMinutes >= 1)
				{
					return TimeSpan.FromMinutes(1);
				}

				// Example: 20 seconds old refreshes every 10 seconds, 4 seconds old every 5
				// seconds.
				if (ts.TotalSeconds >= 5)
				{
					return TimeSpan.FromSeconds(10);
				}

				return TimeSpan.FromSeconds(5);
			}

			return DefaultRefreshDelay;
		}
	}

	[Legacy("NV0054")]
	public class PrettyDistanceConverter : IValueConverter
	{
		public static IPrettyDistanceFormatter DefaultFormatter = new PrettyDistanceFormatter();

		private PrettyDistance.IPrettyDistanceFormatter _formatter;
		public PrettyDistance.IPrettyDistanceFormatter Formatter
		{
			get { return _formatter; }
			set { _formatter = value; }
		}

		public PrettyDistanceConverter()
		{
			Formatter = DefaultFormatter;
		}

		public object Convert(object value, Type targetType, object parameter, string culture)
		{
			DistanceUnit? unit = null;
			var unitString = parameter as string;
			// The parameter is matched case-insensitively, so "m" and "metric" pick metric and "i"
			// and "imperial" pick imperial; any other text leaves the unit null for the formatter
			// to choose.
			if (!string.IsNullOrWhiteSpace(unitString))
			{
				unitString = unitString.ToUpperInvariant();

				if (unitString == "M" || unitString == "METRIC")
				{
					unit = DistanceUnit.Metric;
				}
				else if (unitString == "I" || unitString == "IMPERIAL")
				{
					unit = DistanceUnit.Imperial;
				}
			}
			// The same culture is used both to read the value as a number and to format the
			// result.
			var cultureInfo = string.IsNullOrWhiteSpace(culture) ? System.Globalization.CultureInfo.CurrentCulture : new System.Globalization.CultureInfo(culture);
			var distance = value.Conversion().To<double>(cultureInfo);

			// A value that yields NaN is shown as null instead of formatted text.
			if (double.IsNaN(distance))
			{
				return null;
			}

			return Formatter.Format(distance, cultureInfo, unit, false);
		}

		public object ConvertBack(object value, Type targetType, object parameter, string culture)
		{
			throw new NotSupportedException();
		}
	}
	
	[Legacy("NV0054")]
	public class PrettySizeConverter : IValueConverter
	{
		public PrettySize.IPrettySizeFormatter Formatter { get; set; }

		public string NumberFormat { get; set; }

		public string Separator { get; set; }

		public PrettySizeConverter()
		{
			Formatter = DefaultFormatter;
			NumberFormat = "0:N2";
			Separator = " ";
		}

		public object Convert(object value, Type targetType, object parameter, string culture)
		{
			if (value == null)
			{
				return string.Empty;
			}

 			double dValue;
			
			// Only a null culture falls back to the current culture; any other string is passed to
			// the CultureInfo constructor.
			var cultureInfo = culture != null ? new System.Globalization.CultureInfo(culture) : System.Globalization.CultureInfo.CurrentCulture;

			if (value is double)
			{
				dValue = (double) value;
			}
			else if (!double.TryParse(value.ToString(), System.Globalization.NumberStyles.None, cultureInfo, out dValue))
			{
				this.Log().Error("Unable to cast value to double for size conversion.");
				
				return string.Empty;
			}

			return Formatter.FormatSize(dValue, cultureInfo, Separator, NumberFormat);
		}

		public object ConvertBack(object value, Type targetType, object parameter, string culture)
		{
			throw new NotSupportedException();
		}

		private static PrettySize.IPrettySizeFormatter DefaultFormatter = new PrettySize.PrettySizeFormatter();
	}

	[Legacy("NV0054")]
	public class ToLowerCaseConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, string culture)
		{
			var valueAsString = value as string;
			// Null, whitespace and non-string values are returned unchanged; lowering uses the
			// current culture.
			if (string.IsNullOrWhiteSpace(valueAsString))
			{
				return value;
			}
			return valueAsString.ToLower();
		}

		public object ConvertBack(object value, Type targetType, object parameter, string culture)
		{
			throw new NotSupportedException();
		}
	}

	[Legacy("NV0054")]
	public class ToUppercaseConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, string culture)
		{
			var valueAsString = value as string;
			// Unlike ToLowerCaseConverter, null, whitespace and non-string values become an empty
			// string here.
			if (string.IsNullOrWhiteSpace(valueAsString))
			{
				return string.Empty;
			}
			return valueAsString.ToUpper();
		}

		public object ConvertBack(object value, Type targetType, object parameter, string culture)
		{
			throw new NotSupportedException();
		}
	}

	[Legacy("NV0054")]
	public class ValueInterceptorConverter<T> : IValueConverter where T : class
	{
		private readonly Func<T, T> _interceptor;
		
		public ValueInterceptorConverter(Func<T, T> interceptor)
		{
			_interceptor = interceptor;
		}

		public object Convert(object value, Type targetType, object parameter, string culture)
		{
			var valueAsT = value as T;
			
			// Values that are null or not a T skip the interceptor and are returned as they came.
			if (valueAsT == default(T))
			{
				return value;
			}

			return _interceptor(valueAsT);
		}

		public object ConvertBack(object value, Type targetType, object parameter, string culture)
		{
			throw new NotSupportedException();
		}
	}
}
