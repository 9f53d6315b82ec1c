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
		Discard = 5
	}
}
