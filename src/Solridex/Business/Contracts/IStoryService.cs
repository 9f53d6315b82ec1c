/*
 * Contract for reading and writing stories and their parts. Readers get a story, its paragraphs,
 * votes, inline comment counts, categories, tags and recommendations, and report reading progress.
 * Writers create stories and parts, save part text as RTF, upload images and covers, publish and
 * unpublish parts singly or in batches, edit and delete. ObserveStoryChanged emits the changed
 * story, while ObserveUserWorksChanged emits only a Unit signal.
 */
using System;
using System.Reactive;
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.Business.Contracts {
    /// <remarks/>
    public interface IStoryService {
        /// <summary>
        /// fields is optional and defaults to null.
        /// </summary>
        Task<StoryData[]> GetRecommendedStories(CancellationToken ct, string storyId, string fields = null);
        Task<Solridex.Business.Entities.ParagraphInfo[]> GetStoryPartParagraphs(CancellationToken ct, string storyId, string partId);
        Task<int> SafeGetInlineCommentCountFromParagraphId(CancellationToken ct, string partId, string paragraphId);
        Task<InterstitialsData> GetInterstitial(CancellationToken ct, string partId);
        /// <summary>
        /// noCache and allowDrafts both default to false.
        /// </summary>
        Task<StoryData> GetStory(CancellationToken ct, string storyId, bool noCache = false, bool allowDrafts = false);
        /// <summary>
        /// role defaults to an empty string rather than null.
        /// </summary>
        Task<Solridex.Business.Entities.SimpleCategory[]> GetCategories(CancellationToken ct, string role = "");
        Task<Solridex.Business.Entities.TagItem[]> GetTags(CancellationToken ct, string url);
        /// <summary>
        /// partId is an int here, while most part calls take a string.
        /// </summary>
        Task SetReadingProgress(CancellationToken ct, string storyId, int partId, double progress);
        Task<VotesData> Vote(CancellationToken ct, string storyId, string partId);
        Task<VotesData> UnVote(CancellationToken ct, string storyId, string partId);
        Task<int> GetVoteCount(CancellationToken ct, string storyId, string partId);
        Task<StoryData> GetHasVotedForAllParts(CancellationToken ct, string storyId, bool isPreview);
        /// <summary>
        /// Saves a part's RTF text with title and category; photo and YouTube URLs are optional,
        /// and publishing is a separate call.
        /// </summary>
        Task<EditStoryOperationResultData> SaveStoryPart(CancellationToken ct, string partId, string rtfText, string title, string storyId, string category, string photoUrl = null, string youtubeUrl = null);
        Task<PartTextData> GetStoryPartText(CancellationToken ct, string partId);
        Task<string> GetStoryPartTextAsRtf(CancellationToken ct, string partId);
        Task<PartData> GetStoryPart(CancellationToken ct, string partId);
        /// <summary>
        /// Unlike SaveStoryPart, rtfText is optional and language is required.
        /// </summary>
        Task<EditStoryOperationResultData> PublishStoryPart(CancellationToken ct, string partId, string title, string storyId, string category, string language, string rtfText = null, string photoUrl = null, string youtubeUrl = null);
        /// <summary>
        /// The batch form takes the story and its parts and returns an array of results.
        /// </summary>
        Task<EditStoryOperationResultData[]> PublishStoryParts(CancellationToken ct, StoryData story, PartData[] parts);
        Task<EditStoryOperationResultData> UnpublishStoryPart(CancellationToken ct, string storyId, string partId);
        Task<EditStoryOperationResultData[]> UnpublishStoryParts(CancellationToken ct, string storyId, PartData[] parts);
        Task<StoryData> CreateStory(CancellationToken ct, string title, Solridex.Business.Entities.SimpleCategory category, string partTitle, Windows.Storage.StorageFile cover = null, string description = "", string language = "", string[] tags = null, bool isMature = false, string copyrightId = "1");
        /// <summary>
        /// Takes a user token explicitly, unlike the other calls in this contract.
        /// </summary>
        Task UpdateStoryCover(CancellationToken ct, Windows.Storage.StorageFile cover, string userToken, string storyId);
        /// <summary>
        /// Every field is passed at once, including the ordered part ids.
        /// </summary>
        Task<StoryData> EditStory(CancellationToken ct, string storyId, string title, string categoryId, Windows.Storage.StorageFile cover, string[] partIds, string description, bool isComplete, string language, string[] tags, bool isMature, string copyrightId);
        Task<UploadImageOperationResultData> UploadStoryPartImage(CancellationToken ct, string partId, Windows.Storage.StorageFile image);
        Task<StoryData> CreateStoryPart(CancellationToken ct, StoryData story, string partTitle);
        IObservable<Unit> ObserveUserWorksChanged();
        IObservable<StoryData> ObserveStoryChanged();
        /// <summary>
        /// Returns the story, whereas UpdateStory returns nothing.
        /// </summary>
        Task<StoryData> GetUpdatedStory(CancellationToken ct, string storyId);
        Task UpdateStory(CancellationToken ct, string storyId);
        Task DeleteStory(CancellationToken ct, string storyId);
        Task DeleteStoryPart(CancellationToken ct, string storyId, int partId);
        /// <summary>
        /// Part ids are ints here, as in DeleteStoryPart.
        /// </summary>
        Task DeleteStoryParts(CancellationToken ct, string storyId, int[] partIds);
        Task<bool> GetHasCreatedStories(CancellationToken ct);
        /// <summary>
        /// Paired with GetHasCreatedStories, which returns the same flag once.
        /// </summary>
        IObservable<bool> GetAndObserveHasCreatedStories();
    }
}
