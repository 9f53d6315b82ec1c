namespace velneNex.Umbrella.Views
{
	using System.Diagnostics.Contracts;
	using Windows.UI.Xaml;

	/// <summary>
	/// A helper for custom control to implement <see cref="IDataContextChanged{T}"/>.
	/// </summary>
	public static class DataContextChangedHelper<T>
		where T : FrameworkElement, IDataContextChanged<T>
	{
		/// <summary>
		/// Forwards each change of the data context of the element to its
		/// <see cref="IDataContextChanged{T}.OnDataContextChanged"/>. Binding the same element
		/// twice forwards each change once.
		/// </summary>
		public static void Bind(T element)
		{
			element.DataContextChanged -= OnDataContextChanged;
			element.DataContextChanged += OnDataContextChanged;
		}

		private static void OnDataContextChanged(FrameworkElement sender, DataContextChangedEventArgs e)
		{
			var element = sender as T;
			element?.OnDataContextChanged(element, e);
		}
	}
}
