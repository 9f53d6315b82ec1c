/*
 * Holds one quick-search hit (its type, label, value, document type and image) with value equality
 * over all five fields, so two instances with the same data compare and hash alike.
 */
using System;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using Solridex.Business.Entities;

namespace Solridex.Presentation.Content.Search
{
    public class QuickSearchResultViewModel : ViewModelBase
    {
        /// <summary>
        /// Leaves every property at its default, so callers are expected to set them afterwards.
        /// </summary>
        public QuickSearchResultViewModel()
        {
        }

        public QuickSearchResultViewModel(QuickSearchResultType searchType, string label, string value, string documentType, string image)
        {
            SearchType = searchType;
            Label = label;
            Value = value;
            DocumentType = documentType;
            Image = image;
        }

        public string Label { get; set; }

        public string Value { get; set; }

        public string DocumentType { get; set; }

        public string Image { get; set; }

        public QuickSearchResultType SearchType { get; set; }

        /// <summary>
        /// Equals and GetHashCode both use this one list, which keeps equal objects hashing
        /// equally. Any property added to identity must be listed here.
        /// </summary>
        private static readonly Func<QuickSearchResultViewModel, object[]> Fields = obj => new object[]
        {
            obj.SearchType,
            obj.Label,
            obj.Value,
            obj.DocumentType,
            obj.Image
        };

        public override int GetHashCode()
        {
            return this.Equality().GetHashCode(Fields);
        }

        public override bool Equals(object obj)
        {
            return this.Equality().Equal(obj, Fields);
        }
    }
}
