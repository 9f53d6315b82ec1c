using System;
using velneNex.Umbrella.Extensions;
using Umbrella.Web.Serialization.Json;

namespace Solridex.Business.Contracts
{
	// Disable serialization here, we don't use it as is and should never.
#pragma warning disable CS0693 // Same type parameter as in outer type
	/// <summary>
	/// A custom type serializer for the ArrayResponseData class.
	/// </summary>
	public class ArrayResponseDataSerializer<TResponse, TData> : ICustomTypeSerializer<TResponse>
		where TResponse : ArrayResponseData<TData>, new()
		where TData : class
	{
		/// <summary>
		/// Deserializes the specified <see cref="JsonReader" />.
		/// </summary>
		/// <param name="reader">The reader.</param>
		/// <param name="firstChar">The first character.</param>
		/// <param name="overChar">The overflow character.</param>
		/// <param name="staticSerializerProvider">serializer provider.</param>
		/// <returns>
		/// The corresponding instance (or array of instances).
		/// </returns>
		public TResponse Read(JsonReader reader, char firstChar, out char? overChar, IStaticSerializerProvider staticSerializerProvider)
		{
			// Cleared up front so every path leaves the out parameter assigned, including the one
			// that throws.
			overChar = null;
			// Only the first character decides the shape: a JSON array is a successful list of
			// items.
			if (firstChar == '[')
			{
				// The array is read with the provider's serializer for TData[], then wrapped in a
				// new TResponse. The "as" cast yields null rather than throwing if that serializer
				// returns some other type.
				return ArrayResponseData<TData>.CreateFromItems<TResponse>(staticSerializerProvider.Get<TData[]>().Deserialize(reader, firstChar, out overChar) as TData[]);
			}

			// A JSON object in place of the array is read as an error reply, so callers get a
			// TResponse carrying the error instead of an exception.
			if (firstChar == '{')
			{
				// Unlike the array branch, this cast throws if the provider returns anything other
				// than ErrorResponseData.
				return ArrayResponseData<TData>.CreateFromError<TResponse>((ErrorResponseData)staticSerializerProvider.Get<ErrorResponseData>().Deserialize(reader, firstChar, out overChar));
			}

			// Any other first character, such as a bare string, number or null literal, is
			// rejected; nothing is consumed beyond the first character.
			throw new ArgumentException("Cannot deserialize current input as {0}".InvariantCultureFormat(typeof(TResponse)));
		}

		/// <summary>
		/// These types are only ever read from replies, so writing is refused outright.
		/// </summary>
		public void Write(JsonWriter writer, TResponse value, IStaticSerializerProvider staticSerializerProvider)
		{
			// Throws on every call, so these response types cannot be serialized back to JSON.
			throw new System.NotSupportedException();
		}
	}
#pragma warning restore CS0693 // Same type parameter as in outer type

	/// <summary>
	/// A static serializer to deserialize ArrayResponseData of String as string[].
	/// </summary>
	/// <seealso cref="Solridex.Business.Contracts.ArrayResponseDataSerializer{StringArrayResponseData, String}" />
	[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("velnenex.Usage", "NV0067", Justification = "Simple typed version of base class with no extra member declaration")]
	public class StringArrayResponseDataSerializer : ArrayResponseDataSerializer<StringArrayResponseData, string>
	{
	}

	/// <summary>
	/// A static serializer to deserialize ArrayResponseData of CategoryData as CategoryData[].
	/// </summary>
	/// <seealso cref="Solridex.Business.Contracts.ArrayResponseDataSerializer{CategoryArrayResponseData, CategoryData}" />
	[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("velnenex.Usage", "NV0067", Justification = "Simple typed version of base class with no extra member declaration")]
	public class CategoryArrayResponseDataSerializer : ArrayResponseDataSerializer<CategoryArrayResponseData, CategoryData>
	{
	}

	/// <summary>
	/// A static serializer to deserialize ArrayResponseData of DiscoverSectionData as DiscoverSectionData[].
	/// </summary>
	/// <seealso cref="Solridex.Business.Contracts.ArrayResponseDataSerializer{DiscoverSectionArrayResponseData, DiscoverSectionData}" />
	[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("velnenex.Usage", "NV0067", Justification = "Simple typed version of base class with no extra member declaration")]
	public class DiscoverSectionArrayResponseDataSerializer : ArrayResponseDataSerializer<DiscoverSectionArrayResponseData, DiscoverSectionData>
	{
	}

	/// <summary>
	/// A static serializer to deserialize ArrayResponseData of LanguageData as LanguageData[].
	/// </summary>
	/// <seealso cref="Solridex.Business.Contracts.ArrayResponseDataSerializer{LanguageArrayResponseData, LanguageData}" />
	[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("velnenex.Usage", "NV0067", Justification = "Simple typed version of base class with no extra member declaration")]
	public class LanguageArrayResponseDataSerializer : ArrayResponseDataSerializer<LanguageArrayResponseData, LanguageData>
	{
	}

	/// <summary>
	/// A static serializer to deserialize ArrayResponseData of AutoCompleteSearchData.
	/// </summary>
	/// <seealso cref="Solridex.Business.Contracts.ArrayResponseDataSerializer{AutoCompleteSearchArrayResponseData, AutoCompleteSearchData}" />
	[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("velnenex.Usage", "NV0067", Justification = "Simple typed version of base class with no extra member declaration")]
	public class AutoCompleteSearchArrayResponseDataSerializer : ArrayResponseDataSerializer<AutoCompleteSearchArrayResponseData, AutoCompleteSearchData>
	{
	}

	/// <summary>
	/// A static serializer to deserialize ArrayResponseData of StoryData.
	/// </summary>
	/// <seealso cref="Solridex.Business.Contracts.ArrayResponseDataSerializer{StoryArrayResponseData, StoryData}" />
	[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("velnenex.Usage", "NV0067", Justification = "Simple typed version of base class with no extra member declaration")]
	public class StoryArrayResponseDataSerializer : ArrayResponseDataSerializer<StoryArrayResponseData, StoryData>
	{
	}

	/// <summary>
	/// A static serializer to deserialize ArrayResponseData of UserData.
	/// </summary>
	/// <seealso cref="Solridex.Business.Contracts.ArrayResponseDataSerializer{UserArrayResponseData, UserData}" />
	[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("velnenex.Usage", "NV0067", Justification = "Simple typed version of base class with no extra member declaration")]
	public class UserArrayResponseDataSerializer : ArrayResponseDataSerializer<UserArrayResponseData, UserData>
	{
	}

}
