using velneNex.Umbrella.Views.Converters.Legacy;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;

namespace velneNex.Umbrella.Views.Converters.Common
{
}
