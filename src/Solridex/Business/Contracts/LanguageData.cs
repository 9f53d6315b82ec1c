/*
 * Describes a language read from JSON, with ids, display names, a locale and a translated flag.
 */
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
    [Bindable]
    [Immutable]
    [InternalsWriteableFrom("Solridex.Support.Serialization")]
    public partial class LanguageData
    {
        [JsonProperty("id")]
        public string Id { get; internal set; }

        [JsonProperty("name")]
        public string Name { get; internal set; }

        /// <summary>
        /// Maps the JSON key translated, and a missing key reads as false.
        /// </summary>
        [JsonProperty("translated")]
        public bool IsTranslated { get; internal set; }

        [JsonProperty("locale")]
        public string Locale { get; internal set; }

        [JsonProperty("code")]
        public string Code { get; internal set; }

        [JsonProperty("nameEnglish")]
        public string NameEnglish { get; internal set; }

        /// <summary>
        /// IsTranslated and Locale are left out, so two instances that differ only in those compare
        /// equal and hash alike.
        /// </summary>
        private static readonly Func<LanguageData, IEnumerable<object>> Fields = obj => new object[]
        {
            obj.Id, obj.Name, obj.Code, obj.NameEnglish
        };

        /// <summary>
        /// Uses the same Fields selector as GetHashCode, so objects that compare equal also get
        /// equal hashes.
        /// </summary>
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
