// Part of the stand-in for the Windows Runtime.
namespace Windows.ApplicationModel.Contacts
{
	public enum ContactSelectionMode
	{
		Fields = 1,
	}
}
