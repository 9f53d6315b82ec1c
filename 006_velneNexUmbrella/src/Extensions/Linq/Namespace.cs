// Files import this namespace, but every type they use from the framework's core lives in a
// declared namespace (velneNex.Umbrella, velneNex.Umbrella.Extensions, ...). The namespace holds no
// type; it is declared so that the imports resolve.
namespace velneNex.Umbrella.Extensions.Linq
{
}
