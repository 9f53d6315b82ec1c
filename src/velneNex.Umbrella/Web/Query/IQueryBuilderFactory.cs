/*
 * Creates a query builder for each HTTP method from a base URI; Post, Put, Patch and Delete also
 * take a request stream and content type, and PostMultipart returns a multipart builder.
 */
using System;
using System.IO;

namespace velneNex.Umbrella.Web.Query
{
	public interface IQueryBuilderFactory
	{
		IQueryBuilder Head(Uri baseUri);
		IQueryBuilder Get(Uri baseUri);
		IQueryBuilder Options(Uri baseUri);
		IQueryBuilder Post(Uri baseUri, Stream requestStream, string contentType);
		IQueryBuilder Put(Uri baseUri, Stream requestStream, string contentType);
		IQueryBuilder Patch(Uri baseUri, Stream requestStream, string contentType);
		IQueryBuilder Delete(Uri baseUri, Stream requestStream, string contentType);
		IMultipartQueryBuilder PostMultipart(Uri baseUri);
	}
}
