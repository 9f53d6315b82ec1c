// Part of the stand-in for the Windows Runtime.
using System.Collections.Generic;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;

namespace Windows.ApplicationModel.Contacts
{
	/// <summary>
	/// Lets the user pick contacts. This machine has no address book and no user to pick: every pick ends as a
	/// cancelled one does (no contact, an empty list).
	/// </summary>
	public sealed class ContactPicker
	{
		public string CommitButtonText { get; set; }
		public ContactSelectionMode SelectionMode { get; set; }
		public IList<ContactFieldType> DesiredFieldsWithContactFieldType { get; } = new List<ContactFieldType>();

		public IAsyncOperation<Contact> PickContactAsync() => AsyncInfo.FromResult<Contact>(null);

		public IAsyncOperation<IList<Contact>> PickContactsAsync() => AsyncInfo.FromResult<IList<Contact>>(new List<Contact>());
	}
}
