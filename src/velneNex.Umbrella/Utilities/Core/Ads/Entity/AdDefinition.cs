/*
 * Describes one ad and defines value equality over it. Type and ClickUrl are compared first.
 * Beyond those, only the member that matches the type counts: LiteralContent for Text, Image for
 * Image and Content for Xhtml. Pixels and CustomData play no part in equality or hashing.
 */
namespace velneNex.Umbrella.Utilities.Core.Ads.Entity
{
    public class AdDefinition
    {
        public AdType Type { get; set; }

        public AdImage Image { get; set; }

        public string[] Pixels { get; set; }

        public string ClickUrl { get; set; }
        
        public string Content { get; set; }
        
        public object CustomData { get; set; }

        public string LiteralContent { get; set; }

        public override int GetHashCode()
        {
            // Cumulative XOR hashcode
            var hashCode = 0;

            // Unset hashes to 0 without looking at any other member.
            if ( Type == AdType.Unset )
                return hashCode;

            hashCode ^= Type.GetHashCode();

            // Blank strings are left out of the XOR. Equal strings still hash alike, so any two
            // objects that Equals matches share a hash.
            if ( !string.IsNullOrWhiteSpace( ClickUrl ) )
                hashCode ^= ClickUrl.GetHashCode();

            switch ( Type )
            {
                case AdType.Text:
                    if ( !string.IsNullOrWhiteSpace( LiteralContent ) )
                        hashCode ^= LiteralContent.GetHashCode();
                    break;

                case AdType.Image:
                    if ( Image != null )
                        hashCode ^= Image.GetHashCode();
                    break;

                case AdType.Xhtml:
                    if ( !string.IsNullOrWhiteSpace( Content ) )
                        hashCode ^= Content.GetHashCode();
                    break;
            }            

            return hashCode;
        }

        public bool Equals( AdDefinition obj )
        {
            // Strings are compared with ==, so null and an empty string count as different values
            // here.
            if ( (obj == null) || (Type != obj.Type) || (ClickUrl != obj.ClickUrl) )
                return false;

            switch ( Type )
            {
                case AdType.Text:
                    return LiteralContent == obj.LiteralContent;

                case AdType.Image:
                    return ReferenceEquals( Image, obj.Image ) || (Image != null && Image.Equals( obj.Image ));

                case AdType.Xhtml:
                    return Content == obj.Content;

                // Error ads match on Type and ClickUrl alone. Unset and any other value not listed
                // fall through to false.
                case AdType.Error:
                    return true;
            }

            return false;
        }

        public override bool Equals( object obj )
        {
            return Equals( obj as AdDefinition );
        }
    }
}
