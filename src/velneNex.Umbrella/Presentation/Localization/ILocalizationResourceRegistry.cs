using System.Resources;

namespace velneNex.Umbrella.Presentation.Localization
{
	/// <summary>
	/// Registry of resource managers and keys
	/// </summary>
	public interface ILocalizationResourceRegistry
	{
		/// <summary>
		/// Registers a resource manager with a prefix used to access
		/// inner resources.
		/// </summary>
		void Register(string prefix, ResourceManager manager);

		/// <summary>
		/// Get a string from a key and a resource manager prefix
		/// </summary>
		string GetString(string prefix, string resourceName);

		/// <summary>
		/// Get a string from a key and a resource manager prefix
		/// </summary>
		string GetString(string prefix, string resourceName,
			CultureInfoDecorator cultureInfo);
	}
}
