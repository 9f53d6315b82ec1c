/*
 * Holds shared presentation-layer settings: a search-input throttle interval, page size, two
 * back-button override priorities, a layout width break point, library sort choices, root pages
 * left out of one menu, and feed item types left out of notifications.
 */
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using Solridex.Presentation.Presenters;

namespace Solridex.Presentation
{
    using System;
    using System.Collections.Generic;

    public static class PresentationConstants
    {
        /// <summary>
        /// Search terms are held back for 800 milliseconds before being acted on.
        /// </summary>
        public static readonly TimeSpan SearchTermThrottle = TimeSpan.FromMilliseconds(800);

        public const int DefaultItemsPerPage = 10;

        public const int LowPriorityBackButtonOverride = 100;

        public const int HighPriorityBackButtonOverride = 0;

        public const int PageStateBreakPoint = 550;

        public static readonly SortCategory[] LibrarySortCategories = new[]
        {
            SortCategory.Title,
            SortCategory.Writer,
            SortCategory.RecentlyRead,
            SortCategory.RecentlyUpdated
        };

        public static readonly RootPage[] BigPageStateMenuExcluded =
        {
            RootPage.Authentication, 
            RootPage.GetStarted
        };

        /// <summary>
        /// A hash set keeps membership checks fast when feed items are filtered.
        /// </summary>
        public static readonly HashSet<FeedDataType> ExcludedNotificationItemTypes = new HashSet<FeedDataType>
        {
            FeedDataType.ForumPost,
            FeedDataType.Mention,
            FeedDataType.Placeholder,
            FeedDataType.Dedicate, 
            FeedDataType.FollowerApproved,
            FeedDataType.Library
        };

        /// <summary>
        /// Each format takes one argument, so the argument "Foo" yields the resource key
        /// "License_Foo_Title", and likewise "License_Foo_Description" below.
        /// </summary>
        public const string LicenseTitleResourceFormat = "License_{0}_Title";
        public const string LicenseDescriptionResourceFormat = "License_{0}_Description";
    }
} 
