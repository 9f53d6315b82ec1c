/*
 * Loads the current user's reading lists into the "ReadingLists" value and ends the picker
 * activity when the user picks one, handing the chosen list back as the activity's result.
 */
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using Solridex.Business.Contracts;

namespace Solridex.Presentation.Pages.Pickers
{
    public class ReadingListPickerPageViewModel : ViewModelBase
    {
        public ReadingListPickerPageViewModel()
        {
            Build(b => b.Properties(pb => pb
                .AttachAvvm("ReadingLists",
                            GetCurrentUserReadingLists)
                .AttachUserCommand<ReadingListData>("PickReadingList",
                                                    (selectedReadingList, ct) =>
                                                    this.GetActivity().Context.Complete(ct, selectedReadingList))));
        }
        
        private async Task<ReadingListData[]> GetCurrentUserReadingLists(CancellationToken ct)
        {
            var readingListsData = await this.BusinessServices().ReadingList.GetForCurrentUser(ct);

            // If the service returns null or a response whose Lists is null, an empty array is
            // returned, so the picker shows no lists instead of failing.
            return readingListsData?.Lists ?? new ReadingListData[0];
        }
    }
}
