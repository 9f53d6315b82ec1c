/*
 * A view model for one message in a public thread exposes two bindable flags, CanDelete and
 * CanReport, and two user commands, Report and Delete, all wired once in the constructor. Both
 * flags start from an observable of whether the message sender is the current user. CanReport is
 * its negation. CanDelete also turns true when the supplied observable reports that the thread
 * sits on the current user's profile. Equality and hashing depend only on the wrapped message.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using Solridex.Business.Extensions;
using Solridex.Presentation.Activities;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;

namespace Solridex.Presentation.Content.Messages
{
    public class ThreadMessageViewModel : ViewModelBase
    {
        public ThreadMessageViewModel(
            MessageData message,
            IObservable<bool> isMessageThreadOnCurrentUserProfileObservable,
            string threadOwnerUsername)
        {
            Message = message;
            this.Build(b => b
                .Properties(
                    pb => pb.Attach("CanDelete", () => ObserveCanDeleteMessage(isMessageThreadOnCurrentUserProfileObservable))
                            .Attach("CanReport", () => ObserveMessageIsFromCurrentUser().Negate())
                            .AttachUserCommand("Report", ct => Report(ct))
                            .AttachUserCommand("Delete", ct => Delete(ct, threadOwnerUsername))
                           .AttachViewActivityCommands()
                ));     
        }
       
        public MessageData Message { get; }

        /// <summary>
        /// CombineLatest emits nothing until both sources have produced a value, then yields the OR
        /// of their latest values; for example, sender false and profile true gives true.
        /// </summary>
        private IObservable<bool> ObserveCanDeleteMessage(IObservable<bool> isMessageThreadOnCurrentUserProfileObservable)
        {
            return ObserveMessageIsFromCurrentUser()
                .CombineLatest(
                    isMessageThreadOnCurrentUserProfileObservable,
                    (isMessageFromCurrentUser, isMessageThreadOnCurrentUserProfile) => isMessageFromCurrentUser || isMessageThreadOnCurrentUserProfile);
        }

        private IObservable<bool> ObserveMessageIsFromCurrentUser()
        {
            // Null-conditional access passes null to the authentication service when the message
            // or its sender is missing.
            return this.BusinessServices().Authentication.GetAndObserveIsCurrentUser(Message?.From?.Name);
        }

        private async Task Report(CancellationToken ct)
        {
            // Each step awaits the previous one and shares the command's cancellation token: look
            // up the sender, build a report flow for that user and message, then show it.
            var reportedUser = await this.BusinessServices().Profile.GetUser(ct, Message.From.Name);
            var report = await this.BusinessServices().Report.GetPublicMessageReportFlow(ct, reportedUser, Message);
            await this.Activities().ShowReport(ct, report);
        }

        private async Task Delete(CancellationToken ct, string threadOwnerUsername) 
        {
            // The thread owner's username is the one captured at construction; the message id is
            // sent as an invariant-culture string.
            await this.BusinessServices().Messages.DeleteMessageFromPublicThread(ct, threadOwnerUsername, Message.Id.ToStringInvariant());
        }

        /// <summary>
        /// Hashing follows Message and gives 0 when it is null, consistent with Equals comparing
        /// only Message through Fields.
        /// </summary>
        public override int GetHashCode()
            => Message?.GetHashCode() ?? 0;

        public override bool Equals(object obj)
            => this.Equality().Equal(obj, Fields);

        private static readonly Func<ThreadMessageViewModel, object[]> Fields = obj => new[] { obj.Message };
    }
}
