/*
 * Wraps an IBackgroundTransferItemBuilder so that a transfer can be described in one chained
 * expression. Each method writes straight into the wrapped builder and returns this same instance,
 * so the wrapped builder holds everything once the chain ends.
 */
using System.Collections.Generic;
using velneNex.Umbrella.Services.BackgroundTransfer;

namespace Solridex.Business.Extensions
{
	/// <summary>
	/// Fluent description of a transfer, written into the transfer service's builder.
	/// </summary>
	public class TransferItemRequestBuilder
	{
		/// <summary>
		/// Owned by the caller. Values written here take effect on the caller's builder
		/// immediately, with no separate build step.
		/// </summary>
		private readonly IBackgroundTransferItemBuilder _builder;

		public TransferItemRequestBuilder(IBackgroundTransferItemBuilder builder)
		{
			_builder = builder;
		}

		public TransferItemRequestBuilder SourceUri(string sourceUri)
		{
			_builder.SourceUri = sourceUri;
			return this;
		}

		public TransferItemRequestBuilder DestinationUri(string destinationUri)
		{
			_builder.DestinationUri = destinationUri;
			return this;
		}

		public TransferItemRequestBuilder Method(string method)
		{
			_builder.Method = method;
			return this;
		}

		public TransferItemRequestBuilder AddExtraData(string key, string value)
		{
			// The extra data dictionary is created only on the first key.
			if (_builder.ExtraData == null)
			{
				_builder.ExtraData = new Dictionary<string, string>();
			}

			// A repeated key overwrites the earlier value instead of throwing.
			// AddExtraData("a","1") followed by AddExtraData("a","2") leaves "2".
			_builder.ExtraData[key] = value;
			return this;
		}
	}
}
