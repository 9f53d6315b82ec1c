namespace velneNex.Umbrella.Presentation.Light.Extensions
{
	/// <summary>
	/// A view model exposing an asynchronously fetched value of type <typeparamref name="T"/>;
	/// the values themselves are in the <see cref="ValueContext"/>s of its <see cref="IAsyncValueViewModel.FullState"/>.
	/// </summary>
	public interface IAsyncValueViewModel<T> : IAsyncValueViewModel
	{
	}
}
