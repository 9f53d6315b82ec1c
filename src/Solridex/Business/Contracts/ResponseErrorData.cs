/*
 * Holds an error from a reply, either parsed from JSON fields or built from a bare message string.
 */
using velneNex.Umbrella;
using Newtonsoft.Json;
using Umbrella.Web.Serialization.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
    [Bindable]
    [Immutable]
    [InternalsWriteableFrom("Solridex.Support.Serialization")]
    public partial class ResponseErrorData
    {
        public ResponseErrorData()
        {
        }

        /// <summary>
        /// Marks the error as a plain text message, and only this constructor sets IsSimpleMessage.
        /// It leaves ErrorCode null, so this error alone does not make ResponseBase.IsError true.
        /// </summary>
        public ResponseErrorData(string message)
        {
            Message = message;
            IsSimpleMessage = true;
        }

        public bool IsSimpleMessage { get; }

        [JsonProperty("message")]
        public string Message { get; internal set; }

        [JsonProperty("code")]
        public int? Code { get; internal set; }

        [JsonProperty("error_type")]
        public string ErrorType { get; internal set; }

        [JsonProperty("error_code")]
        public int? ErrorCode { get; internal set; }
    }
}
