using System;
using System.Collections.Generic;
using System.Reactive.Disposables;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace velneNex.Umbrella.Views.Behaviors
{
	/// <summary>
	/// Binds a radio button to a value: the button is checked while <see cref="CurrentValue"/> is
	/// its <see cref="ValueWhenChecked"/>, and checking it sets <see cref="CurrentValue"/> to that
	/// value (bind it two-way). Derived classes only give the type of the value.
	/// </summary>
	public abstract class RadioButtonBindingBehaviorBase<T> : BehaviorBase<RadioButton>
	{
		public static readonly DependencyProperty ValueWhenCheckedProperty =
			DependencyProperty.Register("ValueWhenChecked", typeof(T), typeof(RadioButtonBindingBehaviorBase<T>), new PropertyMetadata(default(T), OnValueChanged));

		public static readonly DependencyProperty CurrentValueProperty =
			DependencyProperty.Register("CurrentValue", typeof(T), typeof(RadioButtonBindingBehaviorBase<T>), new PropertyMetadata(default(T), OnValueChanged));

		public T ValueWhenChecked
		{
			get { return (T)GetValue(ValueWhenCheckedProperty); }
			set { SetValue(ValueWhenCheckedProperty, value); }
		}

		public T CurrentValue
		{
			get { return (T)GetValue(CurrentValueProperty); }
			set { SetValue(CurrentValueProperty, value); }
		}

		protected override IDisposable Attach()
		{
			var button = AssociatedObject;
			if (button == null)
			{
				return Disposable.Empty;
			}

			RoutedEventHandler onChecked = (snd, e) => CurrentValue = ValueWhenChecked;

			button.Checked += onChecked;
			UpdateButton();

			return Disposable.Create(() => button.Checked -= onChecked);
		}

		private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as RadioButtonBindingBehaviorBase<T>)?.UpdateButton();
		}

		private void UpdateButton()
		{
			var button = AssociatedObject;
			if (button != null)
			{
				button.IsChecked = EqualityComparer<T>.Default.Equals(CurrentValue, ValueWhenChecked);
			}
		}
	}
}
