using System;
using Newtonsoft.Json;

namespace Solridex.Business.Dto
{
	/// <summary>
	/// A reading position of the library's change log.
	/// </summary>
	public class WebApiReadingPositionDto
	{
		[JsonProperty("story_id")]
		public string StoryId { get; set; }

		[JsonProperty("part_id")]
		public int PartId { get; set; }

		[JsonProperty("position")]
		public double Position { get; set; }

		[JsonProperty("last_read_date")]
		public DateTimeOffset? LastReadDate { get; set; }
	}
}
