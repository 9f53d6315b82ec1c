/*
 * Holds the settings for one HTTP request: base address and appended path, query and payload
 * parameters, headers, certificate and transport options. Uri combines the base, the path and the
 * sorted query parameters. GetRequestStream turns payload parameters into a URL-encoded body, or
 * otherwise returns the raw RequestStream. Extension methods fill it fluently, and a factory
 * creates it with a method already set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using CommonServiceLocator;
using velneNex.Umbrella.Collections;
using velneNex.Umbrella.Extensions;
using System.Reactive.Concurrency;
using System.Threading;
using System.Threading.Tasks;
using Windows.Security.Cryptography.Certificates;

namespace velneNex.Umbrella.Web.Query
{
	internal class QueryBuilder : IQueryBuilder
	{
		private Uri _baseUri;
		/// <summary>
		/// Orders query parameters each time Uri is built; replaceable through
		/// SetParametersComparer.
		/// </summary>
		private IComparer<string> _comparer = StringComparer.Ordinal;

		private bool _allowAutoRedirect = true;
		private string _path = "";

		public QueryBuilder( Uri uri, IServiceLocator serviceLocator, IScheduler scheduler, bool debugMode = false )
		{
			_baseUri = uri;

			HttpHeaders = new List<KeyValuePair<string, string>>();
			AsyncHttpHeaders = new List<KeyValuePair<string, Func<CancellationToken, Task<string>>>>();
			IgnorableServerCertificateErrors = new List<ChainValidationResult>();

			// AllowDuplicateParameters is read once here, so changing it later does not affect
			// builders that already exist.
			var queryParams = QueryExecutionExtensions.AllowDuplicateParameters
				                  ? (IDictionary<string, string>) new ConcatenatingDictionary( '&' )
				                  : new Dictionary<string, string>();

			Parameters = queryParams;
			AsyncParameters = new Dictionary<string, Task<string>>();
			PayloadParameters = new Dictionary<string, string>();
			AsyncPayloadParameters = new Dictionary<string, Task<string>>();

			Scheduler = scheduler;
			DebugMode = debugMode;

			ServiceLocator = serviceLocator;
		}

		public IList<KeyValuePair<string, string>> HttpHeaders { get; private set; }

		public IList<KeyValuePair<string, Func<CancellationToken, Task<string>>>> AsyncHttpHeaders { get; private set; }

		public uint? MaxConnectionsPerServer { get; set; }

		public Certificate ClientCertificate { get; set; }

		public IList<ChainValidationResult> IgnorableServerCertificateErrors { get; private set; }

		public bool PostAsHttpStringContent { get; set; }

		public IDictionary<string, string> Parameters { get; private set; }

		public IDictionary<string, Task<string>> AsyncParameters { get; private set; }

		public IDictionary<string, string> PayloadParameters { get; private set; }

		public IDictionary<string, Task<string>> AsyncPayloadParameters { get; private set; }

		public void SetParametersComparer( IComparer<string> comparer )
		{
			_comparer = comparer;
		}

		public Uri Uri
		{
			get
			{
				var uri = new Uri( _baseUri + _path );

				if ( !Parameters.Any() )
				{
					return uri;
				}

				// Parameters are sorted by key with _comparer on every read, so the resulting
				// address does not depend on insertion order.
				return UriFactory.Create( uri, Parameters.OrderBy( a => a.Key, _comparer ), UrlEncoder );
			}
		}

		public virtual string Method
		{
			get;
			set;
		}

		public virtual bool? ExpectContinue
		{
			get;
			set;
		}

		public virtual string ContentType
		{
			get;
			set;
		}

		public virtual bool AcceptCompression
		{
			get;
			set;
		}

		public virtual bool AllowAutoRedirect
		{
			get
			{
				return _allowAutoRedirect;
			}

			set
			{
				_allowAutoRedirect = value;
			}
		}
		
		public virtual Func<string, string> UrlEncoder
		{
			get;
			set;
		}

		public IScheduler Scheduler
		{
			get;
			set;
		}

		public Stream RequestStream
		{
			// Only derived builders read it directly; other callers get the body through
			// GetRequestStream.
			protected get;
			set;
		}

		public virtual Stream GetRequestStream()
		{
			// Payload parameters take precedence over a raw stream, and the two cannot be
			// combined.
			if ( PayloadParameters.Any() )
			{
				if ( RequestStream != null )
				{
					throw new InvalidOperationException( "Cannot set both RequestStream and PayloadParameters" );
				}

				Stream s = new MemoryStream();
				// UTF-8 without a byte order mark. The writer is flushed but not disposed, because
				// disposing it would close the returned stream.
				TextWriter tw = new StreamWriter( s, new UTF8Encoding( false ) );
				// Sorted with the default string comparer, not with _comparer.
				tw.Write( UriFactory.CreateUrlEncodedParameters( PayloadParameters.OrderBy( x => x.Key ), UrlEncoder ) );
				tw.Flush();
				s.Seek( 0, SeekOrigin.Begin );
				return s;
			}

			// May be null when neither a stream nor payload parameters were set.
			return RequestStream;
		}

		public IQueryBuilder AppendPath( string value )
		{
			if ( !_baseUri.Query.IsNullOrEmpty() )
			{
				throw new NotSupportedException( "BaseUri already contains query parameters. You cannot add paths to this builder." );
			}

			_path += value;
			return this;
		}

		public bool DebugMode
		{
			get;
			set;
		}

		public Uri BaseUri
		{
			get
			{
				return _baseUri;
			}

			set
			{
				_baseUri = value;
			}
		}

		public IServiceLocator ServiceLocator
		{
			get;
			private set;
		}
	}
}
