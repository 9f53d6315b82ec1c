using System;
using System.Linq;
using velneNex.Umbrella.Extensions;

namespace Solridex.Business.Contracts
{
    public partial class LibraryChangesData
    {
        /// <summary>
        /// The changes that add a story to the library ("ADD", any case).
        /// </summary>
        public LibraryChangeData[] AddedLibraryChanges => ChangesWithOperation("ADD");

        /// <summary>
        /// The changes that remove a story from the library ("REMOVE", any case).
        /// </summary>
        public LibraryChangeData[] RemovedLibraryChanges => ChangesWithOperation("REMOVE");

        /// <summary>
        /// The stories added or updated, as read from the library itself (see
        /// Solridex.Business.Dto); empty when the changes come from the change log.
        /// </summary>
        public StoryData[] Updated { get; internal set; } = new StoryData[0];

        /// <summary>
        /// The ids of the stories removed, as read from the library itself.
        /// </summary>
        public string[] Deleted { get; internal set; } = new string[0];

        /// <summary>
        /// The sync token to send next time (the timestamp of these changes, as text).
        /// </summary>
        public string CurrentToken { get; internal set; }

        private LibraryChangeData[] ChangesWithOperation(string operation)
        {
            return Changes.Safe()
                .Where(change => string.Equals(change.Operation, operation, StringComparison.OrdinalIgnoreCase))
                .ToArray();
        }
    }
}
