/*
 * Presents one home-screen module as a paged list of mixed items, together with a header and
 * navigation commands. The first page is the items already held in the module's data. Later pages
 * are fetched by URL through the Discover business service. Every page, including the first, is
 * turned into display objects with the current category list. The constructor attaches a header, a
 * details flag and two commands as dynamic properties. Each of these branches on Module.Type, so
 * adding a module type means updating GetHasModuleDetails, ShowModuleDetails and
 * GetModuleHeaderInformation together. Equality and hashing depend only on the Module instance.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using Solridex.Business.Extensions;
using Solridex.Presentation.Activities;

namespace Solridex.Presentation.Content.Discover
{
    /// <summary>
    /// The base class is closed over ModuleItemsData as the page type and object as the item type,
    /// because one module can mix stories, users and reading lists.
    /// </summary>
    public class HomeModuleViewModel : UrlPagedItemListViewModelBase<ModuleItemsData, object>
    {
        public HomeModuleViewModel(ModuleData module) : base(null)
        {
            Module = module;

            // Binds the header, the details flag and both commands to this instance. The item
            // command's lambda takes (item, ct) and swaps them into the (ct, item) order that
            // ShowModuleItemDetails expects. HasModuleDetails reads the constructor argument
            // rather than the Module property, but both refer to the same object.
            Build(b => b
                      .Properties(pb =>
                                      pb
                                      .Attach("ModuleHeaderInformation", GetModuleHeaderInformation)
                                      .Attach("HasModuleDetails", () => GetHasModuleDetails(module))
                                      .AttachUserCommand("ShowModuleDetails", ShowModuleDetails)
                                      .AttachUserCommand<object>("ShowModuleItemDetails",
                                                                 (item, ct) => ShowModuleItemDetails(ct, item))));
        }

        /// <summary>
        /// Returns false for five types. Across the types handled in GetModuleHeaderInformation,
        /// these are exactly the ones ShowModuleDetails has no case for. Any other value, including
        /// one added to the enum later, yields true, so the details command would be offered but do
        /// nothing unless ShowModuleDetails gains a matching case.
        /// </summary>
        private bool GetHasModuleDetails(ModuleData module)
        {
            return module.Type != ModuleDataType.StoriesRecommended &&
                   module.Type != ModuleDataType.StoriesTop &&
                   module.Type != ModuleDataType.StoriesRecentlyUpdated &&
                   module.Type != ModuleDataType.Unknown &&
                   module.Type != ModuleDataType.HubTop;
        }

        /// <summary>
        /// Assigned once in the constructor and never replaced; it is also the only value Equals
        /// and GetHashCode look at.
        /// </summary>
        public ModuleData Module { get; }

        protected override string PagingAvvmName
        {
            get { return "ModuleItems"; }
        }

        /// <summary>
        /// Dispatches on the runtime type of the tapped item. For StoryWithCategory only the inner
        /// Story is passed on and the category is dropped. A user opens by Username. An item of any
        /// other type, or a null item, matches no branch, so the task completes without navigating.
        /// </summary>
        private async Task ShowModuleItemDetails(CancellationToken ct, object item)
        {
            if (item is StoryWithCategory)
            {
                await this.Activities().ShowStory(ct, ((StoryWithCategory)item).Story);
            }
            else if (item is UserData)
            {
                var userData = (UserData)item;
                await this.Activities().ShowProfile(ct, userData.Username);
            }
            else if (item is ReadingListData)
            {
                await this.Activities().ShowReadingListDetails(ct, (ReadingListData)item);
            }
        }

        /// <summary>
        /// Opens the screen behind the module as a whole, reading the part of Module.Data that
        /// matches the type. Types with no case here, such as StoriesTop or Unknown, fall through
        /// and do nothing.
        /// </summary>
        private async Task ShowModuleDetails(CancellationToken ct)
        {
            switch (Module.Type)
            {
                    case ModuleDataType.HubRecommended:
                    case ModuleDataType.HubsFollowedByFollowedHub:
                    case ModuleDataType.ListsByFollowedHub:
                    case ModuleDataType.StoriesByFollowedHub:
                    case ModuleDataType.StoriesByPromotedUser:
                    case ModuleDataType.StoriesRecentlyVotedByFollowedHubs:
                    case ModuleDataType.HubTrending:
                    // Opens the profile by the user's Name, whereas the header shows SafeFullName.
                    // For these seven types Module.Data.User must be set.
                    await this.Activities().ShowProfile(ct, Module.Data.User.Name);
                    break;
                case ModuleDataType.ListCurated:
                case ModuleDataType.ListPromoted:
                case ModuleDataType.ListTrending:
                    // The list object itself is passed, so Module.Data.List must be populated for
                    // all three list types.
                    await this.Activities().ShowReadingListDetails(ct, Module.Data.List);
                    break;
                case ModuleDataType.StoriesRecentlyRead:
                    await this.Activities().ShowLibrary(ct);
                    break;
                case ModuleDataType.StoriesByRecentVote:
                    await this.Activities().ShowStory(ct, Module.Data.Story);
                    break;
                case ModuleDataType.TagTop:
                case ModuleDataType.TagRecommended:
                case ModuleDataType.TagTrending:
                    // A tag module opens a discover category built from the tag's name alone; no
                    // existing Category instance is looked up.
                    await this.Activities().ShowDiscoverCategory(ct, new Category(Module.Data.Tag.Name));
                    break;
            }
        }
        
        /// <summary>
        /// Builds the header text and image for Module.Type. The method contains no await, so its
        /// task is already complete when it is returned. All three strings start empty, so a type
        /// with no case gets empty text and an image URL. Several types never set an image and keep
        /// an empty URL.
        /// </summary>
        private async Task<ModuleHeaderInformation> GetModuleHeaderInformation(CancellationToken ct)
        {
            string moduleTitle = "", moduleSubtitle = "", moduleImageUrl = "";

            switch (Module.Type)
            {
                case ModuleDataType.Unknown:
                    moduleTitle = this.Resources().GetString(null, "Module_Unknown_Title");
                    moduleSubtitle = this.Resources().GetString(null, "Module_Unknown_Subtitle");
                    break;
                case ModuleDataType.HubRecommended:
                    // TitleFormat keys are format strings that take a single argument, inserted
                    // with invariant culture. For example, with SafeFullName "Ana" and a format of
                    // "Picked by {0}", the title becomes "Picked by Ana".
                    moduleTitle =
                        this.Resources()
                            .GetString(null, "Module_HubRecommended_TitleFormat")
                            .InvariantCultureFormat(Module.Data.User.SafeFullName);
                    moduleSubtitle =
                        this.Resources().GetString(null, "Module_HubRecommended_Subtitle");
                    moduleImageUrl = Module.Data.User.Avatar;
                    break;
                case ModuleDataType.HubsFollowedByFollowedHub:
                    moduleTitle =
                        this.Resources()
                            .GetString(null, "Module_HubsFollowedByFollowedHub_TitleFormat")
                            .InvariantCultureFormat(Module.Data.User.SafeFullName);
                    moduleSubtitle =
                        this.Resources().GetString(null, "Module_HubsFollowedByFollowedHub_Subtitle");
                    moduleImageUrl = Module.Data.User.Avatar;
                    break;
                // Both title and subtitle are formatted here. The title takes the list name, while
                // the subtitle and avatar come from the list's owner, so List.User must be
                // present.
                case ModuleDataType.ListCurated:
                    moduleTitle =
                        this.Resources()
                            .GetString(null, "Module_ListCurated_TitleFormat")
                            .InvariantCultureFormat(Module.Data.List.Name);
                    moduleSubtitle =
                        this.Resources()
                            .GetString(null, "Module_ListCurated_SubtitleFormat")
                            .InvariantCultureFormat(Module.Data.List.User.SafeFullName);
                    moduleImageUrl = Module.Data.List.User.Avatar;
                    break;
                case ModuleDataType.ListsByFollowedHub:
                    moduleTitle =
                        this.Resources()
                            .GetString(null, "Module_ListsByFollowedHub_TitleFormat")
                            .InvariantCultureFormat(Module.Data.User.SafeFullName);
                    moduleSubtitle = this.Resources().GetString(null, "Module_ListsByFollowedHub_Subtitle");
                    moduleImageUrl = Module.Data.User.Avatar;
                    break;
                case ModuleDataType.StoriesByFollowedHub:
                    moduleTitle =
                        this.Resources()
                            .GetString(null, "Module_StoriesByFollowedHub_TitleFormat")
                            .InvariantCultureFormat(Module.Data.User.SafeFullName);
                    moduleSubtitle =
                        this.Resources().GetString(null, "Module_StoriesByFollowedHub_Subtitle");
                    moduleImageUrl = Module.Data.User.Avatar;
                    break;
                case ModuleDataType.StoriesByPromotedUser:
                    moduleTitle =
                        this.Resources()
                            .GetString(null, "Module_StoriesByPromotedUser_TitleFormat")
                            .InvariantCultureFormat(Module.Data.User.SafeFullName);
                    moduleSubtitle =
                        this.Resources().GetString(null, "Module_StoriesByPromotedUser_Subtitle");
                    moduleImageUrl = Module.Data.User.Avatar;
                    break;
                // Personal modules such as recently read use fixed resource text and no image,
                // because there is no user, list or tag to name.
                case ModuleDataType.StoriesRecentlyRead:
                    moduleTitle = this.Resources().GetString(null, "Module_StoriesRecentlyRead_Title");
                    moduleSubtitle =
                        this.Resources().GetString(null, "Module_StoriesRecentlyRead_Subtitle");
                    break;
                case ModuleDataType.StoriesRecentlyVotedByFollowedHubs:
                    moduleTitle =
                        this.Resources()
                            .GetString(null, "Module_StoriesRecentlyVotedByFollowedHubs_TitleFormat")
                            .InvariantCultureFormat(Module.Data.User.SafeFullName);
                    moduleSubtitle =
                        this.Resources()
                            .GetString(null, "Module_StoriesRecentlyVotedByFollowedHubs_Subtitle");
                    moduleImageUrl = Module.Data.User.Avatar;
                    break;
                case ModuleDataType.StoriesRecommended:
                    moduleTitle = this.Resources().GetString(null, "Module_StoriesRecommended_Title");
                    moduleSubtitle =
                        this.Resources().GetString(null, "Module_StoriesRecommended_Subtitle");
                    break;
                case ModuleDataType.ListPromoted:
                    // Unlike ListCurated and ListTrending, the promoted-list title takes the
                    // owner's name rather than the list's name.
                    moduleTitle =
                        this.Resources()
                            .GetString(null, "Module_ListPromoted_TitleFormat")
                            .InvariantCultureFormat(Module.Data.List.User.SafeFullName);
                    moduleSubtitle = this.Resources().GetString(null, "Module_ListPromoted_Subtitle");
                    moduleImageUrl = Module.Data.List.User.Avatar;
                    break;
                case ModuleDataType.StoriesTop:
                    moduleTitle = this.Resources().GetString(null, "Module_StoriesTop_Title");
                    moduleSubtitle = this.Resources().GetString(null, "Module_StoriesTop_Subtitle");
                    break;
                // Tag modules insert the tag name into the title and never set an image URL.
                case ModuleDataType.TagTop:
                    moduleTitle =
                        this.Resources()
                            .GetString(null, "Module_TagTop_TitleFormat")
                            .InvariantCultureFormat(Module.Data.Tag.Name);
                    moduleSubtitle =
                        this.Resources().GetString(null, "Module_TagTop_Subtitle");
                    break;
                case ModuleDataType.StoriesRecentlyUpdated:
                    moduleTitle = this.Resources().GetString(null, "Module_StoriesRecentlyUpdated_Title");
                    moduleSubtitle =
                        this.Resources().GetString(null, "Module_StoriesRecentlyUpdated_Subtitle");
                    break;
                case ModuleDataType.HubTrending:
                    moduleTitle =
                        this.Resources()
                            .GetString(null, "Module_HubTrending_TitleFormat")
                            .InvariantCultureFormat(Module.Data.User.SafeFullName);
                    moduleSubtitle =
                        this.Resources().GetString(null, "Module_HubTrending_Subtitle");
                    moduleImageUrl = Module.Data.User.Avatar;
                    break;
                case ModuleDataType.ListTrending:
                    moduleTitle =
                        this.Resources()
                            .GetString(null, "Module_ListTrending_TitleFormat")
                            .InvariantCultureFormat(Module.Data.List.Name);
                    moduleSubtitle =
                        this.Resources().GetString(null, "Module_ListTrending_Subtitle");
                    moduleImageUrl = Module.Data.List.User.Avatar;
                    break;
                case ModuleDataType.TagRecommended:
                    moduleTitle =
                        this.Resources()
                            .GetString(null, "Module_TagRecommended_TitleFormat")
                            .InvariantCultureFormat(Module.Data.Tag.Name);
                    moduleSubtitle =
                        this.Resources().GetString(null, "Module_TagRecommended_Subtitle");
                    break;
                case ModuleDataType.TagTrending:
                    moduleTitle =
                        this.Resources()
                            .GetString(null, "Module_TagTrending_TitleFormat")
                            .InvariantCultureFormat(Module.Data.Tag.Name);
                    moduleSubtitle =
                        this.Resources().GetString(null, "Module_TagTrending_Subtitle");
                    break;
                case ModuleDataType.HubTop:
                    moduleTitle =
                        this.Resources()
                            .GetString(null, "Module_HubTop_TitleFormat")
                            .InvariantCultureFormat(Module.Data.User.SafeFullName);
                    moduleSubtitle = this.Resources().GetString(null, "Module_HubTop_Subtitle");
                    moduleImageUrl = Module.Data.User.Avatar;
                    break;
                // The title is formatted from the voted story's title, so Module.Data.Story must
                // be set; no image is shown.
                case ModuleDataType.StoriesByRecentVote:
                    moduleTitle =
                        this.Resources()
                            .GetString(null, "Module_StoriesByRecentVote_TitleFormat")
                            .InvariantCultureFormat(Module.Data.Story.Title);
                    moduleSubtitle =
                        this.Resources().GetString(null, "Module_StoriesByRecentVote_Subtitle");
                    break;
            }

            // Any string left untouched by the switch is passed as an empty string, never null.
            return new ModuleHeaderInformation(moduleTitle, moduleSubtitle, moduleImageUrl);
        }

        /// <summary>
        /// Later pages come from the Discover service, using the URL the base class supplies.
        /// </summary>
        protected override Task<ModuleItemsData> GetNextPage(CancellationToken ct, string url)
        {
            return this.BusinessServices().Discover.GetHomeModuleItemsByUrl(ct, url);
        }

        /// <summary>
        /// Returns the items already carried in the module data, with no request. The method has no
        /// await, so it finishes immediately.
        /// </summary>
        protected override async Task<ModuleItemsData> GetInitialPage(CancellationToken ct)
        {
            return Module.Data.Items;
        }
        /// <summary>
        /// The category list is fetched from the Discover service on every page, including the
        /// first. It is passed to GetAllItems, which builds the object array from the page.
        /// isInitialPage is not used.
        /// </summary>
        protected override async Task<object[]> GetItemsFromPage(CancellationToken ct, ModuleItemsData pagedContent,
                                                                 bool isInitialPage)
        {
            Category[] categories = await this.BusinessServices().Discover.GetCategories(ct);
            return pagedContent.GetAllItems(categories);
        }

        /// <summary>
        /// Selects the values Equals compares: only Module, matching what GetHashCode hashes.
        /// </summary>
        private static readonly Func<HomeModuleViewModel, System.Collections.Generic.IEnumerable<object>> Fields =
            obj => new object[]{obj.Module};
        /// <summary>
        /// Two view models built from the same Module produce the same hash, which keeps hashing
        /// consistent with Equals. A null Module hashes to 0.
        /// </summary>
        public override int GetHashCode()
        {
            return Module?.GetHashCode() ?? 0;
        }
        /// <summary>
        /// Delegates to the equality helper with the Fields selector, so comparison rests on the
        /// Module value alone.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this.Equality().Equal(obj, Fields);
        }
    }
}
