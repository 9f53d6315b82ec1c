/*
 * Creates XAML data bindings in code, naming the source property either by a path string or by a
 * lambda that selects its DependencyProperty field, whose name is turned into the path.
 */
using System;
using System.IO;
using System.Linq.Expressions;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Controls;

namespace velneNex.Umbrella.Extensions
{
	/// <summary>
	/// Extensions which aims to minimize potential code error related to the use of DependencyProperties and Binding.
	/// </summary>
	public static class DependencyPropertyExtensions
	{
		/// <summary>
		/// The lambda form only resolves a name and forwards to the string-path overload, so both
		/// share its defaults: TwoWay mode and no converter.
		/// </summary>
		public static global::Windows.UI.Xaml.Data.Binding Bind(
			this DependencyObject target,
			DependencyProperty targetProperty,
			DependencyObject source,
			Expression<Func<DependencyProperty>> sourcePropertySelector,
			BindingMode mode = BindingMode.TwoWay,
			IValueConverter converter = null, object converterParameter = null
		)
		{
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}
			if (sourcePropertySelector == null)
			{
				throw new ArgumentNullException("sourcePropertySelector");
			}

			var sourceProperty = sourcePropertySelector.GetPropertyName();

			return target.Bind(targetProperty, source, sourceProperty, mode, converter, converterParameter);
		}

		public static global::Windows.UI.Xaml.Data.Binding Bind(
			this DependencyObject target,
			DependencyProperty targetProperty,
			object source,
			string path,
			BindingMode mode = BindingMode.TwoWay,
			IValueConverter converter = null, object converterParameter = null
		)
		{
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}
			if (path == null)
			{
				throw new ArgumentNullException("path");
			}

			var binding = new global::Windows.UI.Xaml.Data.Binding() { Path = new PropertyPath(path), Mode = mode, Source = source, Converter = converter, ConverterParameter = converterParameter };

			BindingOperations.SetBinding(target, targetProperty, binding); // Note: WinRT returns void

			// Returning the built object lets callers inspect or reuse the binding after it is
			// set.
			return binding;
		}

		internal static string GetPropertyName(this Expression<Func<DependencyProperty>> propertySelector)
		{
			// Only a direct member access is accepted; a lambda that calls a method or computes a
			// value fails here.
			var selectorBody = propertySelector.Body as MemberExpression;
			if (selectorBody == null)
			{
				throw new ArgumentException("You must pass a lambda selector of type ()=>MyDependencyProperty", "propertySelector");
			}

			string propertyName = selectorBody.Member.Name;
			// The name must end in 'Property' and be longer than that suffix, so a field named
			// just 'Property' is rejected rather than yielding an empty path.
			if (!propertyName.EndsWith("Property", StringComparison.Ordinal) || propertyName.Length < 9)
			{
				throw new System.Exception("The property name MUST end with 'Property'.");
			}
			// Strips the 8-character suffix: ()=>TextBlock.TextProperty gives 'TextProperty', 12
			// characters, which becomes 'Text'.
			propertyName = propertyName.Substring(0, propertyName.Length - 8);

			return propertyName;
		}
	}
}
