using CommonServiceLocator;

namespace velneNex.Umbrella
{
	/// <summary>
	/// An object that gives access to the service locator it was built with.
	/// </summary>
	public interface IServiceLocatorProvider
	{
		IServiceLocator ServiceLocator { get; }
	}
}
