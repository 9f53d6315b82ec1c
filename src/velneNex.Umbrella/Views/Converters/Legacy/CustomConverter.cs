/*
 * Builds a typed converter from delegates: one that maps TFrom to TTo and, optionally, one that
 * maps back. Separate handlers cover null input in each direction. Both directions check the
 * target type, then handle null, then check the input type, and only then call the delegate. If no
 * null handler is supplied, null input logs a warning and yields null.
 */
using System;
using velneNex.Umbrella.Extensions;
using Windows.UI.Xaml.Data;

namespace velneNex.Umbrella.Views.Converters.Legacy
{
    [Legacy("NV0054")]
    public class CustomConverter<TFrom, TTo> : IValueConverter
    {
        private readonly Func<TFrom, object, TTo> _convert;
        private readonly Func<TTo, object, TFrom> _convertBack;
        private readonly Func<object, object> _convertNull;
        private readonly Func<object, object> _convertBackNull;

        /// <summary>
        /// Adapts delegates that take no parameter into the parameter-taking form and chains to the
        /// other constructor. Each adapted delegate simply ignores the binding parameter.
        /// </summary>
        public CustomConverter(Func<TFrom, TTo> convert, Func<TTo, TFrom> convertBack = null, Func<TTo> convertNull = null, Func<TFrom> convertBackNull = null)
            : this((value, parameter) => convert(value), convertBack.SelectOrDefault(cb => new Func<TTo, object, TFrom>((value, parameter) => cb(value))), convertNull.SelectOrDefault(cb => new Func<object, TTo>(parameter => cb())), convertBackNull.SelectOrDefault(cb => new Func<object, TFrom>(parameter => cb())))
        {
        }

        public CustomConverter(Func<TFrom, object, TTo> convert, Func<TTo, object, TFrom> convertBack = null, Func<object, TTo> convertNull = null, Func<object, TFrom> convertBackNull = null)
        {
            // Only the forward delegate is required. Without a back delegate, ConvertBack throws
            // NotSupportedException.
            convert.Validation().NotNull("convert");

            _convert = convert;
            _convertBack = convertBack;
            // The null handlers are widened to return object, and DefaultConvertNull is given as
            // the fallback.
            _convertNull = convertNull.SelectOrDefault(cb => new Func<object, object>(p => cb(p)), DefaultConvertNull);
            _convertBackNull = convertBackNull.SelectOrDefault(cb => new Func<object, object>(p => cb(p)), DefaultConvertNull);
        }

        public object DefaultConvertNull(object parameter)
        {
            this.Log().Warn("CustomConverter - Null handling not initialized.");
            return null;
        }

        public object Convert(object value, Type targetType, object parameter, string culture)
        {
            // The target type must accept a TTo. For CustomConverter<int, string>, a target of
            // object or string passes, while a target of int throws before the value is examined.
            if (!targetType.IsAssignableFrom(typeof(TTo)))
                throw new ArgumentException("{0} can't create an output of type {1}".InvariantCultureFormat(this, targetType.FullName), "targetType");
            // Null bypasses the type check and the main delegate and goes to the null handler with
            // the binding parameter.
            if (value == null)
                return _convertNull(parameter);
            if (!(value is TFrom))
                throw new ArgumentException("{0} can't process an input of type {1}".InvariantCultureFormat(this, targetType.FullName), "value");

            return _convert((TFrom)value, parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, string culture)
        {
            // This check comes first, so a converter without a back delegate fails before any
            // argument is examined.
            if (_convertBack == null)
                throw new NotSupportedException();
            if (!targetType.IsAssignableFrom(typeof(TFrom)))
                throw new ArgumentException("{0}-ConvertBack() can't create an output of type {1}".InvariantCultureFormat(this, targetType.FullName), "targetType");
            if (value == null)
                return _convertBackNull(parameter);
            if (!(value is TTo))
                throw new ArgumentException("{0} can't process an input of type {1}".InvariantCultureFormat(this, targetType.FullName), "value");

            return _convertBack((TTo)value, parameter);
        }

        public override string ToString()
        {
            // For CustomConverter<int, string>, this gives "CustomConverter[Int32->String]". The
            // error messages include this text through their {0} placeholder.
            return "CustomConverter[{0}->{1}]".InvariantCultureFormat(typeof(TFrom).Name, typeof(TTo).Name);
        }
    }
}
