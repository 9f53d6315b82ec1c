// The Rx helper namespaces that several files import. Every Rx helper they use lives in
// velneNex.Umbrella.Extensions, velneNex.Umbrella.Observables or the velneNex.Umbrella root, so
// these namespaces hold no type; they are declared so that the imports resolve.
namespace velneNex.Umbrella.Reactive
{
}

namespace velneNex.Umbrella.Extensions.Reactive
{
}
