// Part of the stand-in for the Windows Runtime.
namespace Windows.Foundation
{
	public delegate void TypedEventHandler<TSender, TResult>(TSender sender, TResult args);
}
