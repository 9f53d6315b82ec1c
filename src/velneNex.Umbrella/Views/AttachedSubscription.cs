/*
 * Keeps one IDisposable per DependencyObject in an attached property owned by T, and disposes the
 * previous value whenever a new one is set, so storing a subscription ends the one it replaces.
 * Of(target) wraps the target so that Value reads and writes that same slot.
 */
using System;

using Windows.UI.Xaml;

using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.Views
{
	public class AttachedSubscription<T>
	{
		/// <summary>
		/// Setting null disposes the current value and leaves the slot empty.
		/// </summary>
		public static readonly DependencyProperty SubscriptionProperty = DependencyProperty.RegisterAttached(
			"Subscription",
			typeof(IDisposable),
			typeof(T),
			new PropertyMetadata(null, (snd, e) => ((IDisposable)e.OldValue).SafeDispose()));


		public static void Set(DependencyObject target, IDisposable value)
		{
			target.SetValue(SubscriptionProperty, value);
		}

		public static IDisposable Get(DependencyObject target)
		{
			return target.GetValue(SubscriptionProperty) as IDisposable;
		}

		public class Subscription
		{
			public Subscription(DependencyObject target)
			{
				_target = target;
			}

			public IDisposable Value
			{
				get { return AttachedSubscription<T>.Get(this._target); }
				set { AttachedSubscription<T>.Set(this._target, value); }
			}

			private readonly DependencyObject _target;
		}

		public static Subscription Of(DependencyObject target)
		{
			return new Subscription(target);
		}
	}
}
