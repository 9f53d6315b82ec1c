using System;
using System.Reactive.Linq;
using Windows.UI.Xaml;
using velneNex.Umbrella.Extensions;
using System.Reactive.Disposables;
using Windows.UI.Text;
using Windows.UI.Xaml.Controls;
using Windows.ApplicationModel.DataTransfer;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Input;
using System.Reactive;
using Windows.UI.Core;
using System.Reactive.Concurrency;
using Windows.Foundation;
using velneNex.Umbrella.Views.Behaviors;

namespace ApplicationFramework.Behaviors
{
	/// <summary>
	/// A behavior that provides a way for a control to be auto-focused when it's loaded.
	/// </summary>
	public class AutoFocusBehavior : AutoDisposableLoadBehaviorBase<Control>
	{
		/// <summary>
		/// IsEnabled dependency property. 
		/// </summary>
		public static readonly DependencyProperty EnableFocusProperty =
			DependencyProperty.Register("IsEnabled", typeof(bool), typeof(AutoFocusBehavior), new PropertyMetadata(true));

		/// <summary>
		/// Gets or sets the value of EnableFocusProperty. 
		/// </summary>
		/// <value>
		/// <c>true</c> if IsEnabled; otherwise, <c>false</c>. 
		/// </value>
		public bool IsEnabled
		{
			get { return (bool)GetValue(EnableFocusProperty); }
			set { SetValue(EnableFocusProperty, value); }
		}

		/// <summary>
		/// Focus is requested only when IsEnabled is true at load time; changing IsEnabled
		/// afterwards does nothing until the next load.
		/// </summary>
		protected override IDisposable Attach()
		{
			if (IsEnabled)
			{
				AssociatedObject.Focus(FocusState.Programmatic);
			}

			return Disposable.Empty;
		}
	}
}
