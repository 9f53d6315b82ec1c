/*
 * Holds the editable profile fields of one user, each seeded from the given UserData, with the
 * stored gender shown as localized text. GetAndObserveIsDifferentFromCurrentUser compares each
 * field's current value with the saved user and reports whether any of them differs. Equality and
 * hashing use only the saved user's data, not the edited values.
 */
using System;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using Solridex.Business.Contracts;

namespace Solridex.Presentation.Content.Settings
{
    public class EditProfileItemViewModel : ViewModelBase
    {
        /// <summary>
        /// Each property gets a source for its value that reads from the user. Gender goes through
        /// FormatGender, which receives the cancellation token the builder passes in.
        /// </summary>
        public EditProfileItemViewModel( UserData user )
        {
            User = user;

            this.Build( b => b.Properties( pb => pb
                .Attach( DisplayName, () => user.Name )
                .Attach( Location, () => user.Location )
                .Attach( Description, () => user.Description )
                .Attach( Website, () => user.Website )
                .Attach( Gender, ct => FormatGender( ct, user.Gender ) )
                .Attach( BackgroundPicture, () => user.BackgroundUrl )
            ) );
        }

        public UserData User { get; } 

        public IDynamicProperty<string> DisplayName => this.GetProperty<string>();

        public IDynamicProperty<string> Location => this.GetProperty<string>();

        public IDynamicProperty<string> Description => this.GetProperty<string>();

        public IDynamicProperty<string> Website => this.GetProperty<string>();

        public IDynamicProperty<string> Gender => this.GetProperty<string>();

        public IDynamicProperty<object> BackgroundPicture => this.GetProperty<object>();

        private string FemaleGenderTextResource => this.Resources().GetString( resourceKey: "EditProfilePage_Female" );

        private string MaleGenderTextResource => this.Resources().GetString( resourceKey: "EditProfilePage_Male" );

        private string OtherGenderTextResource => this.Resources().GetString( resourceKey: "EditProfilePage_Other" );

        private string UnknownGenderTextResource => this.Resources().GetString( resourceKey: "EditProfilePage_UnknownGender" );

        /// <summary>
        /// Only the exact, case-sensitive values "Male", "Female" and "Other" get their own text,
        /// so "male" or "Unknown" falls through to the unknown text. The method never awaits, so
        /// its task is already complete when it returns.
        /// </summary>
        private async Task<string> FormatGender( CancellationToken ct, string gender )
        {
            if ( gender.HasValueTrimmed() )
            {
                if ( gender == "Male" )
                {
                    return MaleGenderTextResource;
                }

                if ( gender == "Female" )
                {
                    return FemaleGenderTextResource;
                }

                if ( gender == "Other" )
                {
                    return OtherGenderTextResource;
                }
            }

            return UnknownGenderTextResource;
        }

        /// <summary>
        /// CombineLatest emits only after all six change streams have produced a value. From then
        /// on, each new value from any stream re-evaluates the whole set, and the result is true
        /// while at least one field differs.
        /// </summary>
        public IObservable<bool> GetAndObserveIsDifferentFromCurrentUser() => Observable.CombineLatest( GetAndObserveNameChanged(),
                GetAndObserveLocationChanged(),
                GetAndObserveWebsiteChanged(),
                GetAndObserveGenderChanged(),
                GetAndObserveBackgroundPictureChanged(),
                GetAndObserveDescriptionChanged() )
            .Select( hasChangedList => hasChangedList.AnyTrue() );

        /// <summary>
        /// Each value pushed by the property is mapped to the predicate's result.
        /// </summary>
        private static IObservable<bool> ObserveHasChanged<T>( IDynamicProperty<T> property, Predicate<T> hasChangedPredicate ) => property.Value
            .Select( currentValue => hasChangedPredicate( currentValue ) );

        /// <summary>
        /// The picture is compared through ToString, so a null picture counts as changed whenever
        /// the saved URL is not null.
        /// </summary>
        private IObservable<bool> GetAndObserveBackgroundPictureChanged() => ObserveHasChanged( BackgroundPicture, picture => picture?.ToString() != User.BackgroundUrl );

        private IObservable<bool> GetAndObserveDescriptionChanged() => ObserveHasChanged( Description, description => description != User.Description );

        /// <summary>
        /// The shown text is compared with the text of the saved gender, as the property starts
        /// from it.
        /// </summary>
        private IObservable<bool> GetAndObserveGenderChanged() => ObserveHasChanged( Gender, gender => gender != FormatGender( CancellationToken.None, User.Gender ).Result );

        private IObservable<bool> GetAndObserveWebsiteChanged() => ObserveHasChanged( Website, website => website != User.Website );

        private IObservable<bool> GetAndObserveLocationChanged() => ObserveHasChanged( Location, location => location != User.Location );

        private IObservable<bool> GetAndObserveNameChanged() => ObserveHasChanged( DisplayName, name => name != User.Name );

        /// <summary>
        /// Only Username is hashed, and Username is also in Fields, so items that compare equal
        /// share a hash. A null user or username hashes to 0.
        /// </summary>
        public override int GetHashCode() => User?.Username?.GetHashCode() ?? 0;

        public override bool Equals( object obj ) => this.Equality().Equal( obj, Fields );

        /// <summary>
        /// These are the saved user's values. Edits made through the properties do not affect
        /// equality.
        /// </summary>
        private static readonly Func<EditProfileItemViewModel, object[]> Fields = obj => new object[]
        {
            obj.User.Username,
            obj.User.Name,
            obj.User.Location,
            obj.User.Description,
            obj.User.Website,
            obj.User.Gender,
            obj.User.Avatar,
            obj.User.BackgroundUrl
        };
    }
}
