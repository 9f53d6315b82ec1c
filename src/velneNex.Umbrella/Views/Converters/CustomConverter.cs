/*
 * Wraps typed delegates as a XAML IValueConverter. Convert first checks that the binding's target
 * type can hold a TTo, sends a null input to the null handler, checks that the input is a TFrom,
 * and then calls the convert delegate with the binding parameter. ConvertBack does the same with
 * TTo and TFrom swapped, and it throws NotSupportedException when no convert-back delegate was
 * given. The overload without parameters wraps its delegates and chains to the main constructor. A
 * null handler that is not supplied falls back to DefaultConvertNull.
 */
using System;
using velneNex.Umbrella.Extensions;
using Windows.UI.Xaml.Data;

namespace velneNex.Umbrella.Views.Converters
{
	internal class CustomConverter<TFrom, TTo> : IValueConverter
	{
		private readonly Func<TFrom, object, TTo> _convert;
		private readonly Func<TTo, object, TFrom> _convertBack;

		private readonly Func<object, object> _convertNull;
		private readonly Func<object, object> _convertBackNull;

		/// <summary>
		/// Each delegate given here is wrapped in one that drops the binding parameter, so callers
		/// can skip it.
		/// </summary>
		public CustomConverter(
			Func<TFrom, TTo> convert,
			Func<TTo, TFrom> convertBack = null,
			Func<TTo> convertNull = null,
			Func<TFrom> convertBackNull = null)
			: this(
				(value, parameter) => convert(value),
				convertBack.SelectOrDefault(cb => new Func<TTo, object, TFrom>((value, parameter) => cb(value))),
				convertNull.SelectOrDefault(cb => new Func<object, TTo>(parameter => cb())),
				convertBackNull.SelectOrDefault(cb => new Func<object, TFrom>(parameter => cb())))
		{
		}

		public CustomConverter(
			Func<TFrom, object, TTo> convert,
			Func<TTo, object, TFrom> convertBack = null,
			Func<object, TTo> convertNull = null,
			Func<object, TFrom> convertBackNull = null)
		{
			// Only convert is required; the convert-back and null delegates are optional.
			convert.Validation().NotNull(nameof(convert));

			_convert = convert;
			_convertBack = convertBack;

			// Null handlers are stored as Func<object, object> so the same field can hold either a
			// user handler or DefaultConvertNull.
			_convertNull = convertNull.SelectOrDefault(cb => new Func<object, object>(p => cb(p)), DefaultConvertNull);
			_convertBackNull = convertBackNull.SelectOrDefault(cb => new Func<object, object>(p => cb(p)), DefaultConvertNull);
		}

		public object DefaultConvertNull(object parameter)
		{
			this.Log().Warn("CustomConverter - Null handling not initialized.");

			return null; // Default behavior when value is null : we return null, which means using the default value of the dep prop we are binding
		}

		public object Convert(object value, Type targetType, object parameter, string culture)
		{
			// This check runs before the null check, so a wrong target type throws even for a null
			// input. With TTo = string, a target of object passes, but a target of int throws.
			if (!targetType.IsAssignableFrom(typeof(TTo)))
			{
				throw new ArgumentException("{0} can't create an output of type {1}".InvariantCultureFormat(this, targetType.FullName), nameof(targetType));
			}

			if (value == null)
			{
				return _convertNull(parameter);
			}

			if (!(value is TFrom))
			{
				throw new ArgumentException("{0} can't process an input of type {1}".InvariantCultureFormat(this, value.GetType().FullName), nameof(value));
			}

			return _convert((TFrom) value, parameter);
		}

		public object ConvertBack(object value, Type targetType, object parameter, string culture)
		{
			// A convert-back delegate is required here; supplying only a null handler for the back
			// direction still ends in NotSupportedException.
			if (_convertBack == null)
			{
				throw new NotSupportedException();
			}

			if (!targetType.IsAssignableFrom(typeof(TFrom)))
			{
				throw new ArgumentException("{0}-ConvertBack() can't create an output of type {1}".InvariantCultureFormat(this, targetType.FullName), nameof(targetType));
			}

			if (value == null)
			{
				return _convertBackNull(parameter);
			}

			if (!(value is TTo))
			{
				throw new ArgumentException("{0} can't process an input of type {1}".InvariantCultureFormat(this, value.GetType().FullName), nameof(value));
			}

			return _convertBack((TTo) value, parameter);
		}

		/// <summary>
		/// The error messages insert this text through "{0}", for example
		/// CustomConverter[Int32-&gt;String].
		/// </summary>
		public override string ToString()
		{
			return "CustomConverter[{0}->{1}]".InvariantCultureFormat(typeof (TFrom).Name, typeof (TTo).Name);
		}
	}
}
