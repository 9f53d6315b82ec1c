/*
 * Convenience wrappers over IStoryService: building tag lists from stories and a category
 * catalogue, choosing vote or unvote from a flag, unwrapping part text, and flattening a story
 * into the service's edit call. The tag helpers work only on the data passed in and resolve
 * category names by matching ids as invariant strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Solridex.Business.Contracts;
using velneNex.Umbrella.Extensions;
using System.Net.Http;
using Solridex.Business.Entities;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Solridex.Business.Extensions
{
    public static class StoryServiceExtensions
    {
        public static async Task<TagItem[]> GetStoryTags(this IStoryService service, CancellationToken ct, StoryData story, Category[] categories)
        {
            // Category 0 is skipped; other ids become strings and take the matching catalogue
            // name, or null if none matches. Example: Categories [0, 5] with a catalogue entry of
            // Id "5" yields one item, that entry's name with flag true and id "5".
            List<TagItem> categoryItems = story?.Categories
                .Where(c => c != 0)
                .Select(categoryId =>
                {
                    string id = categoryId.ToStringInvariant();
                    return new TagItem(categories
                                           .Safe()
                                           .Where(c => c.Id == id)
                                           .Select(c => c.Name)
                                           .FirstOrDefault(),
                                        true,
                                        id);
                })
                .ToList();

            List<TagItem> tagItems =
                story?.Tags
                    .Select(tagName => new TagItem(tagName))
                    .ToList();

            // Category items come first, then plain tags; a null story makes categoryItems null
            // and the whole result null.
            return categoryItems?.Concat(tagItems).ToArray();
        }

        public static async Task<TagItem[]> GetStoriesTags(this IStoryService service, CancellationToken ct, StoryData[] stories, Category[] categories)
        {
            // Gives at most one tag per story, taken from its first category, then Distinct drops
            // items that TagItem's equality treats as repeats.
            return stories
                .Safe()
                .Select(s => GetTagItems(categories, s))
                .Distinct()
                .ToArray();
        }

        private static TagItem GetTagItems(Category[] categories, StoryData s)
        {
            // FirstOrDefault yields 0 for a story with no categories, and unlike GetStoryTags no
            // zero filter is applied before SelectOrDefault.
            return s.Categories
                .FirstOrDefault()
                .SelectOrDefault(categoryId => GetTagItem(categories, categoryId));
        }

        private static TagItem GetTagItem(Category[] categories, int categoryId)
        {
            string id = categoryId.ToStringInvariant();
            return new TagItem(categories
                                   .Safe()
                                   .Where(c => c.Id == id)
                                   .Select(c => c.Name)
                                   .FirstOrDefault(),
                                true,
                                id);
        }


        public async static Task<VotesData> ChangeVote(this IStoryService storyService, CancellationToken ct, string storyId, string partId, bool isVoted)
        {
            // isVoted is the state wanted after the call: true votes, false removes the vote.
            return isVoted
            ? await storyService.Vote(ct, storyId, partId)
            : await storyService.UnVote(ct, storyId, partId);
        }

        public async static Task<string> GetStoryPartTextString(this IStoryService storyService, CancellationToken ct, string partId)
        {
            var result = await storyService.GetStoryPartText(ct, partId);

            // A null response gives null text rather than an exception.
            return result != null ? result.Text : null;
        }

        /// <summary>
        /// Edit a story. Note that we only support a single category.
        /// </summary>
        /// <param name="parts">Parts of the <paramref name="story"/> to send with the edit.</param>
        public async static Task EditStory(this IStoryService storyService, CancellationToken ct, StoryData story, PartData[] parts)
        {
            // Only the first category is sent; a story with no categories sends 0 as its category.
            int category = story.Categories.FirstOrDefault();

            await storyService.EditStory(ct,
                                         story.Id,
                                         story.Title,
                                         category.ToStringInvariant(),
                                         null,
                                         parts.Select(p => p.Id.ToStringInvariant()).ToArray(),
                                         story.Description,
                                         story.IsCompleted,
                                         story.Language?.Id,
                                         story.Tags,
                                         story.IsMature,
                                         story.Copyright.ToStringInvariant());
        }
    }
}
