using Solridex.Business.Contracts;
using Solridex.Business.Entities;

namespace Solridex.Business.Extensions
{
	public static class PartDataExtensions
	{
		/// <summary>
		/// The position at the start of the part, used to open a story at that part.
		/// </summary>
		public static ReadingPosition GetReadingPositionFromPart(this PartData part, string storyId)
		{
			return new ReadingPosition(storyId, part.Id, 0, null);
		}
	}
}
