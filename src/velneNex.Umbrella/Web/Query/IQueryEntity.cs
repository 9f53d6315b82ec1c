/*
 * An awaitable value of TEntity that also exposes an IQuery.
 */
namespace velneNex.Umbrella.Web.Query
{
	public partial interface IQueryEntity<TEntity> : IAsyncValue<TEntity>
	{
		IQuery Query { get; }
	}
}
