using SysReactive = System.Reactive;
using SysReactiveSubjects = System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;

namespace velneNex.Umbrella.Presentation.Light
{
	/// <summary>
	/// Handler for an <see cref="ViewModelBase.ViewLoaded"/>-like event.
	/// </summary>
	/// <param name="ct">Token used to cancel the execution of the actions</param>
	/// <param name="firstLoad"><see langword="true"/> only if this is the first loading (since initialization)</param>
	/// <returns>A task which will complete when the action completes</returns>
	public delegate Task LoadedAsyncActionHandler(CancellationToken ct, bool firstLoad);

	/// <summary>
	/// Internal, so only this assembly can call these members; values are returned as object, so
	/// callers cast them to the property's own type.
	/// </summary>
	internal interface _IDynamicProperty
	{
		object GetLastValue();

		Task GetInitializedOnGetValue();

		object PeekLastValue();
	}
}
