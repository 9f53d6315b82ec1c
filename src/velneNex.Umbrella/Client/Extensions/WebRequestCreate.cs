using System;
using System.Net;

namespace velneNex.Umbrella.Client.Extensions
{
	/// <summary>
	/// The default maker of the requests that download remote images: a plain request of the
	/// platform for the address's scheme.
	/// </summary>
	public class WebRequestCreate : IWebRequestCreate
	{
		public WebRequest Create(Uri uri)
		{
			if (uri == null)
			{
				throw new ArgumentNullException("uri");
			}

#pragma warning disable SYSLIB0014 // WebRequest is what IWebRequestCreate produces.
			return WebRequest.Create(uri);
#pragma warning restore SYSLIB0014
		}
	}
}
