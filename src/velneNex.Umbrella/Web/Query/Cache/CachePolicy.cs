namespace velneNex.Umbrella.Web.Query.Cache
{
	public enum CachePolicy : byte
	{
		/// <summary>
		/// Queries cache policy is inherited from their cache transaction
		/// </summary>
		/// <remarks>
		/// For instance, if the transaction is defined with Fresh policy, all queries resulting from this transaction
		/// will use the Fresh policy, unless you explicitly set their policy.
		/// 
		/// The priorities are:
		/// 
		/// 1 - Explicitly defined query policy
		/// 2 - Transaction requested policy
		/// 3 - Default query policy
		/// </remarks>
		Inherit = 0,

		/// <summary>
		/// Numeric values are explicit because the enum is byte-backed; keep them stable when
		/// adding members.
		/// </summary>
		NoCache = 1,

		CacheOnly = 2,

		CacheAndRefresh = 3,
		CacheThenRefresh = 4,
		Discard = 5,

		// Names the callers give to the policies above, by what they ask of the cache.

		/// <summary>The policy of the request (its transaction) applies.</summary>
		PerRequest = Inherit,

		/// <summary>Always asks the source; the response still updates the cache.</summary>
		ForceRefresh = NoCache,
		DoNotUseCacheAndCacheResponse = NoCache,
		Update = NoCache,
		RefreshWhenTriggered = NoCache,

		/// <summary>A cache entry if there is one, else the source; one answer, no refresh after it.</summary>
		StaleNoRefresh = CacheThenRefresh,

		/// <summary>A fresh cache entry if there is one, else the source.</summary>
		MemoryElseDownload = CacheThenRefresh,

		/// <summary>The source wins; the cache answers only until it does, or when it fails.</summary>
		CacheFirstThenUpdateCache = CacheAndRefresh,
		RefreshElseRetrieveElseFetch = CacheAndRefresh,
	}
}
