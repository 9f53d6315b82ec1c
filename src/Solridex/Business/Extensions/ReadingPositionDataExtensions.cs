using Solridex.Business.Contracts;
using Solridex.Business.Entities;

namespace Solridex.Business.Extensions
{
	public static class ReadingPositionDataExtensions
	{
		/// <summary>
		/// The business form of a position read from the server (the inverse of
		/// ReadingPosition.ToClientReadingPosition); the contract does not carry the story id, so
		/// it is given.
		/// </summary>
		public static ReadingPosition ToBusinessReadingPosition(this ReadingPositionData readingPosition, string storyId)
		{
			return new ReadingPosition(storyId, readingPosition.PartId, readingPosition.Position, readingPosition.LastReadDate);
		}
	}
}
