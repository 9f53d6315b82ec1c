/*
 * Holds media content as either a Uri or a stream provider, and Type says which one Value holds.
 * The constructors validate their input and set Type and Value together.
 */
using System;
using velneNex.Umbrella.Extensions;
using Windows.Storage.Streams;

namespace velneNex.Umbrella.Presentation.Media {

	public class MediaItemContent {

		public MediaItemContent( string url ) {
			url.Validation().IsTrue( u => Uri.IsWellFormedUriString( u, UriKind.RelativeOrAbsolute ), "url", "url is not well formed" );
			this.Type = MediaItemContentType.Uri;
			this.Value = new Uri( url, UriKind.RelativeOrAbsolute );
		}

		public MediaItemContent( IStreamProvider stream ) {
			stream.Validation().NotNull( "stream" );
			this.Type = MediaItemContentType.StreamProvider;
			this.Value = stream;
		}

		public MediaItemContent( IRandomAccessStreamWithContentType stream ) {
			stream.Validation().NotNull( "stream" );
			this.Type = MediaItemContentType.StreamProvider;
			// A stream that carries a content type is converted to a stream provider, so consumers
			// only deal with the two kinds of value.
			this.Value = stream.ToStreamProvider();
		}

		public MediaItemContentType Type { get; set; }

		public object Value { get; set; }

	}
}
