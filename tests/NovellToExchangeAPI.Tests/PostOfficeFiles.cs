/*
 * Builds XML post office files for the tests, runs a migration of jsmith's mailbox through
 * NovellMailbox, and loads the resulting PST file back as XML for assertions. Each instance works
 * in its own temporary folder, which Dispose removes. Tests call WritePostOffice, then Migrate,
 * then ReadPst, because Migrate writes into the out subfolder that ReadPst loads from. Test
 * parallelization is switched off for the whole assembly.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PrinoVex.NovellToExchangeAPI.Tests
{
    /// <summary>
    /// Writes the post office files of the tests, in the GroupWise stand-in's format, and reads the PST files back
    /// </summary>
    public abstract class PostOfficeFiles : IDisposable
    {
        /// <summary>
        /// Each instance creates a new uniquely named temporary directory, so files from one test
        /// never reach another.
        /// </summary>
        protected readonly string Folder = Directory.CreateTempSubdirectory("novell-tests").FullName;

        public void Dispose()
        {
            // The recursive delete also removes the out subfolder and the PST files written into
            // it.
            Directory.Delete(Folder, true);
        }

        /// <summary>
        /// Migrate logs in with these admin credentials.
        /// </summary>
        protected const string Admin = "<User ID=\"admin\" Password=\"secret\" DisplayName=\"Post Office Admin\" EMailAddress=\"admin@example.com\"><Field Name=\"User ID\" Value=\"admin\"/></User>";

        protected const string SystemBook = "<AddressBook Name=\"Novell GroupWise Address Book\" ObjType=\"egwGroupAddressBook\"><Entry ObjType=\"egwGenericAddressType\" DisplayName=\"Room 4\" EMailAddress=\"room4@example.com\"><Field Name=\"User ID\" Value=\"room4\"/></Entry></AddressBook>";

        protected static string Mail(string Subject, string DeliveredDate, string More = "")
        {
            // Subject and More are inserted without escaping, so they must already be valid XML;
            // More is added as child elements after the recipient.
            return "<Message ClassName=\"GW.MESSAGE.MAIL\" DeliveredDate=\"" + DeliveredDate + "\" BoxType=\"egwIncoming\" Opened=\"true\"><Subject>" + Subject + "</Subject><BodyText>Body of " + Subject + "</BodyText>"
                + "<Sender DisplayName=\"Mary Brown\" EMailAddress=\"mbrown@example.com\"/><Recipient TargetType=\"egwTo\" EMailAddress=\"jsmith@example.com\"/>" + More + "</Message>";
        }

        protected static string Calendar(string ClassName, string Subject, string StartDate, string More = "")
        {
            // More is placed inside the opening Message tag, so it must hold attributes, not
            // elements. EndDate is set equal to StartDate.
            return "<Message ClassName=\"" + ClassName + "\" StartDate=\"" + StartDate + "\" EndDate=\"" + StartDate + "\" DueDate=\"2026-03-31T00:00:00\" " + More + "><Subject>" + Subject + "</Subject><BodyText>Body of " + Subject + "</BodyText>"
                + "<Sender DisplayName=\"Mary Brown\" EMailAddress=\"mbrown@example.com\"/></Message>";
        }

        /// <summary>
        /// Writes a post office of the admin, jsmith (password pw) with the given mailbox, the system address book
        /// and what more the post office holds
        /// </summary>
        protected string WritePostOffice(string Mailbox, string PostOffice = "")
        {
            string strPath = Path.Combine(Folder, "postoffice.xml");
            // Mailbox becomes the content of jsmith's User element, and PostOffice is added after
            // the system address book.
            File.WriteAllText(strPath, "<PostOffice>" + Admin + "<User ID=\"jsmith\" Password=\"pw\" DisplayName=\"John Smith\" EMailAddress=\"jsmith@example.com\"><Field Name=\"User ID\" Value=\"jsmith\"/>"
                + Mailbox + "</User>" + SystemBook + PostOffice + "</PostOffice>");
            return strPath;
        }

        /// <summary>
        /// Migrates jsmith's mailbox by proxy of the admin, as the migration tool does
        /// </summary>
        protected NovellMailbox Migrate(string PostOffice, MailboxFilter Filter)
        {
            NovellMailbox objMailbox = new NovellMailbox();
            // The admin login's result is passed on to the proxy login for jsmith, and the test
            // fails if that login returns false.
            Assert.True(objMailbox.LoginToProxyMailboxProcess("jsmith", null, objMailbox.LoginToMailboxforProcess(PostOffice, "admin", "secret")));
            // CreateDirectory also succeeds when out already exists.
            objMailbox.MigrateToPst(Directory.CreateDirectory(Path.Combine(Folder, "out")).FullName, Filter);
            return objMailbox;
        }

        protected static MailboxFilter Everything()
        {
            return new MailboxFilter { MailCategory = true, CalenderCategory = true, TaskCategory = true, ContactsCategory = true };
        }

        protected XElement ReadPst(string Name = "jsmith.pst")
        {
            return XDocument.Load(Path.Combine(Folder, "out", Name)).Root;
        }

        protected static XElement PstFolder(XElement Pst, string Name)
        {
            // Single throws if no folder, or more than one, has this name.
            return Pst.Descendants("Folder").Single(f => (string)f.Attribute("Name") == Name);
        }

        protected static string[] Subjects(XElement Folder)
        {
            // An item without a Subject falls back to its DLName, and yields null if it has
            // neither.
            return Folder.Elements("Item").Select(i => (string)i.Element("Subject") ?? (string)i.Element("DLName")).ToArray();
        }

        protected static XElement Item(XElement Pst, string Subject)
        {
            // Throws unless exactly one item anywhere in the PST has this subject.
            return Pst.Descendants("Item").Single(i => (string)i.Element("Subject") == Subject);
        }
    }
}
