using System.Threading;
using System.Threading.Tasks;

namespace velneNex.Umbrella.Utilities.Tasks.Marketplace
{
	/// <summary>
	/// Provides the essentials methods to request an application review based on the Business Rules defined
	/// in the application configuration.
	/// </summary>
	public interface IAppReview
	{
		/// <summary>
		/// Begins the application review process.
		/// </summary>
		/// <param name="ct">A <see cref="CancellationToken"/> that can cancel the task.</param>
		/// <param name="setAsRated">Indicates if the review is considered as done (but may be canceled) or not.</param>
		/// <returns>a <see cref="Task"/> that represents the review process*.</returns>
		Task Review(CancellationToken ct, bool setAsRated = true);
		/// <summary>
		/// Tries to begins the application review process.
		/// </summary>
		/// <param name="ct">A <see cref="CancellationToken"/> that can cancel the task.</param>
		/// <returns>a <see cref="Task{TResult}"/> that represents the review process.</returns>
		/// <remarks>
		/// The result value will be true if the review has been requested to the end user, false if the customer rejected the rating
		/// request, or null if the review has not been requested in the first place (because of the business rules defined as part
		/// of the application configuration).
		/// </remarks>
		Task<bool?> TryReview(CancellationToken ct);

		/// <summary>
		/// Resets the counter used for business rule enforcement.
		/// </summary>
		Task ResetCount(CancellationToken ct);
	}
}
