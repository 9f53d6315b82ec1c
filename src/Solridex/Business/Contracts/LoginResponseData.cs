/*
 * Deserializes a login reply into a token string and a UserData object, alongside the error fields
 * inherited from ResponseBase.
 */
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using Umbrella.Web.Serialization.Json;
using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
    [Bindable]
    [Immutable]
    [InternalsWriteableFrom("Solridex.Support.Serialization")]
    public partial class LoginResponseData : ResponseBase
    {
        [JsonProperty("token")]
        public string Token { get; internal set; }

        [JsonProperty("user")]
        public UserData User { get; internal set; }
    }
}
