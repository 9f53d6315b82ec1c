/*
 * Reads an entire stream as text and returns it as the result; disposing the StreamReader also
 * closes the stream it was given, so the caller can't reuse that stream.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;
using ApplicationFramework.Serialization;

namespace Solridex.Client.Serialization
{
    [SuppressMessage("velnenex.Usage", "NV0014",
        Justification = "False-positive, to remove")]
    public class HelloWorldDeserializer : IDeserializer<string>
    {
        public string Deserialize(Stream stream)
        {
            using (var sreader = new StreamReader(stream))
            {
                return sreader.ReadToEnd();
            }
        }
    }
}
