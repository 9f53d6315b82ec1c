using velneNex.Umbrella.Views.Converters;
using Solridex.Presentation.Entities;

namespace Solridex.Views.Converters
{
    /// <summary>
    /// Converter of <see cref="AuthenticationMode"/> to an index.
    /// </summary>
    public class AuthenticationSelectedItemConverter : ConverterBase
    {
        /// <summary>
        /// Gets or sets the <see cref="AuthenticationMode"/> to convert when no selection have been made.
        /// </summary>
        /// <value>
        /// The <see cref="AuthenticationMode"/> to convert when no selection have been made.
        /// </value>
        public AuthenticationMode DefaultAuthenticationMode { get; set; }

        /// <summary>
        /// Converts the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <returns></returns>
        protected override object Convert(object value, System.Type targetType, object parameter)
        {
            // A null or non-AuthenticationMode value falls through to the default below.
            var mode = value as AuthenticationMode?;
            if (mode.HasValue)
            {
                // A defined mode other than Login or SignUp also falls through to the default.
                switch (mode.Value)
                {
                    case AuthenticationMode.Login:
                        return AuthenticationSelectedItem.Login;
                    case AuthenticationMode.SignUp:
                        return AuthenticationSelectedItem.SignUp;
                }
            }

            // Any default other than Login selects the SignUp item.
            return (DefaultAuthenticationMode == AuthenticationMode.Login) ? AuthenticationSelectedItem.Login : AuthenticationSelectedItem.SignUp;
        }

        /// <summary>
        /// Converts back the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <returns></returns>
        protected override object ConvertBack(object value, System.Type targetType, object parameter)
        {
            // Assumes the bound value is a boxed int; any other type throws an
            // InvalidCastException here.
            switch ((int)value)
            {
                case AuthenticationSelectedItem.Login:
                    return AuthenticationMode.Login;
                case AuthenticationSelectedItem.SignUp:
                    return AuthenticationMode.SignUp;
                // An index that matches neither item restores the configured default mode.
                default:
                    return DefaultAuthenticationMode;
            }
        }
    }
}
