/*
 * Exposes the remote API as extension methods on IRepositoryProvider. Each public method picks a
 * repository, builds one request (verb, path, query or payload parameters, headers, content type)
 * and returns a task for the decoded response. Repositories are resolved by name from the
 * provider's service locator ("V4Repository", "V3AndV2Repository", "GoogleRepository"), or a new
 * CustomRepository is built for each call that takes an absolute URL. Optional inputs are attached
 * together with a condition lambda such as HasValueTrimmed or HasValue, so whether a value is sent
 * depends on that check and not only on the argument being passed. Most reads end in ToCachedData
 * or ToCachedDataArray, and writes and some reads end in ToData; ExecuteNoCache can wrap any of
 * these calls in a no-cache transaction.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Web.Query;
using velneNex.Umbrella.Web.Query.Cache;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using Solridex.Business.Repositories;

namespace Solridex.Business.Extensions
{
	/// <summary>
	/// These attributes suppress the analyzer rules NV2003 and NV2004 for the whole class; NV2005
	/// is suppressed separately on UpdateUserProfile.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("velnenex.Usage", "NV2003", Justification = "Contains all client layer")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("velnenex.Usage", "NV2004", Justification = "Contains all client layer")]
	public static class RepositoryProviderExtensions
	{
		/// <summary>
		/// Resolves the instance registered as "V4Repository". Every request whose path starts with
		/// "v4/" goes through it, and so do three api/v3 paths: GetReadingList, CreateReadingList
		/// and LogOut.
		/// </summary>
		private static IRepository GetVersion4Repository(this IRepositoryProvider provider)
		{
			return provider.ServiceLocator.GetInstance<IRepository>("V4Repository");
		}

		/// <summary>
		/// Resolves "V3AndV2Repository", the same registered name that GetVersion2Repository uses.
		/// Requests to api/v3 and apiv2 therefore go to one instance, and the two helpers differ
		/// only in which one the calling method names.
		/// </summary>
		private static IRepository GetVersion3Repository(this IRepositoryProvider provider)
		{
			return provider.ServiceLocator.GetInstance<IRepository>("V3AndV2Repository");
		}

		/// <summary>
		/// Returns the same named instance as GetVersion3Repository. A change to that registration
		/// affects both the apiv2 and the api/v3 calls.
		/// </summary>
		private static IRepository GetVersion2Repository(this IRepositoryProvider provider)
		{
			return provider.ServiceLocator.GetInstance<IRepository>("V3AndV2Repository");
		}

		/// <summary>
		/// Resolves "GoogleRepository". Only SearchYoutube uses it.
		/// </summary>
		private static IRepository GetGoogleRepository(this IRepositoryProvider provider)
		{
			return provider.ServiceLocator.GetInstance<IRepository>("GoogleRepository");
		}

		/// <summary>
		/// Instead of resolving a registered instance, builds a new CustomRepository on every call
		/// from the provider's service locator and the given url. Every method that takes an
		/// absolute URL uses it, and so does the image upload host.
		/// </summary>
		private static IRepository GetUrlRepository(this IRepositoryProvider provider, string url)
		{
			return new ApplicationFramework.Repositories.CustomRepository(provider.ServiceLocator, url);
		}

		/// <summary>
		/// Generic GET against an absolute URL, decoded into any ResponseBase subtype. The two
		/// flags control whether the Authorization header is added and whether the request goes
		/// through the cached path.
		/// </summary>
		public static Task<T> GetFromUrl<T>(this IRepositoryProvider repositoryProvider, CancellationToken ct, string url, bool addAuthTokenParameter = false, bool useCache = true) where T : ResponseBase
		{
			// Apply receives addAuthTokenParameter together with the lambda that adds the
			// Authorization header. The header therefore depends on that flag, which defaults to
			// false.
			var query = repositoryProvider.GetUrlRepository(url).Get().Apply(addAuthTokenParameter,
					b =>
					{
						b.Header("Authorization", "YOUR_API_KEY");
					});

			// useCache defaults to true, which selects ToCachedData. Passing false sends the same
			// query through ToData.
			return useCache ? query.ToCachedData<T>(ct) : query.ToData<T>(ct);
		}

		/// <summary>
		/// Runs the caller's delegate, passing it this provider and the token, inside a
		/// QueryCacheTransaction opened with CachePolicy.NoCache. The delegate's result is returned
		/// unchanged.
		/// </summary>
		public static async Task<T> ExecuteNoCache<T>(this IRepositoryProvider repositoryProvider, CancellationToken ct, Func<CancellationToken, IRepositoryProvider, Task<T>> executeQuery) where T : ResponseBase
		{
			using (new QueryCacheTransaction(CachePolicy.NoCache))
			{
				// The await has to stay inside the using block. If the task were returned without
				// awaiting it, the transaction would be disposed as soon as the delegate returned,
				// possibly while the request is still running.
				return await executeQuery(ct, repositoryProvider);
			}
		}

		/// <summary>
		/// Formats the session token into an Authorization value. For example, "abc123" becomes
		/// "Bearer abc123". It is used only by the comment post, reply and delete calls, and each
		/// of them also sends an Api-Key header.
		/// </summary>
		private static string GetBearerTokenFrom(string id)
		{
			return "Bearer {0}".InvariantCultureFormat(id);
		}

		/// <summary>
		/// Fetches home modules from v4/home. The user's token is sent as the wp_token query
		/// parameter, an Authorization header is added, and the response goes through the cached
		/// path.
		/// </summary>
		public static Task<ModulesData> GetHomeModules(this IRepositoryProvider repositoryProvider, CancellationToken ct, string userAccessToken)
		{
			return repositoryProvider
				.GetVersion4Repository()
				.Get()
				.AppendPath("v4/home")
				.Param("wp_token", userAccessToken)
				.Header("Authorization", "YOUR_API_KEY")
				.ToCachedData<ModulesData>(ct);
		}

		/// <summary>
		/// Returns the same response type as GetHomeModules but reads it from an absolute url. Only
		/// the Authorization header is added; no wp_token parameter is appended.
		/// </summary>
		public static Task<ModulesData> GetHomeModulesByUrl(this IRepositoryProvider repositoryProvider, CancellationToken ct, string url)
		{
			var query = repositoryProvider
				.GetUrlRepository(url)
				.Get()
				.Header("Authorization", "YOUR_API_KEY");

			return query.ToCachedData<ModulesData>(ct);
		}

		/// <summary>
		/// Same request shape as GetHomeModulesByUrl, but the response is decoded into
		/// ModuleItemsData.
		/// </summary>
		public static Task<ModuleItemsData> GetHomeModuleItemsByUrl(this IRepositoryProvider repositoryProvider, CancellationToken ct, string url)
		{
			var query = repositoryProvider
				.GetUrlRepository(url)
				.Get()
				.Header("Authorization", "YOUR_API_KEY");

			return query.ToCachedData<ModuleItemsData>(ct);
		}

		/// <summary>
		/// Lists categories from api/v3/categories. role is always sent, even when it is the
		/// default empty string. fields is attached only when its HasValueTrimmed check passes.
		/// ToCachedDataArray takes the wrapper type CategoryArrayResponseData and returns
		/// CategoryData[].
		/// </summary>
		public static Task<CategoryData[]> GetCategories(this IRepositoryProvider repositoryProvider, CancellationToken ct, string role = "", string fields = null)
		{
			return repositoryProvider
				.GetVersion3Repository()
				.Get()
				.AppendPath("api/v3/categories")
				.Param("role", role)
				.Param("fields", fields, () => fields.HasValueTrimmed())
				.ToCachedDataArray<CategoryArrayResponseData, CategoryData>(ct);
		}

		/// <summary>
		/// Reads discover sections from v4/discover. languageId is not a query parameter; it is
		/// handed to ToCachedDataArray together with the token, and it defaults to the empty
		/// string.
		/// </summary>
		public static Task<DiscoverSectionData[]> GetDiscoverSections(this IRepositoryProvider repositoryProvider, CancellationToken ct, string languageId = "", string fields = null)
		{
			return repositoryProvider
				.GetVersion4Repository()
				.Get()
				.AppendPath("v4/discover")
				.Param("fields", fields, () => fields.HasValueTrimmed())
				.ToCachedDataArray<DiscoverSectionArrayResponseData, DiscoverSectionData>(ct, languageId);
		}

		/// <summary>
		/// The category is placed into the path as it is. For example, "romance" gives
		/// "v4/discover/category/romance". Everything else matches GetDiscoverSections, including
		/// passing languageId to the cached array call.
		/// </summary>
		public static Task<DiscoverSectionData[]> GetDiscoverSectionsByCategory(this IRepositoryProvider repositoryProvider, CancellationToken ct, string category, string languageId = "", string fields = null)
		{
			return repositoryProvider
				.GetVersion4Repository()
				.Get()
				.AppendPath("v4/discover/category/{0}".InvariantCultureFormat(category))
				.Param("fields", fields, () => fields.HasValueTrimmed())
				.ToCachedDataArray<DiscoverSectionArrayResponseData, DiscoverSectionData>(ct, languageId);
		}

		/// <summary>
		/// Builds the tag path the same way as the category variant. For example, "magic" gives
		/// "v4/discover/tag/magic". It also always sends the "gezation" parameter, which the other
		/// discover calls do not send.
		/// </summary>
		public static Task<DiscoverSectionData[]> GetDiscoverSectionsByTag(this IRepositoryProvider repositoryProvider, CancellationToken ct, string tag, string languageId = "", string fields = null)
		{
			return repositoryProvider
				.GetVersion4Repository()
				.Get()
				.AppendPath("v4/discover/tag/{0}".InvariantCultureFormat(tag))
				.Param("gezation", "YOUR_API_KEY")
				.Param("fields", fields, () => fields.HasValueTrimmed())
				.ToCachedDataArray<DiscoverSectionArrayResponseData, DiscoverSectionData>(ct, languageId);
		}

		/// <summary>
		/// Reads users from an absolute section url with no headers added. languageId goes to
		/// ToCachedData rather than onto the request.
		/// </summary>
		public static Task<UsersData> GetSectionUsers(this IRepositoryProvider repositoryProvider, CancellationToken ct, string url, string languageId = "")
		{
			return repositoryProvider
				.GetUrlRepository(url)
				.Get()
				.ToCachedData<UsersData>(ct, languageId);
		}

		/// <summary>
		/// Lists languages from api/v3/internal/languages as a cached array. The only optional
		/// input is fields.
		/// </summary>
		public static Task<LanguageData[]> GetLanguages(this IRepositoryProvider repositoryProvider, CancellationToken ct, string fields = null)
		{
			return repositoryProvider
				.GetVersion3Repository()
				.Get()
				.AppendPath("api/v3/internal/languages")
				.Param("fields", fields, () => fields.HasValueTrimmed())
				.ToCachedDataArray<LanguageArrayResponseData, LanguageData>(ct);
		}

		/// <summary>
		/// Reads the current user from api/v3/internal/current_user through ToData, not the cached
		/// path. This method adds no token parameter or header itself.
		/// </summary>
		public static Task<UserData> GetCurrentUser(this IRepositoryProvider repositoryProvider, CancellationToken ct)
		{
			return repositoryProvider
				.GetVersion3Repository()
				.Get()
				.AppendPath("api/v3/internal/current_user")
				.ToData<UserData>(ct);
		}

		/// <summary>
		/// Reads interstitials for a part. The Authorization value and partId are both added with
		/// Param, so they travel as parameters, not headers; fields stays optional.
		/// </summary>
		public static Task<InterstitialsData> GetInterstitials(this IRepositoryProvider repositoryProvider, CancellationToken ct, string partId, string fields = null)
		{
			return repositoryProvider
				.GetVersion4Repository()
				.Get()
				.AppendPath("v4/interstitials")
				.Param("Authorization", "YOUR_API_KEY")
				.Param("partId", partId)
				.Param("fields", fields, () => fields.HasValueTrimmed())
				.ToCachedData<InterstitialsData>(ct);
		}

		/// <summary>
		/// Requests v4/parts/{partId}/paragraphs; for example, partId "42" gives
		/// "v4/parts/42/paragraphs". It calls DisableSystemCache and ends in ToData, so it uses
		/// neither ToCachedData nor the system cache setting that the other reads keep.
		/// </summary>
		public static Task<ParagraphsData> GetCommentCount(this IRepositoryProvider repositoryProvider, CancellationToken ct, string partId, string fields = null)
		{
			return repositoryProvider
				.GetVersion4Repository()
				.Get()
				.AppendPath("v4/parts/{0}/paragraphs".InvariantCultureFormat(partId))
				.Param("fields", fields, () => fields.HasValueTrimmed())
				.DisableSystemCache()
				.ToData<ParagraphsData>(ct);
		}

		/// <summary>
		/// Same path shape and cache settings as GetCommentCount, but targets the part's comments
		/// collection and decodes CommentsResponseData.
		/// </summary>
		public static Task<CommentsResponseData> GetEndOfPartComments(this IRepositoryProvider repositoryProvider, CancellationToken ct, string partId, string fields = null)
		{
			return repositoryProvider
				.GetVersion4Repository()
				.Get()
				.AppendPath("v4/parts/{0}/comments".InvariantCultureFormat(partId))
				.Param("fields", fields, () => fields.HasValueTrimmed())
				.DisableSystemCache()
				.ToData<CommentsResponseData>(ct);
		}

		/// <summary>
		/// Posts a JSON body built from PostCommentQueryData(body) to the part's comments path. The
		/// session token becomes a Bearer Authorization header, and an Api-Key header is added next
		/// to it.
		/// </summary>
		public static Task<CommentData> PostEndOfPartComment(this IRepositoryProvider repositoryProvider, CancellationToken ct, string partId, string body, string sessionToken)
		{
			return repositoryProvider.GetVersion4Repository()
				.PostAsJson(new PostCommentQueryData(body))
				.AppendPath("v4/parts/{0}/comments".InvariantCultureFormat(partId))
				.Header("Authorization", RepositoryProviderExtensions.GetBearerTokenFrom(sessionToken))
				.Header("Api-Key", "YOUR_API_KEY")
				.ToData<CommentData>(ct);
		}

		/// <summary>
		/// Uses two path segments: partId "42" and paragraphId "p7" give
		/// "v4/parts/42/paragraphs/p7/comments". Unlike GetEndOfPartComments, it does not call
		/// DisableSystemCache.
		/// </summary>
		public static Task<CommentsResponseData> GetInlineCommentsForParagraph(this IRepositoryProvider repositoryProvider, CancellationToken ct, string partId, string paragraphId, string fields = null)
		{
			return repositoryProvider
				.GetVersion4Repository()
				.Get()
				.AppendPath("v4/parts/{0}/paragraphs/{1}/comments".InvariantCultureFormat(partId, paragraphId))
				.Param("fields", fields, () => fields.HasValueTrimmed())
				.ToData<CommentsResponseData>(ct);
		}

		/// <summary>
		/// startPosition and endPosition go into the JSON body together with the text. This method
		/// does not compare or range-check them. The auth headers match PostEndOfPartComment.
		/// </summary>
		public static Task<CommentData> PostInlineCommentForParagraph(this IRepositoryProvider repositoryProvider, CancellationToken ct, string partId, string paragraphId, string body, int startPosition, int endPosition, string sessionToken)
		{
			return repositoryProvider.GetVersion4Repository()
				.PostAsJson(new PostInlineCommentQueryData(body, startPosition, endPosition))
				.AppendPath("v4/parts/{0}/paragraphs/{1}/comments".InvariantCultureFormat(partId, paragraphId))
				.Header("Authorization", RepositoryProviderExtensions.GetBearerTokenFrom(sessionToken))
				.Header("Api-Key", "YOUR_API_KEY")
				.ToData<CommentData>(ct);
		}

		/// <summary>
		/// Searches reading lists on v4/lists. query is always attached; fields is optional. The
		/// response is cached.
		/// </summary>
		public static Task<ReadingListsData> SearchReadingLists(this IRepositoryProvider repositoryProvider, CancellationToken ct, string query, string fields = null)
		{
			return repositoryProvider
				.GetVersion4Repository()
				.Get()
				.AppendPath("v4/lists")
				.Param("query", query)
				.Param("fields", fields, () => fields.HasValueTrimmed())
				.ToCachedData<ReadingListsData>(ct);
		}

		/// <summary>
		/// Reads reading lists from an absolute url with the Authorization header added, through
		/// ToData rather than the cached path.
		/// </summary>
		public static Task<ReadingListsData> GetReadingListsByUrl(this IRepositoryProvider repositoryProvider, CancellationToken ct, string url)
		{
			return repositoryProvider
				.GetUrlRepository(url)
				.Get()
				.Header("Authorization", "YOUR_API_KEY")
				.ToData<ReadingListsData>(ct);
		}

		/// <summary>
		/// Sends the api/v3/lists/{listId} path through the V4 repository, not through
		/// GetVersion3Repository, and decodes the response through the cached path.
		/// </summary>
		public static Task<ReadingListData> GetReadingList(this IRepositoryProvider repositoryProvider, CancellationToken ct, string listId, string fields = null)
		{
			return repositoryProvider
				.GetVersion4Repository()
				.Get()
				.AppendPath("api/v3/lists/{0}".InvariantCultureFormat(listId))
				.Param("fields", fields, () => fields.HasValueTrimmed())
				.ToCachedData<ReadingListData>(ct);
		}

		/// <summary>
		/// Lists a user's reading lists from api/v3/users/{username}/lists through ToData. It has
		/// no paging or fields inputs; GetUserReadingLists has the paged variant.
		/// </summary>
		public static Task<ReadingListsData> GetReadingLists(this IRepositoryProvider repositoryProvider, CancellationToken ct, string username)
		{
			return repositoryProvider
				.GetVersion3Repository()
				.Get()
				.AppendPath("api/v3/users/{0}/lists".InvariantCultureFormat(username))
				.ToData<ReadingListsData>(ct);
		}

		/// <summary>
		/// POSTs the list name as a payload parameter. The null-conditional storyIds?.JoinBy means
		/// a null array never has JoinBy called on it, and the stories parameter is attached only
		/// when storyIds.Safe().Any() is true.
		/// </summary>
		public static Task<ReadingListData> CreateReadingList(this IRepositoryProvider repositoryProvider, CancellationToken ct, string name, string[] storyIds = null)
		{
			return repositoryProvider
				.GetVersion4Repository()
				.Post()
				.AppendPath("api/v3/lists")
				.PayloadParam("name", name)
				.PayloadParam("stories", storyIds?.JoinBy(","), () => storyIds.Safe().Any())
				.ToData<ReadingListData>(ct);
		}

		/// <summary>
		/// Renames a list with a PUT that carries the new name as a form-urlencoded payload.
		/// ContentType is set explicitly on this call.
		/// </summary>
		public static Task<ReadingListData> UpdateReadingList(this IRepositoryProvider repositoryProvider, CancellationToken ct, string listId, string newName)
		{
			return repositoryProvider
				.GetVersion3Repository()
				.Put()
				.AppendPath("api/v3/lists/{0}".InvariantCultureFormat(listId))
				.PayloadParam("name", newName)
				.ContentType("application/x-www-form-urlencoded")
				.ToData<ReadingListData>(ct);
		}

		/// <summary>
		/// Deletes a list by id in the path. There is no payload, but the form-urlencoded content
		/// type is still set.
		/// </summary>
		public static Task<ReadingListOperationResultData> DeleteReadingList(this IRepositoryProvider repositoryProvider, CancellationToken ct, string listId)
		{
			return repositoryProvider
				.GetVersion3Repository()
				.Delete()
				.AppendPath("api/v3/lists/{0}".InvariantCultureFormat(listId))
				.ContentType("application/x-www-form-urlencoded")
				.ToData<ReadingListOperationResultData>(ct);
		}

		/// <summary>
		/// Reads the stories of one list through the cached path. The only optional input is
		/// fields.
		/// </summary>
		public static Task<StoriesData> GetStoriesFromReadingList(this IRepositoryProvider repositoryProvider, CancellationToken ct, string listId, string fields = null)
		{
			return repositoryProvider
				.GetVersion3Repository()
				.Get()
				.AppendPath("api/v3/lists/{0}/stories".InvariantCultureFormat(listId))
				.Param("fields", fields, () => fields.HasValueTrimmed())
				.ToCachedData<StoriesData>(ct);
		}

		/// <summary>
		/// The joined story ids are added with Param, not PayloadParam, even though the verb is
		/// POST, so they are not a form body field here.
		/// </summary>
		public static Task<ReadingListOperationResultData> AddStoriesToReadingList(this IRepositoryProvider repositoryProvider, CancellationToken ct, string listId, string[] storyIds)
		{
			return repositoryProvider
				.GetVersion3Repository()
				.Post()
				.AppendPath("api/v3/lists/{0}/stories".InvariantCultureFormat(listId))
				.Param("stories", storyIds.JoinBy(","))
				.ToData<ReadingListOperationResultData>(ct);
		}

		/// <summary>
		/// The story ids are joined into the last path segment with a plain comma. For example,
		/// list "9" with ids "1" and "2" gives "api/v3/lists/9/stories/1,2". The library and
		/// archive calls instead join with an escaped comma.
		/// </summary>
		public static Task<ReadingListOperationResultData> DeleteStoriesFromReadingList(this IRepositoryProvider repositoryProvider, CancellationToken ct, string listId, string[] storyIds)
		{
			return repositoryProvider
				.GetVersion3Repository()
				.Delete()
				.AppendPath("api/v3/lists/{0}/stories/{1}".InvariantCultureFormat(listId, storyIds.JoinBy(",")))
				.ToData<ReadingListOperationResultData>(ct);
		}

		/// <summary>
		/// type becomes a path segment and defaults to "mixed". excludeMe is sent only when it has
		/// a value, as the text of bool.ToString, so true becomes "excludeMe=True". term is always
		/// sent.
		/// </summary>
		public static Task<AutoCompleteSearchData[]> GetAutoCompleteSearchTerms(this IRepositoryProvider repositoryProvider, CancellationToken ct, string term, string type = "mixed", bool? excludeMe = null, string fields = null)
		{
			return repositoryProvider
				.GetVersion3Repository()
				.Get()
				.AppendPath("api/v3/autocomplete/{0}".InvariantCultureFormat(type))
				.Param("term", term)
				.Param("excludeMe", excludeMe.ToString(), () => excludeMe.HasValue)
				.Param("fields", fields, () => fields.HasValueTrimmed())
				.ToCachedDataArray<AutoCompleteSearchArrayResponseData, AutoCompleteSearchData>(ct);
		}

		/// <summary>
		/// Reads recommended search terms through the cached path. The only optional input is
		/// fields.
		/// </summary>
		public static Task<RecommendedSearchTermsData> GetRecommendedSearchTerms(this IRepositoryProvider repositoryProvider, CancellationToken ct, string fields = null)
		{
			return repositoryProvider
				.GetVersion3Repository()
				.Get()
				.AppendPath("api/v3/search/recommended")
				.Param("fields", fields, () => fields.HasValueTrimmed())
				.ToCachedData<RecommendedSearchTermsData>(ct);
		}

		/// <summary>
		/// Paging values are sent only when they are non-null. (offset ?? 0) just gives the string
		/// conversion a value when offset is null. For example, offset 20 with limit null sends
		/// "offset=20" and no limit parameter. query and fields are attached only when their
		/// HasValueTrimmed checks pass.
		/// </summary>
		public static Task<UserData[]> SearchUsers(this IRepositoryProvider repositoryProvider, CancellationToken ct, string query, string fields = null, int? limit = null, int? offset = null)
		{
			return repositoryProvider
				.GetVersion3Repository()
				.Get()
				.AppendPath("api/v3/users")
				.Param("query", query, () => query.HasValueTrimmed())
				.Param("fields", fields, () => fields.HasValueTrimmed())
				.Param("offset", (offset ?? 0).ToStringInvariant(), () => offset != null)
				.Param("limit", (limit ?? 0).ToStringInvariant(), () => limit != null)
				.ToCachedDataArray<UserArrayResponseData, UserData>(ct);
		}

		/// <summary>
		/// Creates a session on v4/sessions with type "solridex". The username and password are
		/// added with Param, not PayloadParam, and are always attached.
		/// </summary>
		public static Task<LoginResponseData> SolridexLogin(this IRepositoryProvider repositoryProvider, CancellationToken ct, string username, string password)
		{
			return repositoryProvider
				.GetVersion4Repository()
				.Post()
				.AppendPath("v4/sessions")
				.Param("type", "solridex")
				.Param("username", username)
				.Param("password", password)
				.ToData<LoginResponseData>(ct);
		}

		/// <summary>
		/// Uses the same v4/sessions endpoint as SolridexLogin, but with type "facebook" and the
		/// token in place of the username and password.
		/// </summary>
		public static Task<LoginResponseData> FacebookLogin(this IRepositoryProvider repositoryProvider, CancellationToken ct, string token)
		{
			return repositoryProvider
				.GetVersion4Repository()
				.Post()
				.AppendPath("v4/sessions")
				.Param("type", "facebook")
				.Param("token", token)
				.ToData<LoginResponseData>(ct);
		}

		/// <summary>
		/// Sends a DELETE to api/v3/sessions through the V4 repository. This method adds no token
		/// or body.
		/// </summary>
		public static Task<LogoutData> LogOut(this IRepositoryProvider repositoryProvider, CancellationToken ct)
		{
			return repositoryProvider
				.GetVersion4Repository()
				.Delete()
				.AppendPath("api/v3/sessions")
				.ToData<LogoutData>(ct);
		}

		/// <summary>
		/// Registers a user on v4/users. type is always "solridex". email, username and password
		/// are each attached only when their HasValueTrimmed check passes, so a blank argument is
		/// not sent as an empty parameter.
		/// </summary>
		public static Task<LoginResponseData> SolridexSignUp(this IRepositoryProvider repositoryProvider, CancellationToken ct, string email, string username, string password)
		{
			return repositoryProvider
				.GetVersion4Repository()
				.Post()
				.AppendPath("v4/users")
				.Param("type", "solridex")
				.Param("email", email, () => email.HasValueTrimmed())
				.Param("username", username, () => username.HasValueTrimmed())
				.Param("password", password, () => password.HasValueTrimmed())
				.ToData<LoginResponseData>(ct);
		}

		/// <summary>
		/// Same endpoint as SolridexSignUp with type "facebook". The token is always sent. email
		/// and birthday are optional, and birthday defaults to null.
		/// </summary>
		public static Task<LoginResponseData> FacebookSignUp(this IRepositoryProvider repositoryProvider, CancellationToken ct, string email, string token, string birthday = null)
		{
			return repositoryProvider
				.GetVersion4Repository()
				.Post()
				.AppendPath("v4/users")
				.Param("type", "facebook")
				.Param("token", token)
				.Param("email", email, () => email.HasValueTrimmed())
				.Param("birthday", birthday, () => birthday.HasValueTrimmed())
				.ToData<LoginResponseData>(ct);
		}

		/// <summary>
		/// Every input defaults to the empty string and is attached only when HasValueTrimmed
		/// passes. Validating only a username therefore sends just "username=..." to
		/// api/v3/users/validate. The response goes through the cached path even though it is a
		/// validation.
		/// </summary>
		public static Task<CredentialsValidationData> ValidateNewCredentials(this IRepositoryProvider repositoryProvider, CancellationToken ct, string email = "", string username = "", string password = "")
		{
			return repositoryProvider
				.GetVersion3Repository()
				.Get()
				.AppendPath("api/v3/users/validate")
				.Param("email", email, () => email.HasValueTrimmed())
				.Param("username", username, () => username.HasValueTrimmed())
				.Param("password", password, () => password.HasValueTrimmed())
				.ToCachedData<CredentialsValidationData>(ct);
		}

		/// <summary>
		/// Lists stories from api/v3/stories. filter, query and fields are each optional and
		/// attached only when non-blank by HasValueTrimmed. With none of them set, the request is
		/// just the bare path.
		/// </summary>
		public static Task<StoriesData> GetAllStories(this IRepositoryProvider repositoryProvider, CancellationToken ct, string filter = null, string query = null, string fields = null)
		{
			return repositoryProvider
				.GetVersion3Repository()
				.Get()
				.AppendPath("api/v3/stories")
				.Param("filter", filter, () => filter.HasValueTrimmed())
				.Param("query", query, () => query.HasValueTrimmed())
				.Param("fields", fields, () => fields.HasValueTrimmed())
				.ToCachedData<StoriesData>(ct);
		}

		/// <summary>
		/// Reads stories from an absolute url with the Authorization header added. languageId is
		/// handed to ToCachedData instead of being added to the request.
		/// </summary>
		public static Task<StoriesData> GetAllStoriesByUrl(this IRepositoryProvider repositoryProvider, CancellationToken ct, string url, string languageId = "")
		{
			return repositoryProvider
				.GetUrlRepository(url)
				.Get()
				.Header("Authorization", "YOUR_API_KEY")
				.ToCachedData<StoriesData>(ct, languageId);
		}

		/// <summary>
		/// Reads categories from an absolute section url with no headers added, decoding the
		/// CategoryArrayResponseData wrapper into CategoryData[] through the cached array path.
		/// </summary>
		public static Task<CategoryData[]> GetSectionCategories(this IRepositoryProvider repositoryProvider, CancellationToken ct, string sectionUrl)
		{
			return repositoryProvider
				.GetUrlRepository(sectionUrl)
				.Get()
				.ToCachedDataArray<CategoryArrayResponseData, CategoryData>(ct);
		}

		/// <summary>
		/// Fetches specific stories by id on api/v3/stories. The ids are joined into one "ids"
		/// parameter only when the array is non-empty. drafts, fields, limit and offset are all
		/// optional; limit and offset follow the same null-means-omitted rule as SearchUsers.
		/// </summary>
		public static Task<StoriesData> GetAllStoriesByIds(this IRepositoryProvider repositoryProvider, CancellationToken ct, string[] storyIds, string drafts = null, int? limit = null, int? offset = null, string fields = null)
		{
			return repositoryProvider
				.GetVersion3Repository()
				.Get()
				.AppendPath("api/v3/stories")
				.Param("ids", storyIds?.JoinBy(","), () => storyIds.Safe().Any())
				.Param("drafts", drafts, () => drafts.HasValueTrimmed())
				.Param("limit", (limit ?? 0).ToStringInvariant(), () => limit != null)
				.Param("offset", (offset ?? 0).ToStringInvariant(), () => offset != null)
				.Param("fields", fields, () => fields.HasValueTrimmed())
				.ToCachedData<StoriesData>(ct);
		}

		/// <summary>
		/// drafts is checked with HasValue here, while fields uses HasValueTrimmed. The two
		/// optional inputs are gated by different checks.
		/// </summary>
		public static Task<StoryData> GetStory(this IRepositoryProvider repositoryProvider, CancellationToken ct, string storyId, string fields = null, string drafts = null)
		{
			return repositoryProvider
				.GetVersion3Repository()
				.Get()
				.AppendPath("api/v3/stories/{0}".InvariantCultureFormat(storyId))
				.Param("drafts", drafts, () => drafts.HasValue())
				.Param("fields", fields, () => fields.HasValueTrimmed())
				.ToCachedData<StoryData>(ct);
		}

		/// <summary>
		/// Always requests the part with the fixed fields value "text_url". The attached lambda
		/// tests that literal, not a caller argument. The awaited ToData result is returned as
		/// PartData.
		/// </summary>
		public static async Task<PartData> GetStoryPartTextUrl(this IRepositoryProvider repositoryProvider, CancellationToken ct, string partId)
		{
			return await repositoryProvider
				.GetVersion3Repository()
				.Get()
				.AppendPath("api/v3/story_parts/{0}".InvariantCultureFormat(partId))
				.Param("fields", "text_url", () => "text_url".HasValue())
				.ToData<PartData>(ct);
		}

		/// <summary>
		/// Reads a whole story part by id through ToData, without the fields restriction that
		/// GetStoryPartTextUrl adds.
		/// </summary>
		public static Task<PartData> GetStoryPart(this IRepositoryProvider repositoryProvider, CancellationToken ct, string partId)
		{
			return repositoryProvider
				.GetVersion3Repository()
				.Get()
				.AppendPath("api/v3/story_parts/{0}".InvariantCultureFormat(partId))
				.ToData<PartData>(ct);
		}

		/// <summary>
		/// Reads raw content from the part's text URL instead of decoding an entity. DefaultHeaders
		/// and AcceptCompression(true) shape the request, ToQuery yields the query results, the
		/// first result is awaited, and its Stream is returned to the caller.
		/// </summary>
		public static async Task<Stream> GetStoryPartText(this IRepositoryProvider repositoryProvider, CancellationToken ct, string partTextUrl)
		{
			var result = await repositoryProvider
				.GetUrlRepository(partTextUrl)
				.Get()
				.DefaultHeaders()
				.AcceptCompression(true)
				.ToQuery()
				.FirstAsync(ct);

			return result.Stream;
		}

		/// <summary>
		/// Reads tags from an absolute section url through ToData, with no headers added.
		/// </summary>
		public static Task<TagsData> GetSectionTags(this IRepositoryProvider repositoryProvider, CancellationToken ct, string sectionUrl)
		{
			return repositoryProvider
				.GetUrlRepository(sectionUrl)
				.Get()
				.ToData<TagsData>(ct);
		}

		/// <summary>
		/// Reads recommended stories for one story as a cached array decoded from the
		/// StoryArrayResponseData wrapper.
		/// </summary>
		public static Task<StoryData[]> GetRecommendedStories(this IRepositoryProvider repositoryProvider, CancellationToken ct, string storyId, string fields = null)
		{
			return repositoryProvider
				.GetVersion3Repository()
				.Get()
				.AppendPath("api/v3/stories/{0}/recommended".InvariantCultureFormat(storyId))
				.Param("fields", fields, () => fields.HasValueTrimmed())
				.ToCachedDataArray<StoryArrayResponseData, StoryData>(ct);
		}

		/// <summary>
		/// Builds the votes path from both ids. For example, story "10" and part "42" give
		/// "api/v3/stories/10/parts/42/votes". fields is optional.
		/// </summary>
		public static Task<VotesData> GetVoteCount(this IRepositoryProvider repositoryProvider, CancellationToken ct, string storyId, string partId, string fields = null)
		{
			return repositoryProvider
				.GetVersion3Repository()
				.Get()
				.AppendPath("api/v3/stories/{0}/parts/{1}/votes".InvariantCultureFormat(storyId, partId))
				.Param("fields", fields, () => fields.HasValueTrimmed())
				.ToCachedData<VotesData>(ct);
		}

		/// <summary>
		/// fields is a params array. A call with no extra arguments gets an empty array, so
		/// fields.Any() is false and the fields parameter is left off.
		/// </summary>
		public static Task<VotesData> Vote(this IRepositoryProvider repositoryProvider, CancellationToken ct, string storyId, string partId, params string[] fields)
		{
			return repositoryProvider
				.GetVersion3Repository()
				.Post()
				.AppendPath("api/v3/stories/{0}/parts/{1}/votes".InvariantCultureFormat(storyId, partId))
				.Param("fields", fields.JoinBy(","), () => fields.Any())
				.ToData<VotesData>(ct);
		}

		/// <summary>
		/// Uses the same votes path as Vote, but with DELETE. The user's token is always sent as
		/// wp_token, and fields is handled like in Vote.
		/// </summary>
		public static Task<VotesData> UnVote(this IRepositoryProvider repositoryProvider, CancellationToken ct, string storyId, string partId, string userAccessToken, params string[] fields)
		{
			return repositoryProvider
				.GetVersion3Repository()
				.Delete()
				.AppendPath("api/v3/stories/{0}/parts/{1}/votes".InvariantCultureFormat(storyId, partId))
				.Param("wp_token", userAccessToken)
				.Param("fields", fields.JoinBy(","), () => fields.Any())
				.ToData<VotesData>(ct);
		}

		/// <summary>
		/// Adds one story to several lists by POSTing the joined list ids as the "lists" payload
		/// parameter.
		/// </summary>
		public static Task<StoriesOperationResultData> AddStoryToReadingLists(this IRepositoryProvider repositoryProvider, CancellationToken ct, string storyId, string[] listIds)
		{
			return repositoryProvider
				.GetVersion3Repository()
				.Post()
				.AppendPath("api/v3/stories/{0}/lists".InvariantCultureFormat(storyId))
				.PayloadParam("lists", listIds.JoinBy(","))
				.ToData<StoriesOperationResultData>(ct);
		}

		/// <summary>
		/// Removes the story from the given lists with a DELETE that still carries the joined ids
		/// as a form-urlencoded payload. That is why the content type is set explicitly.
		/// </summary>
		public static Task<StoriesOperationResultData> DeleteStoryFromReadingLists(this IRepositoryProvider repositoryProvider, CancellationToken ct, string storyId, string[] listIds)
		{
			return repositoryProvider
				.GetVersion3Repository()
				.Delete()
				.AppendPath("api/v3/stories/{0}/lists".InvariantCultureFormat(storyId))
				.PayloadParam("lists", listIds.JoinBy(","))
				.ContentType("application/x-www-form-urlencoded")
				.ToData<StoriesOperationResultData>(ct);
		}

		/// <summary>
		/// Replaces a story's tags through apiv2/editstorytags. remove_old_tags is always "1" and
		/// request_type is always "add". string.Join turns the tags "fantasy" and "magic" into
		/// "fantasy,magic". The response is decoded as an array of strings from
		/// StringArrayResponseData.
		/// </summary>
		public static Task<string[]> UpdateStoryTags(this IRepositoryProvider repositoryProvider, CancellationToken ct, string firstPartId, string[] tags, string userToken)
		{
			return repositoryProvider
				.GetVersion2Repository()
				.Post()
				.AppendPath("apiv2/editstorytags")
				.PayloadParam("remove_old_tags", "1")
				.PayloadParam("request_type", "add")
				.PayloadParam("story_id", firstPartId)
				.PayloadParam("tag_value", string.Join(",", tags))
				.PayloadParam("wp_token", userToken)
				.ToDataArray<StringArrayResponseData, String>(ct);
		}

		public static Task<CreateStoryOperationData> CreateNewStory(this IRepositoryProvider repositoryProvider, CancellationToken ct, string title, string partTitle, string category, string language, string userAccessToken, string description = "", string copyright = "")
		{
			return repositoryProvider
				.GetVersion2Repository()
				.Post()
				.AppendPath("apiv2/newstory")
				.PayloadParam("title", title)
				.PayloadParam("category1", category)
				.PayloadParam("description", description, () => description.HasValue())
				.PayloadParam("id", "new")
				.PayloadParam("language", language)
				.PayloadParam("draft", "1")
				.PayloadParam("flag1", "0")
				.PayloadParam("copyright", copyright, () => copyright.HasValue())
				.PayloadParam("part_title", partTitle)
				.PayloadParam("upload_source", "Windows")
				.PayloadParam("wp_token", userAccessToken)
				.ToData<CreateStoryOperationData>(ct);
		}

		public static Task<CreateStoryOperationData> CreateNewStoryPart(this IRepositoryProvider repositoryProvider, CancellationToken ct, string storyId, string title, string category, string language, string partTitle, string userAccessToken)
		{
			return repositoryProvider
				.GetVersion2Repository()
				.Post()
				.AppendPath("apiv2/newstory")
				.PayloadParam("title", title)
				.PayloadParam("category1", category)
				.PayloadParam("id", "new")
				.PayloadParam("language", language)
				.PayloadParam("draft", "1")
				.PayloadParam("flag1", "0")
				.PayloadParam("groupid", storyId)
				.PayloadParam("part_title", partTitle)
				.PayloadParam("upload_source", "Windows")
				.PayloadParam("wp_token", userAccessToken)
				.ToData<CreateStoryOperationData>(ct);
		}

		/// <summary>
		/// The story id and token are added with Param, while the image is added with PayloadParam.
		/// Only the image travels in the POST payload.
		/// </summary>
		public static Task<StoryData> UpdateStoryCover(this IRepositoryProvider repositoryProvider, CancellationToken ct, string storyGroupId, string imageBase64, string userAccessToken)
		{
			return repositoryProvider
				.GetVersion2Repository()
				.Post()
				.AppendPath("apiv2/updatestorycover")
				.Param("id", storyGroupId)
				.PayloadParam("image", imageBase64)
				.Param("wp_token", userAccessToken)
				.ToData<StoryData>(ct);
		}

		/// <summary>
		/// Every field is sent unconditionally, including description. The partId is sent as
		/// "textids", and the two booleans become "1" or "0".
		/// </summary>
		public static Task<EditStoryGroupOperationResponseData> EditStoryGroup(this IRepositoryProvider repositoryProvider, CancellationToken ct, string storyId, string storyTitle, string description, string language, string copyrightId, string partId, bool isComplete, bool isMature, string categoryId, string userAccessToken)
		{
			return repositoryProvider
				.GetVersion2Repository()
				.Post()
				.AppendPath("apiv2/editstorygroup")
				.PayloadParam("id", storyId)
				.PayloadParam("title", storyTitle)
				.PayloadParam("description", description)
				.PayloadParam("copyright", copyrightId)
				.PayloadParam("textids", partId)
				.PayloadParam("language", language)
				.PayloadParam("complete", isComplete ? "1" : "0")
				.PayloadParam("category1", categoryId)
				.PayloadParam("mature", isMature ? "1" : "0")
				.PayloadParam("wp_token", userAccessToken)
				.ToData<EditStoryGroupOperationResponseData>(ct);
		}

		/// <summary>
		/// The content type is set to form-urlencoded before the path is appended. language is
		/// optional. publish is sent only when it has a value, as "true" or "false". photos and
		/// youtube are always sent, with null turned into an empty string. flag1 is fixed to
		/// "true".
		/// </summary>
		public static Task<EditStoryOperationResultData> EditStory(this IRepositoryProvider repositoryProvider, CancellationToken ct, string partId, string text, string title, string storyId, string category, string photoUrl = null, string youtubeUrl = null, bool? publish = null, string language = null)
		{
			return repositoryProvider
				.GetVersion2Repository()
				.Post()
				.ContentType("application/x-www-form-urlencoded")
				.AppendPath("apiv2/editstory")
				.PayloadParam("id", partId)
				.PayloadParam("language", language, () => language.HasValueTrimmed())
				.PayloadParam("text", text)
				.PayloadParam("title", title)
				.PayloadParam("groupid", storyId)
				.PayloadParam("category1", category)
				.PayloadParam("flag1", "true")
				.PayloadParam("publish", publish.HasValue && publish.Value ? "true" : "false", () => publish.HasValue)
				.PayloadParam("photos", photoUrl ?? "")
				.PayloadParam("youtube", youtubeUrl ?? "")
				.ToData<EditStoryOperationResultData>(ct);
		}

		/// <summary>
		/// Reads a part's text through apiv2/storytext, with output fixed to "json" so the response
		/// can be decoded into PartTextData.
		/// </summary>
		public static Task<PartTextData> GetStoryPartTextEntity(this IRepositoryProvider repositoryProvider, CancellationToken ct, string partId)
		{
			return repositoryProvider
				.GetVersion2Repository()
				.Get()
				.AppendPath("apiv2/storytext")
				.Param("id", partId)
				.Param("output", "json")
				.ToData<PartTextData>(ct);
		}

		/// <summary>
		/// Unpublishes a part with a PUT to its api/v3/story_parts path and publish fixed to "0".
		/// The result is decoded as EditStoryOperationResultData.
		/// </summary>
		public static Task<EditStoryOperationResultData> UnpublishStoryPart(this IRepositoryProvider repositoryProvider, CancellationToken ct, string partId)
		{
			return repositoryProvider
				.GetVersion3Repository()
				.Put()
				.AppendPath("api/v3/story_parts/{0}".InvariantCultureFormat(partId))
				.Param("publish", "0")
				.ToData<EditStoryOperationResultData>(ct);
		}

		/// <summary>
		/// The upload host comes from the SOLRIDEX_SERVER environment variable. When that variable
		/// is unset, GetEnvironmentVariable returns null and the fixed fallback host is used. The
		/// file is posted with "image/jpeg" and "photo", and "story_parts/{partId}/images/" is
		/// appended.
		/// </summary>
		public static async Task<UploadImageOperationResultData> UploadStoryPartImage(this IRepositoryProvider repositoryProvider, CancellationToken ct, string partId, string fileName, Stream stream)
		{
			return await repositoryProvider
				.GetUrlRepository(System.Environment.GetEnvironmentVariable("SOLRIDEX_SERVER") ?? "https://media-upload.example")
				.PostFile(stream, fileName, "image/jpeg", "photo")
				.AppendPath("story_parts/{0}/images/".InvariantCultureFormat(partId))
				.ToData<UploadImageOperationResultData>(ct);
		}

		/// <summary>
		/// Reads the reading position for one story from apiv2/syncreadingposition. story_id and
		/// wp_token are always sent, fields is optional, and the response goes through the cached
		/// path.
		/// </summary>
		public static Task<ReadingPositionData> GetReadingPosition(this IRepositoryProvider repositoryProvider, CancellationToken ct, string storyId, string userAccessToken, string fields = null)
		{
			return repositoryProvider
				.GetVersion2Repository()
				.Get()
				.AppendPath("apiv2/syncreadingposition")
				.Param("story_id", storyId)
				.Param("wp_token", userAccessToken)
				.Param("fields", fields, () => fields.HasValueTrimmed())
				.ToCachedData<ReadingPositionData>(ct);
		}

		/// <summary>
		/// The returned Task carries no value. ToQuery().ToTask(ct) turns the query into a task
		/// that completes when the query sequence completes, and the response body is not decoded.
		/// The position is turned into a string with ToStringInvariant.
		/// </summary>
		public static Task SetReadingPosition(this IRepositoryProvider repositoryProvider, CancellationToken ct, string storyId, double position, string userAccessToken)
		{
			return repositoryProvider
				.GetVersion2Repository()
				.Post()
				.DefaultHeaders()
				.AppendPath("apiv2/syncreadingposition")
				.Param("story_id", storyId)
				.Param("position", position.ToStringInvariant())
				.Param("wp_token", userAccessToken)
				.ToQuery()
				.ToTask(ct);
		}

		/// <summary>
		/// Deletes one part through apiv2/deletestory. The part id, the author's user id as
		/// "authorid" and the token are sent as payload parameters, and no response body is
		/// decoded.
		/// </summary>
		public static Task DeleteStoryPart(this IRepositoryProvider repositoryProvider, CancellationToken ct, string userId, string partId, string userAccessToken)
		{
			return repositoryProvider
				.GetVersion2Repository()
				.Post()
				.DefaultHeaders()
				.AppendPath("apiv2/deletestory")
				.PayloadParam("id", partId)
				.PayloadParam("authorid", userId)
				.PayloadParam("wp_token", userAccessToken)
				.ToQuery()
				.ToTask(ct);
		}

		/// <summary>
		/// Deletes a whole story through apiv2/deletestorygroup. This call names the user id
		/// "ownerid", while DeleteStoryPart names it "authorid".
		/// </summary>
		public static Task DeleteStory(this IRepositoryProvider repositoryProvider, CancellationToken ct, string userId, string storyid, string userAccessToken)
		{
			return repositoryProvider
				.GetVersion2Repository()
				.Post()
				.DefaultHeaders()
				.AppendPath("apiv2/deletestorygroup")
				.PayloadParam("id", storyid)
				.PayloadParam("ownerid", userId)
				.PayloadParam("wp_token", userAccessToken)
				.ToQuery()
				.ToTask(ct);
		}

		/// <summary>
		/// Pages a user's library. offset and limit are omitted when null, in the same way as
		/// SearchUsers, and fields is optional.
		/// </summary>
		public static Task<LibraryResponseData> GetStoriesInLibrary(this IRepositoryProvider repositoryProvider, CancellationToken ct, string username, int? offset = null, int? limit = null, string fields = null)
		{
			return repositoryProvider
				.GetVersion3Repository()
				.Get()
				.AppendPath("api/v3/users/{0}/library".InvariantCultureFormat(username))
				.Param("offset", (offset ?? 0).ToStringInvariant(), () => offset != null)
				.Param("limit", (limit ?? 0).ToStringInvariant(), () => limit != null)
				.Param("fields", fields, () => fields.HasValueTrimmed())
				.ToCachedData<LibraryResponseData>(ct);
		}

		/// <summary>
		/// Reads a library page from an absolute url through the cached path, with no headers
		/// added.
		/// </summary>
		public static Task<LibraryResponseData> GetStoriesInLibraryFromUrl(this IRepositoryProvider repositoryProvider, CancellationToken ct, string url)
		{
			return repositoryProvider
				.GetUrlRepository(url)
				.Get()
				.ToCachedData<LibraryResponseData>(ct);
		}

		/// <summary>
		/// Requests library changes since lastSyncTimestamp. The timestamp is a long and is always
		/// sent. bonus_content and fields are added only when non-blank.
		/// </summary>
		public static Task<LibraryChangesData> GetStoriesInLibraryWithDelta(this IRepositoryProvider repositoryProvider, CancellationToken ct, string username, long lastSyncTimestamp, string bonusContent = null, string fields = null)
		{
			return repositoryProvider
				.GetVersion4Repository()
				.Get()
				.AppendPath("v4/users/{0}/library/changes".InvariantCultureFormat(username))
				.Param("lastSyncTimestamp", lastSyncTimestamp.ToStringInvariant())
				.Param("bonus_content", bonusContent, () => bonusContent.HasValueTrimmed())
				.Param("fields", fields, () => fields.HasValueTrimmed())
				.ToCachedData<LibraryChangesData>(ct);
		}

		/// <summary>
		/// The ids go into one "stories" payload value through string.Join. Calling it with no ids
		/// gives an empty array, which sends "stories" as the empty string.
		/// </summary>
		public static Task<AddToLibraryResponseData> AddStoriesToLibrary(this IRepositoryProvider repositoryProvider, CancellationToken ct, string username, params string[] storiesToAdd)
		{
			return repositoryProvider
				.GetVersion3Repository()
				.Post()
				.AppendPath("api/v3/users/{0}/library".InvariantCultureFormat(username))
				.PayloadParam("stories", string.Join(",", storiesToAdd))
				.ToData<AddToLibraryResponseData>(ct);
		}

		/// <summary>
		/// Pages a user's archive with the same offset, limit and fields rules as
		/// GetStoriesInLibrary.
		/// </summary>
		public static Task<ArchiveResponseData> GetStoriesInArchive(this IRepositoryProvider repositoryProvider, CancellationToken ct, string username, int? offset = null, int? limit = null, string fields = null)
		{
			return repositoryProvider
				.GetVersion3Repository()
				.Get()
				.AppendPath("api/v3/users/{0}/archive".InvariantCultureFormat(username))
				.Param("offset", (offset ?? 0).ToStringInvariant(), () => offset != null)
				.Param("limit", (limit ?? 0).ToStringInvariant(), () => limit != null)
				.Param("fields", fields, () => fields.HasValueTrimmed())
				.ToCachedData<ArchiveResponseData>(ct);
		}

		/// <summary>
		/// The ids are joined into the path with Uri.EscapeDataString(","), which is "%2C".
		/// Removing "12" and "34" for user "bob" requests "api/v3/users/bob/library/12%2C34".
		/// </summary>
		public static Task<RemoveFromLibraryResponseData> RemoveStoriesFromLibrary(this IRepositoryProvider repositoryProvider, CancellationToken ct, string username, params string[] storiesToRemove)
		{
			return repositoryProvider
				.GetVersion3Repository()
				.Delete()
				.AppendPath("api/v3/users/{0}/library/{1}".InvariantCultureFormat(username, string.Join(Uri.EscapeDataString(","), storiesToRemove)))
				.ToData<RemoveFromLibraryResponseData>(ct);
		}

		/// <summary>
		/// Requests a reset email with a GET to v4/users/password_reset_email. email is always
		/// sent. DisableSystemCache and ToData are used together.
		/// </summary>
		public static Task<PasswordResetEmailResponseData> SendPasswordResetEmail(this IRepositoryProvider repositoryProvider, CancellationToken ct, string email, string fields = null)
		{
			return repositoryProvider
				.GetVersion4Repository()
				.Get()
				.AppendPath("v4/users/password_reset_email")
				.Param("email", email)
				.DisableSystemCache()
				.ToData<PasswordResetEmailResponseData>(ct);
		}

		/// <summary>
		/// POSTs with the escaped, comma-joined ids in the path, in the same way as
		/// RemoveStoriesFromLibrary, and sends no payload.
		/// </summary>
		public static Task<AddToArchiveResponseData> AddStoriesToArchive(this IRepositoryProvider repositoryProvider, CancellationToken ct, string username, params string[] storiesToAdd)
		{
			return repositoryProvider
				.GetVersion3Repository()
				.Post()
				.AppendPath("api/v3/users/{0}/archive/{1}".InvariantCultureFormat(username, string.Join(Uri.EscapeDataString(","), storiesToAdd)))
				.ToData<AddToArchiveResponseData>(ct);
		}

		/// <summary>
		/// moveToLibrary becomes "unarchive" through Convert.ToInt32, so true sends "1" and false
		/// sends "0". The ids are placed in the path with escaped commas.
		/// </summary>
		public static Task<DeleteArchivedStoriesResponseData> DeleteStoriesFromArchive(this IRepositoryProvider repositoryProvider, CancellationToken ct, string username, bool moveToLibrary, params string[] storiesToRemove)
		{
			return repositoryProvider
				.GetVersion3Repository()
				.Delete()
				.AppendPath("api/v3/users/{0}/archive/{1}".InvariantCultureFormat(username, string.Join(Uri.EscapeDataString(","), storiesToRemove)))
				.Param("unarchive", Convert.ToInt32(moveToLibrary).ToStringInvariant())
				.ToData<DeleteArchivedStoriesResponseData>(ct);
		}

		/// <summary>
		/// Reads one user by username through the cached path. The only optional input is fields.
		/// </summary>
		public static Task<UserData> GetUser(this IRepositoryProvider repositoryProvider, CancellationToken ct, string username, string fields = null)
		{
			return repositoryProvider
				.GetVersion3Repository()
				.Get()
				.AppendPath("api/v3/users/{0}".InvariantCultureFormat(username))
				.Param("fields", fields, () => fields.HasValueTrimmed())
				.ToCachedData<UserData>(ct);
		}

		/// <summary>
		/// Pages all of a user's stories on v4/users/{username}/stories/all. offset, limit and
		/// fields are optional in the same way as the library paging calls.
		/// </summary>
		public static Task<StoriesData> GetAllUserStories(this IRepositoryProvider repositoryProvider, CancellationToken ct, string username, int? offset = null, int? limit = null, string fields = null)
		{
			return repositoryProvider
				.GetVersion4Repository()
				.Get()
				.AppendPath("v4/users/{0}/stories/all".InvariantCultureFormat(username))
				.Param("offset", (offset ?? 0).ToStringInvariant(), () => offset != null)
				.Param("limit", (limit ?? 0).ToStringInvariant(), () => limit != null)
				.Param("fields", fields, () => fields.HasValueTrimmed())
				.ToCachedData<StoriesData>(ct);
		}

		/// <summary>
		/// Same request as GetAllUserStories, but on the "published" sub-path.
		/// </summary>
		public static Task<StoriesData> GetPublishedUserStories(this IRepositoryProvider repositoryProvider, CancellationToken ct, string username, int? offset = null, int? limit = null, string fields = null)
		{
			return repositoryProvider
				.GetVersion4Repository()
				.Get()
				.AppendPath("v4/users/{0}/stories/published".InvariantCultureFormat(username))
				.Param("offset", (offset ?? 0).ToStringInvariant(), () => offset != null)
				.Param("limit", (limit ?? 0).ToStringInvariant(), () => limit != null)
				.Param("fields", fields, () => fields.HasValueTrimmed())
				.ToCachedData<StoriesData>(ct);
		}

		/// <summary>
		/// Reads a user's public messages from v4 through the cached path. It has no paging inputs.
		/// </summary>
		public static Task<MessagesData> GetPublicMessages(this IRepositoryProvider repositoryProvider, CancellationToken ct, string username)
		{
			return repositoryProvider
				.GetVersion4Repository()
				.Get()
				.AppendPath("v4/users/{0}/messages".InvariantCultureFormat(username))
				.ToCachedData<MessagesData>(ct);
		}

		/// <summary>
		/// Reads one public message thread by its parent message id through the cached path.
		/// </summary>
		public static Task<PublicMessageThreadData> GetPublicMessageThread(this IRepositoryProvider repositoryProvider, CancellationToken ct, string parentMessageId)
		{
			return repositoryProvider
				.GetVersion4Repository()
				.Get()
				.AppendPath("v4/messages/{0}".InvariantCultureFormat(parentMessageId))
				.ToCachedData<PublicMessageThreadData>(ct);
		}

		/// <summary>
		/// The username appears twice: in the path and in the JSON body built by
		/// PostPublicMessageQueryData, together with the message and the broadcast flag.
		/// </summary>
		public static Task<MessageData> PostPublicMessage(this IRepositoryProvider repositoryProvider, CancellationToken ct, string username, string message, bool broadcastToFollowers)
		{
			return repositoryProvider
				.GetVersion4Repository()
				.PostAsJson(new PostPublicMessageQueryData(message, username, broadcastToFollowers))
				.AppendPath("v4/users/{0}/messages".InvariantCultureFormat(username))
				.ToData<MessageData>(ct);
		}

		/// <summary>
		/// The path uses the thread owner's username. The JSON body carries the reply, the sender,
		/// the parent message id and the thread owner.
		/// </summary>
		public static Task<MessageData> PostReplyToPublicMessageThread(this IRepositoryProvider repositoryProvider, CancellationToken ct, string reply, string parentMessageId, string threadOwnerUsername, string senderUsername)
		{
			return repositoryProvider
				.GetVersion4Repository()
				.PostAsJson(new PostPublicMessageReplyQueryData(reply, senderUsername, parentMessageId, threadOwnerUsername))
				.AppendPath("v4/users/{0}/messages".InvariantCultureFormat(threadOwnerUsername))
				.ToData<MessageData>(ct);
		}

		/// <summary>
		/// Deletes one message with a DELETE on v4/users/{owner}/messages/{id}, for example
		/// "v4/users/bob/messages/77".
		/// </summary>
		public static Task<ResponseSuccessConfirmationData> DeleteMessageFromPublicMessageThread(this IRepositoryProvider repositoryProvider, CancellationToken ct, string threadOwnerUsername, string idOfMessageToDelete)
		{
			return repositoryProvider
				.GetVersion4Repository()
				.Delete()
				.AppendPath("v4/users/{0}/messages/{1}".InvariantCultureFormat(threadOwnerUsername, idOfMessageToDelete))
				.ToData<ResponseSuccessConfirmationData>(ct);
		}

		/// <summary>
		/// Reads a user's activity. limit is sent only when non-null.
		/// </summary>
		public static Task<FeedsData> GetUserActivity(this IRepositoryProvider repositoryProvider, CancellationToken ct, string username, int? limit = null)
		{
			return repositoryProvider
				.GetVersion3Repository()
				.Get()
				.AppendPath("api/v3/users/{0}/activity".InvariantCultureFormat(username))
				.Param("limit", (limit ?? 0).ToStringInvariant(), () => limit != null)
				.ToCachedData<FeedsData>(ct);
		}

		/// <summary>
		/// Reads one activity event with both the username and the event id in the path, through
		/// the cached path.
		/// </summary>
		public static Task<FeedData> GetUserEventActivity(this IRepositoryProvider repositoryProvider, CancellationToken ct, string username, string eventId)
		{
			return repositoryProvider
				.GetVersion3Repository()
				.Get()
				.AppendPath("api/v3/users/{0}/activity/{1}".InvariantCultureFormat(username, eventId))
				.ToCachedData<FeedData>(ct);
		}

		/// <summary>
		/// Pages a user's reading lists on v4 with offset and limit omitted when null. An
		/// Authorization header is added, which GetReadingLists does not add.
		/// </summary>
		public static Task<ReadingListsData> GetUserReadingLists(this IRepositoryProvider repositoryProvider, CancellationToken ct, string username, int? offset = null, int? limit = null)
		{
			return repositoryProvider
				.GetVersion4Repository()
				.Get()
				.AppendPath("v4/users/{0}/lists".InvariantCultureFormat(username))
				.Param("offset", (offset ?? 0).ToStringInvariant(), () => offset != null)
				.Param("limit", (limit ?? 0).ToStringInvariant(), () => limit != null)
				.Header("Authorization", "YOUR_API_KEY")
				.ToCachedData<ReadingListsData>(ct);
		}

		/// <summary>
		/// POSTs the names to follow as one joined "users" payload value.
		/// </summary>
		public static Task<FollowPeopleResultData> FollowPeople(this IRepositoryProvider repositoryProvider, CancellationToken ct, string username, string[] peopleToFollow)
		{
			return repositoryProvider
				.GetVersion3Repository()
				.Post()
				.AppendPath("api/v3/users/{0}/following".InvariantCultureFormat(username))
				.PayloadParam("users", peopleToFollow.JoinBy(","))
				.ToData<FollowPeopleResultData>(ct);
		}

		/// <summary>
		/// Unfollows with a DELETE that carries the joined "users" payload, so the form-urlencoded
		/// content type is set explicitly.
		/// </summary>
		public static Task<FollowPeopleResultData> UnFollowPeople(this IRepositoryProvider repositoryProvider, CancellationToken ct, string username, string[] peopleToUnFollow)
		{
			return repositoryProvider
				.GetVersion3Repository()
				.Delete()
				.AppendPath("api/v3/users/{0}/following".InvariantCultureFormat(username))
				.PayloadParam("users", peopleToUnFollow.JoinBy(","))
				.ContentType("application/x-www-form-urlencoded")
				.ToData<FollowPeopleResultData>(ct);
		}

		/// <summary>
		/// Sends a partial profile update with a PUT of form-urlencoded fields; each parameter is
		/// attached only when its condition holds. The nullable booleans become "1" or "0" and are
		/// sent only when they have a value. birthdate is formatted with the invariant culture as
		/// "MM-dd-yyyy": two-digit month, two-digit day and four-digit year, separated by hyphens.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("velnenex.Usage", "NV2005", Justification = "Builder-like complexity")]
		public static Task<UserData> UpdateUserProfile(this IRepositoryProvider repositoryProvider, CancellationToken ct, string username, string name = null, bool? showName = null, DateTimeOffset? birthdate = null, bool? showAge = null, string gender = null, string language = null, string location = null, string locale = null, string fbAccessToken = null, string status = null, string description = null, string avatar = null, string website = null, bool? appearOffline = null)
		{
			// name, location, description and website are checked with "!= null", so an empty
			// string is still sent for them. gender, language, locale, fb_access_token, status and
			// avatar need HasValueTrimmed to pass, so a blank value is left off.
			return repositoryProvider
				.GetVersion3Repository()
				.Put()
				.ContentType("application/x-www-form-urlencoded")
				.AppendPath("api/v3/users/{0}".InvariantCultureFormat(username))
				.PayloadParam("name", name, () => name != null)
				.PayloadParam("show_name", showName.HasValue && showName.Value ? "1" : "0", () => showName.HasValue)
				.PayloadParam("birthdate", birthdate?.ToString("MM-dd-yyyy", CultureInfo.InvariantCulture), () => birthdate.HasValue)
				.PayloadParam("show_age", showAge.HasValue && showAge.Value ? "1" : "0", () => showAge.HasValue)
				.PayloadParam("gender", gender, () => gender.HasValueTrimmed())
				.PayloadParam("language", language, () => language.HasValueTrimmed())
				.PayloadParam("location", location, () => location != null)
				.PayloadParam("locale", locale, () => locale.HasValueTrimmed())
				.PayloadParam("fb_access_token", fbAccessToken, () => fbAccessToken.HasValueTrimmed())
				.PayloadParam("status", status, () => status.HasValueTrimmed())
				.PayloadParam("description", description, () => description != null)
				.PayloadParam("avatar", avatar, () => avatar.HasValueTrimmed())
				.PayloadParam("website", website, () => website != null)
				.PayloadParam("appear_offline", appearOffline.HasValue && appearOffline.Value ? "1" : "0", () => appearOffline.HasValue)
				.ToData<UserData>(ct);
		}

		/// <summary>
		/// Posts the image as a payload parameter to apiv2/updateuserprofilepic. The request
		/// carries no token or user id.
		/// </summary>
		public static Task<UpdateImageResultData> UpdateUserProfilePic(this IRepositoryProvider repositoryProvider, CancellationToken ct, string image)
		{
			return repositoryProvider
				.GetVersion2Repository()
				.Post()
				.AppendPath("apiv2/updateuserprofilepic")
				.PayloadParam("image", image)
				.ToData<UpdateImageResultData>(ct);
		}

		/// <summary>
		/// Same request shape as UpdateUserProfilePic, but sent to apiv2/updateuserbackground.
		/// </summary>
		public static Task<UpdateImageResultData> UpdateUserBackground(this IRepositoryProvider repositoryProvider, CancellationToken ct, string image)
		{
			return repositoryProvider
				.GetVersion2Repository()
				.Post()
				.AppendPath("apiv2/updateuserbackground")
				.PayloadParam("image", image)
				.ToData<UpdateImageResultData>(ct);
		}

		/// <summary>
		/// All inputs go through Param, including the password. The "authenticate" parameter is
		/// always added with a fixed value.
		/// </summary>
		public static Task<UpdateResultData> UpdateUsername(this IRepositoryProvider repositoryProvider, CancellationToken ct, string id, string newUsername, string password)
		{
			return repositoryProvider
				.GetVersion2Repository()
				.Post()
				.AppendPath("apiv2/updateusername")
				.Param("id", id)
				.Param("username", newUsername)
				.Param("password", password)
				.Param("authenticate", "YOUR_API_KEY")
				.ToData<UpdateResultData>(ct);
		}

		/// <summary>
		/// hasPassword is sent as "true" or "false" text. All three password values are always
		/// attached, even when they are empty.
		/// </summary>
		public static Task<UpdateResultData> UpdatePassword(this IRepositoryProvider repositoryProvider, CancellationToken ct, string id, string newPassword, string oldPassword, string confirmPassword, bool hasPassword)
		{
			return repositoryProvider
				.GetVersion2Repository()
				.Post()
				.AppendPath("apiv2/updateuserpassword")
				.Param("id", id)
				.Param("new_password", newPassword)
				.Param("old_password", oldPassword)
				.Param("confirm_password", confirmPassword)
				.Param("haspassword", hasPassword ? "true" : "false")
				.ToData<UpdateResultData>(ct);
		}

		/// <summary>
		/// Sends email, confirm_email and password, all through Param, together with the fixed
		/// "authenticate" parameter used by UpdateUsername.
		/// </summary>
		public static Task<UpdateResultData> UpdateEmail(this IRepositoryProvider repositoryProvider, CancellationToken ct, string id, string email, string confirmEmail, string password)
		{
			return repositoryProvider
				.GetVersion2Repository()
				.Post()
				.AppendPath("apiv2/updateuseremail")
				.Param("id", id)
				.Param("email", email)
				.Param("confirm_email", confirmEmail)
				.Param("password", password)
				.Param("authenticate", "YOUR_API_KEY")
				.ToData<UpdateResultData>(ct);
		}

		/// <summary>
		/// Reads a user's followers through the cached path. The only optional input is fields.
		/// </summary>
		public static Task<UsersData> GetFollowers(this IRepositoryProvider repositoryProvider, CancellationToken ct, string username, string fields = null)
		{
			return repositoryProvider
				.GetVersion3Repository()
				.Get()
				.AppendPath("api/v3/users/{0}/followers".InvariantCultureFormat(username))
				.Param("fields", fields, () => fields.HasValueTrimmed())
				.ToCachedData<UsersData>(ct);
		}

		/// <summary>
		/// Mirror of GetFollowers on the "following" sub-path.
		/// </summary>
		public static Task<UsersData> GetFollowing(this IRepositoryProvider repositoryProvider, CancellationToken ct, string username, string fields = null)
		{
			return repositoryProvider
				.GetVersion3Repository()
				.Get()
				.AppendPath("api/v3/users/{0}/following".InvariantCultureFormat(username))
				.Param("fields", fields, () => fields.HasValueTrimmed())
				.ToCachedData<UsersData>(ct);
		}

		/// <summary>
		/// Reads users from an absolute url with the Authorization header added, through the cached
		/// path.
		/// </summary>
		public static Task<UsersData> GetUsersByUrl(this IRepositoryProvider repositoryProvider, CancellationToken ct, string url)
		{
			return repositoryProvider
				.GetUrlRepository(url)
				.Get()
				.Header("Authorization", "YOUR_API_KEY")
				.ToCachedData<UsersData>(ct);
		}

		/// <summary>
		/// Reads a user's inbox. fields is attached only when non-blank, and limit only when
		/// non-null.
		/// </summary>
		public static Task<InboxMessagesData> GetInboxMessages(this IRepositoryProvider repositoryProvider, CancellationToken ct, string username, string fields = null, int? limit = null)
		{
			return repositoryProvider
				.GetVersion3Repository()
				.Get()
				.AppendPath("api/v3/users/{0}/inbox".InvariantCultureFormat(username))
				.Param("fields", fields, () => fields.HasValueTrimmed())
				.Param("limit", (limit ?? 0).ToStringInvariant(), () => limit != null)
				.ToCachedData<InboxMessagesData>(ct);
		}

		/// <summary>
		/// Reads an inbox page from an absolute url through the cached path, with no headers added.
		/// </summary>
		public static Task<InboxMessagesData> GetInboxMessagesFromUrl(this IRepositoryProvider repositoryProvider, CancellationToken ct, string url)
		{
			return repositoryProvider
				.GetUrlRepository(url)
				.Get()
				.ToCachedData<InboxMessagesData>(ct);
		}

		/// <summary>
		/// Reads a private conversation on api/v3/users/{sender}/inbox/{recipient}. oldestId and
		/// newestId are each optional and bound the messages requested.
		/// </summary>
		public static async Task<MessagesData> GetPrivateConversationMessages(this IRepositoryProvider repositoryProvider, CancellationToken ct, string senderUsername, string recipientUsername, string oldestId = null, string newestId = null)
		{
			// Only the recipient is checked. Because the method is async, a null or whitespace
			// recipient does not throw at the call site; it returns a task faulted with the
			// ArgumentException. senderUsername is not checked.
			if (recipientUsername.IsNullOrWhiteSpace())
			{
				throw new ArgumentException("Recipient name cannot be null or empty", "recipientUsername");
			}

			return await repositoryProvider
				.GetVersion3Repository()
				.Get()
				.AppendPath("api/v3/users/{0}/inbox/{1}".InvariantCultureFormat(senderUsername, recipientUsername))
				.Param("oldest_id", oldestId, () => oldestId.HasValueTrimmed())
				.Param("newest_id", newestId, () => newestId.HasValueTrimmed())
				.ToCachedData<MessagesData>(ct);
		}

		/// <summary>
		/// Reads conversation messages from an absolute url through the cached path.
		/// </summary>
		public static Task<MessagesData> GetPrivateConversationMessagesFromUrl(this IRepositoryProvider repositoryProvider, CancellationToken ct, string url)
		{
			return repositoryProvider
				.GetUrlRepository(url)
				.Get()
				.ToCachedData<MessagesData>(ct);
		}

		/// <summary>
		/// Deletes the whole conversation between the two users with a DELETE on the same inbox
		/// path that GetPrivateConversationMessages reads.
		/// </summary>
		public static Task<ResponseSuccessConfirmationData> DeletePrivateConversation(this IRepositoryProvider repositoryProvider, CancellationToken ct, string senderUsername, string recipientUsername)
		{
			return repositoryProvider
				.GetVersion3Repository()
				.Delete()
				.AppendPath("api/v3/users/{0}/inbox/{1}".InvariantCultureFormat(senderUsername, recipientUsername))
				.ToData<ResponseSuccessConfirmationData>(ct);
		}

		/// <summary>
		/// Posts the message body as JSON built by PostConversationMessageQueryData to the same
		/// inbox path shape.
		/// </summary>
		public static Task<MessageData> PostPrivateConversationMessage(this IRepositoryProvider repositoryProvider, CancellationToken ct, string senderUsername, string recipientUsername, string body)
		{
			return repositoryProvider
				.GetVersion3Repository()
				.PostAsJson(new PostConversationMessageQueryData(body))
				.AppendPath("api/v3/users/{0}/inbox/{1}".InvariantCultureFormat(senderUsername, recipientUsername))
				.ToData<MessageData>(ct);
		}

		/// <summary>
		/// eventIds is a params array after the optional parameters, so positional ids at the call
		/// end fill it. eventIds and fields both go through Safe() before joining and are attached
		/// only when non-empty. wp_token is always sent, and limit only when non-null.
		/// </summary>
		public static Task<NotificationsData> GetNotifications(this IRepositoryProvider repositoryProvider, CancellationToken ct, string username, string sessionToken, string oldestId = null, string newestId = null, string[] fields = null, int? limit = null, params string[] eventIds)
		{
			return repositoryProvider
				.GetVersion3Repository()
				.Get()
				.AppendPath("api/v3/users/{0}/notifications".InvariantCultureFormat(username))
				.Param("oldest_id", oldestId, () => oldestId.HasValueTrimmed())
				.Param("newest_id", newestId, () => newestId.HasValueTrimmed())
				.Param("event_ids", eventIds.Safe().JoinBy(","), () => eventIds.Safe().Any())
				.Param("wp_token", sessionToken)
				.Param("fields", fields.Safe().JoinBy(","), () => fields.Safe().Any())
				.Param("limit", (limit ?? 0).ToStringInvariant(), () => limit != null)
				.ToCachedData<NotificationsData>(ct);
		}

		/// <summary>
		/// Reads notifications from an absolute url through the cached path.
		/// </summary>
		public static Task<NotificationsData> GetNotificationsFromUrl(this IRepositoryProvider repositoryProvider, CancellationToken ct, string url)
		{
			return repositoryProvider
				.GetUrlRepository(url)
				.Get()
				.ToCachedData<NotificationsData>(ct);
		}

		/// <summary>
		/// Marks notifications as read with a PUT that sends read "1" and the session token as
		/// wp_token.
		/// </summary>
		public static Task<ResponseSuccessConfirmationData> MarkNotificationsAsRead(this IRepositoryProvider repositoryProvider, CancellationToken ct, string username, string sessionToken)
		{
			return repositoryProvider
				.GetVersion3Repository()
				.Put()
				.AppendPath("api/v3/users/{0}/notifications".InvariantCultureFormat(username))
				.Param("wp_token", sessionToken)
				.Param("read", "1")
				.ToData<ResponseSuccessConfirmationData>(ct);
		}

		/// <summary>
		/// Shared by the three public comment readers. The fields are joined with ", ", comma and
		/// space, unlike the plain comma used elsewhere. The fields?.Any() == true check lets a
		/// null or empty array leave the parameter off.
		/// </summary>
		private static Task<T> GetComment<T>(this IRepositoryProvider repositoryProvider, CancellationToken ct, string commentId, params string[] fields) where T : CommentData
		{
			return repositoryProvider
				.GetVersion4Repository()
				.Get()
				.AppendPath("v4/comments/{0}".InvariantCultureFormat(commentId))
				.Param("fields", fields?.JoinBy(", "), () => fields?.Any() == true)
				.ToData<T>(ct);
		}

		/// <summary>
		/// Passes no fields, so the params array is empty and the request is just v4/comments/{id}.
		/// </summary>
		public static Task<CommentData> GetComment(this IRepositoryProvider repositoryProvider, CancellationToken ct, string commentId)
		{
			return repositoryProvider.GetComment<CommentData>(ct, commentId);
		}

		/// <summary>
		/// Requests the comment with fields "parent" and decodes it into
		/// CommentWithParentResponseData.
		/// </summary>
		public static Task<CommentWithParentResponseData> GetParentComment(this IRepositoryProvider repositoryProvider, CancellationToken ct, string commentId)
		{
			return repositoryProvider.GetComment<CommentWithParentResponseData>(ct, commentId, "parent");
		}

		/// <summary>
		/// Requests the comment with fields "replies" and decodes it into
		/// CommentWithRepliesResponseData.
		/// </summary>
		public static Task<CommentWithRepliesResponseData> GetCommentWithReplies(this IRepositoryProvider repositoryProvider, CancellationToken ct, string commentId)
		{
			return repositoryProvider.GetComment<CommentWithRepliesResponseData>(ct, commentId, "replies");
		}

		/// <summary>
		/// Shared by both public url-based comment readers. It adds the Authorization header and
		/// decodes the response through ToData into the requested ResponseBase subtype.
		/// </summary>
		private static Task<T> GetCommentsFromUrl<T>(this IRepositoryProvider repositoryProvider, CancellationToken ct, string url) where T : ResponseBase
		{
			return repositoryProvider
				.GetUrlRepository(url)
				.Get()
				.Header("Authorization", "YOUR_API_KEY")
				.ToData<T>(ct);
		}

		/// <summary>
		/// Decodes the url's response into CommentsResponseData.
		/// </summary>
		public static Task<CommentsResponseData> GetCommentsFromUrl(this IRepositoryProvider repositoryProvider, CancellationToken ct, string url)
		{
			return repositoryProvider.GetCommentsFromUrl<CommentsResponseData>(ct, url);
		}

		/// <summary>
		/// Decodes the url's response into CommentWithRepliesResponseData.
		/// </summary>
		public static Task<CommentWithRepliesResponseData> GetCommentWithRepliesFromUrl(this IRepositoryProvider repositoryProvider, CancellationToken ct, string url)
		{
			return repositoryProvider.GetCommentsFromUrl<CommentWithRepliesResponseData>(ct, url);
		}

		/// <summary>
		/// POSTs to the parent comment's own v4/comments/{id} path with a PostCommentQueryData
		/// body. It sends the same Bearer and Api-Key headers as the other comment writes.
		/// </summary>
		public static Task<CommentData> PostReply(this IRepositoryProvider repositoryProvider, CancellationToken ct, string parentCommentId, string body, string sessionToken)
		{
			return repositoryProvider.GetVersion4Repository()
				.PostAsJson(new PostCommentQueryData(body))
				.AppendPath("v4/comments/{0}".InvariantCultureFormat(parentCommentId))
				.Header("Authorization", RepositoryProviderExtensions.GetBearerTokenFrom(sessionToken))
				.Header("Api-Key", "YOUR_API_KEY")
				.ToData<CommentData>(ct);
		}

		/// <summary>
		/// Deletes a comment with the Bearer and Api-Key headers. Here the headers are added before
		/// the path, while the other comment writes append the path first.
		/// </summary>
		public static Task<DeleteCommentOperationResultData> DeleteComment(this IRepositoryProvider repositoryProvider, CancellationToken ct, string commentId, string sessionToken)
		{
			return repositoryProvider.GetVersion4Repository()
				.Delete()
				.Header("Authorization", RepositoryProviderExtensions.GetBearerTokenFrom(sessionToken))
				.Header("Api-Key", "YOUR_API_KEY")
				.AppendPath("v4/comments/{0}".InvariantCultureFormat(commentId))
				.ToData<DeleteCommentOperationResultData>(ct);
		}

		/// <summary>
		/// limit defaults to 10 and is always sent. newest_id is added only when non-blank. The
		/// response is read through ToData rather than the cached path.
		/// </summary>
		public static Task<FeedsData> GetFeeds(this IRepositoryProvider repositoryProvider, CancellationToken ct, string username, int limit = 10, string newestId = null)
		{
			return repositoryProvider
				.GetVersion3Repository()
				.Get()
				.AppendPath("api/v3/users/{0}/feed".InvariantCultureFormat(username))
				.Param("limit", limit.ToStringInvariant())
				.Param("newest_id", newestId, () => newestId.HasValueTrimmed())
				.ToData<FeedsData>(ct);
		}

		/// <summary>
		/// Reads the support tree from v4/support/tree through the cached path.
		/// </summary>
		public static Task<SupportTreeData> GetSupportTree(this IRepositoryProvider repositoryProvider, CancellationToken ct)
		{
			return repositoryProvider
				.GetVersion4Repository()
				.Get()
				.AppendPath("v4/support/tree")
				.ToCachedData<SupportTreeData>(ct);
		}

		/// <summary>
		/// Posts the ticket field object as the JSON body. The id is added separately through
		/// Param.
		/// </summary>
		public static Task<ReportResultData> SubmitTicket(this IRepositoryProvider repositoryProvider, CancellationToken ct, string id, Zendesk zendeskFields)
		{
			return repositoryProvider
				.GetVersion4Repository()
				.PostAsJson(zendeskFields)
				.AppendPath("v4/support/tickets")
				.Param("id", id)
				.ToData<ReportResultData>(ct);
		}

		/// <summary>
		/// Sends the target user id and the action string to apiv2/ignoreuser as parameters. This
		/// method does not check the action.
		/// </summary>
		public static Task<IgnoreResultData> IgnoreUser(this IRepositoryProvider repositoryProvider, CancellationToken ct, string id, string action)
		{
			return repositoryProvider
				.GetVersion2Repository()
				.Post()
				.AppendPath("apiv2/ignoreuser")
				.Param("id", id)
				.Param("action", action)
				.ToData<IgnoreResultData>(ct);
		}

		/// <summary>
		/// Posts the event batch as JSON to v4/prometheus/event and decodes the acknowledgement.
		/// </summary>
		public static Task<PrometheusResponseData> SendPrometheusEvents(this IRepositoryProvider repositoryProvider, CancellationToken ct, PrometheusEventBatch prometheusBatch)
		{
			return repositoryProvider
				.GetVersion4Repository()
				.PostAsJson(prometheusBatch)
				.AppendPath("v4/prometheus/event")
				.ToData<PrometheusResponseData>(ct);
		}

		/// <summary>
		/// Builds a YouTube search request on the Google repository. The query, page token, result
		/// count and API key go into the JSON body posted to "rpc", with prettyPrint set to
		/// "false".
		/// </summary>
		public static Task<YoutubeSearchResponseData> SearchYoutube(this IRepositoryProvider repositoryProvider, CancellationToken ct, string query, string pageToken, int maxResults)
		{
			var queryBuilder = repositoryProvider
				.GetGoogleRepository()
				.PostAsJson(new YoutubeSearchRequestData(query, pageToken, maxResults, "YOUR_GOOGLE_API_KEY"))
				.AppendPath("rpc")
				.Param("prettyPrint", "false");

			// Unlike the other methods, this one maps the raw query with ToEntity and converts it
			// with ToTask instead of calling ToData.
			return queryBuilder
				.ToQuery()
				.ToEntity<YoutubeSearchResponseData>()
				.ToTask(ct);
		}
	}
}
