using Solridex.Business.Contracts;
using Windows.UI.Xaml.Data;

namespace Solridex.Presentation.Content.ReadingList
{
    /// <summary>
    /// Represents the View model for ReadingList object.
    /// </summary>
    [Bindable]
    public class ReadingListItemViewModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ReadingListItemViewModel"/> class.
        /// </summary>
        public ReadingListItemViewModel(ReadingListData readingList, bool isDeletable)
        {
            // The pairing is fixed when the item is built, because both properties are get-only
            // and cannot be changed afterwards.
            ReadingList = readingList;
            // Deletability comes from the caller rather than from the reading list data, so the
            // same list can be shown as deletable in one place and fixed in another.
            IsDeletable = isDeletable;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the ReadingList.
        /// </summary>
        /// <value>
        /// The ReadingList.
        /// </value>
        public ReadingListData ReadingList { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is deletable.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is deletable; otherwise, <c>false</c>.
        /// </value>
        public bool IsDeletable { get; }

        #endregion
    }
}
