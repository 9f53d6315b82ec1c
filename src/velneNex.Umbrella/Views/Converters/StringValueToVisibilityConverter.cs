/*
 * Declares the enums that choose how strings, booleans and collections map to visibility and how
 * text is cased, and a value converter that also reports how long until its next update for given
 * inputs.
 */
using velneNex.Umbrella.Views.Converters.Legacy;
using System;
using System.Collections.Concurrent;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;
using DependencyProperty = Windows.UI.Xaml.DependencyProperty;
using DependencyPropertyChangedCallback = Windows.UI.Xaml.DependencyPropertyChangedCallback;
using Windows.System;
using Windows.UI.Core;
using Windows.UI.Xaml.Controls;
using CommonServiceLocator;
using velneNex.Umbrella.Services.Contract;
using velneNex.Umbrella.Utilities.Core;
using velneNex.Umbrella.Views.Extensions;

namespace velneNex.Umbrella.Views.Converters
{
    /// <summary>
    /// A separate type from the Legacy enum of the same name; code in this namespace resolves the
    /// unqualified name to this one, despite the using directive.
    /// </summary>
    public enum StringValueToVisibilityConverterMode
    {
        EmptyMeansCollapsed,
        EmptyMeansVisible
    }

    public enum VisibilityIfTrue
    {
        Visible,
        Collapsed
    }

    public enum VisibilityOnEnumerableHasAny
    {
        Visible,
        Collapsed
    }

    /// <summary>
    /// Has no None member, so UpperCase is the default value 0.
    /// </summary>
    public enum CasingType
    {

        UpperCase,
        LowerCase
    }

    public interface IAutoRefreshConverter : IValueConverter
    {
        TimeSpan GetNextUpdateInterval(object value, Type targetType, object parameter, string culture);
    }
}
