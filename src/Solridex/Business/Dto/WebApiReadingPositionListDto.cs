/*
 * Reads the server's list of reading positions and turns it into ReadingPosition entities for the
 * library.
 */
using System.Linq;
using Newtonsoft.Json;
using velneNex.Umbrella.Extensions;
using Solridex.Business.Entities;

namespace Solridex.Business.Dto
{
	/// <summary>
	/// The reading positions of the library's change log.
	/// </summary>
	public class WebApiReadingPositionListDto
	{
		[JsonProperty("positions")]
		public WebApiReadingPositionDto[] Positions { get; set; }

		public ReadingPosition[] Convert()
		{
			// Positions without a StoryId are dropped, and the rest keep the server's order. For
			// example, three entries with one StoryId null give two ReadingPosition values.
			return Positions.Safe()
				.Where(position => position.StoryId != null)
				.Select(position => new ReadingPosition(position.StoryId, position.PartId, position.Position, position.LastReadDate))
				.ToArray();
		}
	}
}
