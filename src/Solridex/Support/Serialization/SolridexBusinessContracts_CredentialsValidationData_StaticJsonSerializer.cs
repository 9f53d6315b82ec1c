using System;
using System.Collections;
using System.Collections.Generic;
using Umbrella.Web.Serialization.Json;
using velneNex.Umbrella.Extensions;
using Solridex.Business.Contracts;

namespace Solridex.Support.Serialization
{
	/// <summary>
	/// Static JSON serializer for the Solridex.Business.Contracts.CredentialsValidationData entity type.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute( "Umbrella", "2.1.0.8493" )]
	public sealed class SolridexBusinessContracts_CredentialsValidationData_StaticJsonSerializer : StaticJsonSerializerBase<CredentialsValidationData>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:Solridex.Support.Serialization.SolridexBusinessContracts_CredentialsValidationData_StaticJsonSerializer">SolridexBusinessContracts_CredentialsValidationData_StaticJsonSerializer</see>
		/// </summary>
		public SolridexBusinessContracts_CredentialsValidationData_StaticJsonSerializer() : base( forMemberNames: false )
		{
		}

		/// <summary>
		/// Gets the singleton instance for the <see cref="T:Solridex.Support.Serialization.SolridexBusinessContracts_CredentialsValidationData_StaticJsonSerializer">SolridexBusinessContracts_CredentialsValidationData_StaticJsonSerializer</see>
		/// </summary>
		public static IStaticSerializer<CredentialsValidationData> Instance
		{
			get
			{
				return _instance ?? ( _instance = new SolridexBusinessContracts_CredentialsValidationData_StaticJsonSerializer() );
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
		protected override void ReadProperty( CredentialsValidationData entity, string propertyName, JsonReader reader, out char? overChar )
		{
			switch( _propertyMap.GetValueOrDefault( propertyName, -1 ) )
			{
				case 0: // Solridex.Business.Contracts.CredentialsValidationData.FieldsInError
					ReadFieldsInErrorValue( entity, reader, out overChar );
					break;

				case 1: // Solridex.Business.Contracts.CredentialsValidationData.ResponseMessage
					ReadResponseMessageValue( entity, reader, out overChar );
					break;

				case 2: // Solridex.Business.Contracts.CredentialsValidationData.Code
					ReadCodeValue( entity, reader, out overChar );
					break;

				case 3: // Solridex.Business.Contracts.CredentialsValidationData.ErrorType
					ReadErrorTypeValue( entity, reader, out overChar );
					break;

				case 4: // Solridex.Business.Contracts.CredentialsValidationData.ErrorCode
					ReadErrorCodeValue( entity, reader, out overChar );
					break;

				case 5: // Solridex.Business.Contracts.CredentialsValidationData.Error
					ReadErrorValue( entity, reader, out overChar );
					break;

				case 6: // Solridex.Business.Contracts.CredentialsValidationData.Result
					ReadResultValue( entity, reader, out overChar );
					break;

				default: // Unrecognized property name
					reader.SkipItem( out overChar );
					break;
			}
		}

		/// <summary>
		/// Reads a value from the fields property from the current position of the provided reader
		/// </summary>
		/// <param name="entity">The entity whose property is being read from the reader.</param>
		/// <param name="reader">The reader being used to read the property value.</param>
		/// <param name="overChar">If the value is followed by a non-whitespace character in the reader then this is set to the first such character; otherwise it is set to null.</param>
		private void ReadFieldsInErrorValue( CredentialsValidationData entity, JsonReader reader, out char? overChar )
		{
			var say = reader.OpenCollection( reader.ReadNonWhiteSpaceChar(), out overChar );
			if( say == JsonReaderExtension.CollectionType.SingleItem )
			{
				List<String> items = new List<String>();
				String item = default( String );
				item = reader.ReadString( overChar.Value, out overChar );
				items.Add( item );
				entity.FieldsInError = items.ToArray();
			}
			else if( say == JsonReaderExtension.CollectionType.Collection )
			{
				List<String> items = new List<String>();
				String item = default( String );
				while( reader.MoveToNextCollectionItem( ref overChar ) ) 
				{
					item = reader.ReadString( overChar ?? reader.ReadNonWhiteSpaceChar(), out overChar );
					items.Add( item );
				}
				entity.FieldsInError = items.ToArray();
			}
		}

		/// <summary>
		/// Reads a value from the message property from the current position of the provided reader
		/// </summary>
		/// <param name="entity">The entity whose property is being read from the reader.</param>
		/// <param name="reader">The reader being used to read the property value.</param>
		/// <param name="overChar">If the value is followed by a non-whitespace character in the reader then this is set to the first such character; otherwise it is set to null.</param>
		private void ReadResponseMessageValue( CredentialsValidationData entity, JsonReader reader, out char? overChar )
		{
			entity.ResponseMessage = SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize( reader, reader.ReadNonWhiteSpaceChar(), out overChar );
		}

		/// <summary>
		/// Reads a value from the code property from the current position of the provided reader
		/// </summary>
		/// <param name="entity">The entity whose property is being read from the reader.</param>
		/// <param name="reader">The reader being used to read the property value.</param>
		/// <param name="overChar">If the value is followed by a non-whitespace character in the reader then this is set to the first such character; otherwise it is set to null.</param>
		private void ReadCodeValue( CredentialsValidationData entity, JsonReader reader, out char? overChar )
		{
			entity.Code = reader.ReadNullableInteger( reader.ReadNonWhiteSpaceChar(), out overChar );
		}

		/// <summary>
		/// Reads a value from the error_type property from the current position of the provided reader
		/// </summary>
		/// <param name="entity">The entity whose property is being read from the reader.</param>
		/// <param name="reader">The reader being used to read the property value.</param>
		/// <param name="overChar">If the value is followed by a non-whitespace character in the reader then this is set to the first such character; otherwise it is set to null.</param>
		private void ReadErrorTypeValue( CredentialsValidationData entity, JsonReader reader, out char? overChar )
		{
			entity.ErrorType = reader.ReadString( reader.ReadNonWhiteSpaceChar(), out overChar );
		}

		/// <summary>
		/// Reads a value from the error_code property from the current position of the provided reader
		/// </summary>
		/// <param name="entity">The entity whose property is being read from the reader.</param>
		/// <param name="reader">The reader being used to read the property value.</param>
		/// <param name="overChar">If the value is followed by a non-whitespace character in the reader then this is set to the first such character; otherwise it is set to null.</param>
		private void ReadErrorCodeValue( CredentialsValidationData entity, JsonReader reader, out char? overChar )
		{
			entity.ErrorCode = reader.ReadNullableInteger( reader.ReadNonWhiteSpaceChar(), out overChar );
		}

		/// <summary>
		/// Reads a value from the error property from the current position of the provided reader
		/// </summary>
		/// <param name="entity">The entity whose property is being read from the reader.</param>
		/// <param name="reader">The reader being used to read the property value.</param>
		/// <param name="overChar">If the value is followed by a non-whitespace character in the reader then this is set to the first such character; otherwise it is set to null.</param>
		private void ReadErrorValue( CredentialsValidationData entity, JsonReader reader, out char? overChar )
		{
			entity.Error = SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize( reader, reader.ReadNonWhiteSpaceChar(), out overChar );
		}

		/// <summary>
		/// Reads a value from the result property from the current position of the provided reader
		/// </summary>
		/// <param name="entity">The entity whose property is being read from the reader.</param>
		/// <param name="reader">The reader being used to read the property value.</param>
		/// <param name="overChar">If the value is followed by a non-whitespace character in the reader then this is set to the first such character; otherwise it is set to null.</param>
		private void ReadResultValue( CredentialsValidationData entity, JsonReader reader, out char? overChar )
		{
			entity.Result = reader.ReadString( reader.ReadNonWhiteSpaceChar(), out overChar );
		}

		/// <summary>
		/// Serializes a specific instance of an entity
		/// </summary>
		/// <param name="writer">The JSON writer to serialize the entity into.</param>
		/// <param name="entity">The entity to serialize.</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Required to maintain consistency across all serializer implementations" )]
		protected override void SerializeCore( Umbrella.Web.Serialization.Json.JsonWriter writer, CredentialsValidationData entity )
		{
			if( entity == null )
			{
				writer.WriteNullValue();
			}
			else
			{
				using( var scope = writer.OpenObject() )
				{
					var fieldsInError = entity.FieldsInError;
					if ( fieldsInError != null )
					{
						scope.WritePropertyName( "fields" );
						writer.Write( '[' );
						IEnumerator e1 = fieldsInError.GetEnumerator();
						if ( e1.MoveNext() )
						{
							writer.WriteStringValue( (String)e1.Current );
						}
						while( e1.MoveNext() )
						{
							writer.Write( ',' );
							writer.WriteStringValue( (String)e1.Current );
						}
						writer.Write( ']' );
					}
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
		private static IStaticSerializer<CredentialsValidationData> _instance = null;
		private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>( StringComparer.OrdinalIgnoreCase )
		{
			{ "FIELDS", 0 },
			{ "MESSAGE", 1 },
			{ "CODE", 2 },
			{ "ERROR_TYPE", 3 },
			{ "ERROR_CODE", 4 },
			{ "ERROR", 5 },
			{ "RESULT", 6 }
		};
	}
}
