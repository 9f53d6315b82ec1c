/*
 * Chains several IValueConverter stages into one converter. Add records each stage with a factory,
 * the type that stage accepts, and optional factories that produce that stage's parameter. Convert
 * feeds each stage's output into the next stage. Each stage's target type is the input type
 * declared by the following stage, and the caller's targetType is used for the last stage.
 * ConvertBack walks the stages in reverse, using the back input types the same way. Stage
 * instances are created on first use and reused after that.
 */
using System;
using System.Collections.Generic;
using Windows.UI.Xaml.Data;

namespace velneNex.Umbrella.Views.Converters.Legacy
{
    [Legacy("NV0054")]
    public class CompositeConverter : IValueConverter, ICompositeConverter
    {
        /// <summary>
        /// One stage. ConverterInstance stays null until the stage first runs, and ConverterFactory
        /// fills it then.
        /// </summary>
        class Converter
        {
            internal IValueConverter ConverterInstance;
            internal Func<IValueConverter> ConverterFactory;

            internal Type ConvertInputType;
            internal Func<Type, object, object> ConvertParameterFactory;

            internal Type ConvertBackInputType;
            internal Func<Type, object, object> ConvertBackParameterFactory;
        }

        /// <summary>
        /// The list is kept in insertion order, which sets the order of Convert. With no stages,
        /// both directions return the value unchanged.
        /// </summary>
        readonly List<Converter> _converters = new List<Converter>(2);

        /// <summary>
        /// Stages run in the order they were added. ConvertBack runs in the reverse order of Convert.
        /// </summary>
        public ICompositeConverter Add(Func<IValueConverter> converterFactory, Type convertInputType, Func<Type, object, object> convertParameterFactory = null, Type convertBackInputType = null, Func<Type, object, object> convertBackParameterFactory = null)
        {
            if (converterFactory == null)
                throw new ArgumentNullException("converterFactory");
            if (convertInputType == null)
                throw new ArgumentNullException("convertInputType");

            _converters.Add(new Converter
            {
                ConverterFactory = converterFactory,
                ConvertInputType = convertInputType,
                ConvertParameterFactory = convertParameterFactory,
                ConvertBackInputType = convertBackInputType,
                ConvertBackParameterFactory = convertBackParameterFactory
            });

            // Returning this lets calls to Add be chained.
            return this;
        }

        public object Convert(object value, Type targetType, object parameter, string culture)
        {
            var currentInput = value;

            for (var i = 0; i < _converters.Count; i++)
            {
                // The factory runs only while the cached instance is null, so later calls reuse
                // the same converter.
                _converters[i].ConverterInstance = _converters[i].ConverterInstance ?? _converters[i].ConverterFactory();
                // For stages A (input string) then B (input int), converting to Brush calls A with
                // target int and then B with target Brush.
                var inputType = i < _converters.Count - 1 ? _converters[i + 1].ConvertInputType : targetType;
                // The parameter factory receives the target type chosen for this stage together
                // with the outer binding parameter. Without a factory, the stage gets a null
                // parameter.
                var innerParameter = _converters[i].ConvertParameterFactory == null ? null : _converters[i].ConvertParameterFactory(inputType, parameter);

                currentInput = _converters[i].ConverterInstance.Convert(currentInput, inputType, innerParameter, culture);
            }

            return currentInput;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string culture)
        {
            var currentInput = value;

            for (var i = _converters.Count - 1; i >= 0; i--)
            {
                _converters[i].ConverterInstance = _converters[i].ConverterInstance ?? _converters[i].ConverterFactory();
                // Going back, stage B targets A's ConvertBackInputType, and A then targets the
                // caller's targetType. When no back input type was given, the stage receives null.
                var inputType = i > 0 ? _converters[i - 1].ConvertBackInputType : targetType;
                var innerParameter = _converters[i].ConvertBackParameterFactory == null ? null : _converters[i].ConvertBackParameterFactory(inputType, parameter);

                currentInput = _converters[i].ConverterInstance.ConvertBack(currentInput, inputType, innerParameter, culture);
            }

            return currentInput;
        }
    }
}
