/*
 * Wraps an InputScopeNameValue in a new InputScope holding exactly one name, so that a bound value
 * can set an input scope. A null value yields the Default name.
 */
using System;

using Windows.UI.Xaml.Input;

namespace velneNex.Umbrella.Views.Converters
{
    /// <summary>
    /// WinRT converter which converts an InputScopeName value to an InputScope value.
    /// </summary>
    public class FromInputScopeNameToInputScopeConverter : ConverterBase
    {
        #region Converter Methods
        protected override object Convert(object value, Type targetType, object parameter)
        {
            var result = new InputScope();
            InputScopeName name = null;

            if (value == null)
            {
                name = InputScopeNameWithValue(InputScopeNameValue.Default);
            }
            else
            {
                // The value is unboxed directly as InputScopeNameValue, so a value of an unrelated
                // type throws InvalidCastException.
                name = InputScopeNameWithValue((InputScopeNameValue)value);
            }

            result.Names.Add(name);

            return result;
        }

        InputScopeName InputScopeNameWithValue(InputScopeNameValue value)
        {
            return new InputScopeName(value);
        }
        #endregion
    }
}
