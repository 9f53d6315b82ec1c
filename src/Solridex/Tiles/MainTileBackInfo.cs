/*
 * Data shown on the back of the main live tile: heading, book title and cover.
 */
using System;

namespace Solridex.Tiles
{
    public class MainTileBackInfo
    {
        public string Title { get; set; }

        public string BookTitle { get; set; }

        public Uri BookCover { get; set; }
    }
}
