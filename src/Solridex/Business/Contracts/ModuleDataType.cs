/*
 * Names the kinds of content module together with their JSON string values. Newtonsoft's
 * StringEnumConverter reads and writes each member as its EnumMember value. Unknown is marked with
 * FallbackValue.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using velneNex.Umbrella;
using Solridex.Business.Contracts;

namespace Solridex.Business.Contracts { 
    /// <summary>
    /// StringEnumConverter writes each member as its EnumMember text, so StoriesTop serialises as
    /// "storiesTop" rather than as a number.
    /// </summary>
    [JsonConverter(typeof (StringEnumConverter))]
    public enum ModuleDataType {
        /// <summary>
        /// Unknown is first, so it is the enum's default value 0, and with no EnumMember it
        /// serialises under its own member name.
        /// </summary>
        [FallbackValue]
        Unknown,
        [EnumMember(Value = "hubRecommended")]
        HubRecommended,
        [EnumMember(Value = "hubsFollowedByFollowedHub")]
        HubsFollowedByFollowedHub,    
        [EnumMember(Value = "listCurated")]
        ListCurated,
        [EnumMember(Value = "listsByFollowedHub")]
        ListsByFollowedHub,
        [EnumMember(Value = "storiesByFollowedHub")]
        StoriesByFollowedHub,
        [EnumMember(Value = "storiesByPromotedUser")]
        StoriesByPromotedUser,
        [EnumMember(Value = "storiesRecentlyRead")]
        StoriesRecentlyRead,
        [EnumMember(Value = "storiesRecentlyVotedByFollowedHubs")]
        StoriesRecentlyVotedByFollowedHubs,
        [EnumMember(Value = "storiesRecommended")]
        StoriesRecommended,
        [EnumMember(Value = "listPromoted")]
        ListPromoted, 
        [EnumMember(Value = "storiesTop")]
        StoriesTop,
        [EnumMember(Value="tagTop")] 
        TagTop,
        [EnumMember(Value="storiesRecentlyUpdated")]
        StoriesRecentlyUpdated,
        [EnumMember(Value = "hubTrending")]
        HubTrending,
        [EnumMember(Value = "listTrending")]
        ListTrending,
        [EnumMember(Value = "tagRecommended")]
        TagRecommended,
        [EnumMember(Value = "tagTrending")]
        TagTrending,
        [EnumMember(Value = "hubTop")]
        HubTop,
        [EnumMember(Value = "storiesByRecentVote")]
        StoriesByRecentVote
    }
}
