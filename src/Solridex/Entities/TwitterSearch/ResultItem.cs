/*
 * Json.NET maps the snake_case keys onto these properties; Text has no attribute, so it binds by
 * its own name, which Json.NET matches case-insensitively.
 */
using Newtonsoft.Json;
using System;

namespace Solridex.Entities.TwitterSearch
{
    public class ResultItem
    {
        [JsonProperty("created_at")]
        public DateTime CreatedAt { get; set; }

        [JsonProperty("from_user")]
        public string User { get; set; }

        [JsonProperty("iso_language_code")]
        public string Language { get; set; }

        [JsonProperty("profile_image_url")]
        public string ImageUrl { get; set; }

        public string Text { get; set; }
    }
}
