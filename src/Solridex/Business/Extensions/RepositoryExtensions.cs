/*
 * Serializes an entity to compact JSON and posts its UTF-8 bytes through the repository, also
 * asking for a JSON response.
 */
using System.IO;
using System.Text;
using Newtonsoft.Json;
using velneNex.Umbrella.Web.Query;

namespace Solridex.Business.Extensions
{
	public static class RepositoryExtensions
	{
		const string JSON_CONTENT_TYPE = "application/json; charset=utf-8";

		public static IQueryBuilder PostAsJson<T>(this IRepository repository, T entity)
		{
			Formatting formatting = Formatting.None;
			// Formatting.None leaves out indentation and line breaks, which keeps the request body
			// small.
			string json = Newtonsoft.Json.JsonConvert.SerializeObject (entity, formatting);
			var memoryStream = new MemoryStream (Encoding.UTF8.GetBytes (json));
			return repository.Post (memoryStream, JSON_CONTENT_TYPE).Header ("Accept", JSON_CONTENT_TYPE);
		}
	}
}
