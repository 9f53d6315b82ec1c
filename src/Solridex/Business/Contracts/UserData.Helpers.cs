using velneNex.Umbrella.Extensions;

namespace Solridex.Business.Contracts
{
    public partial class UserData
    {
        /// <summary>
        /// Whether the user carries profile data (an id, a name or an avatar) beyond a bare
        /// username, as read from a full user object.
        /// </summary>
        public bool HasProperties => Id.HasValue() || Name.HasValue() || Avatar.HasValue();

        /// <summary>
        /// A shallow copy: the arrays and nested objects are shared with this user.
        /// </summary>
        public UserData Clone()
        {
            return (UserData)MemberwiseClone();
        }
    }
}
