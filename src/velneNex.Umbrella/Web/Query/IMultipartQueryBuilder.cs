/*
 * Adds named parts to a query, each getting its stream from a factory.
 */
using System;
using System.IO;

namespace velneNex.Umbrella.Web.Query
{
	public interface IMultipartQueryBuilder : IQueryBuilder
	{
		void AddPart(string partName, Func<Stream> getFile, string contentType = "application/octet-stream", string filename = null);
	}
}
