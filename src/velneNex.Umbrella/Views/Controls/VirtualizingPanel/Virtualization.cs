/*
 * Declares attached properties that put a virtualizer on an ItemsControl from XAML. Each change
 * callback gets or creates the control's single Virtualizer through Virtualizer.FindOrCreate and
 * passes it the new value.
 */
using System.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace velneNex.Umbrella.Views.Controls.VirtualizingPanel
{
	public static class Virtualization
	{
		#region ItemsSource attached property

		/// <summary>
		/// Identifies the ItemsSource XAML attached property.
		/// </summary>
		public static readonly DependencyProperty ItemsSourceProperty =
			DependencyProperty.RegisterAttached(
				"ItemsSource",
				typeof(IEnumerable),
				typeof(Virtualization),
				new PropertyMetadata(
					null,
					OnItemsSourceChanged
				)
			);

		/// <summary>
		/// Setting the attached ItemsSource on anything other than an ItemsControl throws an
		/// InvalidCastException here. A null source reaches Virtualizer.SetSource, which swaps it
		/// for an empty sequence.
		/// </summary>
		private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var itemsControl = (ItemsControl)d;
			var source = (IEnumerable)e.NewValue;

			var virtualizer = Virtualizer.FindOrCreate(itemsControl);
			virtualizer.SetSource(source);
		}

		public static IEnumerable GetItemsSource(ItemsControl itemsControl) { return itemsControl.GetValue(ItemsSourceProperty) as IEnumerable; }
		public static void SetItemsSource(ItemsControl itemsControl, IEnumerable value) { itemsControl.SetValue(ItemsSourceProperty, value); }

		#endregion

		/// <summary>
		/// The callback runs only when the value changes, so leaving the default of true never
		/// calls into this code. The Virtualizer constructor sets recycling on by itself.
		/// </summary>
		public const bool DefaultIsRecyclingEnabled = true;
		public static readonly DependencyProperty IsRecyclingEnabledProperty = DependencyProperty.RegisterAttached("IsRecyclingEnabled", typeof(bool), typeof(Virtualization), new PropertyMetadata(DefaultIsRecyclingEnabled, OnIsRecyclingEnabled));

		private static void OnIsRecyclingEnabled(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var itemsControl = (ItemsControl)d;
			bool newValue = (bool)e.NewValue;

			var virtualizer = Virtualizer.FindOrCreate(itemsControl);
			virtualizer.IsRecyclingEnabled = newValue;
		}

		public static bool GetIsRecyclingEnabled(ItemsControl itemsControl) { return (bool)itemsControl.GetValue(IsRecyclingEnabledProperty); }
		public static void SetIsRecyclingEnabled(ItemsControl itemsControl, bool value) { itemsControl.SetValue(IsRecyclingEnabledProperty, value); }
	}
}
