using System;
using System.Collections;
using System.Collections.Generic;
using Umbrella.Web.Serialization.Json;
using velneNex.Umbrella.Extensions;
using Solridex.Business.Contracts;

namespace Solridex.Support.Serialization
{
	/// <summary>
	/// Static JSON serializer for the Solridex.Business.Contracts.LibraryChangesData entity type.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute( "Umbrella", "2.1.0.8493" )]
	public sealed class SolridexBusinessContracts_LibraryChangesData_StaticJsonSerializer : StaticJsonSerializerBase<LibraryChangesData>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:Solridex.Support.Serialization.SolridexBusinessContracts_LibraryChangesData_StaticJsonSerializer">SolridexBusinessContracts_LibraryChangesData_StaticJsonSerializer</see>
		/// </summary>
		public SolridexBusinessContracts_LibraryChangesData_StaticJsonSerializer() : base( forMemberNames: false )
		{
		}

		/// <summary>
		/// Gets the singleton instance for the <see cref="T:Solridex.Support.Serialization.SolridexBusinessContracts_LibraryChangesData_StaticJsonSerializer">SolridexBusinessContracts_LibraryChangesData_StaticJsonSerializer</see>
		/// </summary>
		public static IStaticSerializer<LibraryChangesData> Instance
		{
			get
			{
				return _instance ?? ( _instance = new SolridexBusinessContracts_LibraryChangesData_StaticJsonSerializer() );
			}
		}

		/// <summary>
		/// Reads one property value for an entity from JSON
		/// </summary>
		/// <param name="entity">The entity whose serialized version is being deserialized.</param>
		/// <param name="propertyName">The name of the property being read.</param>
		/// <param name="reader">The JSON reader from which the property value is to be read.</param>
		/// <param name="overChar">If the value is followed by a non-whitespace character in the reader then this is set to the first such character; otherwise it is set to null.</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Required to maintain consistency across all serializer implementations" )]
		protected override void ReadProperty( LibraryChangesData entity, string propertyName, JsonReader reader, out char? overChar )
		{
			switch( _propertyMap.GetValueOrDefault( propertyName, -1 ) )
			{
				case 0: // Solridex.Business.Contracts.LibraryChangesData.Changes
					ReadChangesValue( entity, reader, out overChar );
					break;

				case 1: // Solridex.Business.Contracts.LibraryChangesData.LastSyncTimestamp
					ReadLastSyncTimestampValue( entity, reader, out overChar );
					break;

				case 2: // Solridex.Business.Contracts.LibraryChangesData.ResponseMessage
					ReadResponseMessageValue( entity, reader, out overChar );
					break;

				case 3: // Solridex.Business.Contracts.LibraryChangesData.Code
					ReadCodeValue( entity, reader, out overChar );
					break;

				case 4: // Solridex.Business.Contracts.LibraryChangesData.ErrorType
					ReadErrorTypeValue( entity, reader, out overChar );
					break;

				case 5: // Solridex.Business.Contracts.LibraryChangesData.ErrorCode
					ReadErrorCodeValue( entity, reader, out overChar );
					break;

				case 6: // Solridex.Business.Contracts.LibraryChangesData.Error
					ReadErrorValue( entity, reader, out overChar );
					break;

				case 7: // Solridex.Business.Contracts.LibraryChangesData.Result
					ReadResultValue( entity, reader, out overChar );
					break;

				default: // Unrecognized property name
					reader.SkipItem( out overChar );
					break;
			}
		}

		/// <summary>
		/// Reads a value from the changes property from the current position of the provided reader
		/// </summary>
		/// <param name="entity">The entity whose property is being read from the reader.</param>
		/// <param name="reader">The reader being used to read the property value.</param>
		/// <param name="overChar">If the value is followed by a non-whitespace character in the reader then this is set to the first such character; otherwise it is set to null.</param>
		private void ReadChangesValue( LibraryChangesData entity, JsonReader reader, out char? overChar )
		{
			var say = reader.OpenCollection( reader.ReadNonWhiteSpaceChar(), out overChar );
			if( say == JsonReaderExtension.CollectionType.SingleItem )
			{
				List<LibraryChangeData> items = new List<LibraryChangeData>();
				LibraryChangeData item = default( LibraryChangeData );
				item = SolridexBusinessContracts_LibraryChangeData_StaticJsonSerializer.Instance.Deserialize( reader, overChar.Value, out overChar );
				items.Add( item );
				entity.Changes = items.ToArray();
			}
			else if( say == JsonReaderExtension.CollectionType.Collection )
			{
				List<LibraryChangeData> items = new List<LibraryChangeData>();
				LibraryChangeData item = default( LibraryChangeData );
				while( reader.MoveToNextCollectionItem( ref overChar ) ) 
				{
					item = SolridexBusinessContracts_LibraryChangeData_StaticJsonSerializer.Instance.Deserialize( reader, overChar ?? reader.ReadNonWhiteSpaceChar(), out overChar );
					items.Add( item );
				}
				entity.Changes = items.ToArray();
			}
		}

		/// <summary>
		/// Reads a value from the last_sync_timestamp property from the current position of the provided reader
		/// </summary>
		/// <param name="entity">The entity whose property is being read from the reader.</param>
		/// <param name="reader">The reader being used to read the property value.</param>
		/// <param name="overChar">If the value is followed by a non-whitespace character in the reader then this is set to the first such character; otherwise it is set to null.</param>
		private void ReadLastSyncTimestampValue( LibraryChangesData entity, JsonReader reader, out char? overChar )
		{
			entity.LastSyncTimestamp = (long)reader.ReadLong( reader.ReadNonWhiteSpaceChar(), out overChar );
		}

		/// <summary>
		/// Reads a value from the message property from the current position of the provided reader
		/// </summary>
		/// <param name="entity">The entity whose property is being read from the reader.</param>
		/// <param name="reader">The reader being used to read the property value.</param>
		/// <param name="overChar">If the value is followed by a non-whitespace character in the reader then this is set to the first such character; otherwise it is set to null.</param>
		private void ReadResponseMessageValue( LibraryChangesData entity, JsonReader reader, out char? overChar )
		{
			entity.ResponseMessage = SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize( reader, reader.ReadNonWhiteSpaceChar(), out overChar );
		}

		/// <summary>
		/// Reads a value from the code property from the current position of the provided reader
		/// </summary>
		/// <param name="entity">The entity whose property is being read from the reader.</param>
		/// <param name="reader">The reader being used to read the property value.</param>
		/// <param name="overChar">If the value is followed by a non-whitespace character in the reader then this is set to the first such character; otherwise it is set to null.</param>
		private void ReadCodeValue( LibraryChangesData entity, JsonReader reader, out char? overChar )
		{
			entity.Code = reader.ReadNullableInteger( reader.ReadNonWhiteSpaceChar(), out overChar );
		}

		/// <summary>
		/// Reads a value from the error_type property from the current position of the provided reader
		/// </summary>
		/// <param name="entity">The entity whose property is being read from the reader.</param>
		/// <param name="reader">The reader being used to read the property value.</param>
		/// <param name="overChar">If the value is followed by a non-whitespace character in the reader then this is set to the first such character; otherwise it is set to null.</param>
		private void ReadErrorTypeValue( LibraryChangesData entity, JsonReader reader, out char? overChar )
		{
			entity.ErrorType = reader.ReadString( reader.ReadNonWhiteSpaceChar(), out overChar );
		}

		/// <summary>
		/// Reads a value from the error_code property from the current position of the provided reader
		/// </summary>
		/// <param name="entity">The entity whose property is being read from the reader.</param>
		/// <param name="reader">The reader being used to read the property value.</param>
		/// <param name="overChar">If the value is followed by a non-whitespace character in the reader then this is set to the first such character; otherwise it is set to null.</param>
		private void ReadErrorCodeValue( LibraryChangesData entity, JsonReader reader, out char? overChar )
		{
			entity.ErrorCode = reader.ReadNullableInteger( reader.ReadNonWhiteSpaceChar(), out overChar );
		}

		/// <summary>
		/// Reads a value from the error property from the current position of the provided reader
		/// </summary>
		/// <param name="entity">The entity whose property is being read from the reader.</param>
		/// <param name="reader">The reader being used to read the property value.</param>
		/// <param name="overChar">If the value is followed by a non-whitespace character in the reader then this is set to the first such character; otherwise it is set to null.</param>
		private void ReadErrorValue( LibraryChangesData entity, JsonReader reader, out char? overChar )
		{
			entity.Error = SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize( reader, reader.ReadNonWhiteSpaceChar(), out overChar );
		}

		/// <summary>
		/// Reads a value from the result property from the current position of the provided reader
		/// </summary>
		/// <param name="entity">The entity whose property is being read from the reader.</param>
		/// <param name="reader">The reader being used to read the property value.</param>
		/// <param name="overChar">If the value is followed by a non-whitespace character in the reader then this is set to the first such character; otherwise it is set to null.</param>
		private void ReadResultValue( LibraryChangesData entity, JsonReader reader, out char? overChar )
		{
			entity.Result = reader.ReadString( reader.ReadNonWhiteSpaceChar(), out overChar );
		}

		/// <summary>
		/// Serializes a specific instance of an entity
		/// </summary>
		/// <param name="writer">The JSON writer to serialize the entity into.</param>
		/// <param name="entity">The entity to serialize.</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Required to maintain consistency across all serializer implementations" )]
		protected override void SerializeCore( Umbrella.Web.Serialization.Json.JsonWriter writer, LibraryChangesData entity )
		{
			if( entity == null )
			{
				writer.WriteNullValue();
			}
			else
			{
				using( var scope = writer.OpenObject() )
				{
					var changes = entity.Changes;
					if ( changes != null )
					{
						scope.WritePropertyName( "changes" );
						writer.Write( '[' );
						IEnumerator e1 = changes.GetEnumerator();
						if ( e1.MoveNext() )
						{
							var item1 = (LibraryChangeData)e1.Current;
							if ( item1 == null )
							{
								writer.WriteNullValue();
							}
							else
							{
								SolridexBusinessContracts_LibraryChangeData_StaticJsonSerializer.Instance.Serialize( writer, item1 );
							}
						}
						while( e1.MoveNext() )
						{
							writer.Write( ',' );
							var item1 = (LibraryChangeData)e1.Current;
							if ( item1 == null )
							{
								writer.WriteNullValue();
							}
							else
							{
								SolridexBusinessContracts_LibraryChangeData_StaticJsonSerializer.Instance.Serialize( writer, item1 );
							}
						}
						writer.Write( ']' );
					}
					scope.WritePropertyName( "last_sync_timestamp" );
					writer.Write( entity.LastSyncTimestamp );
					var responseMessage = entity.ResponseMessage;
					if( responseMessage != null )
					{
						scope.WritePropertyName( "message" );
						SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Serialize( writer, responseMessage );
					}
					var code = entity.Code;
					if( code != null )
					{
						scope.WritePropertyName( "code" );
						writer.Write( code.Value );
					}
					var errorType = entity.ErrorType;
					if( errorType != null )
					{
						scope.WritePropertyName( "error_type" );
						writer.WriteStringValue( errorType );
					}
					var errorCode = entity.ErrorCode;
					if( errorCode != null )
					{
						scope.WritePropertyName( "error_code" );
						writer.Write( errorCode.Value );
					}
					var error = entity.Error;
					if( error != null )
					{
						scope.WritePropertyName( "error" );
						SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Serialize( writer, error );
					}
					var result = entity.Result;
					if( result != null )
					{
						scope.WritePropertyName( "result" );
						writer.WriteStringValue( result );
					}
				}
			}
		}

		/// <summary>
		/// Fields
		/// </summary>
		private static IStaticSerializer<LibraryChangesData> _instance = null;
		private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>( StringComparer.OrdinalIgnoreCase )
		{
			{ "CHANGES", 0 },
			{ "LAST_SYNC_TIMESTAMP", 1 },
			{ "MESSAGE", 2 },
			{ "CODE", 3 },
			{ "ERROR_TYPE", 4 },
			{ "ERROR_CODE", 5 },
			{ "ERROR", 6 },
			{ "RESULT", 7 }
		};
	}
}
