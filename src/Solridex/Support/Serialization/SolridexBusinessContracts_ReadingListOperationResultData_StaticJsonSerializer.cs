using System;
using System.Collections.Generic;
using Umbrella.Web.Serialization.Json;
using velneNex.Umbrella.Extensions;
using Solridex.Business.Contracts;

namespace Solridex.Support.Serialization
{
	/// <summary>
	/// Static JSON serializer for the Solridex.Business.Contracts.ReadingListOperationResultData entity type.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute( "Umbrella", "2.1.0.8493" )]
	public sealed class SolridexBusinessContracts_ReadingListOperationResultData_StaticJsonSerializer : StaticJsonSerializerBase<ReadingListOperationResultData>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:Solridex.Support.Serialization.SolridexBusinessContracts_ReadingListOperationResultData_StaticJsonSerializer">SolridexBusinessContracts_ReadingListOperationResultData_StaticJsonSerializer</see>
		/// </summary>
		public SolridexBusinessContracts_ReadingListOperationResultData_StaticJsonSerializer() : base( forMemberNames: false )
		{
		}

		/// <summary>
		/// Gets the singleton instance for the <see cref="T:Solridex.Support.Serialization.SolridexBusinessContracts_ReadingListOperationResultData_StaticJsonSerializer">SolridexBusinessContracts_ReadingListOperationResultData_StaticJsonSerializer</see>
		/// </summary>
		public static IStaticSerializer<ReadingListOperationResultData> Instance
		{
			get
			{
				return _instance ?? ( _instance = new SolridexBusinessContracts_ReadingListOperationResultData_StaticJsonSerializer() );
			}
		}

		/// <summary>
		/// Reads one property value for an entity from JSON
		/// </summary>
		/// <param name="entity">The entity whose serialized version is being deserialized.</param>
		/// <param name="propertyName">The name of the property being read.</param>
		/// <param name="reader">The JSON reader from which the property value is to be read.</param>
		/// <param name="overChar">If the value is followed by a non-whitespace character in the reader then this is set to the first such character; otherwise it is set to null.</param>
		protected override void ReadProperty( ReadingListOperationResultData entity, string propertyName, JsonReader reader, out char? overChar )
		{
			switch( _propertyMap.GetValueOrDefault( propertyName, -1 ) )
			{
				case 0: // Solridex.Business.Contracts.ReadingListOperationResultData.ResponseMessage
					ReadResponseMessageValue( entity, reader, out overChar );
					break;

				case 1: // Solridex.Business.Contracts.ReadingListOperationResultData.Code
					ReadCodeValue( entity, reader, out overChar );
					break;

				case 2: // Solridex.Business.Contracts.ReadingListOperationResultData.ErrorType
					ReadErrorTypeValue( entity, reader, out overChar );
					break;

				case 3: // Solridex.Business.Contracts.ReadingListOperationResultData.ErrorCode
					ReadErrorCodeValue( entity, reader, out overChar );
					break;

				case 4: // Solridex.Business.Contracts.ReadingListOperationResultData.Error
					ReadErrorValue( entity, reader, out overChar );
					break;

				case 5: // Solridex.Business.Contracts.ReadingListOperationResultData.Result
					ReadResultValue( entity, reader, out overChar );
					break;

				default: // Unrecognized property name
					reader.SkipItem( out overChar );
					break;
			}
		}

		/// <summary>
		/// Reads a value from the message property from the current position of the provided reader
		/// </summary>
		/// <param name="entity">The entity whose property is being read from the reader.</param>
		/// <param name="reader">The reader being used to read the property value.</param>
		/// <param name="overChar">If the value is followed by a non-whitespace character in the reader then this is set to the first such character; otherwise it is set to null.</param>
		private void ReadResponseMessageValue( ReadingListOperationResultData entity, JsonReader reader, out char? overChar )
		{
			entity.ResponseMessage = SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize( reader, reader.ReadNonWhiteSpaceChar(), out overChar );
		}

		/// <summary>
		/// Reads a value from the code property from the current position of the provided reader
		/// </summary>
		/// <param name="entity">The entity whose property is being read from the reader.</param>
		/// <param name="reader">The reader being used to read the property value.</param>
		/// <param name="overChar">If the value is followed by a non-whitespace character in the reader then this is set to the first such character; otherwise it is set to null.</param>
		private void ReadCodeValue( ReadingListOperationResultData entity, JsonReader reader, out char? overChar )
		{
			entity.Code = reader.ReadNullableInteger( reader.ReadNonWhiteSpaceChar(), out overChar );
		}

		/// <summary>
		/// Reads a value from the error_type property from the current position of the provided reader
		/// </summary>
		/// <param name="entity">The entity whose property is being read from the reader.</param>
		/// <param name="reader">The reader being used to read the property value.</param>
		/// <param name="overChar">If the value is followed by a non-whitespace character in the reader then this is set to the first such character; otherwise it is set to null.</param>
		private void ReadErrorTypeValue( ReadingListOperationResultData entity, JsonReader reader, out char? overChar )
		{
			entity.ErrorType = reader.ReadString( reader.ReadNonWhiteSpaceChar(), out overChar );
		}

		/// <summary>
		/// Reads a value from the error_code property from the current position of the provided reader
		/// </summary>
		/// <param name="entity">The entity whose property is being read from the reader.</param>
		/// <param name="reader">The reader being used to read the property value.</param>
		/// <param name="overChar">If the value is followed by a non-whitespace character in the reader then this is set to the first such character; otherwise it is set to null.</param>
		private void ReadErrorCodeValue( ReadingListOperationResultData entity, JsonReader reader, out char? overChar )
		{
			entity.ErrorCode = reader.ReadNullableInteger( reader.ReadNonWhiteSpaceChar(), out overChar );
		}

		/// <summary>
		/// Reads a value from the error property from the current position of the provided reader
		/// </summary>
		/// <param name="entity">The entity whose property is being read from the reader.</param>
		/// <param name="reader">The reader being used to read the property value.</param>
		/// <param name="overChar">If the value is followed by a non-whitespace character in the reader then this is set to the first such character; otherwise it is set to null.</param>
		private void ReadErrorValue( ReadingListOperationResultData entity, JsonReader reader, out char? overChar )
		{
			entity.Error = SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize( reader, reader.ReadNonWhiteSpaceChar(), out overChar );
		}

		/// <summary>
		/// Reads a value from the result property from the current position of the provided reader
		/// </summary>
		/// <param name="entity">The entity whose property is being read from the reader.</param>
		/// <param name="reader">The reader being used to read the property value.</param>
		/// <param name="overChar">If the value is followed by a non-whitespace character in the reader then this is set to the first such character; otherwise it is set to null.</param>
		private void ReadResultValue( ReadingListOperationResultData entity, JsonReader reader, out char? overChar )
		{
			entity.Result = reader.ReadString( reader.ReadNonWhiteSpaceChar(), out overChar );
		}

		/// <summary>
		/// Serializes a specific instance of an entity
		/// </summary>
		/// <param name="writer">The JSON writer to serialize the entity into.</param>
		/// <param name="entity">The entity to serialize.</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Required to maintain consistency across all serializer implementations" )]
		protected override void SerializeCore( Umbrella.Web.Serialization.Json.JsonWriter writer, ReadingListOperationResultData entity )
		{
			if( entity == null )
			{
				writer.WriteNullValue();
			}
			else
			{
				using( var scope = writer.OpenObject() )
				{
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
		private static IStaticSerializer<ReadingListOperationResultData> _instance = null;
		private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>( StringComparer.OrdinalIgnoreCase )
		{
			{ "MESSAGE", 0 },
			{ "CODE", 1 },
			{ "ERROR_TYPE", 2 },
			{ "ERROR_CODE", 3 },
			{ "ERROR", 4 },
			{ "RESULT", 5 }
		};
	}
}
