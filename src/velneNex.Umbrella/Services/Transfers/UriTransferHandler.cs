/*
 * Transfer handler keyed by plain URIs. It builds a default GET request for each URI and, when a
 * transfer ends, routes the outcome to the two callbacks supplied at construction.
 */
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Services.Contract.Transfers;

namespace velneNex.Umbrella.Services.Transfers
{
	public sealed class UriTransferHandler : ITransferHandler<System.Uri>
	{
		private readonly ActionAsync<System.Uri, object> _onComplete;
		private readonly ActionAsync<System.Uri, System.Exception> _onError;

		public UriTransferHandler(ActionAsync<System.Uri, object> onComplete, ActionAsync<System.Uri, System.Exception> onError)
		{
			_onComplete = onComplete;
			_onError = onError;
		}

		/// <summary>
		/// Contains no await, so it completes synchronously.
		/// </summary>
		public async Task<ITransferRequest> CreateRequest(CancellationToken ct, System.Uri item)
		{
			return new TransferRequest() { Uri = item };
		}

		/// <summary>
		/// Accepts only final states. A completed transfer passes its content to onComplete, a
		/// cancellation is only logged, and a failure is logged and reported to onError as an
		/// exception carrying the final progress's error reason. Any other state throws.
		/// </summary>
		public async Task Complete(CancellationToken ct, TransferResult<System.Uri> result)
		{
			switch (result.State)
			{
				case TransferState.Completed:
					this.Log().InfoFormat("Download of {0} completed.", result.Source);
					await _onComplete(ct, result.Source, result.Content);
					break;

				case TransferState.Cancelled:
					this.Log().InfoFormat("Download of {0} was cancelled.", result.Source);
					break;

				case TransferState.Failed:
					var error = "Download of {0} failed: {1}".InvariantCultureFormat(result.Source, result.FinalProgress.ErrorReason);
					this.Log().Info(error);
					await _onError(ct, result.Source, new System.Exception(error));
					break;

				default:
					throw new System.InvalidOperationException("Complete was invoked on the handler but state was not a final state.");
			}
		}
	}
}
