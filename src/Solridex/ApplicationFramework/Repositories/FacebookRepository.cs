/*
 * Points queries at a versioned Facebook Graph API base URI and keeps a service locator, which
 * must not be null.
 */
using System;
using CommonServiceLocator;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Web.Query;

namespace ApplicationFramework.Repositories
{
	public class FacebookRepository : IRepository
	{
		public FacebookRepository(IServiceLocator serviceLocator, string version = "2.4")
		{
			BaseUri = new Uri("https://graph.facebook.com/v" + version.Validation().NotNullOrEmpty("version"));
			ServiceLocator = serviceLocator.Validation().NotNull("serviceLocator");
		}

		public Uri BaseUri { get; private set; }

		public IServiceLocator ServiceLocator { get; private set; }
	}
}
