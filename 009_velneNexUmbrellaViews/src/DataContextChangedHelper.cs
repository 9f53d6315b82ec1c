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
	}
}
