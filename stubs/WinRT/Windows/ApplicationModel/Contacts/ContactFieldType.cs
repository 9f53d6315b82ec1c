// Part of the stand-in for the Windows Runtime.
namespace Windows.ApplicationModel.Contacts
{
	public enum ContactFieldType
	{
		Email = 0,
		Location = 2,
		Website = 10,
	}
}
