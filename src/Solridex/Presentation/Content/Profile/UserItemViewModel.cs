/*
 * Backs one user row in a list, with a follow flag and a command to flip it. The flag starts from
 * the user's stored value, then tracks follow-state changes the profile service publishes for that
 * username. The toggle reads the flag and asks the service for the opposite state, passing the
 * parent list type.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using CommonServiceLocator;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using Solridex.Business.Extensions;
using Windows.UI.Xaml.Controls;


namespace Solridex.Presentation.Content.Profile
{
    public class UserItemViewModel : ViewModelBase
    {
        public UserItemViewModel(UserData user, UserListType parentListType)
        {
            User = user;
            ParentListType = parentListType;

            Build(b =>
            b.Properties(pb => pb
                .Attach(IsFollowing, GetAndObserveIsFollowing, ib => ib.KeepSubscriptionAlive())
                .AttachUserCommand("ToggleFollow", ToggleFollow)));
        }

        public UserData User { get; }
        public UserListType ParentListType { get; }

        private IDynamicProperty<bool> IsFollowing => this.GetProperty<bool>("IsFollowing");

        /// <summary>
        /// Only changes whose target matches SafeUsername ignoring case pass, so "Ann" matches
        /// "ann".
        /// </summary>
        private IObservable<bool> GetAndObserveIsFollowing() =>
            this.BusinessServices().Profile.ObserveUserFollowStateChanged()
                .Where(followStateChange => followStateChange.TargetUsername.Equals(User.SafeUsername, StringComparison.OrdinalIgnoreCase))
                .Select(followStateChange => followStateChange.IsFollowingUser)
                .StartWith(User.IsFollowing);

        private async Task ToggleFollow(CancellationToken ct)
        {
            // Sends the negation of the current value: a true flag requests unfollow.
            var isFollowing = await IsFollowing;

            await this.BusinessServices().Profile.ToggleFollowPeople(ct, !isFollowing, User.SafeUsername, ParentListType);
        }

        private static readonly Func<UserItemViewModel, object[]> Fields = obj => new object[] { obj.User.SafeUsername, obj.User.Id };

        /// <summary>
        /// Hashes only SafeUsername, one of the fields Equals compares; a null user or username
        /// gives 0.
        /// </summary>
        public override int GetHashCode()
        {
            return User?.SafeUsername?.GetHashCode() ?? 0;
        }

        public override bool Equals(object obj)
        {
            return this.Equality().Equal(obj, Fields);
        }
    }
}
