/*
 * Adds search, membership checks and a live story feed on top of an ILibraryService, each built on
 * its GetStories call. The membership checks first ask GetIsLibraryPersisted and only load stories
 * when it reports true. The live feed starts a fresh story load for each library change
 * notification.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business.Contracts;
using velneNex.Umbrella.Extensions;

namespace Solridex.Business.Extensions
{
    public static class LibraryServiceExtensions
    {
        /// <summary>
        /// Keeps a story if the term appears anywhere in its title, its user's username or its
        /// user's name, ignoring case; a null field simply fails that test. For example, "ann"
        /// matches a story by user "Joanne".
        /// </summary>
        public static async Task<StoryData[]> FindStories(this ILibraryService service, CancellationToken ct, string searchTerm)
        {
            StoryData[] stories = await service.GetStories(ct);
            return stories?.Where(story => 
                story.Title?.IndexOf(searchTerm, StringComparison.OrdinalIgnoreCase) >= 0 ||
                story.User?.Username?.IndexOf(searchTerm, StringComparison.OrdinalIgnoreCase) >= 0 ||
                story.User?.Name?.IndexOf(searchTerm, StringComparison.OrdinalIgnoreCase)>= 0).ToArray() ??
                new StoryData[0];
        }
        public static async Task<bool> Contains(this ILibraryService service, CancellationToken ct, string storyId)
        {
            var isPersisted = await service.GetIsLibraryPersisted(ct);
            // An unpersisted library counts as containing nothing, so stories are not even loaded.
            if (isPersisted)
            {
                var stories = await service.GetStories(ct);
                return stories?.Any(s => s.Id == storyId) ?? false;
            }

            return false;
        }

        public static async Task<bool> Contains(this ILibraryService service, CancellationToken ct, string[] storyIds)
        {
            var isPersisted = await service.GetIsLibraryPersisted(ct);
            if (isPersisted)
            {
                var stories = await service.GetStories(ct);
                // True when at least one of the given ids matches a stored story, not when all of
                // them do.
                return stories != null && stories.Any() && stories.Any(s => storyIds.Any(si => si == s.Id));
            }

            return false;
        }

        public static IObservable<StoryData[]> GetAndObserveLatestLibraryStories(this ILibraryService libraryService, bool observeSorting)
        {
            // Each change notification triggers a new GetStories call, passed the cancellation
            // token that SelectManyDisposePrevious supplies.
            return libraryService.ObserveLibraryListChanged(observeSorting)
                .SelectManyDisposePrevious((_, ct2) =>
                {
                    return libraryService.GetStories(ct2);
                });
        }
    }
}
