/*
 * Carries the migration choices as plain settable properties: a new filter selects no category,
 * leaves ArrExcludeFolders null and every date at DateTime.MinValue, so a caller sets each flag it
 * wants, as the example sets the four category flags.
 */
using System;

namespace PrinoVex.NovellToExchangeAPI
{
    /// <summary>
    /// What NovellMailbox.MigrateToPst takes from the mailbox
    /// </summary>
    public class MailboxFilter
    {
        public bool EnableHTMLFormatting { get; set; }
        public bool ExcludeDeletedItems { get; set; }
        public bool ExcludeSentItems { get; set; }
        public string[] ArrExcludeFolders { get; set; }

        public bool MailCategory { get; set; }
        public bool MailInterval { get; set; }
        public DateTime dt_MailFrom { get; set; }
        public DateTime dt_MailTo { get; set; }

        public bool CalenderCategory { get; set; }
        public bool CalenderInterval { get; set; }
        public DateTime dt_CalenderFrom { get; set; }
        public DateTime dt_CalenderTo { get; set; }

        public bool TaskCategory { get; set; }
        public bool ContactsCategory { get; set; }
    }
}
