/*
 * Drives a report node shown as a toggle button whose only handled action, read from the node's
 * first extra, is "mute". IsChecked is filled by GetButtonState, which asks the ignore service
 * about the flow's user and the signed-in user and sets the caption as a side effect. The
 * ToggleAction command reads IsChecked, sends it to the toggle service, then sets the caption
 * again.
 */
using velneNex.Umbrella;
using velneNex.Umbrella.Presentation.Light;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business.Entities;
using Solridex.Business.Extensions;
using Solridex.Business.Contracts;
using System;

namespace Solridex.Presentation.Pages.Report
{
    public class ReportButtonViewModel : ReportNodeViewModelBase
	{
		public ReportButtonViewModel(ReportFlow flow, SupportNodeData node) : base(flow, node)
		{
			// ButtonContent starts as an empty string and stays so until a mute lookup or toggle
			// sets a caption.
			Build(
				b => b
					.Properties(
						pb => pb
							.Attach(ButtonContent, () => "")
							.Attach(IsChecked, GetButtonState)
							.AttachUserCommand("ToggleAction", ct => this.ToggleAction(ct))
					)
			);
		}

		public IDynamicProperty<string> ButtonContent { get { return this.GetProperty<string>(); } }
		public IDynamicProperty<bool> IsChecked { get { return this.GetProperty<bool>(); } }

        private async Task<bool> GetButtonState(CancellationToken ct)
        {
            // A null Extras or a null first extra gives an empty action, which matches no case and
            // yields false.
            var action = this.Node.Extras?[0]?.Action ?? string.Empty;
            switch (action)
            {
                case "mute":
                    return await this.GetMuteState(ct).ConfigureAwait(true);
            }

            return false;
        }

		/// <summary>
		/// Given the current state of the button we need to toggle between Mute and Unmute
		/// </summary>
		Task ToggleAction(CancellationToken ct)
		{
			// Only the "mute" action is handled; any other action returns a completed Task.
			var action = this.Node.Extras?[0]?.Action ?? string.Empty;
			switch (action)
			{
				case "mute":
					return this.ToggleMute(ct);
			}

			return Task.FromResult(0);
		}

		private async Task<bool> GetMuteState(CancellationToken ct)
		{
            var user = await this.BusinessServices().Authentication.GetCurrentUser(ct).ConfigureAwait(true);
            // Passes the flow user's name and then the signed-in user's name, so the current user
            // must be fetched first.
            bool muted = await this.BusinessServices().Ignore.GetIsUserIgnoredBy(ct, CurrentFlow.User.Username, user.Username).ConfigureAwait(true);

            this.ChangeMuteButtonContent(muted);

            return muted;
		}

		private async Task ToggleMute(CancellationToken ct)
		{
            // The state before toggling is sent to the service, which decides from it whether to
            // mute or unmute.
            bool isMute = await this.IsChecked;

            // Toggle the action: if it's not muted, mute, if it's muted, unmute
            var response = await this.BusinessServices().Ignore.ToggleIgnoreUser(ct, CurrentFlow.User.Username, isMute).ConfigureAwait(true);

            this.ChangeMuteButtonContent(isMute);
		}

        private void ChangeMuteButtonContent(bool isMuted)
        {
            var selectedStateText = this.Node.Extras?[0]?.SelectedStateText;
            // For example, isMuted true with SelectedStateText "Unmute" shows "Unmute"; false
            // shows the node title.
            var mutedText = (isMuted) ? selectedStateText : this.Node.Title;

            this.ButtonContent.Value.OnNext(mutedText);
        }
	}
}
