/*
 * Turns a property of a FrameworkElement into an observable stream. Observe binds the element, or
 * a path on it, to a hidden dependency property whose change callback pushes
 * DependencyPropertyChanged items into a published stream. The hidden property and stream are
 * obtained per property name and shared by every instance of TType, so each caller's stream is
 * filtered down to its own sender. PropertyMetadataHelper converts to PropertyMetadata and leaves
 * out the callback when none is given.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Subjects;
using System.Reactive.Linq;



using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Media;

using velneNex.Umbrella.Extensions;
using UnsubscribeObservable = System.IObservable<velneNex.Umbrella.Views.IDependencyPropertyChanged>;

namespace velneNex.Umbrella.Views
{
	// The pair with T and U properties built below is the navigation one, not System.Tuple.
	using velneNex.Umbrella.Presentation.Navigation;

	public static class DependencyPropertyObserver<TType, TValue>
		where TType : FrameworkElement
	{
		private static readonly Func<string, Tuple<DependencyProperty, IObservable<DependencyPropertyChanged<TValue>>>> _buildPropertyObserver;

		private static object _observerLock;

		static DependencyPropertyObserver()
		{
			_buildPropertyObserver = BuildPropertyObserver;
			_observerLock = new object();
			// The builder is reached only through the AsMemoized wrapper; BuildPropertyObserver
			// itself registers a new dependency property each time it runs.
			_buildPropertyObserver = _buildPropertyObserver.AsMemoized();
		}

		public static IObservable<DependencyPropertyChanged<TValue>> Observe(TType instance, string propertyName)
		{
			lock (_observerLock)
			{
				var binding = new global::Windows.UI.Xaml.Data.Binding { Source = instance };

				Tuple<DependencyProperty, IObservable<DependencyPropertyChanged<TValue>>> buildPropertyObserverResult;
				if (propertyName.HasValue())
				{
					buildPropertyObserverResult = _buildPropertyObserver(propertyName);
					binding.Path = new PropertyPath(propertyName);
				}
				else
				{
					// With no name, the binding has a Source but no Path, so the hidden property
					// receives the instance itself; "DataContext" only supplies the hidden
					// property's name.
					buildPropertyObserverResult = _buildPropertyObserver("DataContext");
				}
				instance.SetBinding(buildPropertyObserverResult.T, binding);
				// The stream is shared by all instances bound under this name, so items are kept
				// only when Sender is this exact instance, compared by reference.
				return buildPropertyObserverResult.U.Where(args => args.Sender == instance);
			}
		}

		private static Tuple<DependencyProperty, IObservable<DependencyPropertyChanged<TValue>>> BuildPropertyObserver(string propertyName)
		{
			DependencyProperty property = null;
			var observableProperty =
				Observable.Create<DependencyPropertyChanged<TValue>>(
					observer =>
					{
						// Values that are not a TValue, including null, are reported as
						// default(TValue).
						property = DependencyProperty.Register(propertyName + "ObservableBindingProperty", typeof(TValue), typeof(TType),
							new PropertyMetadataHelper(
								(obj, args) =>
									observer.OnNext(new DependencyPropertyChanged<TValue>()
									{
										NewValue = args.NewValue is TValue ? (TValue)args.NewValue : default(TValue),
										OldValue = args.OldValue is TValue ? (TValue)args.OldValue : default(TValue),
										Sender = obj
									})));
						return Actions.Null.ToDisposable();
					})
					.Publish();

			// Connect subscribes once to the published source, which runs the Create callback and
			// assigns property. Reading property before this call would give null.
			observableProperty.Connect();

			return new Tuple<DependencyProperty, IObservable<DependencyPropertyChanged<TValue>>>
			{
				T = property,
				U = observableProperty
			};
		}
	}

	public class PropertyMetadataHelper
	{
		public PropertyMetadataHelper(PropertyChangedCallback propertyChangedCallback = null, object defaultValue = null)
		{
			DefaultValue = defaultValue;
			Callback = propertyChangedCallback;
		}

		public static implicit operator PropertyMetadata(PropertyMetadataHelper value)
		{
			if (value.Callback == null)
			{
				return new PropertyMetadata(value.DefaultValue);
			}
			return new PropertyMetadata(value.DefaultValue, value.Callback); 
		}

		public object DefaultValue { get; set; }
		public PropertyChangedCallback Callback { get; set; }
	}

	public class DependencyPropertyChanged<T>
	{
		internal DependencyPropertyChanged()
		{
		}

		public T OldValue { get; internal set; }

		public T NewValue { get; internal set; }

		public object Sender { get; internal set; }
	}
}
