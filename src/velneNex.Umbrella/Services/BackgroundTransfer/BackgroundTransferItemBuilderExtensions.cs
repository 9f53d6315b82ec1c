/*
 * Offers fluent setters over IBackgroundTransferItemBuilder: each one writes one setting and
 * returns the same builder so calls chain. AsBackgroundTransferItem then turns the collected
 * settings into an item bound to a service.
 */
using System.Collections.Generic;
using velneNex.Umbrella.Services.Contract.BackgroundTransfer;

namespace velneNex.Umbrella.Services.BackgroundTransfer
{
	public static class BackgroundTransferItemBuilderExtensions
	{
		public static IBackgroundTransferItemBuilder SourceUri(this IBackgroundTransferItemBuilder builder, string sourceUri)
		{
			builder.SourceUri = sourceUri;
			return builder;
		}

		public static IBackgroundTransferItemBuilder DestinationUri(this IBackgroundTransferItemBuilder builder, string destinationUri)
		{
			builder.DestinationUri = destinationUri;
			return builder;
		}

		public static IBackgroundTransferItemBuilder Method(this IBackgroundTransferItemBuilder builder, string method)
		{
			builder.Method = method;
			return builder;
		}

		public static IBackgroundTransferItemBuilder AddExtraData(this IBackgroundTransferItemBuilder builder, string key, string value)
		{
			// Recreates the dictionary if a caller set it to null; a repeated key overwrites the
			// earlier value.
			if (builder.ExtraData == null)
				builder.ExtraData = new Dictionary<string, string>();

			builder.ExtraData[key] = value;
			return builder;
		}

		public static IBackgroundTransferItemBuilder TransferPreference(this IBackgroundTransferItemBuilder builder, TransferPreference transferPreference)
		{
			builder.TransferPreference = transferPreference;
			return builder;
		}

		public static IBackgroundTransferItemBuilder AddHeader(this IBackgroundTransferItemBuilder builder, string key, string value)
		{
			// Same null guard as AddExtraData; a header with a repeated key keeps the last value.
			if (builder.Headers == null)
				builder.Headers = new Dictionary<string, string>();

			builder.Headers[key] = value;
			return builder;
		}

		public static IBackgroundTransferItemBuilder Priority(this IBackgroundTransferItemBuilder builder, BackgroundTransferPriority priority)
		{
			builder.Priority = priority;
			return builder;
		}

		internal static IBackgroundTransferItemInternal AsBackgroundTransferItem(this IBackgroundTransferItemBuilder builder, IBackgroundTransferService service)
		{
			// Uses the constructor without a scheduler, so the item has no download subject and
			// its state stream gives one default value. Method is not carried over, and the
			// enqueue date is the local time of this call.
			return new BackgroundTransferItem(service,  "", builder.SourceUri, builder.DestinationUri, builder.ExtraData, builder.Headers, builder.TransferPreference, builder.Priority, System.DateTime.Now);
		}
	}
}
