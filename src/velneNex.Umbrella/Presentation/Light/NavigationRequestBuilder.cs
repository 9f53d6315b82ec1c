namespace velneNex.Umbrella.Presentation.Light
{
	using System.Collections.Generic;
	using velneNex.Umbrella.Presentation.Navigation;

	/// <summary>
	/// Builder for cross navigation requests.
	/// </summary>
	public class NavigationRequestBuilder : INavigationRequestBuilder
	{
		/// <summary>
		/// Instantiates a new instance of <see cref="NavigationRequestBuilder"/>.
		/// </summary>
		public NavigationRequestBuilder()
		{
			// Both dictionaries start empty and cannot be replaced, only filled. EntityParameters
			// carries objects while Parameters carries strings.
			this.EntityParameters = new Dictionary<string, object>();
			this.Parameters = new Dictionary<string, string>();
		}
		/// <summary>
		/// Gets the navigation parameters.
		/// </summary>
		/// <value>The navigation parameters.</value>
		public IDictionary<string, string> Parameters { get; private set; }
		/// <summary>
		/// Gets the instance parameters.
		/// </summary>
		/// <value>The instance parameters.</value>
		public IDictionary<string, object> EntityParameters { get; private set; }
		/// <summary>
		/// Gets or sets a value indicating how back navigation should be handled.
		/// </summary>
		/// <value>A value indicating how back navigation should be handled.</value>
		public BackStrategy? BackStrategy { get; set; }
	}
}
