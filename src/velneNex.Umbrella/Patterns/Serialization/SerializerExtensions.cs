using System;
using System.IO;

namespace velneNex.Umbrella.Patterns.Serialization
{
	public static class SerializerExtensions
	{
		/// <summary>
		/// Reads a <typeparamref name="T"/> from the bytes of a JSON document (for instance a file
		/// read whole).
		/// </summary>
		public static T DeserializeFromJsonBytes<T>(this ISerializer serializer, byte[] json)
		{
			if (serializer == null)
			{
				throw new ArgumentNullException("serializer");
			}

			if (json == null)
			{
				throw new ArgumentNullException("json");
			}

			using (var stream = new MemoryStream(json, false))
			{
				return serializer.Deserialize<T>(stream);
			}
		}
	}
}
