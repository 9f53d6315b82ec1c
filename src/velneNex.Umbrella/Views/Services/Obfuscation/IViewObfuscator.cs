using System.Reactive;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Views.Extensions;
using Windows.Foundation;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media;

namespace velneNex.Umbrella.Views.Services.Obfuscation
{
    /// <summary>
    /// Shows or hides an obscuring layer over a view, with or without transitions.
    /// </summary>
    public interface IViewObfuscator
    {
        FrameworkElement View { get; }

        Task Update(CancellationToken ct, bool isObfuscated, bool useTransitions);
    }
}
