namespace velneNex.Umbrella.Views
{
	/// <summary>
	/// A change of the value of a dependency property, whatever the type of the value.
	/// </summary>
	public interface IDependencyPropertyChanged
	{
	}
}
