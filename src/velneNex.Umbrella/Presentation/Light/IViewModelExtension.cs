namespace velneNex.Umbrella.Presentation.Light
{
	/// <summary>
	/// Marks an object attached to a <see cref="ViewModelBase"/> as one of its extensions: a view
	/// model keeps one instance per extension type (see
	/// <see cref="IViewModelExtensionProvider.FindOrCreateExtension{TExtension}"/>).
	/// </summary>
	public interface IViewModelExtension
	{
	}
}
