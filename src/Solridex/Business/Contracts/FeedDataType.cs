/*
 * Feed item kinds that StringEnumConverter writes as strings; three use snake_case names through
 * EnumMember, and the rest use their member names. Unknown is zero and so is the default.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using velneNex.Umbrella;
using System.Runtime.Serialization;

namespace Solridex.Business.Contracts
{
	[JsonConverter(typeof(StringEnumConverter))]
	public enum FeedDataType
	{
		[FallbackValue]
		Unknown,
		Comment,
		Follow,
		Upload,
		Vote,
		Message,
		Library,
		[EnumMember(Value = "inline_comment")]
		InlineComment,
		Placeholder,
		Dedicate,
		[EnumMember(Value = "forum_post")]
		ForumPost,
		[EnumMember(Value = "follower_approved")]
		FollowerApproved,
		Mention
	}
}
