/*
 * Times its content's layout passes while the base ContentControl does the actual layout. Each
 * measure and arrange runs inside a Performance.Measure scope labelled with Name and a
 * per-instance number. When debug logging is on, each pass also logs its number, the time since
 * the previous pass started, the size passed in and how long the base pass took.
 */
using System.Diagnostics;
using System.Globalization;
using Windows.Foundation;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Services.Diagnostics;

namespace velneNex.Umbrella.Views.Controls
{
	public class PerformancePanel : ContentControl
	{
		static readonly ILog _log = LogManager.GetLogger("PerformancePanel");
		/// <summary>
		/// Left running after each pass so the next pass can report the time since this one began.
		/// </summary>
		private readonly Stopwatch previousMeasureSw = new Stopwatch();
		private readonly Stopwatch previousArrangeSw = new Stopwatch();
		private readonly Stopwatch measureSw = new Stopwatch();
		private readonly Stopwatch arrangeSw = new Stopwatch();

		/// <summary>
		/// Stays 0 on the first pass, which logs no interval; it is incremented only once
		/// previousMeasureSw is running, so the second pass logs #1.
		/// </summary>
		private long measureNo = 0;
		private long arrangeNo = 0;
		
		static long nextInstanceNo = 0;
		private readonly long instanceNo;

		public PerformancePanel()
		{
			// Taken from a static counter so instances with the same Name can be told apart in the
			// log.
			instanceNo = nextInstanceNo++;
		}

		protected override Size MeasureOverride(Size availableSize)
		{
			using (Performance.Measure(string.Format(CultureInfo.InvariantCulture, "[{0}-{1}] Measure", Name, instanceNo)))
			{
				if (previousMeasureSw.IsRunning)
				{
					++measureNo;
					if (_log.IsDebugEnabled)
					{
						_log.DebugFormat("[{0}-{1}] Measure #{2}, time since measure: {3}ms [{4}]", Name, instanceNo, measureNo, previousMeasureSw.ElapsedMilliseconds, availableSize);
					}
				}
				else if (_log.IsDebugEnabled)
				{
					_log.DebugFormat("[{0}-{1}] Measure #{2} [{3}]", Name, instanceNo, measureNo, availableSize);
				}

				previousMeasureSw.Reset();
				previousMeasureSw.Start();

				measureSw.Reset();
				measureSw.Start();
				
				try
				{
					return base.MeasureOverride(availableSize);
				}
				finally
				{
					if (_log.IsDebugEnabled)
					{
						_log.DebugFormat("[{0}-{1}] Measure Time={2}ms", Name, instanceNo, measureSw.ElapsedMilliseconds);
					}
					measureSw.Stop();
				}
			}
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			using (Performance.Measure(string.Format(CultureInfo.InvariantCulture, "[{0}-{1}] Arrange", Name, instanceNo)))
			{
				if (previousArrangeSw.IsRunning)
				{
					++arrangeNo;
					if (_log.IsDebugEnabled)
					{
						_log.DebugFormat("[{0}-{1}] Arrange #{2}, time last arrange: {3}ms [{4}]", Name, instanceNo, arrangeNo, previousArrangeSw.ElapsedMilliseconds, finalSize);
					}
				}
				else if (_log.IsDebugEnabled)
				{
					_log.DebugFormat("[{0}-{1}] Arrange #{2} [{3}]", Name, instanceNo, arrangeNo, finalSize);
				}
				previousArrangeSw.Reset();
				previousArrangeSw.Start();

				arrangeSw.Reset();
				arrangeSw.Start();

				try
				{
					return base.ArrangeOverride(finalSize);
				}
				finally
				{
					if (_log.IsDebugEnabled)
					{
						_log.DebugFormat("[{0}-{1}] Arrange Time={2}ms", Name, instanceNo, arrangeSw.ElapsedMilliseconds);
					}
					arrangeSw.Stop();

				}
			}
		}
	}
}
