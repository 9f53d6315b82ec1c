using System.IO;

namespace velneNex.Umbrella.Patterns.Serialization
{
	/// <summary>
	/// Turns objects into streams and back (JSON, XML… depending on the implementation).
	/// </summary>
	public interface ISerializer
	{
		/// <summary>
		/// Writes <paramref name="instance"/> to a new stream, positioned at its start; the caller
		/// disposes it.
		/// </summary>
		Stream Serialize<T>(T instance);

		/// <summary>
		/// Reads a <typeparamref name="T"/> from <paramref name="stream"/>.
		/// </summary>
		T Deserialize<T>(Stream stream);
	}
}
