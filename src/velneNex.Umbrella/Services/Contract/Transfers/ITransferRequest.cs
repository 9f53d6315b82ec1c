/*
 * One transfer request: URI, method, headers as an immutable list of pairs that can repeat a name,
 * preference and priority.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace velneNex.Umbrella.Services.Contract.Transfers
{
    public enum TransferPriority
    {
        /// <summary>
        /// Normal is first, so it has value zero and is the default priority.
        /// </summary>
        [FallbackValue]
        Normal,

        High,
    }

    /// <summary>
    /// Flags enum whose only member is None, value zero.
    /// </summary>
    [Flags]
    public enum TransferPreference
    {
        [FallbackValue]
        None,
    }

    public interface ITransferRequest
    {
        Uri Uri { get; }
        
        string Method { get; }
        
        ImmutableList<KeyValuePair<string, string>> Headers { get; }

        TransferPreference TransferPreference { get; }

        TransferPriority Priority { get; }
    }
}
