/*
 * Presents one step of a report flow as a list of item view models built from the flow's nodes.
 * Each node becomes a view model chosen by its type string. The Report command is enabled at first
 * if any node is submittable. After that it follows the checkmark and edit-text item values.
 * Report sends the first submittable item, plus extra info taken from the flow or typed text,
 * through business services, then opens the flow that comes back. Complete ends the current
 * activity.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using Solridex.Presentation.Activities;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Reactive.Linq;

namespace Solridex.Presentation.Pages.Report
{
	public class ReportPageViewModel : ViewModelBase
	{
		//Used for View bindings

		public ReportFlow CurrentFlow
		{
			get
			{
				return this.GetParameter<ReportFlow>();
			}
		}

		public ReportPageViewModel()
		{
			//must be the last line
			this.Build(b => b
				.Properties(pb => pb
					.Attach(Items, GetReportItems)
					.AttachUserCommand("Complete", Complete)
					.AttachUserCommand("Report", ObserveCanReport, Report)
					.AttachIsCommandBarVisible()));
		}

		IDynamicProperty<ReportNodeViewModelBase[]> Items
		{
			get
			{
				return this.GetProperty<ReportNodeViewModelBase[]>("Items");
			}
		}

		/// <summary>
		/// The seed value from StartWith applies before any item emits. Merge passes on every
		/// emission from either source, so the latest checkmark or text result sets the state.
		/// </summary>
		IObservable<bool> ObserveCanReport()
		{
			return Observable.Merge(ObserveCheckmark(), ObserveEditText())
				.StartWith(new[] { CurrentFlow.Flow.Items.Safe().Any(item => item.Submittable) });
		}

		IObservable<bool> ObserveCheckmark()
		{
			// Each time Items changes, the subscription to the previous array's view models is
			// dropped. The IsChecked streams of the current checkmarks are then combined, so one
			// checked box gives true.
			return this.Items.Value.Select(items => items.OfType<ReportCheckmarkViewModel>())
				.SelectManyDisposePrevious(checkViewModels => checkViewModels.Select(c => c.IsChecked.Value)
					.CombineLatest())
				.Select(checks => checks.Any(isChecked => isChecked));
		}

		IObservable<bool> ObserveEditText()
		{
			// Works like ObserveCheckmark, but for edit-text items. Text that is only whitespace
			// does not count, so "  " gives false and " a " gives true.
			return this.Items.Value.Select(items => items.OfType<ReportEditTextViewModel>())
				.SelectManyDisposePrevious(checkViewModels => checkViewModels.Select(c => c.Text.Value)
					.CombineLatest())
					.Select(checks => checks.Any(text => text.HasValueTrimmed()));
		}

		ReportNodeViewModelBase[] GetReportItems()
		{
			// Keeps the node order of the flow. Each node goes through GetItemViewModel, so nodes
			// of unknown type come in as null.
			return
				CurrentFlow.Flow.Items.Safe()
					.Select(item => GetItemViewModel(item))
					.Trim()
					.ToArray();
		}

		[SuppressMessage("velnenex.Usage", "NV2005", Justification = "Cannot extract to simpler method. Only creating specialized item view models")]
		ReportNodeViewModelBase GetItemViewModel(SupportNodeData item)
		{
			// Matching is exact and case-sensitive on the node type string. Each created view
			// model gets the same current flow and its own node.
			switch (item.Type)
			{
				case "text":
					return this.CreateItemViewModelTracked<ReportTextViewModel>(() => new ReportTextViewModel(CurrentFlow, item));
				case "url":
					return this.CreateItemViewModelTracked<ReportUrlViewModel>(() => new ReportUrlViewModel(CurrentFlow, item));
				case "checkmark":
					return this.CreateItemViewModelTracked<ReportCheckmarkViewModel>(() => new ReportCheckmarkViewModel(CurrentFlow, item));

				case "editText":
					return this.CreateItemViewModelTracked<ReportEditTextViewModel>(() => new ReportEditTextViewModel(CurrentFlow, item));

				case "button":
					return this.CreateItemViewModelTracked<ReportButtonViewModel>(() => new ReportButtonViewModel(CurrentFlow, item));
			}

			// Node types not matched above produce no view model.
			return null;
		}

		async Task Report(CancellationToken ct)
		{
			// The item sent is the first submittable one in the current array, whatever its kind.
			var item = (await Items).FirstOrDefault(i => i.Node.Submittable);
			string extraInfo = string.Empty;
			// A checkmark report describes the reported content according to the flow's subject.
			// Subjects not listed below leave extraInfo empty.
			if (item is ReportCheckmarkViewModel)
			{
				switch (CurrentFlow.TicketSubject)
				{
					case "User Report":
						extraInfo = "Reported User's Profile: {0}".InvariantCultureFormat(CurrentFlow.User.Deeplink);
						break;
					case "Story Report":
						extraInfo = "Reported Story: {0} Reported User's Profile: {1}".InvariantCultureFormat(CurrentFlow.Story.Url, CurrentFlow.User.Deeplink);
						break;
					case "Comment Report":
						extraInfo = "Commenter: {0} Comment: {1} Reported User's Profile: {2} Deeplink to Comment: {3}".InvariantCultureFormat(CurrentFlow.Comment.Author.AuthorName, CurrentFlow.Comment.Body, CurrentFlow.User.Deeplink, CurrentFlow.Comment.Deeplink);
						break;
				}
			}
			else if (item is ReportEditTextViewModel)
			{
				// For an edit-text item, the text the user typed is sent as the extra info.
				var text = item as ReportEditTextViewModel;
				if (text != null)
					extraInfo = await text.Text;
			}

			// The call returns the next ReportFlow, and that flow is then shown as a new report
			// page.
			var reportFlow = await this.BusinessServices().Report.SubmitTicket(ct, item.Node, this.CurrentFlow, extraInfo);
			await ShowReport(ct, reportFlow);
		}

		async Task Complete(CancellationToken ct)
			=> await this.GetActivity().Context.Complete(ct);

		async Task ShowReport(CancellationToken ct, ReportFlow param)
			=> await this.Activities().ShowReport(ct, param);
	}
}
