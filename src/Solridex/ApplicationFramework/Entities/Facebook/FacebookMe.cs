/*
 * JSON-mapped profile read from the lowercase keys id, name, email and birthday; the birthday
 * stays a raw string.
 */
using Newtonsoft.Json;
using velneNex.Umbrella;

namespace ApplicationFramework.Entities.Facebook
{
	public class FacebookMe
	{
		[JsonProperty("id")]
		public string Id { get; set; }

		[JsonProperty("name")]
		public string Name { get; set; }

		[JsonProperty("email")]
		public string Email { get; set; }
		
		[JsonProperty("birthday")]
		public string Birthday { get; set; }
	}
}
