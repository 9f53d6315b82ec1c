using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using Newtonsoft.Json;
using Umbrella.Web.Serialization.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
    [Bindable]
    [Immutable]
    [InternalsWriteableFrom("Solridex.Support.Serialization")]
    public partial class ReportResultData : ResponseBase
    {
    }
}
