using System;
using System.Linq;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using velneNex.Umbrella.Extensions;

namespace Solridex.Business.Extensions
{
    public static class ModuleItemsDataExtensions
    {
        /// <summary>
        /// Combines all items into one array.
        /// </summary>
        /// <param name="categories">Arranged list of categories returned from GetCategories service call.</param>
        /// <returns>The combined list of items.</returns>
        public static object[] GetAllItems(this ModuleItemsData moduleItems, Category[] categories)
        {
            var lists = moduleItems.ReadingLists ?? new object[0];
            var users = moduleItems.Users ?? new object[0];

            return
                lists
                    .Concat(users)
                    .Concat(moduleItems.Stories?.Select(s => new StoryWithCategory(s, categories.FirstOrDefault(c => c.Id.Equals(s.Category.ToStringInvariant()))?.Name)).Cast<object>().ToArray() ?? new object[0])
                    .ToArray();
        }
    }
}
