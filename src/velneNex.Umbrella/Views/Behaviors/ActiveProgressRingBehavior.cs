using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light.Extensions;
using velneNex.Umbrella.Views.Controls;
using velneNex.Umbrella.Views.Converters;
using velneNex.Umbrella.Views.Extensions;
using System;
using System.Reactive.Linq;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;

namespace velneNex.Umbrella.Views.Behaviors
{
	/// <summary>
	/// Extensions methods to <see cref="ProgressRing"/>.
	/// </summary>
	public sealed class ActiveProgressRingBehavior
	{
		#region AttachNearestAVP

		/// <summary>
		/// Defines the attached property that indicates if the progress ring must be synchronized with the nearest <see cref="AsyncValuePresenter"/>.
		/// </summary>
		public static readonly DependencyProperty AttachNearestAVPProperty = DependencyProperty.RegisterAttached(
			"AttachNearestAVP",
			typeof(bool),
			typeof(ActiveProgressRingBehavior),
			new PropertyMetadata(false, HandleAttachNearestAVPChanged));

		/// <summary>
		/// Gets the attached <see cref="AttachNearestAVPProperty"/> value for a <see cref="ProgressRing"/>.
		/// </summary>
		/// <param name="obj">The <see cref="ProgressRing"/> the value is attached to.</param>
		public static bool GetAttachNearestAVP(ProgressRing obj)
		{
			return (bool)obj.GetValue(AttachNearestAVPProperty);
		}

		/// <summary>
		/// Sets the attached <see cref="AttachNearestAVPProperty"/> value for a <see cref="ProgressRing"/>.
		/// </summary>
		/// <param name="obj">The <see cref="ProgressRing"/> to set the value to.</param>
		/// <param name="value">The value to attach to the <see cref="ProgressRing"/>.</param>
		public static void SetAttachNearestAVP(ProgressRing obj, bool value)
		{
			obj.SetValue(AttachNearestAVPProperty, value);
		}

		/// <summary>
		/// Manage <see cref="AttachNearestAVPProperty"/> change.
		/// </summary>
		/// <param name="d"><see cref="DependencyObject"/> that raise the change.</param>
		/// <param name="e"><see cref="DependencyPropertyChangedEventArgs"/>.</param>
		private static void HandleAttachNearestAVPChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Only a true value starts the binding; setting it back to false leaves an existing
			// binding in place.
			if (e.NewValue != null && (bool)e.NewValue)
			{
				var ring = d as ProgressRing;
				// Waits for Loaded because the parent presenter can only be found once the ring is
				// in the visual tree.
				ring
					.ObserveLoaded(FrameworkElementExtensions.UiEventSubscriptionsOptions.Default)
					.Take(1) //only one time model
					.Subscribe(_ => BindIsActiveToState(ring), ex => ring.Log().Error(ex))
					;

			}
		}
		#endregion

		/// <summary>
		/// Binds the ring IsActive to the plugged AVP for a specific value of the DataState.
		/// </summary>
		/// <param name="ring"></param>
		private static void BindIsActiveToState(ProgressRing ring)
		{
			// The source is looked up once, so a ring moved under another presenter stays bound to
			// the first one; if none is found the source is null.
			ring.SetBinding(
				ProgressRing.IsActiveProperty,
				new global::Windows.UI.Xaml.Data.Binding
				{
					Source = ring.FindFirstParent<AsyncValuePresenter>(),
					Path = new PropertyPath("DataState"),
					Converter = new CustomConverter<AsyncValueDataState, bool>(
						valueToDecorate => valueToDecorate == GetActiveState(ring)
						),
					Mode = BindingMode.TwoWay
				});
		}

		#region ActiveStateProperty

		/// <summary>
		/// Defines the attached property that indicates the state of the AVP determining the progress ring activation.
		/// </summary>
		public static readonly DependencyProperty ActiveStateProperty =
		 DependencyProperty.RegisterAttached(
			 "ActiveState",
			 typeof(AsyncValueDataState),
			 typeof(ActiveProgressRingBehavior),
			 new PropertyMetadata(AsyncValueDataState.Pending));

		/// <summary>
		/// Gets the attached ActiveState value for a <see cref="ProgressRing"/>.
		/// </summary>
		/// <param name="obj">The <see cref="ProgressRing"/> the value is attached to.</param>
		public static AsyncValueDataState GetActiveState(ProgressRing obj)
		{
			// Defaults to Pending, so the ring spins while the presenter is loading unless another
			// state is chosen.
			return (AsyncValueDataState)obj.GetValue(ActiveStateProperty);
		}

		/// <summary>
		/// Sets the attached ActiveState value for a <see cref="ProgressRing"/>.
		/// </summary>
		/// <param name="obj">The <see cref="ProgressRing"/> to set the value to.</param>
		/// <param name="value">The value to attach to the <see cref="ProgressRing"/>.</param>
		public static void SetActiveState(ProgressRing obj, AsyncValueDataState value)
		{
			obj.SetValue(ActiveStateProperty, value);
		}

		#endregion
	}
}
