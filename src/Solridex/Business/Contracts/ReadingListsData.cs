/*
 * Reads one page of reading lists with a total and a nextUrl, inheriting the error fields of
 * ResponseBase.
 */
using System;
using System.Collections.Generic;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
    [Bindable]
    [Immutable]
    [InternalsWriteableFrom("Solridex.Support.Serialization")]
    public partial class ReadingListsData : ResponseBase
    {
        [JsonProperty("lists")]
        public ReadingListData[] Lists { get; internal set; }

        [JsonProperty("total")]
        public int Total { get; internal set; }

        [JsonProperty("nextUrl")]
        public string NextUrl { get; internal set; }

        /// <summary>
        /// Equals and GetHashCode both use this selector, so they stay consistent. How the Lists
        /// array itself is compared is left to the Equality helper.
        /// </summary>
        private static readonly Func<ReadingListsData, IEnumerable<object>> Fields = obj => new object[] 
        {
            obj.Lists, obj.Total, obj.NextUrl
        };

        public override bool Equals(object obj)
        {
            return this.Equality().Equal(obj, Fields);
        }

        public override int GetHashCode()
        {
            return this.Equality().GetHashCode(Fields);
        }
    }
}
