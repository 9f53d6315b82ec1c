/*
 * Converts objects to and from JSON text with Json.NET; every call in either direction, across all
 * instances, runs under one static lock and is timed by Performance.Measure.
 */
using System.IO;
using System.Text;
using ApplicationFramework.Extensions;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Patterns.Serialization;
using velneNex.Umbrella.Services.Diagnostics;
using Newtonsoft.Json;

namespace ApplicationFramework.Serialization
{
	public sealed class JSonSerializer : ISerializer
	{
		private static readonly object _lock = new object();

		[System.Diagnostics.CodeAnalysis.SuppressMessage("velnenex.Usage", "NV0106", Justification = "JSon.NET Thread Safety workaround")]
		T ISerializer.Deserialize<T>(Stream stream)
		{
			using (Performance.Measure("JSonSerializer.Deserialize"))
			{
				lock (_lock)
				{
					// The whole stream is read into a string while the lock is held, so a slow
					// stream also holds up other callers.
					var json = stream.ReadToEnd();
					using (Performance.Measure("JSonSerializer.Deserialize.Inner"))
					{
						return JsonConvert.DeserializeObject<T>(json);
					}
				}
			}
		}

		[System.Diagnostics.CodeAnalysis.SuppressMessage("velnenex.Usage", "NV0106", Justification = "JSon.NET Thread Safety workaround")]
		Stream ISerializer.Serialize<T>(T instance)
		{
			using (Performance.Measure("JSonSerializer.Deserialize"))
			{
				lock (_lock)
				{
					using (Performance.Measure("JSonSerializer.Serialize.Inner"))
					{
						var json = JsonConvert.SerializeObject(instance, Formatting.None);
						// The JSON is encoded as UTF-8 into a new MemoryStream, which starts at
						// position 0 and is ready to read.
						return new MemoryStream(Encoding.UTF8.GetBytes(json));
					}
				}
			}
		}
	}
}
