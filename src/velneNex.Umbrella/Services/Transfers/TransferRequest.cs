/*
 * Mutable description of one transfer (URI, HTTP method, headers, preference and priority), filled
 * in directly or through the fluent extensions.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using velneNex.Umbrella.Services.Contract.Transfers;

namespace velneNex.Umbrella.Services.Transfers
{
	public class TransferRequest : ITransferRequest
	{
		/// <summary>
		/// Defaults to GET with an empty header list, so AddHeader never sees a null list.
		/// </summary>
		public TransferRequest()
		{
			Method = "GET";
			Headers = ImmutableList<KeyValuePair<string, string>>.Empty;
		}

		public Uri Uri { get; set; }
		public string Method { get; set; }
		public ImmutableList<KeyValuePair<string, string>> Headers { get; set; }
		public TransferPreference TransferPreference { get; set; }
		public TransferPriority Priority { get; set; }
	}
}
