using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Windows.Security.Cryptography.Certificates;
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.Web.Query
{
	public interface IQueryBuilder : IServiceLocatorProvider
	{
		IList<KeyValuePair<string, string>> HttpHeaders { get; }
		/// <summary>
		/// Header values resolved asynchronously before sending, honoring the cancellation token.
		/// </summary>
		IList<KeyValuePair<string, Func<CancellationToken, Task<string>>>> AsyncHttpHeaders { get; }

		uint? MaxConnectionsPerServer { get; set; }

		Certificate ClientCertificate { get; set; }

		/// <summary>
		/// Certificate chain errors listed here do not fail the request.
		/// </summary>
		IList<ChainValidationResult> IgnorableServerCertificateErrors { get; }

		bool PostAsHttpStringContent { get; set; }

		IDictionary<string, string> Parameters { get; }

		IDictionary<string, Task<string>> AsyncParameters { get; }

		IDictionary<string, string> PayloadParameters { get; }

		IDictionary<string, Task<string>> AsyncPayloadParameters { get; }

		/// <summary>
		/// Sets the order in which parameters are emitted.
		/// </summary>
		void SetParametersComparer(IComparer<string> comparer);

		Uri BaseUri { get; set; }
		/// <summary>
		/// Combined from BaseUri, appended paths and parameters.
		/// </summary>
		Uri Uri { get; }
		string Method { get; }
		string ContentType { get; set; }
		Stream GetRequestStream();

		System.Reactive.Concurrency.IScheduler Scheduler { get; set;}

		bool AcceptCompression { get; set; }
		bool AllowAutoRedirect { get; set; }

		/// <summary>
		/// Gets or sets whether the 'Expect: 100-Continue' HTTP header should be sent with a POST request
		/// </summary>
		/// <remarks>
		/// Configuring ExpectContinue to true or false when using HTTP verbs HEAD or GET has no effect, since this header only makes sense
		/// with POST verbs (or custom verbs that accept a request stream)
		/// </remarks>
		bool? ExpectContinue { get; set; }

		/// <summary>
		/// Gets or sets the url encoding method. By default, UrlEncode() uses a UTF8 encoding. On Windows Phone, because of limitations with HttpUtility.UrlEncode(),
		/// we can use an iso-8859-1 encoding which is also widely used.
		/// </summary>
		Func<string, string> UrlEncoder { get; set; }

		/// <summary>
		/// Returns the builder so calls can be chained.
		/// </summary>
		IQueryBuilder AppendPath(string value);
	
		bool DebugMode { get; set; }
	}
}
