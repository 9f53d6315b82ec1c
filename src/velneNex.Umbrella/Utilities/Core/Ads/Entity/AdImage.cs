/*
 * Value object for an ad image. Two instances are equal when Width, Height, Uri and AlternateText
 * all match, and AdDefinition relies on this to compare Image ads.
 */
namespace velneNex.Umbrella.Utilities.Core.Ads.Entity
{
    public class AdImage
    {
        public int? Width { get; set; }
        public int? Height { get; set; }
        public string Uri { get; set; }
        public string AlternateText { get; set; }

        public override bool Equals( object obj )
        {
            return Equals( obj as AdImage );
        }

        public bool Equals( AdImage obj )
        {
            // String == is ordinal, so images whose text differs only in case are unequal.
            return obj != null
                   && Width == obj.Width
                   && Height == obj.Height
                   && Uri == obj.Uri
                   && AlternateText == obj.AlternateText;
        }

        public override int GetHashCode()
        {
            // A null Width or Height contributes 0, and a blank Uri or AlternateText is left out
            // of the XOR.
            var
                 hashCode = Width.GetHashCode();
            hashCode ^= Height.GetHashCode();

            if ( !string.IsNullOrWhiteSpace( Uri ) )
                hashCode ^= Uri.GetHashCode();

            if ( !string.IsNullOrWhiteSpace( AlternateText ) )
                hashCode ^= AlternateText.GetHashCode();

            return hashCode;
        }
    }
}
