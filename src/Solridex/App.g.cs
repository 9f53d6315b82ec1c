using Windows.UI.Xaml;

namespace Solridex
{
    /// <summary>
    /// The half of <see cref="App"/> that the XAML compiler generates from App.xaml: the program's
    /// entry point and the loading of App.xaml, which declares no resources.
    /// </summary>
    public sealed partial class App : Application
    {
        private bool _contentLoaded;

        /// <summary>
        /// InitializeComponent
        /// </summary>
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }

            _contentLoaded = true;
        }

        public static void Main(string[] args)
        {
            Application.Start(p => new App());
        }
    }
}
