/*
 * Deserializes JSON into T with Json.NET and returns default(T) instead of throwing when parsing
 * fails.
 */
using System;
using System.Diagnostics;
using System.IO;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Services.Diagnostics;
using Newtonsoft.Json;

namespace ApplicationFramework.Serialization
{
	public class ReflectionDeserializer<T>
		: IDeserializer<T>
	{
		private static readonly object _lock = new object();

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "This serializer should not be use in production.")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("velnenex.Usage", "NV0106", Justification = "JSon.NET Thread Safety workaround")]
		public T Deserialize(Stream stream)
		{
			using (Performance.Measure("ReflectionDeserializer.Inclusive"))
			{
				// The read happens before the try and outside the lock, so stream errors still
				// propagate and only parsing is serialized.
				var json = stream.ReadToEnd();
				try
				{
					lock (_lock)
					{
						var sw = Stopwatch.StartNew();
						using (Performance.Measure("ReflectionDeserializer.Inner"))
						{
							return JsonConvert.DeserializeObject<T>(json);
						}
					}
				}
				catch (Exception)
				{
					// On failure it breaks into an attached debugger, then returns default(T), for
					// example null for a reference type or 0 for int.
					if (Debugger.IsAttached)
					{
						Debugger.Break();
					}

					return default(T);
				}
			}
		}

	}
}
