using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace velneNex.Umbrella.Views.Extensions
{
    /// <summary>
	/// Password box extensions.
	/// </summary>
    public static class PasswordBoxExtensions
    {
        #region property

		/// <summary>
		/// The bindable password property
		/// </summary>
		public static readonly DependencyProperty BoundPasswordProperty =
			DependencyProperty.RegisterAttached(
				"BoundPassword",
				typeof(string),
				typeof(PasswordBoxExtensions),
				new PropertyMetadata(string.Empty, OnBoundPasswordChanged));

		/// <summary>
		/// The bind password property
		/// </summary>
		public static readonly DependencyProperty BindPasswordProperty =
			DependencyProperty.RegisterAttached(
				"BindPassword",
				typeof(bool),
				typeof(PasswordBoxExtensions),
				new PropertyMetadata(false, OnBindPasswordChanged));

		/// <summary>
		/// The updating password property
		/// </summary>
		private static readonly DependencyProperty UpdatingPassword =
			DependencyProperty.RegisterAttached(
				"UpdatingPassword",
				typeof(bool),
				typeof(PasswordBoxExtensions),
				new PropertyMetadata(false));

		/// <summary>
		/// Called when the bound password changed.
		/// </summary>
		/// <param name="d">Dependency object.</param>
		/// <param name="e">Dependency property changed event args.</param>
		private static void OnBoundPasswordChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Casting with as means a non-PasswordBox target yields null and is ignored instead of
			// throwing.
			PasswordBox box = d as PasswordBox;

			// Only PasswordBox targets with BindPassword set to true take part; anything else
			// ignores BoundPassword changes.
			if (box == null
				|| !PasswordBoxExtensions.GetBindPassword(d))
			{
				return;
			}

			// Unhooking before writing Password keeps the handler from firing on this programmatic
			// change and pushing the same value back into BoundPassword.
			box.PasswordChanged -= HandlePasswordChanged;

			string newPassword = (string)e.NewValue;

			// When the change came from the box itself (UpdatingPassword is true), the box already
			// holds this text, so it is not written again. A null value leaves the box unchanged.
			if (!PasswordBoxExtensions.GetUpdatingPassword(box)
				&& newPassword != null)
			{
				box.Password = newPassword;
			}

			// Re-attaching here also hooks the handler when BoundPassword is set before
			// BindPassword has attached it, as long as BindPassword is true.
			box.PasswordChanged += HandlePasswordChanged;
		}

		/// <summary>
		/// Called when the bind password changed.
		/// </summary>
		/// <param name="dp">Dependency object.</param>
		/// <param name="e">Dependency property changed event args.</param>
		private static void OnBindPasswordChanged(DependencyObject dp, DependencyPropertyChangedEventArgs e)
		{
			var box = dp as PasswordBox;

			if (box == null)
			{
				return;
			}

			var oldValue = (bool)e.OldValue;
			var newValue = (bool)e.NewValue;

			// Detach first and attach after, so switching BindPassword never leaves the handler
			// hooked twice on one box.
			if (oldValue)
			{
				box.PasswordChanged -= HandlePasswordChanged;
			}

			if (newValue)
			{
				box.PasswordChanged += HandlePasswordChanged;
			}
		}

		/// <summary>
		/// Handles a password change event.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Routed event args.</param>
		private static void HandlePasswordChanged(object sender, RoutedEventArgs e)
		{
			var box = sender as PasswordBox;
			// set a flag to indicate that we're updating the password
			PasswordBoxExtensions.SetUpdatingPassword(box, true);
			// push the new password into the BoundPassword property
			PasswordBoxExtensions.SetBoundPassword(box, box.Password);
			PasswordBoxExtensions.SetUpdatingPassword(box, false);
		}

		/// <summary>
		/// Sets the bind password.
		/// </summary>
		/// <param name="dp">Dependency Property.</param>
		/// <param name="value">If set to <c>true</c> value.</param>
		public static void SetBindPassword(DependencyObject dp, bool value)
		{
			dp.SetValue(BindPasswordProperty, value);
		}

		/// <summary>
		/// Gets the bind password.
		/// </summary>
		/// <returns><c>true</c>, if bind password was gotten, <c>false</c> otherwise.</returns>
		/// <param name="dp">Dependency Property.</param>
		public static bool GetBindPassword(DependencyObject dp)
		{
			return (bool)dp.GetValue(BindPasswordProperty);
		}

		/// <summary>
		/// Gets the bound password.
		/// </summary>
		/// <returns>The bound password.</returns>
		/// <param name="dp">Dependency Property.</param>
		public static string GetBoundPassword(DependencyObject dp)
		{
			return (string)dp.GetValue(BoundPasswordProperty);
		}

		/// <summary>
		/// Sets the bound password.
		/// </summary>
		/// <param name="dp">Dependency Property.</param>
		/// <param name="value">Value.</param>
		public static void SetBoundPassword(DependencyObject dp, string value)
		{
			dp.SetValue(BoundPasswordProperty, value);
		}

		/// <summary>
		/// Gets the updating password.
		/// </summary>
		/// <returns><c>true</c>, if updating password was gotten, <c>false</c> otherwise.</returns>
		/// <param name="dp">Dependency Property.</param>
		private static bool GetUpdatingPassword(DependencyObject dp)
		{
			return (bool)dp.GetValue(UpdatingPassword);
		}

		/// <summary>
		/// Sets the updating password.
		/// </summary>
		/// <param name="dp">Dependency Property.</param>
		/// <param name="value">Value.</param>
		private static void SetUpdatingPassword(DependencyObject dp, bool value)
		{
			dp.SetValue(UpdatingPassword, value);
		}

        #endregion
    }
}
