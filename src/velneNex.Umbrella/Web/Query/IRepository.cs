/*
 * Provides a service locator and exposes a base URI.
 */
using System;

namespace velneNex.Umbrella.Web.Query
{
	public interface IRepository : IServiceLocatorProvider
	{
		Uri BaseUri { get; }
	}
}
