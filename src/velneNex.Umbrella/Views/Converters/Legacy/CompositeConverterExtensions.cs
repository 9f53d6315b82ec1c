/*
 * Offers shorter ways to register stages on an ICompositeConverter. The generic overloads take the
 * input types as type arguments and use parameter factories that see only the outer binding
 * parameter. AddConverter registers an existing converter instance and uses parameter factories
 * that see only the stage's target type.
 */
using System;
using Windows.UI.Xaml.Data;

namespace velneNex.Umbrella.Views.Converters.Legacy
{
    public static class CompositeConverterExtensions
    {
        public static ICompositeConverter Add<TInput>(this ICompositeConverter compositeConverter, Func<IValueConverter> converterFactory, Func<object, object> parameterFactory = null)
        {
            // This overload passes no back input type or back parameter factory, so they stay null
            // for the stage.
            return compositeConverter.Add(converterFactory, typeof(TInput), parameterFactory == null ? (Func<Type, object, object>)null : (t, p) => parameterFactory(p));
        }

        public static ICompositeConverter Add<TInput, TBackInput>(this ICompositeConverter compositeConverter, Func<IValueConverter> converterFactory, Func<object, object> parameterFactory = null, Func<object, object> backParameterFactory = null)
        {
            // The back parameter factory, like the forward one, ignores the target type and
            // receives only the outer parameter.
            return compositeConverter.Add(converterFactory, typeof(TInput), parameterFactory == null ? (Func<Type, object, object>)null : (t, p) => parameterFactory(p), typeof(TBackInput), backParameterFactory == null ? (Func<Type, object, object>)null : (t, p) => backParameterFactory(p));
        }

        public static ICompositeConverter AddConverter(
            this ICompositeConverter compositeConverter,
            IValueConverter converter,
            Type convertInputType,
            Func<Type, object> convertParameterFactory = null,
            Type convertBackInputType = null,
            Func<Type, object> convertBackParameterFactory = null)
        {
            // The factory always returns the given instance, so that one converter is shared by
            // every conversion made through this stage.
            return compositeConverter.Add(() => converter, convertInputType, convertParameterFactory == null ? (Func<Type, object, object>)null : (t, p) => convertParameterFactory(t), convertBackInputType, convertBackParameterFactory == null ? (Func<Type, object, object>)null : (t, p) => convertBackParameterFactory(t));
        }
    }
}
