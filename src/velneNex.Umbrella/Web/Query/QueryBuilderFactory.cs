/*
 * Creates query builders preset for each HTTP method, passing along the service locator, scheduler
 * and debug flag given at construction. Methods that send a body also set the caller's stream and
 * content type. PostMultipart returns a MultipartQueryBuilder, whose method is fixed to POST. All
 * members are explicit interface implementations, reachable only through IQueryBuilderFactory.
 */
using System;
using System.IO;
using CommonServiceLocator;
using System.Reactive.Concurrency;

namespace velneNex.Umbrella.Web.Query
{
	public class QueryBuilderFactory : IQueryBuilderFactory
	{
		private readonly IServiceLocator _serviceLocator;
		private readonly IScheduler _scheduler;
		private readonly bool _debugMode;

		public QueryBuilderFactory( IServiceLocator serviceLocator, IScheduler scheduler, bool debugMode = false )
		{
			_serviceLocator = serviceLocator;
			_scheduler = scheduler;
			_debugMode = debugMode;
			
		}

		IQueryBuilder IQueryBuilderFactory.Head( Uri baseUri )
		{
			// Each call returns a new builder; builders share only the stored dependencies.
			return new QueryBuilder( baseUri, _serviceLocator, _scheduler, _debugMode ) { Method = "HEAD" };
		}

		IQueryBuilder IQueryBuilderFactory.Get( Uri baseUri )
		{
			return new QueryBuilder( baseUri, _serviceLocator, _scheduler, _debugMode ) { Method = "GET" };
		}

		IQueryBuilder IQueryBuilderFactory.Options( Uri baseUri )
		{
			return new QueryBuilder( baseUri, _serviceLocator, _scheduler, _debugMode ) { Method = "OPTIONS" };
		}

		IQueryBuilder IQueryBuilderFactory.Post( Uri baseUri, Stream requestStream, string contentType )
		{
			return new QueryBuilder( baseUri, _serviceLocator, _scheduler, _debugMode ) { Method = "POST", ContentType = contentType, RequestStream = requestStream };
		}

		IQueryBuilder IQueryBuilderFactory.Put( Uri baseUri, Stream requestStream, string contentType )
		{
			return new QueryBuilder( baseUri, _serviceLocator, _scheduler, _debugMode ) { Method = "PUT", ContentType = contentType, RequestStream = requestStream };
		}

		IQueryBuilder IQueryBuilderFactory.Patch( Uri baseUri, Stream requestStream, string contentType )
		{
			return new QueryBuilder( baseUri, _serviceLocator, _scheduler, _debugMode ) { Method = "PATCH", ContentType = contentType, RequestStream = requestStream };
		}

		/// <summary>
		/// DELETE takes a body stream and content type, just like POST, PUT and PATCH.
		/// </summary>
		IQueryBuilder IQueryBuilderFactory.Delete( Uri baseUri, Stream requestStream, string contentType )
		{
			return new QueryBuilder( baseUri, _serviceLocator, _scheduler, _debugMode ) { Method = "DELETE", ContentType = contentType, RequestStream = requestStream };
		}

		IMultipartQueryBuilder IQueryBuilderFactory.PostMultipart( Uri baseUri )
		{
			// No Method or ContentType is set here, because the multipart builder supplies POST
			// and a boundary-based content type itself.
			return new MultipartQueryBuilder( baseUri, _serviceLocator, _scheduler, _debugMode );
		}
	}
}
