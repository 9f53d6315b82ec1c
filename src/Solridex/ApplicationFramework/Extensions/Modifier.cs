/*
 * Generic delegate with no parameters that produces a T when invoked.
 */
namespace ApplicationFramework.Extensions
{
	public delegate T Modifier<T>();
}
