/*
 * Maps user, sender and author records onto a single UserIdentityInfo shape of name and avatar; a
 * null source gives an identity with both values null.
 */
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using velneNex.Umbrella.Extensions;

namespace Solridex.Business.Extensions
{
    public static class UserIdentityInfoExtensions
    {
        public static UserIdentityInfo ToUserIdentityInfo(this UserData userData)
        {
            return new UserIdentityInfo(userData?.SafeUsername, userData?.Avatar);
        }

        public static UserIdentityInfo ToUserIdentityInfo(this FromData fromData)
        {
            // Name is used when HasValue holds for it, else Realname; a null fromData makes the
            // test not true and yields null.
            string username = fromData
                ?.Name
                .HasValue() == true
                ? fromData?.Name
                : fromData?.Realname;

            return new UserIdentityInfo(username, fromData?.Avatar);
        }

        public static UserIdentityInfo ToUserIdentityInfo(this AuthorData authorData)
        {
            return new UserIdentityInfo(authorData?.AuthorName, authorData?.Avatar);
        }
    }
}
