/*
 * Holds a service locator and a base URI parsed from the given URL.
 */
using System;
using velneNex.Umbrella.Web.Query;
using CommonServiceLocator;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;

namespace ApplicationFramework.Repositories
{
	public class CustomRepository : IRepository
	{
		public CustomRepository(IServiceLocator serviceLocator, string url)
		{
			ServiceLocator = serviceLocator;
			// A null or empty url is rejected here, before new Uri tries to parse it.
			url.Validation().NotNullOrEmpty("url");
			BaseUri = new Uri(url);

		}

		public IServiceLocator ServiceLocator { get; private set; }

		public Uri BaseUri { get; private set; }
	}
}
