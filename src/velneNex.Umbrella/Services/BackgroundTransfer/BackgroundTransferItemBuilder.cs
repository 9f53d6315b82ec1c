/*
 * Holds the mutable settings for a new background transfer, which the fluent extension methods
 * fill in. Both dictionaries start empty, so headers and extra data can be added at once.
 */
using System.Collections.Generic;
using velneNex.Umbrella.Services.Contract.BackgroundTransfer;

namespace velneNex.Umbrella.Services.BackgroundTransfer
{
	public sealed class BackgroundTransferItemBuilder : IBackgroundTransferItemBuilder
	{
		public BackgroundTransferItemBuilder()
		{
			ExtraData = new Dictionary<string, string>();
			Headers = new Dictionary<string, string>();
		}

		public string SourceUri { get; set; }

		public string DestinationUri { get; set; }

		public string Method { get; set; }

		public IDictionary<string, string> ExtraData { get; set; }

		public TransferPreference TransferPreference { get; set; }

		public IDictionary<string, string> Headers { get; set; }

		public BackgroundTransferPriority Priority { get; set; }
	}
}
