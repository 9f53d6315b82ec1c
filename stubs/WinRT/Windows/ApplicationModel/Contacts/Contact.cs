// Part of the stand-in for the Windows Runtime.
using System.Collections.Generic;

namespace Windows.ApplicationModel.Contacts
{
	/// <summary>A contact: names and e-mail addresses.</summary>
	public sealed class Contact
	{
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public IList<ContactEmail> Emails { get; } = new List<ContactEmail>();
	}
}
