/*
 * Adds nothing to ResponseBase, so a reply of this type carries only base members.
 */
using Newtonsoft.Json;
using velneNex.Umbrella;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
    [Bindable]
    [Immutable]
    [InternalsWriteableFrom("Solridex.Support.Serialization")]
    public class UpdateResultData : ResponseBase
    {
    }
}
