/*
 * Extension methods that register value converters in a ResourceDictionary wrapped in
 * LazyConverter. Each takes a factory instead of an instance and returns the dictionary so calls
 * can be chained. The conversion, custom and composite variants all funnel into the first AddLazy
 * overload.
 */
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;
using velneNex.Umbrella.Views.Converters.Legacy;

namespace System.Windows
{
	public static class ConverterToResourceDictionaryExtensions
	{
		public static ResourceDictionary AddLazy(this ResourceDictionary dictionary, string name, Func<IValueConverter> converterBuilder)
		{
			dictionary.Add(name, new LazyConverter(converterBuilder));
			return dictionary;
		}

		public static ResourceDictionary AddLazy<T>(this ResourceDictionary dictionary, string name) where T : IValueConverter, new()
		{
			dictionary.Add(name, new LazyConverter(() => new T()));
			return dictionary;
		}

		public static ResourceDictionary AddConversion(this ResourceDictionary dictionary, string name)
		{
			return dictionary.AddLazy(name, () => new ConversionConverter());
		}

		/// <summary>
		/// convertBack defaults to null. The two AddCustom overloads differ only in whether both
		/// functions also receive an extra object argument.
		/// </summary>
		public static ResourceDictionary AddCustom<TFrom, TTo>( this ResourceDictionary dictionary, string name, Func<TFrom, TTo> convert, Func<TTo, TFrom> convertBack = null)
		{
			return dictionary.AddLazy(name, () => new CustomConverter<TFrom, TTo>(convert, convertBack));
		}

		public static ResourceDictionary AddCustom<TFrom, TTo>(this ResourceDictionary dictionary, string name, Func<TFrom, object, TTo> convert, Func<TTo, object, TFrom> convertBack = null)
		{
			return dictionary.AddLazy(name, () => new CustomConverter<TFrom, TTo>(convert, convertBack));
		}

		public static ResourceDictionary AddComposite(this ResourceDictionary dictionary, string name, Func<ICompositeConverter, ICompositeConverter> builder)
		{
			// The builder configures a new CompositeConverter inside the factory, so nothing is
			// built until the factory is invoked.
			return dictionary.AddLazy(name, () => builder(new CompositeConverter()) as IValueConverter);
		}
	}
}
