namespace Solridex.Business.Contracts
{
	/// <summary>
	/// Marks the contracts that can be items of a home module (stories and users).
	/// </summary>
	public interface IModuleItem
	{
	}
}
