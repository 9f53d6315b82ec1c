/*
 * Settable request fields that a caller fills in through the build action passed to the transfer
 * service's Create; they match the read-only properties of a transfer item.
 */
using System.Collections.Generic;

namespace velneNex.Umbrella.Services.BackgroundTransfer
{
	public interface IBackgroundTransferItemBuilder
	{
		string SourceUri { get; set; }
		string DestinationUri { get; set; }
        string Method { get; set; }
        IDictionary<string, string> ExtraData { get; set; }
        velneNex.Umbrella.Services.Contract.BackgroundTransfer.TransferPreference TransferPreference { get; set; }
        IDictionary<string, string> Headers { get; set; }
        velneNex.Umbrella.Services.Contract.BackgroundTransfer.BackgroundTransferPriority Priority { get; set; }
	}
}
