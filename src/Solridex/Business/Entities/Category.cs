using System;
using System.Collections.Generic;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Entities
{
    /// <summary>
    /// What the Discover screen shows: the home (root) category, a business category (by id) or
    /// a tag (by name, no id). Group is BusinessConstants.BusinessCategories or TagCategories.
    /// </summary>
    [Bindable]
    [Immutable]
    public class Category
    {
        /// <summary>
        /// The home category, first in the category picker.
        /// </summary>
        public static readonly Category RootCategory = new Category(string.Empty, BusinessConstants.BusinessCategories, BusinessConstants.RootCategoryName, BusinessConstants.RootCategoryName, null);

        /// <summary>
        /// A tag: discover sections are looked up by its name.
        /// </summary>
        public Category(string name)
            : this(null, BusinessConstants.TagCategories, name, name, null)
        {
        }

        /// <summary>
        /// A business category known by id.
        /// </summary>
        public Category(string id, string name, string displayName)
            : this(id, BusinessConstants.BusinessCategories, name, displayName, name, null)
        {
        }

        public Category(string id, string group, string name, string nameEnglish, string[] roles)
            : this(id, group, name, name, nameEnglish, roles)
        {
        }

        private Category(string id, string group, string name, string displayName, string nameEnglish, string[] roles)
        {
            this.Id = id;
            this.Group = group;
            this.Name = name;
            this.DisplayName = displayName;
            this.NameEnglish = nameEnglish;
            this.Roles = roles;
        }

        /// <summary>
        /// The category id; null for a tag.
        /// </summary>
        public string Id { get; }

        public string Group { get; }

        public string Name { get; }

        /// <summary>
        /// The name shown to the user.
        /// </summary>
        public string DisplayName { get; }

        public string NameEnglish { get; }

        public string[] Roles { get; }
    }
}
