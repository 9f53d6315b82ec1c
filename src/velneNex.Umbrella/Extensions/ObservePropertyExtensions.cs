using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reactive.Concurrency;
using System.Reactive.Linq;

namespace velneNex.Umbrella.Extensions
{
	/// <summary>
	/// Observes the property changes of an <see cref="INotifyPropertyChanged"/>.
	/// </summary>
	public static class ObservePropertyExtensions
	{
		/// <summary>
		/// The PropertyChanged events of one property (and those for all properties: a null or
		/// empty name).
		/// </summary>
		public static IObservable<PropertyChangedEventArgs> ObserveProperty(this INotifyPropertyChanged source, string propertyName)
		{
			if (source == null)
			{
				throw new ArgumentNullException(nameof(source));
			}

			return Observable
				.FromEventPattern<PropertyChangedEventHandler, PropertyChangedEventArgs>(
					h => source.PropertyChanged += h,
					h => source.PropertyChanged -= h)
				.Select(e => e.EventArgs)
				.Where(e => string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == propertyName);
		}

		/// <summary>
		/// Like <see cref="ObserveProperty(INotifyPropertyChanged, string)"/>, but first gives one
		/// event for the property at subscription, on <paramref name="scheduler"/>, so the current
		/// value is read at once.
		/// </summary>
		public static IObservable<PropertyChangedEventArgs> ObservePropertyWithInitialValue(this INotifyPropertyChanged source, string propertyName, IScheduler scheduler)
		{
			return source.ObserveProperty(propertyName).StartWith(scheduler, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// The new values of the property that <paramref name="property"/> reads, at each change.
		/// The source must implement <see cref="INotifyPropertyChanged"/> (its static type may be an
		/// interface that does not say so).
		/// </summary>
		public static IObservable<TProperty> ObserveProperty<T, TProperty>(this T source, Expression<Func<T, TProperty>> property)
		{
			if (property == null)
			{
				throw new ArgumentNullException(nameof(property));
			}

			var notifier = source as INotifyPropertyChanged;
			if (notifier == null)
			{
				throw new ArgumentException("The source does not notify its property changes.", nameof(source));
			}

			var member = property.Body as MemberExpression
				?? (property.Body as UnaryExpression)?.Operand as MemberExpression;
			if (member == null)
			{
				throw new ArgumentException("The expression must read a property.", nameof(property));
			}

			var read = property.Compile();
			return notifier.ObserveProperty(member.Member.Name).Select(_ => read(source));
		}
	}
}
