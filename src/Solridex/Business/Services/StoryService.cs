/*
 * Serves story reading and writing on top of the repository provider, the library and the rich
 * text service. Reading builds a part's paragraphs from its HTML, taken from the library when
 * present or downloaded otherwise, and merges in the inline comment count of each paragraph id.
 * Writing calls the server, then NotifyStoryChanged reads the story again with drafts and no cache
 * and pushes it to ObserveStoryChanged, along with a signal to ObserveUserWorksChanged. Whether
 * the user has created stories is rechecked when the user changes and after deletes, and is pushed
 * on creation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using ApplicationFramework.Extensions;
using HtmlAgilityPack;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Services.Contract.Settings;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using Solridex.Business.Extensions;
using Solridex.Business.Repositories;
using Windows.Storage;

namespace Solridex.Business.Services
{
    /// <summary>
    /// Stories and their parts: reading (text split into paragraphs, votes, reading progress) and
    /// writing (create, edit, publish and delete stories and parts, covers and part images). The
    /// editor works on RTF, the server on HTML; <see cref="IRichTextFormatService"/> converts.
    /// </summary>
    public class StoryService : IStoryService
    {
        /// <summary>
        /// Sent as the drafts argument only when drafts are allowed; otherwise null is sent.
        /// </summary>
        private const string DraftsParameter = "1";

        private readonly IRepositoryProvider _repositoryProvider;
        private readonly ISettingsService<string> _settingsService;
        private readonly ILibraryService _libraryService;
        private readonly IRichTextFormatService _richTextFormatService;
        private readonly IAuthenticationService _authenticationService;

        /// <summary>
        /// Plain subjects with no replay, so subscribers only see changes made after they
        /// subscribe.
        /// </summary>
        private readonly Subject<Unit> _userWorksChanged = new Subject<Unit>();
        private readonly Subject<StoryData> _storyChanged = new Subject<StoryData>();
        /// <summary>
        /// Feeds GetAndObserveHasCreatedStories. It gets true on creation and a fresh check after a
        /// delete.
        /// </summary>
        private readonly Subject<bool> _hasCreatedStoriesChanged = new Subject<bool>();

        public StoryService(IRepositoryProvider repositoryProvider, ISettingsService<string> settingsService, ILibraryService libraryService, IRichTextFormatService richTextFormatService, IAuthenticationService authenticationService)
        {
            _repositoryProvider = repositoryProvider.Validation().NotNull("repositoryProvider");
            _settingsService = settingsService.Validation().NotNull("settingsService");
            _libraryService = libraryService.Validation().NotNull("libraryService");
            _richTextFormatService = richTextFormatService.Validation().NotNull("richTextFormatService");
            _authenticationService = authenticationService.Validation().NotNull("authenticationService");
        }

        #region Reading

        public Task<StoryData[]> GetRecommendedStories(CancellationToken ct, string storyId, string fields = null)
        {
            return _repositoryProvider.GetRecommendedStories(ct, storyId, fields);
        }

        public async Task<ParagraphInfo[]> GetStoryPartParagraphs(CancellationToken ct, string storyId, string partId)
        {
            // The HTML is read first, then the counts. The counts call never throws, so a missing
            // count table still gives paragraphs, each with 0 comments.
            var html = await GetPartHtml(ct, storyId, partId);
            var commentCounts = await SafeGetParagraphCommentCounts(ct, partId);

            return ParseParagraphs(html, commentCounts);
        }

        public async Task<int> SafeGetInlineCommentCountFromParagraphId(CancellationToken ct, string partId, string paragraphId)
        {
            var commentCounts = await SafeGetParagraphCommentCounts(ct, partId);
            int count;
            // A null paragraph id or one with no entry gives 0. The lookup ignores case because
            // the dictionary was built that way.
            return paragraphId != null && commentCounts.TryGetValue(paragraphId, out count) ? count : 0;
        }

        public Task<InterstitialsData> GetInterstitial(CancellationToken ct, string partId)
        {
            return _repositoryProvider.GetInterstitials(ct, partId);
        }

        public Task<StoryData> GetStory(CancellationToken ct, string storyId, bool noCache = false, bool allowDrafts = false)
        {
            var drafts = allowDrafts ? DraftsParameter : null;
            // noCache routes the same call through ExecuteNoCache so the server is read again.
            return noCache
                ? _repositoryProvider.ExecuteNoCache(ct, (ct2, repository) => repository.GetStory(ct2, storyId, drafts: drafts))
                : _repositoryProvider.GetStory(ct, storyId, drafts: drafts);
        }

        public async Task<SimpleCategory[]> GetCategories(CancellationToken ct, string role = "")
        {
            // A null role is sent as the empty string.
            var categories = await _repositoryProvider.GetCategories(ct, role ?? string.Empty);
            return categories.Safe()
                .Select(category => new SimpleCategory(category.Id, category.Name))
                .ToArray();
        }

        public async Task<TagItem[]> GetTags(CancellationToken ct, string url)
        {
            var tags = await _repositoryProvider.GetSectionTags(ct, url);
            // A null answer gives an empty array. Tags whose name is blank, for example "  ", are
            // dropped.
            return (tags?.Tags).Safe()
                .Where(tag => tag.Name.HasValueTrimmed())
                .Select(tag => new TagItem(tag.Name))
                .ToArray();
        }

        public async Task SetReadingProgress(CancellationToken ct, string storyId, int partId, double progress)
        {
            // The library keeps the position (part and progress) for offline reading; the server
            // gets the progress, for the other devices of the user.
            await _libraryService.UpdateStoryReadingPosition(ct, new ReadingPosition(storyId, partId, progress, DateTimeOffset.UtcNow));

            var token = await _settingsService.GetSessionToken(ct);
            // Without a session token only the local position is kept.
            if (token.HasValue())
            {
                await _repositoryProvider.SetReadingPosition(ct, storyId, progress, token);
            }
        }

        public async Task<VotesData> Vote(CancellationToken ct, string storyId, string partId)
        {
            // Voting sends no session token, while UnVote below does.
            return await _repositoryProvider.Vote(ct, storyId, partId);
        }

        public async Task<VotesData> UnVote(CancellationToken ct, string storyId, string partId)
        {
            var token = await _settingsService.GetSessionToken(ct);
            return await _repositoryProvider.UnVote(ct, storyId, partId, token);
        }

        public async Task<int> GetVoteCount(CancellationToken ct, string storyId, string partId)
        {
            var votes = await _repositoryProvider.ExecuteNoCache(ct, (ct2, repository) => repository.GetVoteCount(ct2, storyId, partId));
            // A null answer counts as 0 votes.
            return votes?.VoteCount ?? 0;
        }

        /// <summary>
        /// The story read fresh, so that each part tells whether the user voted for it; a preview
        /// (the author reading a draft) includes the drafts.
        /// </summary>
        public Task<StoryData> GetHasVotedForAllParts(CancellationToken ct, string storyId, bool isPreview)
        {
            return GetStory(ct, storyId, noCache: true, allowDrafts: isPreview);
        }

        #endregion

        #region Part text

        public async Task<EditStoryOperationResultData> SaveStoryPart(CancellationToken ct, string partId, string rtfText, string title, string storyId, string category, string photoUrl = null, string youtubeUrl = null)
        {
            // The editor's RTF becomes HTML before saving. The result is returned only after the
            // story is read again and observers are told.
            var html = await _richTextFormatService.GetHtmlFromRtf(ct, rtfText);
            var result = await _repositoryProvider.EditStory(ct, partId, html, title, storyId, category, photoUrl, youtubeUrl);

            await NotifyStoryChanged(ct, storyId);
            return result;
        }

        public Task<PartTextData> GetStoryPartText(CancellationToken ct, string partId)
        {
            return _repositoryProvider.ExecuteNoCache(ct, (ct2, repository) => repository.GetStoryPartTextEntity(ct2, partId));
        }

        public async Task<string> GetStoryPartTextAsRtf(CancellationToken ct, string partId)
        {
            var text = await GetStoryPartText(ct, partId);
            // A null part text is passed on as null to the converter.
            return await _richTextFormatService.GetRtfFromHtml(ct, text?.Text);
        }

        public Task<PartData> GetStoryPart(CancellationToken ct, string partId)
        {
            return _repositoryProvider.GetStoryPart(ct, partId);
        }

        #endregion

        #region Publishing

        public async Task<EditStoryOperationResultData> PublishStoryPart(CancellationToken ct, string partId, string title, string storyId, string category, string language, string rtfText = null, string photoUrl = null, string youtubeUrl = null)
        {
            // Without new text the part is published with the text the server already has.
            var html = rtfText != null
                ? await _richTextFormatService.GetHtmlFromRtf(ct, rtfText)
                : (await GetStoryPartText(ct, partId))?.Text;

            var result = await _repositoryProvider.EditStory(ct, partId, html, title, storyId, category, photoUrl, youtubeUrl, publish: true, language: language);

            await NotifyStoryChanged(ct, storyId);
            return result;
        }

        public async Task<EditStoryOperationResultData[]> PublishStoryParts(CancellationToken ct, StoryData story, PartData[] parts)
        {
            // Only the story's first category is sent with every part.
            var category = story.Categories.Safe().FirstOrDefault().ToStringInvariant();
            var results = new List<EditStoryOperationResultData>();

            // One part after the other, so the parts keep their order on the server.
            foreach (var part in parts.Safe())
            {
                // Each part's text is read fresh from the server and republished as it is, with
                // its video id turned back into a video address. An exception stops the loop:
                // parts already sent stay published, and no change is pushed.
                var html = (await GetStoryPartText(ct, part.Id.ToStringInvariant()))?.Text;
                results.Add(await _repositoryProvider.EditStory(ct, part.Id.ToStringInvariant(), html, part.Title, story.Id, category, part.PhotoUrl, GetYoutubeUrl(part.VideoId), publish: true, language: story.Language?.Id));
            }

            // Observers are told once, after all parts.
            await NotifyStoryChanged(ct, story.Id);
            return results.ToArray();
        }

        public async Task<EditStoryOperationResultData> UnpublishStoryPart(CancellationToken ct, string storyId, string partId)
        {
            var result = await _repositoryProvider.UnpublishStoryPart(ct, partId);

            await NotifyStoryChanged(ct, storyId);
            return result;
        }

        public async Task<EditStoryOperationResultData[]> UnpublishStoryParts(CancellationToken ct, string storyId, PartData[] parts)
        {
            var results = new List<EditStoryOperationResultData>();
            foreach (var part in parts.Safe())
            {
                // Sent one at a time, each awaited before the next.
                results.Add(await _repositoryProvider.UnpublishStoryPart(ct, part.Id.ToStringInvariant()));
            }

            await NotifyStoryChanged(ct, storyId);
            return results.ToArray();
        }

        #endregion

        #region Writing

        public async Task<StoryData> CreateStory(CancellationToken ct, string title, SimpleCategory category, string partTitle, StorageFile cover = null, string description = "", string language = "", string[] tags = null, bool isMature = false, string copyrightId = "1")
        {
            var token = await _settingsService.GetSessionToken(ct);
            var categoryId = category?.Id;

            // The server creates the story together with its first part. The returned PartId is
            // used by the tag and mature-flag steps below.
            var created = await _repositoryProvider.CreateNewStory(ct, title, partTitle, categoryId, language, token, description, copyrightId);
            var storyId = created.StoryId;

            if (tags.Safe().Any())
            {
                // Tags are set through the story's first part.
                await _repositoryProvider.UpdateStoryTags(ct, created.PartId, tags, token);
            }

            if (isMature)
            {
                // A new story is not mature; the flag is set by editing the story once.
                await _repositoryProvider.EditStoryGroup(ct, storyId, title, description, language, copyrightId, created.PartId, false, true, categoryId, token);
            }

            if (cover != null)
            {
                // The cover goes up last, after tags and flags, using the same token.
                await UpdateStoryCover(ct, cover, token, storyId);
            }

            // Read again with drafts and no cache, because the new story and its part are
            // unpublished drafts.
            var story = await GetStory(ct, storyId, noCache: true, allowDrafts: true);

            // True is pushed directly, since the user now has at least one story.
            _hasCreatedStoriesChanged.OnNext(true);
            _userWorksChanged.OnNext(Unit.Default);
            _storyChanged.OnNext(story);

            return story;
        }

        public async Task UpdateStoryCover(CancellationToken ct, StorageFile cover, string userToken, string storyId)
        {
            var bytes = await cover.GetImageBytes(ct, 0, true);
            // The image bytes are sent to the server as one Base64 string.
            await _repositoryProvider.UpdateStoryCover(ct, storyId, Convert.ToBase64String(bytes), userToken);
        }

        public async Task<StoryData> EditStory(CancellationToken ct, string storyId, string title, string categoryId, StorageFile cover, string[] partIds, string description, bool isComplete, string language, string[] tags, bool isMature, string copyrightId)
        {
            var token = await _settingsService.GetSessionToken(ct);
            // A null partIds becomes an empty array. Its order is the part order sent to the
            // server as one comma-joined list.
            var orderedPartIds = partIds.Safe().ToArray();

            await _repositoryProvider.EditStoryGroup(ct, storyId, title, description, language, copyrightId, orderedPartIds.JoinBy(","), isComplete, isMature, categoryId, token);

            // A null tags array leaves the tags unchanged. With no part ids there is no part to
            // carry tags, so they are skipped.
            if (tags != null && orderedPartIds.Any())
            {
                // Tags are set through the story's first part; an empty list removes them all.
                await _repositoryProvider.UpdateStoryTags(ct, orderedPartIds.First(), tags, token);
            }

            if (cover != null)
            {
                await UpdateStoryCover(ct, cover, token, storyId);
            }

            // Returns the story as read again, and observers get the same object.
            return await NotifyStoryChanged(ct, storyId);
        }

        public async Task<UploadImageOperationResultData> UploadStoryPartImage(CancellationToken ct, string partId, StorageFile image)
        {
            var bytes = await image.GetImageBytes(ct, 0, true);
            // The using wraps the awaited upload, so the stream stays open until the upload
            // completes.
            using (var stream = new MemoryStream(bytes))
            {
                return await _repositoryProvider.UploadStoryPartImage(ct, partId, image.Name, stream);
            }
        }

        public async Task<StoryData> CreateStoryPart(CancellationToken ct, StoryData story, string partTitle)
        {
            var token = await _settingsService.GetSessionToken(ct);
            // The part is created with the story's title, first category and language as they are
            // held in the given StoryData.
            var category = story.Categories.Safe().FirstOrDefault().ToStringInvariant();

            await _repositoryProvider.CreateNewStoryPart(ct, story.Id, story.Title, category, story.Language?.Id, partTitle, token);

            return await NotifyStoryChanged(ct, story.Id);
        }

        public IObservable<Unit> ObserveUserWorksChanged()
        {
            return _userWorksChanged.AsObservable();
        }

        public IObservable<StoryData> ObserveStoryChanged()
        {
            return _storyChanged.AsObservable();
        }

        public Task<StoryData> GetUpdatedStory(CancellationToken ct, string storyId)
        {
            return GetStory(ct, storyId, noCache: true, allowDrafts: true);
        }

        public async Task UpdateStory(CancellationToken ct, string storyId)
        {
            await NotifyStoryChanged(ct, storyId);
        }

        public async Task DeleteStory(CancellationToken ct, string storyId)
        {
            var user = await _authenticationService.GetCurrentUser(ct);
            var token = await _settingsService.GetSessionToken(ct);

            // A null user sends a null user id.
            await _repositoryProvider.DeleteStory(ct, user?.Id, storyId, token);

            _userWorksChanged.OnNext(Unit.Default);
            // The server is asked again, since the deleted story may have been the last one. A
            // failed check pushes false.
            _hasCreatedStoriesChanged.OnNext(await SafeGetHasCreatedStories(ct));
        }

        public Task DeleteStoryPart(CancellationToken ct, string storyId, int partId)
        {
            // A single part goes through the same path as several.
            return DeleteStoryParts(ct, storyId, new[] { partId });
        }

        public async Task DeleteStoryParts(CancellationToken ct, string storyId, int[] partIds)
        {
            var user = await _authenticationService.GetCurrentUser(ct);
            var token = await _settingsService.GetSessionToken(ct);

            foreach (var partId in partIds.Safe())
            {
                // Deleted one at a time. A failure stops the loop before the notification.
                await _repositoryProvider.DeleteStoryPart(ct, user?.Id, partId.ToStringInvariant(), token);
            }

            await NotifyStoryChanged(ct, storyId);
        }

        public async Task<bool> GetHasCreatedStories(CancellationToken ct)
        {
            var user = await _authenticationService.GetCurrentUser(ct);
            if (user == null)
            {
                return false;
            }

            // All the user's stories, drafts included; one is enough to tell.
            var stories = await _repositoryProvider.ExecuteNoCache(ct, (ct2, repository) => repository.GetAllUserStories(ct2, user.SafeUsername, 0, 1));
            // Either a returned story or a positive Total counts. A null answer counts as none.
            return (stories?.Stories).Safe().Any() || (stories?.Total ?? 0) > 0;
        }

        /// <summary>
        /// Each user change starts a new check, and Switch drops a check still running for the
        /// previous user. The first user value (index 0) passes either result; later ones pass only
        /// true. For example, a sign-in that yields false after startup is not shown, while one
        /// yielding true is. DistinctUntilChanged then drops repeats, so true from a creation after
        /// a true check is emitted once.
        /// </summary>
        public IObservable<bool> GetAndObserveHasCreatedStories()
        {
            // The current value on each subscription, then the changes made through this service.
            // A change of user (a sign-out among them) only tells a true value: the writing pages
            // that rest on it closed with the sign-out, and a false one would leave the next page
            // shown for Discover.
            return _authenticationService.GetAndObserveCurrentUser()
                .Select((user, index) => Observable.FromAsync(SafeGetHasCreatedStories).Where(has => has || index == 0))
                .Switch()
                .Merge(_hasCreatedStoriesChanged)
                .DistinctUntilChanged();
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Reads the story again, tells the observers, and returns it.
        /// </summary>
        private async Task<StoryData> NotifyStoryChanged(CancellationToken ct, string storyId)
        {
            // A null story is not pushed to story observers, but the works-changed signal fires
            // either way.
            var story = await GetStory(ct, storyId, noCache: true, allowDrafts: true);
            if (story != null)
            {
                _storyChanged.OnNext(story);
            }

            _userWorksChanged.OnNext(Unit.Default);
            return story;
        }

        private async Task<bool> SafeGetHasCreatedStories(CancellationToken ct)
        {
            try
            {
                return await GetHasCreatedStories(ct);
            }
            catch (Exception e)
            {
                this.Log().ErrorIfEnabled(() => "Could not tell whether the user has created stories", e);
                // Any failure reads as false, so the observable chain never errors.
                return false;
            }
        }

        private static string GetAttribute(IDictionary<string, string> attributes, string name)
        {
            string value;
            // A missing attribute gives null.
            return attributes.TryGetValue(name, out value) ? value : null;
        }

        private static string GetYoutubeUrl(string videoId)
        {
            // A blank or null video id gives null. Otherwise the id is placed into a watch
            // address.
            return videoId.HasValueTrimmed() ? "https://www.youtube.com/watch?v={0}".InvariantCultureFormat(videoId) : null;
        }

        /// <summary>
        /// The HTML text of a part: from the library when the story is there for offline reading,
        /// otherwise from the address the server gives for the part's text.
        /// </summary>
        private async Task<string> GetPartHtml(CancellationToken ct, string storyId, string partId)
        {
            Stream content = null;
            try
            {
                // A library exception is logged and treated like a missing copy, so the text is
                // downloaded instead.
                content = await _libraryService.GetStoryPartContent(ct, storyId, partId);
            }
            catch (Exception e)
            {
                this.Log().ErrorIfEnabled(() => "The part is not readable from the library, reading it online", e);
            }

            if (content == null)
            {
                var part = await _repositoryProvider.GetStoryPartTextUrl(ct, partId);
                var textUrl = part?.PartTextUrl?.Text;
                // Without a text address the part reads as the empty string, which parses to no
                // paragraphs.
                if (!textUrl.HasValueTrimmed())
                {
                    return string.Empty;
                }

                content = await _repositoryProvider.GetStoryPartText(ct, textUrl);
            }

            // The stream, from the library or the server, is disposed after it has been read.
            using (content)
            using (var reader = new StreamReader(content))
            {
                return await reader.ReadToEndAsync();
            }
        }

        /// <summary>
        /// The inline comment count of each paragraph of a part, by paragraph id; empty when it
        /// cannot be read.
        /// </summary>
        private async Task<IDictionary<string, int>> SafeGetParagraphCommentCounts(CancellationToken ct, string partId)
        {
            // Keys ignore case, so "AbC" and "abc" share one count.
            var counts = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            try
            {
                var paragraphs = await _repositoryProvider.GetCommentCount(ct, partId);
                foreach (var paragraph in (paragraphs?.Paragraphs).Safe().Where(p => p.Id != null))
                {
                    // Paragraphs without an id are skipped. A repeated id keeps the last count.
                    counts[paragraph.Id] = paragraph.CommentCount;
                }
            }
            catch (Exception e)
            {
                this.Log().ErrorIfEnabled(() => "Could not read the inline comment counts", e);
            }

            return counts;
        }

        /// <summary>
        /// One paragraph per top-level element of the part's HTML (loose text counts as a
        /// paragraph too). A paragraph carries its id (data-p-id), its media (data-media-type:
        /// an image, or a video with data-video-id), its attributes and its formatted text.
        /// </summary>
        private static ParagraphInfo[] ParseParagraphs(string html, IDictionary<string, int> commentCounts)
        {
            var document = new HtmlDocument();
            // A null text is loaded as an empty document, giving no paragraphs.
            document.LoadHtml(html ?? string.Empty);

            var paragraphs = new List<ParagraphInfo>();
            // Only the document's top-level nodes become paragraphs. Nested elements stay inside
            // their paragraph's content.
            foreach (var node in document.DocumentNode.ChildNodes)
            {
                // Comments and text nodes that are only whitespace, such as a "\n  " between tags,
                // are skipped.
                if (node.NodeType == HtmlNodeType.Comment
                    || (node.NodeType == HtmlNodeType.Text && !WebUtility.HtmlDecode(node.InnerText).HasValueTrimmed()))
                {
                    continue;
                }

                paragraphs.Add(ToParagraphInfo(node, commentCounts));
            }

            return paragraphs.ToArray();
        }

        private static ParagraphInfo ToParagraphInfo(HtmlNode node, IDictionary<string, int> commentCounts)
        {
            // Attribute names ignore case. If a name repeats, the later value wins.
            var attributes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var attribute in node.Attributes)
            {
                attributes[attribute.Name] = attribute.Value;
            }

            // The paragraph is its own image when it is an img. Otherwise the first img anywhere
            // inside it is used.
            var image = node.Name == "img" ? node : node.Descendants("img").FirstOrDefault();
            if (image != null)
            {
                // The image's own attributes (src, data-original-width/height) are read as the
                // paragraph's, without overriding those of the paragraph.
                foreach (var attribute in image.Attributes.Where(a => !attributes.ContainsKey(a.Name)))
                {
                    attributes[attribute.Name] = attribute.Value;
                }
            }

            var id = GetAttribute(attributes, BusinessConstants.StoryPartParagraphAttributes.Id);
            var mediaTypeName = GetAttribute(attributes, BusinessConstants.StoryPartParagraphAttributes.MediaType);
            var videoId = GetAttribute(attributes, BusinessConstants.StoryPartParagraphAttributes.VideoId);

            var mediaType = ParagraphMediaType.Text;
            string previewUrl = null;
            string videoUrl = null;
            // Video is checked first, so a paragraph with a video id and an img counts as a video.
            if (BusinessConstants.StoryPartParagraphMediaType.Video.Equals(mediaTypeName, StringComparison.OrdinalIgnoreCase) || videoId.HasValueTrimmed())
            {
                mediaType = ParagraphMediaType.Video;
                videoUrl = GetYoutubeUrl(videoId);
                // An explicit preview attribute wins. Otherwise an image address is built from the
                // video id, and the value is null when neither exists.
                previewUrl = GetAttribute(attributes, BusinessConstants.StoryPartParagraphAttributes.PreviewImage)
                    ?? (videoId.HasValueTrimmed() ? "https://img.youtube.com/vi/{0}/default.jpg".InvariantCultureFormat(videoId) : null);
            }
            else if (BusinessConstants.StoryPartParagraphMediaType.Image.Equals(mediaTypeName, StringComparison.OrdinalIgnoreCase) || image != null)
            {
                mediaType = ParagraphMediaType.Image;
                // The img's own src wins over the preview attribute. With only the media-type
                // attribute and no img, the preview attribute is used.
                previewUrl = image?.GetAttributeValue("src", null)
                    ?? GetAttribute(attributes, BusinessConstants.StoryPartParagraphAttributes.PreviewImage);
            }

            // The plain text flattens all markup, decodes entities and is trimmed at both ends.
            var text = WebUtility.HtmlDecode(node.InnerText ?? string.Empty).Trim();
            int commentCount;
            // A null id is looked up as the empty string. An id with no entry leaves commentCount
            // at 0.
            commentCounts.TryGetValue(id ?? string.Empty, out commentCount);

            // A loose top-level text node becomes one run. An element's children are converted
            // into runs and spans.
            var content = new CompositeInlineContent(InlineContentType.None, node.NodeType == HtmlNodeType.Text
                ? new IInlineContent[] { new TextualInlineContent(WebUtility.HtmlDecode(node.InnerText)) }
                : ToInlineContents(node.ChildNodes));

            return new ParagraphInfo(id, text, mediaType, previewUrl, videoUrl, commentCount, attributes, content);
        }

        /// <summary>
        /// Text becomes runs, links keep their address, b/strong, i/em and u become spans of that
        /// format, a line break becomes a new line; other elements keep their content.
        /// </summary>
        private static IInlineContent[] ToInlineContents(IEnumerable<HtmlNode> nodes)
        {
            var contents = new List<IInlineContent>();
            foreach (var node in nodes)
            {
                switch (node.NodeType)
                {
                    case HtmlNodeType.Text:
                        // Entities are decoded. Whitespace-only runs are kept here, and only empty
                        // text is dropped.
                        var text = WebUtility.HtmlDecode(node.InnerText);
                        if (!text.IsNullOrEmpty())
                        {
                            contents.Add(new TextualInlineContent(text));
                        }
                        break;

                    case HtmlNodeType.Element:
                        switch (node.Name)
                        {
                            case "br":
                                contents.Add(new TextualInlineContent("\n"));
                                break;
                            // Images are skipped because the paragraph already carries them as its
                            // media.
                            case "img":
                                break;
                            case "a":
                                // A link keeps only its flattened text, so formatting inside it is
                                // lost. A link without href gets null.
                                contents.Add(new LinkInlineContent(WebUtility.HtmlDecode(node.InnerText), node.GetAttributeValue("href", null)));
                                break;
                            case "b":
                            case "strong":
                                // Children are converted recursively, so nesting is kept:
                                // <b><i>x</i></b> gives Bold containing Italic containing "x".
                                contents.Add(new CompositeInlineContent(InlineContentType.Bold, ToInlineContents(node.ChildNodes)));
                                break;
                            case "i":
                            case "em":
                                contents.Add(new CompositeInlineContent(InlineContentType.Italic, ToInlineContents(node.ChildNodes)));
                                break;
                            case "u":
                                contents.Add(new CompositeInlineContent(InlineContentType.Underline, ToInlineContents(node.ChildNodes)));
                                break;
                            default:
                                // Any other element, such as a span or p, keeps its content
                                // without added formatting.
                                contents.Add(new CompositeInlineContent(InlineContentType.None, ToInlineContents(node.ChildNodes)));
                                break;
                        }
                        break;
                }
            }

            return contents.ToArray();
        }

        #endregion
    }
}
