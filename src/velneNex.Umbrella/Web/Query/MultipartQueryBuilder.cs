/*
 * Builds a multipart/form-data POST body on top of QueryBuilder. Callers register named parts with
 * AddPart, each holding a stream factory, and may also add PayloadParameters. GetRequestStream
 * writes each part, then each payload parameter as a plain text field, into one in-memory stream
 * closed by a trailer. The boundary is created lazily and cached, so the ContentType header and
 * the body built later share the same token. Method is fixed to POST, and a raw RequestStream is
 * rejected.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using CommonServiceLocator;
using velneNex.Umbrella.Extensions;
using System.Reactive.Concurrency;

namespace velneNex.Umbrella.Web.Query
{
	internal class MultipartQueryBuilder : QueryBuilder, IMultipartQueryBuilder
	{
		/// <summary>
		/// The ContentType setter requires this exact prefix and treats the rest of the value as
		/// the boundary.
		/// </summary>
		private const string MultipartContentTypeBase = "multipart/form-data; boundary=";

		private string _boundary;

		private readonly List<MultipartHelper> _parts = new List<MultipartHelper>();

		public MultipartQueryBuilder( Uri uri, IServiceLocator serviceLocator, IScheduler scheduler, bool debugMode = false )
			: base( uri, serviceLocator, scheduler, debugMode )
		{
		}

		public override string ContentType
		{
			get
			{
				return MultipartContentTypeBase + Boundary;
			}

			set
			{
				if ( string.IsNullOrWhiteSpace( value ) )
				{
					throw new ArgumentNullException( "value", "Invalid ContentType, MultiPartQueryBuilder only support 'multipart/form-data; boundary=[token]' ContentType" );
				}

				if ( !value.StartsWith( MultipartContentTypeBase, StringComparison.Ordinal ) )
				{
					throw new ArgumentException( "Invalid ContentType, MultiPartQueryBuilder only support 'multipart/form-data; boundary=[token]' ContentType", "value" );
				}

				// For "multipart/form-data; boundary=abc" this stores "abc". A value equal to the
				// prefix alone yields an empty boundary, which the Boundary setter rejects with
				// ArgumentNullException.
				Boundary = value.Substring( MultipartContentTypeBase.Length );
			}
		}

		private string Boundary
		{
			get
			{
				// ReSharper disable once ConvertIfStatementToNullCoalescingAssignment
				if ( _boundary == null )
				{
					// Generated on first read and kept, so every later ContentType read and body
					// build use the same token.
					_boundary = Guid.NewGuid().ToString();
				}

				return _boundary;
			}

			set
			{
				if ( string.IsNullOrWhiteSpace( value ) )
				{
					throw new ArgumentNullException( "value", "Invalid null/empty boundary" );
				}

				_boundary = value;
			}
		}

		public override string Method
		{
			get
			{
				return "POST";
			}

			// The setter only validates: "POST" (case-sensitive) is accepted and ignored, and
			// anything else throws. The getter always returns "POST".
			set
			{
				if ( String.IsNullOrWhiteSpace( value ) )
				{
					throw new ArgumentNullException( "value", "MultiPartQueryBuilder only support 'POST' Method." );
				}

				if ( !value.Equals( "POST" ) )
				{
					throw new ArgumentException( "MultiPartQueryBuilder only support 'POST' Method.", "value" );
				}
			}
		}

		public override Stream GetRequestStream()
		{
			if ( RequestStream != null )
			{
				throw new InvalidOperationException( "Cannot specify a request stream for multipart requests, must use PayloadParameters and/or Parts." );
			}

			// Read once, so the delimiters and trailer match the token already exposed through
			// ContentType.
			var boundary = Boundary;

			byte[] boundaryBytes = Encoding.UTF8.GetBytes( "\r\n--" + boundary + "\r\n" );
			byte[] trailerBytes = Encoding.UTF8.GetBytes( "\r\n--" + boundary + "--\r\n" );

			var resultStream = new MemoryStream();

			var isFirst = true;

			foreach ( var part in _parts )
			{
				// The first delimiter skips its leading CRLF so the body starts with "--boundary".
				// For later items, that CRLF ends the previous item's content. isFirst is shared
				// with the payload loop below, so a payload field becomes the first item when
				// there are no parts.
				int skip = isFirst ? 2 : 0;
				isFirst = false;

				resultStream.Write( boundaryBytes, skip, boundaryBytes.Length - skip );

				var stringBuilder = new StringBuilder();
				stringBuilder.AppendFormat( CultureInfo.InvariantCulture, "Content-Disposition: form-data; name=\"{0}\"", part.PartName );
				if ( !String.IsNullOrWhiteSpace( part.Filename ) )
				{
					stringBuilder.AppendFormat( CultureInfo.InvariantCulture, "; filename=\"{0}\"", part.Filename );
				}
				stringBuilder.AppendFormat( CultureInfo.InvariantCulture, "\r\nContent-Type: {0}\r\n\r\n", part.ContentType );
				var headerBytes = Encoding.UTF8.GetBytes( stringBuilder.ToString() );
				resultStream.Write( headerBytes, 0, headerBytes.Length );

				// The stream is obtained from the part's factory only here; it is copied from its
				// current position and then disposed.
				using ( var contentStream = part.GetStream() )
				{
					contentStream.CopyTo( resultStream );
				}
			}

			// Payload parameters follow all parts and carry no Content-Type header; each value is
			// written directly after the blank line.
			foreach ( var kvp in PayloadParameters )
			{
				int skip = isFirst ? 2 : 0;
				isFirst = false;

				resultStream.Write( boundaryBytes, skip, boundaryBytes.Length - skip );

				string header = string.Format( CultureInfo.InvariantCulture, "Content-Disposition: form-data; name=\"{0}\"\r\n\r\n{1}", kvp.Key, kvp.Value );
				byte[] headerBytes = Encoding.UTF8.GetBytes( header );
				resultStream.Write( headerBytes, 0, headerBytes.Length );
			}

			// With no parts and no payload parameters, the body consists of this trailer alone.
			resultStream.Write( trailerBytes, 0, trailerBytes.Length );

			// Rewound so the consumer reads from the start.
			resultStream.Position = 0;
			return resultStream;
		}

		public void AddPart( string partName, Func<Stream> getStream, string contentType = "application/octet-stream", string filename = null )
		{
			if ( string.IsNullOrWhiteSpace( partName ) )
			{
				throw new ArgumentNullException( "partName" );
			}

			// Names are compared with ordinal equality, so two names that differ only in case are
			// both accepted.
			if ( _parts.Any( part => part.PartName == partName ) )
			{
				throw new ArgumentException( "A part with the name '" + partName + "' already exists in the MultipartQueryBuilder.", "partName" );
			}

			_parts.Add( new MultipartHelper() { PartName = partName, ContentType = contentType, GetStream = getStream, Filename = filename } );
		}

		/// <summary>
		/// Holds one registered part; GetStream is invoked only when the body is built.
		/// </summary>
		private class MultipartHelper
		{
			public string PartName
			{
				get;
				set;
			}

			public string Filename
			{
				get;
				set;
			}

			public Func<Stream> GetStream
			{
				get;
				set;
			}

			public string ContentType
			{
				get;
				set;
			}
		}
	}
}
