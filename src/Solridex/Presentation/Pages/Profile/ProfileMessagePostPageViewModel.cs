/*
 * Builds a page view model that offers a "PostMessage" user command and one child input view model
 * for writing a profile message. The command's enabled state comes from the child's can-post
 * signal. Running it has the child post and then completes the page activity with the resulting
 * message data.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business.Contracts;
using Solridex.Presentation.Content.Profile;
using Solridex.Presentation.Extensions;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;

namespace Solridex.Presentation.Pages.Profile
{
    public class ProfileMessagePostPageViewModel : ViewModelBase
    {
        public ProfileMessagePostPageViewModel()
        {
            // The factory reads IsTargettingCurrentUserProfile once, at child creation, but reads
            // TargetUsername on each call of the delegate.
            Build(b => b
                .Properties(pb => pb
                    .AttachUserCommand("PostMessage",
                        canExecute: ObserveCanPost,
                        execute: Post))
                .Children(cb => cb
                    .Add<ProfileMessagePostInputViewModel>(Input,
                        instanceFactory: () => new ProfileMessagePostInputViewModel(ct => Task.FromResult(TargetUsername), System.Reactive.Linq.Observable.Return(IsTargettingCurrentUserProfile)))
                ));
        }

        private IDynamicProperty<ProfileMessagePostInputViewModel> Input { get { return this.GetProperty<ProfileMessagePostInputViewModel>(); } }
        private bool IsTargettingCurrentUserProfile { get { return this.GetRequiredParameter<bool>(nameof(IsTargettingCurrentUserProfile)); } }
        private string TargetUsername { get { return this.GetParameter<string>(nameof(TargetUsername)); } }

        private IObservable<bool> ObserveCanPost()
        {
            // Switches to whichever input child is current, so the command's enabled state follows
            // that child.
            return Input.Value.SelectManyDisposePrevious(inputVm => inputVm.ObserveCanPostContent());
        }

        private async Task Post(CancellationToken ct)
        {
            // Waits until the input child is available before posting.
            var inputVm = await Input.GetAwaiter();

            MessageData messageData = await inputVm.ExecuteContextualInputPost(ct);

            await this.GetActivity().Context.Complete(ct, messageData);
        }

    }
}
