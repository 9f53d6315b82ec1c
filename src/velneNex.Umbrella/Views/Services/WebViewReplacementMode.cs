/*
 * Names three modes, Auto, Immediate and Intelligent, valued 0 to 2; Auto is default.
 */
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Concurrency;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace velneNex.Umbrella.Views.Services
{
    public enum WebViewReplacementMode
    {
        Auto,
        Immediate,
        Intelligent
    }
}
