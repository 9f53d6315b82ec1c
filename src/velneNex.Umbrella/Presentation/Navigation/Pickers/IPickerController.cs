using SysReactive = System.Reactive;
using SysReactiveSubjects = System.Reactive.Subjects;
using System.Threading;
#if !W8
using System.Threading.Tasks;
#endif

namespace velneNex.Umbrella.Presentation.Navigation.Pickers
{
	/// <summary>
	/// Controller used by the child picker.
	/// </summary>
	public interface IPickerController
	{
		/// <summary>
		/// Successfully complete the picking.
		/// </summary>
		Task Complete(CancellationToken ct, object selectedValue);

		/// <summary>
		/// Cancel the picking.
		/// </summary>
		Task Cancel(CancellationToken ct);
	}
}
