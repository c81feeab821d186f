/*
 * Checks how NovellMailbox logs in, opens a proxy account and lists the system address book,
 * against post office files from WritePostOffice in which admin logs in with secret and jsmith
 * with pw. A refused login is expected to come back as null from LoginToMailbox and as false from
 * LoginToProxyMailboxProcess, not as the stub's COMException.
 */
using System.Data;
using System.Linq;
using Xunit;

namespace PrinoVex.NovellToExchangeAPI.Tests
{
    public class LoginTests : PostOfficeFiles
    {
        [Fact]
        public void LoginToMailbox_TakesTheRightPasswordAndRetriesWithoutOne()
        {
            string strPostOffice = WritePostOffice("", "<User ID=\"mbrown\" DisplayName=\"Mary Brown\"/>");

            Assert.NotNull(new NovellMailbox { VCmdLine = strPostOffice, UserID = "admin", Password = "secret" }.LoginToMailbox());
            Assert.Null(new NovellMailbox { VCmdLine = strPostOffice, UserID = "admin", Password = "wrong" }.LoginToMailbox());
            // mbrown has no Password attribute, and the stub accepts only a null or empty password
            // for such a user, so getting in with "wrong" means LoginToMailbox tries again without
            // the password.
            Assert.NotNull(new NovellMailbox { VCmdLine = strPostOffice, UserID = "mbrown", Password = "wrong" }.LoginToMailbox());
        }

        [Fact]
        public void GetAddressbookEnteries_ListsTheUserEntriesOfTheSystemBook()
        {
            string strPersonalBook = "<AddressBook Name=\"Frequent Contacts\" ObjType=\"egwPersonalAddressBook\" Subtype=\"egwFrequentContact\"><Entry DisplayName=\"Friend\" EMailAddress=\"friend@example.org\"><Field Name=\"User ID\" Value=\"friend\"/></Entry></AddressBook>";
            string strPostOffice = WritePostOffice(strPersonalBook, "<User ID=\"noid\" DisplayName=\"No Id\" EMailAddress=\"noid@example.com\"/>");
            NovellMailbox objMailbox = new NovellMailbox { VCmdLine = strPostOffice, UserID = "jsmith", Password = "pw" };
            objMailbox.LoginToMailbox();

            DataTable objUsers = objMailbox.GetAddressbookEnteries("User ID");

            // Only entries of the group book that have a User ID field are listed: Friend sits in
            // a personal book, and noid has no fields, so the stub's Fields.Item throws for it.
            // Index counts from 1, and the display name is expected in LastName.
            Assert.Equal(new[] { "1|admin|admin@example.com|Post Office Admin", "2|jsmith|jsmith@example.com|John Smith" },
                objUsers.Rows.Cast<DataRow>().Select(r => r["Index"] + "|" + r["UserId"] + "|" + r["EmailAddress"] + "|" + r["LastName"]));
        }

        [Fact]
        public void LoginToProxyMailboxProcess_OpensOnlyAUserOfThePostOffice()
        {
            string strPostOffice = WritePostOffice("");
            NovellMailbox objMailbox = new NovellMailbox();
            GroupwareTypeLibrary.Account2 objAdmin = objMailbox.LoginToMailboxforProcess(strPostOffice, "admin", "secret");

            Assert.NotNull(objAdmin);
            Assert.True(objMailbox.LoginToProxyMailboxProcess("jsmith", null, objAdmin));
            // The stub's Proxy throws for a user the file lacks, and the method is expected to
            // answer false.
            Assert.False(objMailbox.LoginToProxyMailboxProcess("nobody", null, objAdmin));
        }
    }
}
