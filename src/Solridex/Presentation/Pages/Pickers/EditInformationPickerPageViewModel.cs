/*
 * Lets the user edit a piece of text and returns it to the opener only when it changed. Title,
 * AcceptsReturn, CharacterLimit and the starting text come from page parameters. The editable
 * "Information" property starts as that text (Body). Both "CompletePicking" and "Submit" run
 * SubmitInformation, which compares the edited text with Body to decide between stopping and
 * completing.
 */
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Collections;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using System.Reactive.Linq;
using Solridex.Business.Entities;
using System;
using velneNex.Umbrella.Services;
using ApplicationFramework.Presentation;
using Solridex.Presentation.Extensions;

namespace Solridex.Presentation.Pages.Pickers
{
    public class EditInformationPickerPageViewModel : ViewModelBase
    {
        public EditInformationPickerPageViewModel()
        {
            this.Build(b => b.Properties(pb => pb

                .Attach(                      "Title",                            () => Title)
                .AttachUserCommand(           "CompletePicking",                  SubmitInformation)
                .AttachUserCommand(           "Submit",                           () => Observable.Return(!(AcceptsReturn), Schedulers.Default), SubmitInformation)
                .Attach(                      "AcceptsReturn",                    () => AcceptsReturn)
                .Attach((IDynamicProperty)Information,                            () => Body)
            ));
        }

        private string Title
        {
            get { return this.GetRequiredParameter<string>(nameof(Title)); }
        }

        private bool AcceptsReturn
        {
            // A missing "AcceptsReturn" parameter counts as false, which leaves "Submit" enabled.
            get { return this.GetParameter<bool?>(nameof(AcceptsReturn)) ?? false; }
        }

        private string Body
        {
            // The starting text is read from the "Information" parameter, defaulting to "" so the
            // editor never starts as null.
            get { return this.GetParameter<string>(nameof(Information)) ?? ""; }
        }

        public int CharacterLimit
        {
            get { return this.GetParameter<int>(nameof(CharacterLimit)); }
        }

        #region Properties

        private IDynamicProperty<string> Information { get { return this.GetProperty<string>(nameof(Information)); } }

        #endregion

        private async Task SubmitInformation(CancellationToken ct)
        {
            var newText = await Information;
            // Unchanged text stops the activity with no result; e.g. Body "Hi" and newText "Hi"
            // stops, while newText "Hi!" completes with "Hi!".
            if (newText == Body)
            {
                await this.GetActivity().Stop(ct);
            }
            else
            {
                await this.GetActivity().Context.Complete(ct, newText);
            }
        }
    }
}
