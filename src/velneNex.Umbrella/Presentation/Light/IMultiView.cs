/*
 * A view with child views that lists them asynchronously and shows or hides one by name.
 */
using System.Reactive;

namespace velneNex.Umbrella.Presentation.Light
{
	public interface IMultiView : IView
	{
		IAsyncValue<ViewContext[]> GetChildViews();

		IAsyncValue<Unit> SetChildViewVisibility(string viewName, bool visible);
	}
}
