// Part of the stand-in for the Windows Runtime.
namespace Windows.ApplicationModel.Contacts
{
	/// <summary>An e-mail address of a contact.</summary>
	public sealed class ContactEmail
	{
		public string Address { get; set; }
		public string Description { get; set; }
	}
}
