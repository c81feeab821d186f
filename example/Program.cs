/*
 * Runs a command-line demo of the library: it logs in to a post office as the given user, prints
 * the address book entries, logs in again and opens another user's mailbox as proxy, then migrates
 * all four categories into the output folder and prints the counts. It exits with 2 for a wrong
 * argument count, 1 for a failed login and 0 after a migration.
 */
using System;
using System.Data;
using System.IO;
using PrinoVex.NovellToExchangeAPI;

namespace PrinoVex.NovellToExchangeAPI.Example
{
    /// <summary>
    /// Plays the migration tool's part: lists the users of a post office, then migrates one user's mailbox into a PST
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 5)
            {
                Console.Error.WriteLine("Usage: Example <post office file> <user id> <password> <user to migrate> <output folder>");
                return 2;
            }

            NovellMailbox objMailbox = new NovellMailbox();
            objMailbox.VCmdLine = args[0];
            objMailbox.UserID = args[1];
            objMailbox.Password = args[2];
            // A null result is the only sign of a refused login that this code checks.
            if (objMailbox.LoginToMailbox() == null)
            {
                Console.Error.WriteLine("Login of " + args[1] + " failed");
                return 1;
            }
            // Each row is read by the column names Index, UserId, EmailAddress and LastName, so a
            // table missing any of them makes the DataRow indexer throw.
            foreach (DataRow objRow in objMailbox.GetAddressbookEnteries("User ID").Rows)
            {
                Console.WriteLine(objRow["Index"] + "\t" + objRow["UserId"] + "\t" + objRow["EmailAddress"] + "\t" + objRow["LastName"]);
            }

            // A second login gives the Account2 that the proxy call needs; a null account and a
            // refused proxy both end the run with exit code 1.
            GroupwareTypeLibrary.Account2 objAccount = objMailbox.LoginToMailboxforProcess(args[0], args[1], args[2]);
            if (objAccount == null || !objMailbox.LoginToProxyMailboxProcess(args[3], null, objAccount))
            {
                Console.Error.WriteLine("Proxy login to " + args[3] + " failed");
                return 1;
            }

            MailboxFilter objFilter = new MailboxFilter();
            objFilter.MailCategory = true;
            objFilter.CalenderCategory = true;
            objFilter.TaskCategory = true;
            objFilter.ContactsCategory = true;
            // Creates the folder and any missing parents; an existing folder is left as it is.
            Directory.CreateDirectory(args[4]);
            objMailbox.MigrateToPst(args[4], objFilter);

            Console.WriteLine("Mails: " + objMailbox.MigratedMailCount);
            Console.WriteLine("Appointments and notes: " + objMailbox.MigratedCalendarCount);
            Console.WriteLine("Tasks: " + objMailbox.MigratedTaskCount);
            Console.WriteLine("Contacts: " + objMailbox.MigratedContactCount);
            Console.WriteLine("Groups: " + objMailbox.MigratedGroupCount);
            Console.WriteLine("Documents: " + objMailbox.MigratedJournalDocCount);
            return 0;
        }
    }
}
