// Part of the stand-in for the Windows Runtime.
namespace Windows.ApplicationModel.Contacts
{
	public enum ContactFieldType
	{
		Email = 0,
		PhoneNumber = 1,
		Location = 2,
		InstantMessage = 3,
		Custom = 4,
		ConnectedServiceAccount = 5,
		ImportantDate = 6,
		Address = 7,
		SignificantOther = 8,
		Notes = 9,
		Website = 10,
		JobInfo = 11,
	}
}
