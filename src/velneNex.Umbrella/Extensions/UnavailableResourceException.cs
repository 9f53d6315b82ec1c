using System;

namespace velneNex.Umbrella.Extensions
{
	/// <summary>
	/// Thrown when a resource (a network item, a service) cannot be reached at the moment.
	/// </summary>
	public class UnavailableResourceException : Exception
	{
		public UnavailableResourceException()
			: base("The resource is not available.")
		{
		}

	}
}
