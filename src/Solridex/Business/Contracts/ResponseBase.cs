using System;
using System.Diagnostics.CodeAnalysis;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using Umbrella.Web.Serialization.Json;
using Newtonsoft.Json;

namespace Solridex.Business.Contracts
{
    [Immutable]
    [InternalsWriteableFrom("Solridex.Support.Serialization")]
    public abstract partial class ResponseBase
    {
        // may be one of several types, depending on the sp endpoint. the common message base
        // serializer tries to determine the appropriate derivative type and leverages it
        [JsonProperty("message")]
        [CustomDeserializer(typeof(ResponseMessageBaseSerializer))]
        public ResponseMessageBase ResponseMessage { get; internal set; }

        /// <summary>
        /// Set only when the message was deserialized as a TextualResponseMessage; any other
        /// message type gives null.
        /// </summary>
        public virtual string ErrorMessage => (ResponseMessage as TextualResponseMessage)?.ErrorMessage;

        // these are alternative ways to determine if they are an error
        [JsonProperty("code")]
        public int? Code { get; internal set; }

        /// <summary>
        /// Code and ErrorType are read but not used by IsError.
        /// </summary>
        [JsonProperty("error_type")]
        public string ErrorType { get; internal set; }

        [JsonProperty("error_code")]
        public int? ErrorCode { get; internal set; }

        // this only applies to certain calls, but not across the board - and I will not make promises for
        // third-party calls, which can throw this new error message around
        // it's totally inconsistent, ranging from a mere string to a dictionary

        [JsonProperty("error")]
        [CustomDeserializer(typeof(ResponseErrorDataSerializer))]
        public ResponseErrorData Error { get; internal set; }

        /// <summary>
        /// Status text; any non-empty value other than "SUCCESS" marks an error.
        /// </summary>
        [JsonProperty("result")]
        public string Result { get; internal set; }

        public virtual bool IsError
        {
            get
            {
                // An error is any of these: ErrorCode is set, Error carries an ErrorCode, or
                // Result is non-empty and not "SUCCESS" (case-insensitive, so "success" passes). A
                // response with none of these fields counts as a success.
                return (ErrorCode != null) ||
                    (Error != null && Error.ErrorCode != null) ||
                    (Result.HasValue() && !Result.Equals("SUCCESS", StringComparison.OrdinalIgnoreCase));
            }
        }
        /// <summary>
        /// Always the exact opposite of IsError, including in overrides of IsError.
        /// </summary>
        public bool IsSuccess { get { return !IsError; } }
    }
}
