/*
 * Starts query builders for each HTTP verb against a repository's BaseUri, looking up an
 * IQueryBuilderFactory from the repository's own service locator on every call. Post and the
 * longer Delete default their content type to form URL encoding, while Put and Patch default to
 * null. PostFile builds on PostMultipart by adding one part and returns the builder.
 */
using System.IO;

namespace velneNex.Umbrella.Web.Query
{
	public static class RepositoryExtensions
	{
        private const string FormUrlEncodedContentType = "application/x-www-form-urlencoded";

        public static IQueryBuilder Head(this IRepository repository)
        {
            return repository.ServiceLocator.GetInstance<IQueryBuilderFactory>().Head(repository.BaseUri);
        }
        public static IQueryBuilder Get(this IRepository repository)
        {
            return repository.ServiceLocator.GetInstance<IQueryBuilderFactory>().Get(repository.BaseUri);
        }
        public static IQueryBuilder Options(this IRepository repository)
        {
            return repository.ServiceLocator.GetInstance<IQueryBuilderFactory>().Options(repository.BaseUri);
        }
        public static IQueryBuilder Post(this IRepository repository, Stream requestStream = null, string contentType = FormUrlEncodedContentType)
        {
            return repository.ServiceLocator.GetInstance<IQueryBuilderFactory>().Post(repository.BaseUri, requestStream, contentType);
        }
        public static IQueryBuilder Put(this IRepository repository, Stream requestStream = null, string contentType = null)
        {
            return repository.ServiceLocator.GetInstance<IQueryBuilderFactory>().Put(repository.BaseUri, requestStream, contentType);
        }
        public static IQueryBuilder Patch(this IRepository repository, Stream requestStream = null, string contentType = null)
        {
            return repository.ServiceLocator.GetInstance<IQueryBuilderFactory>().Patch(repository.BaseUri, requestStream, contentType);
        }
        public static IQueryBuilder Delete(this IRepository repository)
        {
            // A bare Delete(repository) call binds here, because C# prefers the overload with
            // fewer optional parameters. This overload passes null explicitly, so no form content
            // type is sent, unlike the other overload's default.
            return repository.Delete(null, null);
        }
        public static IQueryBuilder Delete(this IRepository repository, Stream requestStream = null, string contentType = FormUrlEncodedContentType)
        {
            return repository.ServiceLocator.GetInstance<IQueryBuilderFactory>().Delete(repository.BaseUri, requestStream, contentType);
        }

        public static IMultipartQueryBuilder PostFile(this IRepository repository, Stream requestStream, string uploadFilename, string contentType = "application/octet-stream", string formPortName = "photo")
        {
            var postMultipart = repository.PostMultipart();
            // The part is named by formPortName, "photo" by default, with uploadFilename as its
            // file name; the builder is returned so more parts can be added.
            postMultipart.AddPart(formPortName, requestStream, contentType, uploadFilename);
            return postMultipart;
        }

        public static IMultipartQueryBuilder PostMultipart(this IRepository repository)
        {
            return repository.ServiceLocator.GetInstance<IQueryBuilderFactory>().PostMultipart(repository.BaseUri);
        }
    }
}
