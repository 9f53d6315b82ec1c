// Part of the stand-in for the Windows Runtime.
namespace Windows.ApplicationModel.Contacts
{
	public enum ContactFieldType
	{
		Email = 0,
		Location = 2,
		Custom = 4,
		Address = 7,
		Website = 10,
	}
}
