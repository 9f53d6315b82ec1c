// Several files import this namespace of Rx helpers. Every helper they use lives in
// velneNex.Umbrella.Extensions, velneNex.Umbrella.Observables or the velneNex.Umbrella root, so
// the namespace holds no type; it is declared so that the imports resolve.
namespace velneNex.Umbrella.Extensions.Reactive
{
}
