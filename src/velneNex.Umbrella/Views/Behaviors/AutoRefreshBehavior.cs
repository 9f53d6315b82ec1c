using System;
using System.Globalization;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reflection;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;
using velneNex.Umbrella.Collections;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Views.Converters;
using System.Runtime.InteropServices.WindowsRuntime;

namespace velneNex.Umbrella.Views.Behaviors
{
	/// <summary>
	/// Describe a behavior that allow to bind the <see cref="DependencyProperty"/> of the current <see cref="DependencyObject"/> to another property, even if the source doesn't raise any PropertyChanged event.
	/// </summary>
	/// <remarks>
	/// This behavior automatically setups a periodic update of the source, according to the update interval specified by the IAutoRefreshConverter.
	/// This converter should not consume the "lazy" ones. 
	/// </remarks>
	/// <example>
	/// <![CDATA[
	/// <TextBlock nvs:AutoRefreshBehavior.Source="{Binding UtcNow}" nvs:AutoRefreshBehavior.Converter="{StaticResource DateFormatJustForToday}" nvs:AutoRefreshBehavior.Target="Text"" />
	///	for this binding, the <see cref="TextBlock.Text"/> property will automatically refresh the value of the parameter (the "now" date and time)
	///	We observe here the property "UtcNow" through a property path, and observing such property is by default non-reactive. 
	///	
	///	and the <see cref="JustForTodayConverter"/> is defined in static resources as below : 
	///	 <nvc:JustForTomorrowConverter x:Key="DateFormatJustForTomorrow"/>
	///	 
	///	The JustForTomorrowConverter1 is decorated with the attribute <see cref="AutoRefreshAttribute"/> that defines when the converter behavior must automatically refresh.
	/// ]]>
	/// </example>
	/// <see cref="AutoRefreshAttribute"/>
	public class AutoRefreshBehavior
	{
		/// <summary>
		/// Per-object helper built on every property change; its state lives in the weak dictionary
		/// keyed by the object, so fresh instances share one refresh timer.
		/// </summary>
		private class Builder
		{
			public Builder(DependencyObject dobj)
			{
				_dobj = dobj;
			}

			public void UpdateSource()
			{
				var source = GetSource(_dobj);
				var target = GetTarget(_dobj);
				var converter = GetConverter(_dobj);

				// Until Source, Target and Converter are all set, any pending refresh is cancelled
				// and nothing is written.
				if (target == null || converter == null || source == null)
				{
					CurrentRefresh.Disposable = null;
					return;
				}

				// A plain IValueConverter gives no next interval, so it is rejected rather than
				// converted once.
				var genericConverter = converter as IAutoRefreshConverter;
				if (genericConverter == null)
				{
					throw new InvalidOperationException(
						"The specified converter must implement IAutoRefreshConverter, while [{0}] does not. If this is a lazy converter, make it a normal converter.".InvariantCultureFormat(converter.GetType())
						);
				}

				// Target names a property without its suffix; "Text" resolves the static
				// TextProperty field on the element's runtime type.
				var prop = _getProperty(_dobj.GetType(), target);

				ScheduleNext(source, genericConverter, prop.Item1, prop.Item2);
			}

			/// <summary>
			/// One timer per object; assigning a new refresh disposes the previous one, so a
			/// property change never leaves two loops running.
			/// </summary>
			private SerialDisposable CurrentRefresh =>
				_attached.GetValue(
					_dobj,
					"CurrentRefresh",
					() => new SerialDisposable());

			/// <summary>
			/// Created once per object, so a later Priority change does not affect the scheduler
			/// already stored.
			/// </summary>
			private IScheduler Dispatcher =>
				_attached.GetValue(
					_dobj,
					"Dispatcher",
					() => new CoreDispatcherScheduler(_dobj.Dispatcher, GetPriority(_dobj)));

			private static readonly WeakAttachedDictionary<DependencyObject, string> _attached = new WeakAttachedDictionary<DependencyObject, string>();

			/// <summary>
			/// Memoized per type and name, because the reflection lookup would otherwise run on
			/// every change.
			/// </summary>
			private static Func<Type, string, Tuple<DependencyProperty, Type>> _getProperty = GetProperty;

			private readonly DependencyObject _dobj;

			/// <summary>
			/// Culture is captured when the builder is made; later culture changes are not seen by
			/// a running refresh.
			/// </summary>
			private readonly string _culture = CultureInfo.CurrentCulture.ToString();

			static Builder()
			{
				_getProperty = _getProperty.AsLockedMemoized();
			}

			private static Tuple<DependencyProperty, Type> GetProperty(Type declaringType, string name)
			{
				// Only properties declared on the runtime type itself are found; a field on a base
				// type, or a misspelled name, ends in a null reference.
				return new Tuple<DependencyProperty, Type>((DependencyProperty)declaringType.GetTypeInfo().GetDeclaredProperty("{0}Property".InvariantCultureFormat(name)).GetValue(null), declaringType);
			}

			private void ScheduleNext(
				object source,
				IAutoRefreshConverter converter,
				DependencyProperty property,
				Type propertyType)
			{
				// Writes the value first and then plans the next one, so the target always shows a
				// value before the first interval passes.
				_dobj.SetValue(property, converter.Convert(source, propertyType, null, _culture));

				var next = converter.GetNextUpdateInterval(source, propertyType, null, _culture);
				// Each tick schedules the next one, so the interval can vary; returning an
				// interval of one minute means roughly one update per minute.
				CurrentRefresh.Disposable = Scheduler.Schedule(Dispatcher, next, () => ScheduleNext(source, converter, property, propertyType));
			}
		}

		#region Target

		public static readonly DependencyProperty TargetProperty =
			DependencyProperty.RegisterAttached("Target",
				typeof(string),
				typeof(AutoRefreshBehavior),
				new PropertyMetadata((object)null, (d, e) => new Builder(d).UpdateSource()));

		public static string GetTarget(DependencyObject depobject)
		{
			return depobject.GetValue(TargetProperty) as string;
		}

		public static void SetTarget(DependencyObject depobject, string text)
		{
			depobject.SetValue(TargetProperty, text);
		}

		#endregion

		#region Source

		public static readonly DependencyProperty SourceProperty =
			DependencyProperty.RegisterAttached("Source",
				typeof(object),
				typeof(AutoRefreshBehavior),
				new PropertyMetadata((object)null, (d, e) => new Builder(d).UpdateSource()));

		public static object GetSource(DependencyObject depobject)
		{
			return depobject.GetValue(SourceProperty);
		}

		public static void SetSource(DependencyObject depobject, object value)
		{
			depobject.SetValue(SourceProperty, value);
		}

		#endregion

		#region Converter

		public static readonly DependencyProperty ConverterProperty =
			DependencyProperty.RegisterAttached("Converter",
				typeof(IValueConverter),
				typeof(AutoRefreshBehavior),
				new PropertyMetadata((object)null, (d, e) => new Builder(d).UpdateSource()));

		public static IValueConverter GetConverter(DependencyObject depobject)
		{
			return depobject.GetValue(ConverterProperty) as IValueConverter;
		}

		public static void SetConverter(DependencyObject depobject, IValueConverter converter)
		{
			depobject.SetValue(ConverterProperty, converter);
		}

		#endregion

		#region Priority

		public static readonly DependencyProperty PriorityProperty =
			DependencyProperty.RegisterAttached("Priority",
				typeof(CoreDispatcherPriority),
				typeof(AutoRefreshBehavior),
				new PropertyMetadata(CoreDispatcherPriority.Normal, (d, e) => new Builder(d).UpdateSource()));

		public static CoreDispatcherPriority GetPriority(DependencyObject depobject)
		{
			return (CoreDispatcherPriority)depobject.GetValue(PriorityProperty);
		}

		public static void SetPriority(DependencyObject depobject, CoreDispatcherPriority Priority)
		{
			depobject.SetValue(PriorityProperty, Priority);
		}

		#endregion
	}
}
