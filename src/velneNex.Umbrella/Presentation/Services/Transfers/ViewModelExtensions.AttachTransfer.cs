using System.Reactive.Linq;
using velneNex.Umbrella.Client.Commands;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using velneNex.Umbrella.Services.Contract.Transfers;

namespace velneNex.Umbrella.Presentation.Services.Transfers
{
	public static partial class ViewModelExtensions
	{
		/// <summary>
		/// Attaches the properties of one transfer under fixed names, so that one data template
		/// fits every transfer view model: "Transfer" (the transfer itself), "Source" (the
		/// transferred element), "Progress" (the latest <see cref="TransferProgress"/>, following
		/// the transfer), and the commands "Cancel", "Pause" and "Resume" that act on the
		/// transfer. Command failures are logged.
		/// </summary>
		/// <typeparam name="T">Type of the element transferred.</typeparam>
		/// <param name="builder">The current builder</param>
		/// <param name="transfer">The transfer shown by the view model</param>
		/// <returns>The builder instance to support fluent method calls.</returns>
		public static IDynamicPropertiesViewModelBuilder AttachTransfer<T>(this IDynamicPropertiesViewModelBuilder builder, ITransfer<T> transfer)
		{
			var vm = builder.ParentBuilder.Owner;

			return builder
				.Attach("Transfer", () => transfer)
				.Attach("Source", () => transfer.Source)
				.Attach("Progress", () => transfer.GetAndObserveProgress().DistinctUntilChanged())
				.AttachCommand("Cancel", b => b
					.Execute((_, ct) => transfer.Cancel(ct))
					.Error(e => vm.Log().Error("Failed to cancel the transfer " + transfer.Id, e)))
				.AttachCommand("Pause", b => b
					.Execute((_, ct) => transfer.Pause(ct))
					.Error(e => vm.Log().Error("Failed to pause the transfer " + transfer.Id, e)))
				.AttachCommand("Resume", b => b
					.Execute((_, ct) => transfer.Resume(ct))
					.Error(e => vm.Log().Error("Failed to resume the transfer " + transfer.Id, e)));
		}
	}
}
