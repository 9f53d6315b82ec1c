using System;

namespace Solridex.Business.Contracts
{
    public partial class ReadingPositionData
    {
        /// <summary>
        /// The modification date (UTC) of the story when this position was stored, kept with the
        /// library on this device; not part of the server's reply.
        /// </summary>
        public DateTime? StoryModifyDateUTC { get; set; }
    }
}
