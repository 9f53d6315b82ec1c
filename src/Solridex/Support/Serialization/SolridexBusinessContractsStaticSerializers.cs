/*
 * Adapts contract types to the JSON library's static-serializer interface, so the rest of the
 * serialization code can read and write them in one way. Two response-data types get wrappers that
 * pass every call to a type-specific ICustomTypeSerializer, along with the shared provider taken
 * from JsonStaticSerializer.Instance. Two enums, ModuleDataType and FeedDataType, are written as
 * their member names. They are read back through converter classes that each hold a forward name
 * table and a case-insensitive reverse table that also accepts digit strings. Each enum has a
 * plain and a nullable serializer, and every serializer is reached through a lazily created static
 * Instance.
 */
using Umbrella.Web.Serialization.Json;

namespace Solridex.Support.Serialization
{
	/// <summary>
	/// Wraps StoryArrayResponseDataSerializer behind the static-serializer interface. It holds no
	/// JSON logic of its own: every read and write goes to the inner serializer with the shared
	/// provider attached.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
	internal sealed class SolridexBusinessContracts_StoryArrayResponseDataSerializer_CustomSerializer :
		 global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.StoryArrayResponseData>
	{
		/// <summary>
		/// Cached singleton; stays null until the first read of Instance that constructs
		/// successfully.
		/// </summary>
		private static global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.StoryArrayResponseData> _instance;
		internal static global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.StoryArrayResponseData> Instance
		{
			// Builds the wrapper only while the cache is null. If the constructor throws, nothing
			// is stored, so a later read of Instance tries construction again.
			get { return _instance ?? (_instance = new SolridexBusinessContracts_StoryArrayResponseDataSerializer_CustomSerializer()); }
		}
		
		/// <summary>
		/// Provider passed to every Read and Write call so the inner serializer can look up
		/// serializers for the values it contains. It is set once in the constructor and is never
		/// null once construction has returned.
		/// </summary>
		private global::Umbrella.Web.Serialization.Json.IStaticSerializerProvider _staticSerializers;
		/// <summary>
		/// The type-specific serializer that produces and consumes the JSON; this class only
		/// delegates to it.
		/// </summary>
		private global::Umbrella.Web.Serialization.Json.ICustomTypeSerializer<global::Solridex.Business.Contracts.StoryArrayResponseData> _serializer;
		
		private SolridexBusinessContracts_StoryArrayResponseDataSerializer_CustomSerializer()
		{
			_serializer = new global::Solridex.Business.Contracts.StoryArrayResponseDataSerializer();
			// The provider is read when the wrapper is built. Instance must therefore not be
			// touched before JsonStaticSerializer.Instance is available, and the reference
			// captured here is the one used for the wrapper's whole lifetime.
			_staticSerializers = global::Solridex.Support.Serialization.JsonStaticSerializer.Instance;
			// Fails at construction with InvalidOperationException rather than keeping a null
			// provider that every later Read or Write would receive.
			if (_staticSerializers == null)
			{
			  throw new global::System.InvalidOperationException("Static serializers are not initialized. You must use Solridex.Support.Serialization.JsonStaticSerializer for custom deserialization.");
			}
		}

		/// <summary>
		/// Untyped entry point. The cast means a value of any unrelated runtime type throws
		/// InvalidCastException before the inner serializer is reached.
		/// </summary>
		void global::Umbrella.Web.Serialization.Json.IStaticSerializer.Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, object value)
		{
			_serializer.Write(writer, (global::Solridex.Business.Contracts.StoryArrayResponseData)value, _staticSerializers);
		}

		/// <summary>
		/// Typed entry point; same delegation as the untyped overload, without the cast.
		/// </summary>
		void global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.StoryArrayResponseData>.Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, global::Solridex.Business.Contracts.StoryArrayResponseData value)
		{
			_serializer.Write(writer, value, _staticSerializers);
		}

		/// <summary>
		/// Returns the inner result as object. The caller's firstChar goes in unchanged, and the
		/// overChar set by Read is handed straight back to the caller.
		/// </summary>
		object global::Umbrella.Web.Serialization.Json.IStaticSerializer.Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar)
		{
			return _serializer.Read(reader, firstChar, out overChar, _staticSerializers);
		}

		/// <summary>
		/// Typed read; identical to the untyped one apart from the declared return type.
		/// </summary>
		global::Solridex.Business.Contracts.StoryArrayResponseData global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.StoryArrayResponseData>.Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar)
		{
			return _serializer.Read(reader, firstChar, out overChar, _staticSerializers);
		}
	}

	/// <summary>
	/// Same delegating wrapper as the story version, built around UserArrayResponseDataSerializer.
	/// The lazy Instance, the provider check and the four delegating members behave the same way.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
	internal sealed class SolridexBusinessContracts_UserArrayResponseDataSerializer_CustomSerializer :
		 global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.UserArrayResponseData>
	{
		/// <summary>
		/// Cached singleton; remains null after a failed construction so the next Instance read
		/// retries.
		/// </summary>
		private static global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.UserArrayResponseData> _instance;
		internal static global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.UserArrayResponseData> Instance
		{
			get { return _instance ?? (_instance = new SolridexBusinessContracts_UserArrayResponseDataSerializer_CustomSerializer()); }
		}
		
		private global::Umbrella.Web.Serialization.Json.IStaticSerializerProvider _staticSerializers;
		private global::Umbrella.Web.Serialization.Json.ICustomTypeSerializer<global::Solridex.Business.Contracts.UserArrayResponseData> _serializer;
		
		/// <summary>
		/// Like the story wrapper, this throws if the shared provider is null, and the failed
		/// object is never cached.
		/// </summary>
		private SolridexBusinessContracts_UserArrayResponseDataSerializer_CustomSerializer()
		{
			_serializer = new global::Solridex.Business.Contracts.UserArrayResponseDataSerializer();
			_staticSerializers = global::Solridex.Support.Serialization.JsonStaticSerializer.Instance;
			if (_staticSerializers == null)
			{
			  throw new global::System.InvalidOperationException("Static serializers are not initialized. You must use Solridex.Support.Serialization.JsonStaticSerializer for custom deserialization.");
			}
		}

		/// <summary>
		/// Casts the boxed value to UserArrayResponseData; a value of another type throws
		/// InvalidCastException here.
		/// </summary>
		void global::Umbrella.Web.Serialization.Json.IStaticSerializer.Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, object value)
		{
			_serializer.Write(writer, (global::Solridex.Business.Contracts.UserArrayResponseData)value, _staticSerializers);
		}

		void global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.UserArrayResponseData>.Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, global::Solridex.Business.Contracts.UserArrayResponseData value)
		{
			_serializer.Write(writer, value, _staticSerializers);
		}

		/// <summary>
		/// Both Deserialize overloads pass the same provider to Read, so nested values resolve the
		/// same way whichever interface the caller uses.
		/// </summary>
		object global::Umbrella.Web.Serialization.Json.IStaticSerializer.Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar)
		{
			return _serializer.Read(reader, firstChar, out overChar, _staticSerializers);
		}

		global::Solridex.Business.Contracts.UserArrayResponseData global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.UserArrayResponseData>.Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar)
		{
			return _serializer.Read(reader, firstChar, out overChar, _staticSerializers);
		}
	}

	/// <summary>
	/// Maps ModuleDataType to and from strings using two fixed tables. Writing always yields the
	/// member name, while reading accepts a name in any letter case or a digit string.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
	internal static class SolridexBusinessContracts_ModuleDataType_StaticConverter
	{
		/// <summary>
		/// Nullable overload: returns null when there is no value, otherwise does the same name
		/// lookup as the plain overload.
		/// </summary>
		public static string ToString(global::System.Nullable<global::Solridex.Business.Contracts.ModuleDataType> value)
		{
			if (!value.HasValue)
			{
				return null;
			}

			// Dictionary indexer: a value with no entry, such as one cast from an integer not in
			// the table, throws KeyNotFoundException instead of producing a string.
			return _values[value.Value];
		}

		/// <summary>
		/// Overload resolution picks this one for a non-nullable argument, so the plain serializer
		/// never goes through the null branch.
		/// </summary>
		public static string ToString(global::Solridex.Business.Contracts.ModuleDataType value)
		{
			return _values[value];
		}

		/// <summary>
		/// Never throws for bad input: any string that finds no match falls back to Unknown.
		/// </summary>
		public static global::Solridex.Business.Contracts.ModuleDataType FromString(string value)
		{
			global::Solridex.Business.Contracts.ModuleDataType enumValue;
			// The null check comes first because Dictionary.TryGetValue throws
			// ArgumentNullException on a null key. Matching ignores case, so "storiestop" and "11"
			// both give StoriesTop. Text is not trimmed, so " 11" or "StoriesTop " find nothing
			// and give Unknown.
			if (value != null && _reversedValues.TryGetValue(value, out enumValue))
			{
				return enumValue;
			}
			
			// Unknown is the result for null, unmatched text and the literal "Unknown" alike, so
			// callers cannot tell these apart.
			return global::Solridex.Business.Contracts.ModuleDataType.Unknown;
		}
		
		/// <summary>
		/// Forward table with one entry per member listed; its strings are exactly what the
		/// serializers write. Any enum value missing from this table makes ToString throw.
		/// </summary>
		private static readonly global::System.Collections.Generic.IDictionary<global::Solridex.Business.Contracts.ModuleDataType, string> _values = new global::System.Collections.Generic.Dictionary<global::Solridex.Business.Contracts.ModuleDataType, string>
		{
			{ global::Solridex.Business.Contracts.ModuleDataType.Unknown, "Unknown" },
			{ global::Solridex.Business.Contracts.ModuleDataType.HubRecommended, "HubRecommended" },
			{ global::Solridex.Business.Contracts.ModuleDataType.HubsFollowedByFollowedHub, "HubsFollowedByFollowedHub" },
			{ global::Solridex.Business.Contracts.ModuleDataType.ListCurated, "ListCurated" },
			{ global::Solridex.Business.Contracts.ModuleDataType.ListsByFollowedHub, "ListsByFollowedHub" },
			{ global::Solridex.Business.Contracts.ModuleDataType.StoriesByFollowedHub, "StoriesByFollowedHub" },
			{ global::Solridex.Business.Contracts.ModuleDataType.StoriesByPromotedUser, "StoriesByPromotedUser" },
			{ global::Solridex.Business.Contracts.ModuleDataType.StoriesRecentlyRead, "StoriesRecentlyRead" },
			{ global::Solridex.Business.Contracts.ModuleDataType.StoriesRecentlyVotedByFollowedHubs, "StoriesRecentlyVotedByFollowedHubs" },
			{ global::Solridex.Business.Contracts.ModuleDataType.StoriesRecommended, "StoriesRecommended" },
			{ global::Solridex.Business.Contracts.ModuleDataType.ListPromoted, "ListPromoted" },
			{ global::Solridex.Business.Contracts.ModuleDataType.StoriesTop, "StoriesTop" },
			{ global::Solridex.Business.Contracts.ModuleDataType.TagTop, "TagTop" },
			{ global::Solridex.Business.Contracts.ModuleDataType.StoriesRecentlyUpdated, "StoriesRecentlyUpdated" },
			{ global::Solridex.Business.Contracts.ModuleDataType.HubTrending, "HubTrending" },
			{ global::Solridex.Business.Contracts.ModuleDataType.ListTrending, "ListTrending" },
			{ global::Solridex.Business.Contracts.ModuleDataType.TagRecommended, "TagRecommended" },
			{ global::Solridex.Business.Contracts.ModuleDataType.TagTrending, "TagTrending" },
			{ global::Solridex.Business.Contracts.ModuleDataType.HubTop, "HubTop" },
			{ global::Solridex.Business.Contracts.ModuleDataType.StoriesByRecentVote, "StoriesByRecentVote" }
		};
		
		/// <summary>
		/// Reverse table used only by FromString; the ordinal ignore-case comparer makes "HUBTOP"
		/// and "hubtop" match "HubTop". It holds 40 keys, which is also its initial capacity: the
		/// 20 names plus the strings "0" to "19". Each digit string maps to the member at the same
		/// position in the forward table; for example, "0" gives Unknown and "19" gives
		/// StoriesByRecentVote.
		/// </summary>
		private static readonly global::System.Collections.Generic.IDictionary<string, global::Solridex.Business.Contracts.ModuleDataType> _reversedValues = new global::System.Collections.Generic.Dictionary<string, global::Solridex.Business.Contracts.ModuleDataType>(40, global::System.StringComparer.OrdinalIgnoreCase)
		{
			{ "Unknown", global::Solridex.Business.Contracts.ModuleDataType.Unknown },
			{ "HubRecommended", global::Solridex.Business.Contracts.ModuleDataType.HubRecommended },
			{ "HubsFollowedByFollowedHub", global::Solridex.Business.Contracts.ModuleDataType.HubsFollowedByFollowedHub },
			{ "ListCurated", global::Solridex.Business.Contracts.ModuleDataType.ListCurated },
			{ "ListsByFollowedHub", global::Solridex.Business.Contracts.ModuleDataType.ListsByFollowedHub },
			{ "StoriesByFollowedHub", global::Solridex.Business.Contracts.ModuleDataType.StoriesByFollowedHub },
			{ "StoriesByPromotedUser", global::Solridex.Business.Contracts.ModuleDataType.StoriesByPromotedUser },
			{ "StoriesRecentlyRead", global::Solridex.Business.Contracts.ModuleDataType.StoriesRecentlyRead },
			{ "StoriesRecentlyVotedByFollowedHubs", global::Solridex.Business.Contracts.ModuleDataType.StoriesRecentlyVotedByFollowedHubs },
			{ "StoriesRecommended", global::Solridex.Business.Contracts.ModuleDataType.StoriesRecommended },
			{ "ListPromoted", global::Solridex.Business.Contracts.ModuleDataType.ListPromoted },
			{ "StoriesTop", global::Solridex.Business.Contracts.ModuleDataType.StoriesTop },
			{ "TagTop", global::Solridex.Business.Contracts.ModuleDataType.TagTop },
			{ "StoriesRecentlyUpdated", global::Solridex.Business.Contracts.ModuleDataType.StoriesRecentlyUpdated },
			{ "HubTrending", global::Solridex.Business.Contracts.ModuleDataType.HubTrending },
			{ "ListTrending", global::Solridex.Business.Contracts.ModuleDataType.ListTrending },
			{ "TagRecommended", global::Solridex.Business.Contracts.ModuleDataType.TagRecommended },
			{ "TagTrending", global::Solridex.Business.Contracts.ModuleDataType.TagTrending },
			{ "HubTop", global::Solridex.Business.Contracts.ModuleDataType.HubTop },
			{ "StoriesByRecentVote", global::Solridex.Business.Contracts.ModuleDataType.StoriesByRecentVote },
			
			{"0", global::Solridex.Business.Contracts.ModuleDataType.Unknown},
			{"1", global::Solridex.Business.Contracts.ModuleDataType.HubRecommended},
			{"2", global::Solridex.Business.Contracts.ModuleDataType.HubsFollowedByFollowedHub},
			{"3", global::Solridex.Business.Contracts.ModuleDataType.ListCurated},
			{"4", global::Solridex.Business.Contracts.ModuleDataType.ListsByFollowedHub},
			{"5", global::Solridex.Business.Contracts.ModuleDataType.StoriesByFollowedHub},
			{"6", global::Solridex.Business.Contracts.ModuleDataType.StoriesByPromotedUser},
			{"7", global::Solridex.Business.Contracts.ModuleDataType.StoriesRecentlyRead},
			{"8", global::Solridex.Business.Contracts.ModuleDataType.StoriesRecentlyVotedByFollowedHubs},
			{"9", global::Solridex.Business.Contracts.ModuleDataType.StoriesRecommended},
			{"10", global::Solridex.Business.Contracts.ModuleDataType.ListPromoted},
			{"11", global::Solridex.Business.Contracts.ModuleDataType.StoriesTop},
			{"12", global::Solridex.Business.Contracts.ModuleDataType.TagTop},
			{"13", global::Solridex.Business.Contracts.ModuleDataType.StoriesRecentlyUpdated},
			{"14", global::Solridex.Business.Contracts.ModuleDataType.HubTrending},
			{"15", global::Solridex.Business.Contracts.ModuleDataType.ListTrending},
			{"16", global::Solridex.Business.Contracts.ModuleDataType.TagRecommended},
			{"17", global::Solridex.Business.Contracts.ModuleDataType.TagTrending},
			{"18", global::Solridex.Business.Contracts.ModuleDataType.HubTop},
			{"19", global::Solridex.Business.Contracts.ModuleDataType.StoriesByRecentVote}
		};
	}
	
	/// <summary>
	/// Writes a ModuleDataType as a JSON string holding its member name and reads it back through
	/// the converter. It keeps no state beyond its cached Instance.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
	internal sealed class SolridexBusinessContracts_ModuleDataType_StaticSerializer :
		 global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.ModuleDataType>
	{
		private static global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.ModuleDataType> _instance;
		public static global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.ModuleDataType> Instance
		{
			// Lazy singleton: created on the first read of Instance while the cache is null, then
			// reused.
			get { return _instance ?? (_instance = new SolridexBusinessContracts_ModuleDataType_StaticSerializer()); }
		}

		/// <summary>
		/// Private, so Instance is the only way to obtain one.
		/// </summary>
		private SolridexBusinessContracts_ModuleDataType_StaticSerializer()
		{
		}

		/// <summary>
		/// Untyped write. Unboxing a null object to the enum throws NullReferenceException, so an
		/// absent value has to go through the nullable serializer instead.
		/// </summary>
		void global::Umbrella.Web.Serialization.Json.IStaticSerializer.Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, object value)
		{
			this.Serialize(writer, (global::Solridex.Business.Contracts.ModuleDataType)value);
		}

		/// <summary>
		/// Also satisfies the typed interface method. For example, StoriesTop is written as the
		/// string "StoriesTop", never as a number.
		/// </summary>
		public void Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, global::Solridex.Business.Contracts.ModuleDataType value)
		{
			writer.WriteStringValue(global::Solridex.Support.Serialization.SolridexBusinessContracts_ModuleDataType_StaticConverter.ToString(value));
		}
		
		/// <summary>
		/// Boxes the typed result so it fits the untyped interface.
		/// </summary>
		object global::Umbrella.Web.Serialization.Json.IStaticSerializer.Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar)
		{
			return this.Deserialize(reader, firstChar, out overChar);
		}
		
		/// <summary>
		/// Has no null branch of its own: a null, empty or unmatched string read here becomes
		/// ModuleDataType.Unknown rather than an error.
		/// </summary>
		public global::Solridex.Business.Contracts.ModuleDataType Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar)
		{
			return global::Solridex.Support.Serialization.SolridexBusinessContracts_ModuleDataType_StaticConverter.FromString(reader.ReadString(firstChar, out overChar));
		}
	}

	/// <summary>
	/// Nullable counterpart of the ModuleDataType serializer. It writes absence as JSON null and
	/// reads it back as a null result, while using the same converter for actual values.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
	internal sealed class Nullable_SolridexBusinessContracts_ModuleDataType_StaticSerializer :
		 global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::System.Nullable<global::Solridex.Business.Contracts.ModuleDataType>>
	{
		private static global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::System.Nullable<global::Solridex.Business.Contracts.ModuleDataType>> _instance;
		public static global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::System.Nullable<global::Solridex.Business.Contracts.ModuleDataType>> Instance
		{
			get { return _instance ?? (_instance = new Nullable_SolridexBusinessContracts_ModuleDataType_StaticSerializer()); }
		}

		private Nullable_SolridexBusinessContracts_ModuleDataType_StaticSerializer()
		{
		}

		/// <summary>
		/// Casting a null object to the nullable type yields an empty nullable, so a boxed null
		/// reaches the WriteNullValue branch instead of throwing.
		/// </summary>
		void global::Umbrella.Web.Serialization.Json.IStaticSerializer.Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, object value)
		{
			this.Serialize(writer, (global::System.Nullable<global::Solridex.Business.Contracts.ModuleDataType>)value);
		}

		public void Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, global::System.Nullable<global::Solridex.Business.Contracts.ModuleDataType> value)
		{
			// Only a present value goes to the converter; absence is written as a JSON null
			// literal, not as an empty string or "Unknown".
			if (value.HasValue)
			{
				// Passes the nullable itself, so the nullable ToString overload runs; its null
				// branch is never taken here because HasValue was just checked.
				writer.WriteStringValue(global::Solridex.Support.Serialization.SolridexBusinessContracts_ModuleDataType_StaticConverter.ToString(value));
			}
			else
			{
				writer.WriteNullValue();
			}
		}
		
		object global::Umbrella.Web.Serialization.Json.IStaticSerializer.Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar)
		{
			return this.Deserialize(reader, firstChar, out overChar);
		}
		
		/// <summary>
		/// Two-stage read: fetch the raw string, then decide between null and a converted value.
		/// </summary>
		public global::System.Nullable<global::Solridex.Business.Contracts.ModuleDataType> Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar)
		{
			string value = reader.ReadString(firstChar, out overChar);
			// Blank text, including whitespace such as "  ", counts as absent. Any other text goes
			// to FromString, so "storiestop" gives StoriesTop while "bogus" gives Unknown, not
			// null.
			if (!string.IsNullOrWhiteSpace(value))
			{
				return global::Solridex.Support.Serialization.SolridexBusinessContracts_ModuleDataType_StaticConverter.FromString(value);
			}

			// Reached for null, empty or whitespace-only input.
			return null;
		}
	}

	/// <summary>
	/// Same scheme as the ModuleDataType converter, applied to FeedDataType: member names are
	/// written out, and names in any case or digit strings are read in, with Unknown for anything
	/// else.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
	internal static class SolridexBusinessContracts_FeedDataType_StaticConverter
	{
		public static string ToString(global::System.Nullable<global::Solridex.Business.Contracts.FeedDataType> value)
		{
			if (!value.HasValue)
			{
				return null;
			}

			// Throws KeyNotFoundException for a value with no table entry, as the plain overload
			// does.
			return _values[value.Value];
		}

		public static string ToString(global::Solridex.Business.Contracts.FeedDataType value)
		{
			return _values[value];
		}

		public static global::Solridex.Business.Contracts.FeedDataType FromString(string value)
		{
			global::Solridex.Business.Contracts.FeedDataType enumValue;
			// Example: "MENTION" and "12" both give Mention, while "13" has no entry and gives
			// Unknown.
			if (value != null && _reversedValues.TryGetValue(value, out enumValue))
			{
				return enumValue;
			}
			
			// Fallback for null and for every unmatched string.
			return global::Solridex.Business.Contracts.FeedDataType.Unknown;
		}
		
		/// <summary>
		/// Thirteen entries; each string here is exactly the text written for its member.
		/// </summary>
		private static readonly global::System.Collections.Generic.IDictionary<global::Solridex.Business.Contracts.FeedDataType, string> _values = new global::System.Collections.Generic.Dictionary<global::Solridex.Business.Contracts.FeedDataType, string>
		{
			{ global::Solridex.Business.Contracts.FeedDataType.Unknown, "Unknown" },
			{ global::Solridex.Business.Contracts.FeedDataType.Comment, "Comment" },
			{ global::Solridex.Business.Contracts.FeedDataType.Follow, "Follow" },
			{ global::Solridex.Business.Contracts.FeedDataType.Upload, "Upload" },
			{ global::Solridex.Business.Contracts.FeedDataType.Vote, "Vote" },
			{ global::Solridex.Business.Contracts.FeedDataType.Message, "Message" },
			{ global::Solridex.Business.Contracts.FeedDataType.Library, "Library" },
			{ global::Solridex.Business.Contracts.FeedDataType.InlineComment, "InlineComment" },
			{ global::Solridex.Business.Contracts.FeedDataType.Placeholder, "Placeholder" },
			{ global::Solridex.Business.Contracts.FeedDataType.Dedicate, "Dedicate" },
			{ global::Solridex.Business.Contracts.FeedDataType.ForumPost, "ForumPost" },
			{ global::Solridex.Business.Contracts.FeedDataType.FollowerApproved, "FollowerApproved" },
			{ global::Solridex.Business.Contracts.FeedDataType.Mention, "Mention" }
		};
		
		/// <summary>
		/// Holds 26 keys, matching the initial capacity: the 13 names plus "0" to "12". Each digit
		/// string maps to the member at that position in the forward table, so "4" gives Vote.
		/// Case-insensitive matching only affects the names, since the digit strings contain no
		/// letters.
		/// </summary>
		private static readonly global::System.Collections.Generic.IDictionary<string, global::Solridex.Business.Contracts.FeedDataType> _reversedValues = new global::System.Collections.Generic.Dictionary<string, global::Solridex.Business.Contracts.FeedDataType>(26, global::System.StringComparer.OrdinalIgnoreCase)
		{
			{ "Unknown", global::Solridex.Business.Contracts.FeedDataType.Unknown },
			{ "Comment", global::Solridex.Business.Contracts.FeedDataType.Comment },
			{ "Follow", global::Solridex.Business.Contracts.FeedDataType.Follow },
			{ "Upload", global::Solridex.Business.Contracts.FeedDataType.Upload },
			{ "Vote", global::Solridex.Business.Contracts.FeedDataType.Vote },
			{ "Message", global::Solridex.Business.Contracts.FeedDataType.Message },
			{ "Library", global::Solridex.Business.Contracts.FeedDataType.Library },
			{ "InlineComment", global::Solridex.Business.Contracts.FeedDataType.InlineComment },
			{ "Placeholder", global::Solridex.Business.Contracts.FeedDataType.Placeholder },
			{ "Dedicate", global::Solridex.Business.Contracts.FeedDataType.Dedicate },
			{ "ForumPost", global::Solridex.Business.Contracts.FeedDataType.ForumPost },
			{ "FollowerApproved", global::Solridex.Business.Contracts.FeedDataType.FollowerApproved },
			{ "Mention", global::Solridex.Business.Contracts.FeedDataType.Mention },
			
			{"0", global::Solridex.Business.Contracts.FeedDataType.Unknown},
			{"1", global::Solridex.Business.Contracts.FeedDataType.Comment},
			{"2", global::Solridex.Business.Contracts.FeedDataType.Follow},
			{"3", global::Solridex.Business.Contracts.FeedDataType.Upload},
			{"4", global::Solridex.Business.Contracts.FeedDataType.Vote},
			{"5", global::Solridex.Business.Contracts.FeedDataType.Message},
			{"6", global::Solridex.Business.Contracts.FeedDataType.Library},
			{"7", global::Solridex.Business.Contracts.FeedDataType.InlineComment},
			{"8", global::Solridex.Business.Contracts.FeedDataType.Placeholder},
			{"9", global::Solridex.Business.Contracts.FeedDataType.Dedicate},
			{"10", global::Solridex.Business.Contracts.FeedDataType.ForumPost},
			{"11", global::Solridex.Business.Contracts.FeedDataType.FollowerApproved},
			{"12", global::Solridex.Business.Contracts.FeedDataType.Mention}
		};
	}
	
	/// <summary>
	/// Plain FeedDataType serializer. It mirrors the ModuleDataType one, writing the member name
	/// and reading through the FeedDataType converter.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
	internal sealed class SolridexBusinessContracts_FeedDataType_StaticSerializer :
		 global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.FeedDataType>
	{
		private static global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.FeedDataType> _instance;
		public static global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.FeedDataType> Instance
		{
			// Lazy singleton, created when the cache is null and reused afterwards.
			get { return _instance ?? (_instance = new SolridexBusinessContracts_FeedDataType_StaticSerializer()); }
		}

		private SolridexBusinessContracts_FeedDataType_StaticSerializer()
		{
		}

		/// <summary>
		/// A boxed null here throws NullReferenceException on unboxing; nullable feed types belong
		/// to the nullable serializer.
		/// </summary>
		void global::Umbrella.Web.Serialization.Json.IStaticSerializer.Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, object value)
		{
			this.Serialize(writer, (global::Solridex.Business.Contracts.FeedDataType)value);
		}

		/// <summary>
		/// Writes the name from the forward table; for example, InlineComment becomes
		/// "InlineComment".
		/// </summary>
		public void Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, global::Solridex.Business.Contracts.FeedDataType value)
		{
			writer.WriteStringValue(global::Solridex.Support.Serialization.SolridexBusinessContracts_FeedDataType_StaticConverter.ToString(value));
		}
		
		object global::Umbrella.Web.Serialization.Json.IStaticSerializer.Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar)
		{
			return this.Deserialize(reader, firstChar, out overChar);
		}
		
		/// <summary>
		/// Missing or unmatched text becomes FeedDataType.Unknown, so this method itself raises
		/// nothing for bad input.
		/// </summary>
		public global::Solridex.Business.Contracts.FeedDataType Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar)
		{
			return global::Solridex.Support.Serialization.SolridexBusinessContracts_FeedDataType_StaticConverter.FromString(reader.ReadString(firstChar, out overChar));
		}
	}

	/// <summary>
	/// Nullable FeedDataType serializer with the same null rules as the nullable ModuleDataType
	/// one.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
	internal sealed class Nullable_SolridexBusinessContracts_FeedDataType_StaticSerializer :
		 global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::System.Nullable<global::Solridex.Business.Contracts.FeedDataType>>
	{
		private static global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::System.Nullable<global::Solridex.Business.Contracts.FeedDataType>> _instance;
		public static global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::System.Nullable<global::Solridex.Business.Contracts.FeedDataType>> Instance
		{
			get { return _instance ?? (_instance = new Nullable_SolridexBusinessContracts_FeedDataType_StaticSerializer()); }
		}

		private Nullable_SolridexBusinessContracts_FeedDataType_StaticSerializer()
		{
		}

		/// <summary>
		/// A boxed null casts to an empty nullable and is then written as JSON null.
		/// </summary>
		void global::Umbrella.Web.Serialization.Json.IStaticSerializer.Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, object value)
		{
			this.Serialize(writer, (global::System.Nullable<global::Solridex.Business.Contracts.FeedDataType>)value);
		}

		public void Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, global::System.Nullable<global::Solridex.Business.Contracts.FeedDataType> value)
		{
			// Present values are written by name (Vote becomes "Vote"); absent ones are written as
			// null.
			if (value.HasValue)
			{
				writer.WriteStringValue(global::Solridex.Support.Serialization.SolridexBusinessContracts_FeedDataType_StaticConverter.ToString(value));
			}
			else
			{
				writer.WriteNullValue();
			}
		}
		
		object global::Umbrella.Web.Serialization.Json.IStaticSerializer.Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar)
		{
			return this.Deserialize(reader, firstChar, out overChar);
		}
		
		public global::System.Nullable<global::Solridex.Business.Contracts.FeedDataType> Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar)
		{
			string value = reader.ReadString(firstChar, out overChar);
			// Whitespace-only text such as " " gives null, while non-blank unmatched text such as
			// "Like" gives Unknown. Null and Unknown therefore carry different meanings for
			// callers.
			if (!string.IsNullOrWhiteSpace(value))
			{
				return global::Solridex.Support.Serialization.SolridexBusinessContracts_FeedDataType_StaticConverter.FromString(value);
			}

			return null;
		}
	}
}
