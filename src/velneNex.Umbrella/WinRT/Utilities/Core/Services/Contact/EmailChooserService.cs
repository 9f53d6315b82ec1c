/*
 * Opens the system contact picker in field mode, asking only for email fields. Each picked contact
 * is turned into an EmailInfo with a display name and the first email address. The single and
 * multiple variants set up the picker the same way. Both project the picker's async result through
 * Select on an IAsyncValue.
 */
using System.Linq;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation;
using Windows.ApplicationModel.Contacts;

namespace velneNex.Umbrella.WinRT.Utilities.Core.Services.Contact
{
    public class EmailChooserService : IEmailChooserService
    {
        #region IEmailChooserService Members

        public IAsyncValue<IEmailInfo> ShowEmailChooserAsync(string commitButtonText)
        {
            var picker = new ContactPicker();
            picker.CommitButtonText = commitButtonText;
            picker.SelectionMode = ContactSelectionMode.Fields;
            // Field mode with only Email requested makes the picker ask for email fields rather
            // than whole contacts.
            picker.DesiredFieldsWithContactFieldType.Add(ContactFieldType.Email);
            return picker.PickContactAsync().AsAsyncValue().Select(contact =>
            {
                // Gives null when the picker returns no contact, as on cancel, or when the contact
                // has no email. Only the first address is used. A contact named "Ann" with an
                // empty last name gets the display name "Ann " with a trailing space.
                if (contact != null && contact.Emails.Count > 0)
                    return new EmailInfo()
                            {
                                DisplayName = contact.FirstName + " " + contact.LastName,
                                Email = contact.Emails.FirstOrDefault().Address
                            };
                return null;
            });
        }

        public IAsyncValue<IEmailInfo[]> ShowMultipleEmailChooserAsync(string commitButtonText)
        {
            var picker = new ContactPicker();
            picker.CommitButtonText = commitButtonText;
            picker.SelectionMode = ContactSelectionMode.Fields;
            picker.DesiredFieldsWithContactFieldType.Add(ContactFieldType.Email);
            return picker.PickContactsAsync().AsAsyncValue().Select(contacts =>
            {
                // Produces one entry per picked contact, keeping null entries in place of contacts
                // without an email. The array length therefore matches the selection, and callers
                // must check each entry for null.
                return contacts.Select(contact =>
                {
                    if (contact != null && contact.Emails.Count > 0)
                        return new EmailInfo()
                           {
                               DisplayName = contact.FirstName + " " + contact.LastName,
                               Email = contact.Emails.FirstOrDefault().Address
                           };
                    return null;
                }).ToArray();
            });
        }

        #endregion
    }

    public class EmailInfo : IEmailInfo
    {
        #region IEmailInfo Members

        /// <summary>
        /// The internal setters mean only this assembly fills these values.
        /// </summary>
        public string DisplayName { get; internal set; }

        public string Email { get; internal set; }

        #endregion
    }
}
