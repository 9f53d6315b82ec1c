namespace velneNex.Umbrella.Presentation.Light.Resources
{
	/// <summary>
	/// Service giving access to string resources
	/// </summary>
	public interface IResourcesService
	{
		/// <summary>
		/// Gets a resource from its id
		/// </summary>
		string Get(string id);

		/// <summary>
		/// Gets a resource from its id, for a view and a scope
		/// </summary>
		string Get(string id, IView view, string scope);
	}
}
