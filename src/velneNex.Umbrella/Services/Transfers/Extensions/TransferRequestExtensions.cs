/*
 * Fluent setters for TransferRequest. Each one writes a single property on the given request and
 * returns that same instance, so calls chain, e.g. new
 * TransferRequest().SourceUri(u).HighPriority().
 */
using System;
using System.Collections.Generic;
using velneNex.Umbrella.Services.Contract.Transfers;

namespace velneNex.Umbrella.Services.Transfers.Extensions
{
	public static class TransferRequestExtensions
	{
		public static TransferRequest SourceUri(this TransferRequest request, Uri uri)
		{
			request.Uri = uri;
			return request;
		}

		public static TransferRequest Method(this TransferRequest request, string method)
		{
			request.Method = method;
			return request;
		}

		public static TransferRequest TransferPreference(this TransferRequest request, TransferPreference transferPreference)
		{
			request.TransferPreference = transferPreference;
			return request;
		}
		
		public static TransferRequest AddHeader(this TransferRequest builder, string key, string value)
		{
			// Headers is an immutable list, so Add returns a new list that must be assigned back,
			// and a repeated key is kept as a separate entry.
			builder.Headers = builder.Headers.Add(new KeyValuePair<string, string>(key, value));
			return builder;
		}

		public static TransferRequest HighPriority(this TransferRequest request)
		{
			request.Priority = TransferPriority.High;
			return request;
		}
	}
}
