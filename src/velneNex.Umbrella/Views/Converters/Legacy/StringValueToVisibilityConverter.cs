/*
 * Declares a composite-converter contract and a mode enum for how an empty string maps to
 * visibility. Add registers a converter factory with the input type it converts from, and returns
 * an ICompositeConverter, so several Add calls can be chained.
 */
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;
using DependencyProperty = Windows.UI.Xaml.DependencyProperty;
using DependencyPropertyChangedCallback = Windows.UI.Xaml.DependencyPropertyChangedCallback;
using Windows.System;
using Windows.UI.Core;
using System.Collections.Concurrent;
using Windows.UI.Xaml.Controls;
using CommonServiceLocator;
using velneNex.Umbrella.Services.Contract;
using velneNex.Umbrella.Utilities.Core;
using velneNex.Umbrella.Views.Extensions;

namespace velneNex.Umbrella.Views.Converters.Legacy
{
    public interface ICompositeConverter
    {
        /// <summary>
        /// Only the factory and the convert input type are required; the convert-back input type
        /// and both parameter factories default to null.
        /// </summary>
        ICompositeConverter Add(Func<IValueConverter> converterFactory, Type convertInputType, Func<Type, object, object> convertParameterFactory = null, Type convertBackInputType = null, Func<Type, object, object> convertBackParameterFactory = null);
    }

    public enum StringValueToVisibilityConverterMode
    {
        EmptyMeansCollapsed,
        EmptyMeansVisible
    }
}
