/*
 * Reads and writes any type T as XML with an XmlSerializer, building a new serializer for
 * typeof(T) on each call.
 */
using System.IO;
using velneNex.Umbrella.Patterns.Serialization;
using System.Xml.Serialization;
using velneNex.Umbrella.Services.Diagnostics;

namespace ApplicationFramework.Serialization
{
	public sealed class XmlReflectionSerializer : ISerializer
	{
		T ISerializer.Deserialize<T>(Stream stream)
		{
			// Performance/profiling measurement
			using (Performance.Measure("Deserialize." + typeof (T).FullName))
			{
				var serializer = new XmlSerializer(typeof (T));
				return (T) serializer.Deserialize(stream);
			}
		}

		Stream ISerializer.Serialize<T>(T instance)
		{
			var stream = new MemoryStream();

			var serializer = new XmlSerializer(typeof (T));
			serializer.Serialize(stream, instance);
			// Rewinds the stream so the caller reads the XML from its start rather than from its
			// end.
			stream.Position = 0;

            return stream;
		}

    }
}
