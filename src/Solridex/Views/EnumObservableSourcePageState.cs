/*
 * Gives XAML binding a non-generic, bindable lazy observable source of PageState values.
 */
using System.Diagnostics.CodeAnalysis;
using velneNex.Umbrella.Presentation.PageState;
using Solridex.Presentation.Layout;

namespace Solridex.Views
{
	[Windows.UI.Xaml.Data.Bindable]
	public class EnumObservableSourcePageState : LazyEnumObservableSource<PageState>
	{
	}
}
