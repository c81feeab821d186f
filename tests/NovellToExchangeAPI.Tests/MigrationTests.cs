/*
 * Runs NovellMailbox and CreateExchangeMaibox against post office files built from XML strings,
 * then reads the PST back as XML and checks it folder by folder and item by item. The shared
 * Mailbox fixture holds mails, appointments, a task, a note, a personal address book and a trash,
 * so one migration touches each kind of item. The filter theory turns on one filter at a time over
 * that same fixture. Other tests cover HTML bodies with inline images, a second run into the same
 * output folder, the trial limit and a journal item written from a document version.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using GroupwareTypeLibrary;
using Xunit;

namespace PrinoVex.NovellToExchangeAPI.Tests
{
    public class MigrationTests : PostOfficeFiles
    {
        /// <summary>
        /// Base64 content for the logo.gif attachment; Base64="true" makes the stub decode it to
        /// bytes, and the HTML test expects the PST to hold this same string as the image's
        /// content.
        /// </summary>
        private const string Logo = "R0lGODlhAQABAIAAAAAAAP///yH5BAEAAAAALAAAAAABAAEAAAIBRAA7";

        /// <summary>
        /// Mailbox content for the migrated user. The dates sit around the theory's windows: Apollo
        /// kick-off (20 February) falls before the 1 to 31 March mail window and Budget meeting (10
        /// March) before the 15 to 31 March calendar window, while Quarterly figures (2 March) and
        /// Lunch with Mary (20 March) fall inside both. Text.htm refers to logo.gif, which is
        /// attached, and to banner.png, which is not.
        /// </summary>
        private static readonly string Mailbox =
            "<Folder Name=\"Mailbox\" ObjType=\"egwFolderMail\">"
            + Mail("Quarterly figures", "2026-03-02T09:15:00", "<Recipient TargetType=\"egwCc\" EMailAddress=\"admin@example.com\"/><Attachment fileName=\"notes\">Call Mary</Attachment><Attachment fileName=\"figures.txt\">Q1 1200</Attachment>"
                + "<Attachment fileName=\"Text.htm\"><![CDATA[<html><body><div>Figures</div><div><img src=\"logo.gif\"></div><div><img src=\"banner.png\"></div></body></html>]]></Attachment>"
                + "<Attachment fileName=\"logo.gif\" Base64=\"true\">" + Logo + "</Attachment>")
            + Calendar("GW.MESSAGE.APPOINTMENT", "Lunch with Mary", "2026-03-20T12:00:00")
            + "</Folder><Folder Name=\"Sent Items\" ObjType=\"egwSentItemsFolder\">" + Mail("Re: Quarterly figures", "2026-03-03T10:00:00") + "</Folder>"
            + "<Folder Name=\"Calendar\" ObjType=\"egwFolderAppointment\">"
            + Calendar("GW.MESSAGE.APPOINTMENT", "Budget meeting", "2026-03-10T10:00:00", "Place=\"Room 4\" AlarmSet=\"true\" AlarmReminderMinutes=\"-15\"")
            + Calendar("GW.MESSAGE.TASK", "Write the report", "2026-03-11T00:00:00") + Calendar("GW.MESSAGE.NOTE", "Mary's birthday", "2026-03-12T00:00:00")
            + "</Folder><Folder Name=\"Projects\" ObjType=\"egwFolderSystem\"><Folder Name=\"Apollo\" ObjType=\"egwFolderSystem\">" + Mail("Apollo kick-off", "2026-02-20T16:20:00") + "</Folder></Folder>"
            + "<Folder Name=\"Contacts\" ObjType=\"egwContactFolder\"/><Folder Name=\"Tasks\" ObjType=\"egwFolderTask\"/><Folder Name=\"Journal\" ObjType=\"egwFolderJournal\"/>"
            + "<AddressBook Name=\"Frequent Contacts\" ObjType=\"egwPersonalAddressBook\" Subtype=\"egwFrequentContact\">"
            + "<Entry DisplayName=\"Mary Brown\" EMailAddress=\"mbrown@example.com\"><Field Name=\"First Name\" Value=\"Mary\"/><Field Name=\"Office Phone Number\" Value=\"555-0100\"/><EMailAddress>mary@home.example.org</EMailAddress></Entry>"
            + "<Entry ObjType=\"egwListAddressType\" DisplayName=\"Finance team\"><Member DisplayName=\"Mary Brown\" EMailAddress=\"mbrown@example.com\"/></Entry></AddressBook>"
            + "<Trash>" + Mail("Lunch on Friday?", "2026-03-04T12:00:00") + Mail("Old newsletter", "2026-03-06T12:00:00") + Calendar("GW.MESSAGE.APPOINTMENT", "Cancelled review", "2026-03-21T15:00:00") + "</Trash>";

        [Fact]
        public void MigrateToPst_WritesTheMailboxIntoThePst()
        {
            NovellMailbox objMailbox = Migrate(WritePostOffice(Mailbox), Everything());
            XElement objPst = ReadPst();

            // The PST's top folder and Deleted Items come first, then the GroupWise folders in
            // source order, each nested folder right after its parent.
            Assert.Equal(new[] { "Top of Personal Folders", "Deleted Items", "Mailbox", "Sent Items", "Calendar", "Projects", "Apollo", "Contacts", "Tasks", "Journal" }, objPst.Descendants("Folder").Select(f => (string)f.Attribute("Name")));
            // DefaultItemType follows Outlook's OlItemType numbers: egwFolderMail gives 0 (mail),
            // egwFolderAppointment 1 (appointment), egwFolderTask 3 (task) and egwFolderJournal 4
            // (journal).
            Assert.Equal(new[] { "0", "1", "3", "4" }, new[] { "Mailbox", "Calendar", "Tasks", "Journal" }.Select(n => (string)PstFolder(objPst, n).Attribute("DefaultItemType")));
            Assert.Equal("Projects", (string)PstFolder(objPst, "Apollo").Parent.Attribute("Name"));

            XElement objMail = Item(objPst, "Quarterly figures");
            Assert.Equal("Mailbox", (string)objMail.Parent.Attribute("Name"));
            // The fixture adds only the Cc recipient; sender, To, date and body are expected as
            // the Mail helper fills them.
            Assert.Equal(new[] { "mbrown@example.com", "Mary Brown", "jsmith@example.com", "admin@example.com", "2026-03-02T09:15:00", "Body of Quarterly figures" },
                new[] { "SenderEmailAddress", "SenderName", "To", "CC", "SentOn", "Body" }.Select(p => (string)objMail.Element(p)));
            // Text.htm is not expected as an attachment in plain mode. Each stored file name
            // carries a suffix after an underscore, before its extension, so the check keeps the
            // part before the first '_' plus the extension: figures_<suffix>.txt gives
            // figures.txt, and notes, having no extension, stays notes. Only the first six bytes
            // of each content are compared.
            Assert.Equal(new[] { "notes:Call M", "figures.txt:Q1 120", "logo.gif:GIF89a" }, objMail.Elements("Attachment").Select(a => a.Attribute("FileName").Value.Split('_')[0] + Path.GetExtension(a.Attribute("FileName").Value) + ":"
                + Encoding.ASCII.GetString(Convert.FromBase64String((string)a.Element("Content"))).Substring(0, 6)));

            // Appointments outside Calendar keep their own folder: the trashed one lands in
            // Deleted Items, the one in Mailbox stays there, and Deleted Items is listed first
            // because it comes first in the PST.
            Assert.Equal(new[] { "Cancelled review", "Lunch with Mary" }, objPst.Descendants("Item").Where(i => (string)i.Attribute("MessageClass") == "IPM.Appointment" && i.Parent.Attribute("Name").Value != "Calendar").Select(i => (string)i.Element("Subject")));
            // The task and the note stay in Calendar beside the meeting, in source order.
            Assert.Equal(new[] { "Budget meeting", "Write the report", "Mary's birthday" }, Subjects(PstFolder(objPst, "Calendar")));
            XElement objMeeting = Item(objPst, "Budget meeting");
            // An AlarmReminderMinutes of -15 is expected as a reminder 15 minutes before the
            // start.
            Assert.Equal(new[] { "Room 4", "2026-03-10T10:00:00", "true", "15" }, new[] { "Location", "Start", "ReminderSet", "ReminderMinutesBeforeStart" }.Select(p => (string)objMeeting.Element(p)));
            Assert.Equal("IPM.Task", (string)Item(objPst, "Write the report").Attribute("MessageClass"));
            // The due date is expected as 31 March, though the date given to the Calendar helper
            // for this task is 11 March.
            Assert.Equal("2026-03-31T00:00:00", (string)Item(objPst, "Write the report").Element("DueDate"));

            XElement objContacts = PstFolder(objPst, "Contacts");
            XElement objContact = objContacts.Elements("Item").Single(i => (string)i.Attribute("MessageClass") == "IPM.Contact");
            // The EMailAddress attribute comes first and the extra EMailAddress element second, in
            // the order the stub lists them; the First Name and Office Phone Number fields map to
            // FirstName and BusinessTelephoneNumber.
            Assert.Equal(new[] { "mbrown@example.com", "mary@home.example.org", "Mary", "555-0100" }, new[] { "Email1Address", "Email2Address", "FirstName", "BusinessTelephoneNumber" }.Select(p => (string)objContact.Element(p)));
            // The egwListAddressType entry becomes a distribution list whose members are written
            // by address.
            XElement objGroup = objContacts.Elements("Item").Single(i => (string)i.Attribute("MessageClass") == "IPM.DistList");
            Assert.Equal("Finance team", (string)objGroup.Element("DLName"));
            Assert.Equal("mbrown@example.com", (string)objGroup.Element("Member").Attribute("Address"));

            // Every trash message goes to Deleted Items in trash order, the appointment included.
            Assert.Equal(new[] { "Lunch on Friday?", "Old newsletter", "Cancelled review" }, Subjects(PstFolder(objPst, "Deleted Items")));

            Func<string, int> Count = c => objPst.Descendants("Item").Count(i => (string)i.Attribute("MessageClass") == c);
            // The 5 mails are Quarterly figures, its reply, Apollo kick-off and the two trashed
            // mails. The 4 calendar items are Lunch with Mary, Budget meeting, the trashed
            // appointment and the note, which is also written as IPM.Appointment. No document
            // library exists, so no journal documents.
            Assert.Equal(new[] { 5, 4, 1, 1, 1, 0 }, new[] { objMailbox.MigratedMailCount, objMailbox.MigratedCalendarCount, objMailbox.MigratedTaskCount, objMailbox.MigratedContactCount, objMailbox.MigratedGroupCount, objMailbox.MigratedJournalDocCount });
            // The PST's item classes must match the counters one for one.
            Assert.Equal(new[] { 5, 4, 1, 1, 1 }, new[] { Count("IPM.Note"), Count("IPM.Appointment"), Count("IPM.Task"), Count("IPM.Contact"), Count("IPM.DistList") });
        }

        [Fact]
        public void MigrateToPst_InHtmlMode_AttachesInlineImagesByContentId()
        {
            MailboxFilter objFilter = Everything();
            objFilter.EnableHTMLFormatting = true;
            Migrate(WritePostOffice(Mailbox), objFilter);

            XElement objPst = ReadPst();
            XElement objMail = Item(objPst, "Quarterly figures");
            // Only the inline image gets a Field child. Its tag 0x3712001F is the MAPI attachment
            // content ID property held as a Unicode string, and the other attachments have no such
            // field.
            XElement objImage = objMail.Elements("Attachment").Single(a => a.Element("Field") != null);
            string strContentId = (string)objImage.Element("Field");
            Assert.Equal("0x3712001F", (string)objImage.Element("Field").Attribute("Tag"));
            Assert.Equal(Logo, (string)objImage.Element("Content"));
            // HTMLBody is expected from Text.htm, with src="logo.gif" turned into a cid: reference
            // whose ID starts with the image's base name and an underscore.
            Assert.Contains("src=\"cid:" + strContentId + "\"", (string)objMail.Element("HTMLBody"));
            Assert.StartsWith("logo_", strContentId);
            // A mail without a Text.htm attachment keeps its plain Body even in HTML mode.
            Assert.Equal("Body of Apollo kick-off", (string)Item(objPst, "Apollo kick-off").Element("Body"));
        }

        [Theory]
        [InlineData("MailInterval", "Apollo kick-off")]
        [InlineData("CalenderInterval", "Budget meeting")]
        [InlineData("ExcludeSentItems", "Re: Quarterly figures")]
        [InlineData("ArrExcludeFolders", "Apollo kick-off")]
        [InlineData("ExcludeDeletedItems", "Lunch on Friday?")]
        public void MigrateToPst_FilterLeavesOutWhatItNames(string Filter, string LeftOut)
        {
            // Each case turns on one filter only; the date windows are set in every case, and the
            // flags decide whether they are used.
            MailboxFilter objFilter = Everything();
            objFilter.MailInterval = Filter == "MailInterval";
            objFilter.dt_MailFrom = new DateTime(2026, 3, 1);
            objFilter.dt_MailTo = new DateTime(2026, 3, 31);
            objFilter.CalenderInterval = Filter == "CalenderInterval";
            objFilter.dt_CalenderFrom = new DateTime(2026, 3, 15);
            objFilter.dt_CalenderTo = new DateTime(2026, 3, 31);
            objFilter.ExcludeSentItems = Filter == "ExcludeSentItems";
            // "Mailbox archive" names no folder, yet Quarterly figures, in the folder named
            // Mailbox, must still be migrated, so a folder whose name only begins an excluded name
            // is not left out.
            objFilter.ArrExcludeFolders = Filter == "ArrExcludeFolders" ? new[] { "Apollo", "Mailbox archive" } : null;
            objFilter.ExcludeDeletedItems = Filter == "ExcludeDeletedItems";
            Migrate(WritePostOffice(Mailbox), objFilter);

            string[] arrSubjects = ReadPst().Descendants("Item").Select(i => (string)i.Element("Subject")).ToArray();
            Assert.DoesNotContain(LeftOut, arrSubjects);
            // Quarterly figures and Lunch with Mary fall inside both windows and sit in no
            // excluded or sent folder, so every case must still migrate them.
            Assert.Contains("Quarterly figures", arrSubjects);
            Assert.Contains("Lunch with Mary", arrSubjects);
        }

        [Fact]
        public void MigrateToPst_IntoTheSameFolderTwice_WritesANewPstAndTheReports()
        {
            string strPostOffice = WritePostOffice(Mailbox);
            Migrate(strPostOffice, Everything());
            // The first run leaves two CSV reports named after jsmith in the output folder.
            Assert.Equal(2, Directory.GetFiles(Path.Combine(Folder, "out"), "jsmith_*.csv").Length);
            Migrate(strPostOffice, Everything());

            // Equal counts show that the second run wrote jsmith(1).pst with the same items and
            // left the first PST as it was.
            Assert.Equal(ReadPst().Descendants("Item").Count(), ReadPst("jsmith(1).pst").Descendants("Item").Count());
            // Sorted by name in descending order, the unmigrated-mail report comes before the
            // attachment report, and each is recognised by its header line.
            Assert.Equal(new[] { "Folder Name, Subject, Sender EmailAddress,Date,Umigreted Mail Count,Reason", "Folder Name, Subject,EmailAddress,Attachment Name,Reason" },
                Directory.GetFiles(Path.Combine(Folder, "out"), "jsmith(1)_*.csv").OrderByDescending(f => f).Select(f => File.ReadLines(f).First()));
        }

        [Fact]
        public void MigrateToPst_TrialVersion_TakesFiveItemsOfEachKindPerFolder()
        {
            // Seven mails and seven tasks, one folder each, run against the stub licence check,
            // which always reports the trial version.
            string strMails = string.Concat(Enumerable.Range(1, 7).Select(i => Mail("Mail " + i, "2026-03-02T09:00:00")));
            string strTasks = string.Concat(Enumerable.Range(1, 7).Select(i => Calendar("GW.MESSAGE.TASK", "Task " + i, "2026-03-02T09:00:00")));
            // The Tasks folder is typed as an appointment folder, yet its tasks are still held to
            // five.
            NovellMailbox objMailbox = Migrate(WritePostOffice("<Folder Name=\"Bulk\" ObjType=\"egwFolderSystem\">" + strMails + "</Folder><Folder Name=\"Tasks\" ObjType=\"egwFolderAppointment\">" + strTasks + "</Folder>"), Everything());

            XElement objPst = ReadPst();
            // The first five in source order are kept, so items 6 and 7 of each kind are left out.
            Assert.Equal(Enumerable.Range(1, 5).Select(i => "Mail " + i), Subjects(PstFolder(objPst, "Bulk")));
            Assert.Equal(Enumerable.Range(1, 5).Select(i => "Task " + i), Subjects(PstFolder(objPst, "Tasks")));
            Assert.Equal(5, objMailbox.MigratedMailCount);
            Assert.Equal(5, objMailbox.MigratedTaskCount);
        }

        [Fact]
        public void CreateJournalItem_WritesTheDocumentVersion()
        {
            // The explicit FolderID "docs" is kept instead of the path-based default, so
            // SetTargetPstFolder can pick the folder by that ID.
            string strPostOffice = WritePostOffice("<Folder Name=\"Documents\" ObjType=\"egwDocumentFolder\" FolderID=\"docs\"/>", "<DocumentLibrary><Document Subject=\"Budget plan\" CreatorID=\"jsmith\">"
                + "<Version VersionNumber=\"2\" CreationDate=\"2026-02-01T09:00:00\" OriginalFileType=\"txt\" CreatorID=\"jsmith\">First draft</Version></Document></DocumentLibrary>");
            Account2 objAccount = new NovellMailbox().LoginToMailboxforProcess(strPostOffice, "jsmith", "pw");
            // The output folder is created here because this test drives CreateExchangeMaibox
            // directly instead of through Migrate.
            Directory.CreateDirectory(Path.Combine(Folder, "out"));

            CreateExchangeMaibox objExchangeMailbox = new CreateExchangeMaibox();
            // The steps run in this order: log on and build the folders from the root folder,
            // choose the target folder, write the item, release, and only then read the PST back.
            objExchangeMailbox.LogonAndCreateFolder(Path.Combine(Folder, "out"), "jsmith", objAccount.RootFolder);
            objExchangeMailbox.SetTargetPstFolder("docs");
            // Collections count from 1, so Item(1) is the only document and its only version.
            objExchangeMailbox.CreateJournalItem((DocumentVersion2)objAccount.DefaultDocumentLibrary.Documents.Item(1).DocumentVersions.Item(1), objAccount);
            objExchangeMailbox.ReleaseResources();

            XElement objJournal = PstFolder(ReadPst(), "Documents").Element("Item");
            Assert.Equal(1, objExchangeMailbox.m_iJournalDocCnt);
            // Type is expected from OriginalFileType ("txt" gives "text Document"), SenderName
            // from the creator's display name and SentOn from the version's CreationDate.
            Assert.Equal(new[] { "IPM.Activity", "Budget plan", "text Document", "John Smith", "2026-02-01T09:00:00" },
                new[] { (string)objJournal.Attribute("MessageClass"), (string)objJournal.Element("Subject"), (string)objJournal.Element("Type"), (string)objJournal.Element("SenderName"), (string)objJournal.Element("SentOn") });
            Assert.Equal("First draft", Encoding.UTF8.GetString(Convert.FromBase64String((string)objJournal.Element("Attachment").Element("Content"))));
            // The attachment's file name starts with the version number 2 and an underscore.
            Assert.StartsWith("2_", (string)objJournal.Element("Attachment").Attribute("FileName"));
        }
    }
}
