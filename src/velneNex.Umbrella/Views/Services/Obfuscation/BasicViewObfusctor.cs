/*
 * Hides or shows a view by setting its opacity to 0 or 1 at once, ignoring the token and the
 * transitions flag.
 */
using System.Threading;
using System.Threading.Tasks;

using Windows.UI.Xaml;

namespace velneNex.Umbrella.Views.Services.Obfuscation
{
	public class BasicViewObfusctor : IViewObfuscator
	{
		public BasicViewObfusctor(FrameworkElement view)
		{
			View = view;
		}

		public FrameworkElement View { get; }

		public async Task Update(CancellationToken ct, bool isObfuscated, bool useTransitions)
		{
			View.Opacity = isObfuscated ? 0 : 1;
		}
	}
}
