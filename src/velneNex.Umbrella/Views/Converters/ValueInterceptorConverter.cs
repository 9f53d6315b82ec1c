/*
 * Lets a delegate rewrite values of class type T during conversion. The cast with "as" gives null
 * for both null and non-T values, so those are returned unchanged.
 */
using System;
using Windows.UI.Xaml.Data;

namespace velneNex.Umbrella.Views.Converters
{
	internal class ValueInterceptorConverter<T> : ConverterBase
		where T : class
	{
		private readonly Func<T, T> _interceptor;

		public ValueInterceptorConverter(Func<T, T> interceptor)
		{
			_interceptor = interceptor;
		}

		protected override object Convert(object value, Type targetType, object parameter)
		{
			var target = value as T;
			if (target == null)
			{
				return value;
			}

			return _interceptor(target);
		}
	}
}
