/*
 * Holds a vote total from the votes key and a has_voted flag; the flag is nullable, so it can be
 * null as well as true or false.
 */
using Newtonsoft.Json;
using velneNex.Umbrella;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
    [Bindable]
    [Immutable]
    [InternalsWriteableFrom("Solridex.Support.Serialization")]
    public class VotesData : ResponseBase
    {

        [JsonProperty("votes")]
        public int VoteCount { get; internal set; }

        [JsonProperty("has_voted")]
        public bool? IsVoted { get; internal set; }

    }
}
