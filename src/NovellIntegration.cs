/*
 * Reads a GroupWise mailbox through the GroupwareTypeLibrary COM API and hands its mail, tasks,
 * appointments, notes, contacts and groups to a CreateExchangeMaibox writer bound to an output
 * location. A caller builds a NovellMailbox, logs in with an admin account, proxies into the
 * target user's account, then calls MigrateToPst with a MailboxFilter. MigrateToPst walks the
 * proxy account's folder tree recursively, dispatches each folder by kind and each item by its
 * upper-cased class name, and can then read the trash. Filter flags, date windows and a
 * five-per-kind cap applied when Util.IsFullVersion() is false decide which items are written. A
 * separate path lists user entries from the group address book into a DataTable.
 */
using System;
using System.Collections;
using PrinoVex;
using GroupwareTypeLibrary;
using Redemption;
using System.Data;
using PrinoVex.NovellToExchangeAPI.Common;
namespace PrinoVex.NovellToExchangeAPI
{
  /// <summary>
  /// Holds GroupWise connection settings, the COM account objects produced by the login methods,
  /// and per-run migration state. The login methods must run first: LoginToMailbox fills
  /// GWAccountMainObj for GetAddressbookEnteries, while LoginToMailboxforProcess followed by
  /// LoginToProxyMailboxProcess fills GWProxyAccountObj, which MigrateToPst and every folder and
  /// trash method read. The private helpers rely on ObjMailboxFilter, ObjExchangeMailbox and
  /// BodyFormat, which only MigrateToPst sets.
  /// </summary>
  public class NovellMailbox
    {
        
        #region Enumerations

        private enum FolderType
        {
            Mail = 6,
            Calendar = 9,
            Contact = 10,
            Journal = 11,
            Notes = 12,
            Task = 13
        }

        #endregion

        /// <summary>
        /// Resets every setting and counter, then creates the GroupWise Application3Class COM
        /// object. Every login method calls MultiLogin on that object, so no account can be opened
        /// unless this constructor has run.
        /// </summary>
        public NovellMailbox()
        {
            NovellUserId = null;
            NovellPassword = null;
            NovellEmailAddress = null;
            NovellServerIP = null;
            NovellPortNumber = null;
            NovellVCmdLine = null;
            this.ProxyUserId = null;
            MigratedMailCount = 0;
            MigratedContactCount = 0;
            MigratedGroupCount = 0;
            MigratedCalendarCount = 0;
            MigratedTaskCount = 0;
            MigratedJournalDocCount = 0;
            NovellFolderMsgCnt = 0;
            ObjExchangeMailbox = null;
            ObjMailboxFilter = null;
            BodyFormat = null;
            GWApplicationObj = null;
            GWAccountObj = null;
            GWAccountMainObj = null;
            GWProxyAccountObj = null;
            GWRootFolderObj = null;
            /*****************************************************************
             * All Initialization activity takes place in the constructor, it is
             * highly recommended to create an object of the application object prior
             * to calling any method of the account, object.
             *****************************************************************/
            this.GWApplicationObj = new GroupwareTypeLibrary.Application3Class();
            // Runs once per instance before any other member can log, so every later
            // ExceptionLogger call writes to a log that is already configured.
            ExceptionLogger.ConfigureLogFile();
        }


        #region Properties
        // User Id of Novell GroupWise Server
        private string NovellUserId;

        // Password of Novell GroupWise Server
        /// <summary>
        /// Represents the password of GroupWisei mailbox owner
        /// </summary>
        private string NovellPassword;

        // Email Address of Novell GroupWise Server
        private string NovellEmailAddress;

        // IP Address of Novell GroupWise Server
        private string NovellServerIP;

        // Port Number of Novel GroupWise Server
        private string NovellPortNumber;

        /// <summary>
        /// LoginToMailbox passes this value as the second MultiLogin argument, the slot that
        /// LoginToMailboxforProcess fills with the server IP. Set it through VCmdLine before
        /// logging in.
        /// </summary>
        private string NovellVCmdLine;

        // UserId of Proxy Account
        private string ProxyUserId;

        /// <summary>
        /// A public variable which holds count of all migrated mail items
        /// </summary>
        public int MigratedMailCount;

        /// <summary>
        /// A public variable which holds count of all migrated contact items
        /// </summary>
        public int MigratedContactCount;

        /// <summary>
        /// A public variable which holds count of all migrated group items
        /// </summary>
        public int MigratedGroupCount;

        /// <summary>
        /// A public variable which holds count of all migrated appoinment items
        /// </summary>
        public int MigratedCalendarCount;

        /// <summary>
        /// A public variable which holds count of all migrated task items
        /// </summary>
        public int MigratedTaskCount;

        /// <summary>
        /// A public variable which holds count of all migrated document items
        /// </summary>
        public int MigratedJournalDocCount;

        /// <summary>
        /// To get the Novell user id
        /// </summary>
        public string UserID
        {
            get { return this.NovellUserId; }
            set { NovellUserId = value; }
        }

        /// <summary>
        /// To get and store the Novell user password
        /// </summary>
        public string Password
        {
            get { return this.NovellPassword; }
            // An empty string is stored as null, so a blank password reaches MultiLogin as null,
            // the same value the login retry passes after a failure.
            set 
            {
                NovellPassword = value;
                if (NovellPassword == "")
                {
                    NovellPassword = null;
                }
            }
        }

        /// <summary>
        /// To get the Novell email address
        /// </summary>
        public string EmailAddress
        {
            get { return this.NovellEmailAddress; }
            set { NovellEmailAddress = value; }
        }

        /// <summary>
        /// To get the Novell server IP
        /// </summary>
        public string ServerIP
        {
            get { return this.NovellServerIP; }
            set { NovellServerIP = value; }
        }

        /// <summary>
        /// To get the Novell mailbox port
        /// </summary>
        public string PortNumber
        {
            get { return this.NovellPortNumber; }
            set { NovellPortNumber = value; }
        }

        /// <summary>
        /// Read only by LoginToMailbox, so it has to be assigned before that call.
        /// </summary>
        public string VCmdLine
        {
            get { return this.NovellVCmdLine; }
            set { NovellVCmdLine = value; }
        }
        /// <summary>
        /// To store count of total calender items to be migrated
        /// </summary>
        public static int CalenderTaskCout;

        /// <summary>
        /// To store count of messages in the parent folder
        /// </summary>
        private int NovellFolderMsgCnt = 0;

        /// <summary>
        /// Object Of CreateExchangeMailbox Class
        /// </summary>
        private CreateExchangeMaibox ObjExchangeMailbox;
        /// <summary>
        /// Assigned only at the start of MigrateToPst. Every folder, contact and trash method reads
        /// its category flags, date windows and exclusions, so calling those helpers before
        /// MigrateToPst would dereference null.
        /// </summary>
        private MailboxFilter ObjMailboxFilter;
        /// <summary>
        /// Either "HTML" or "PLAINTEXT", picked from EnableHTMLFormatting, and passed unchanged to
        /// every Create call on the writer.
        /// </summary>
        private string BodyFormat;

        /// <summary>
        /// Names of address books already migrated in the current run. It is static, so all
        /// instances share one list; MigrateToPst replaces it at the start of every run, and
        /// AccessNovellContacts skips any name already in it.
        /// </summary>
        private static ArrayList m_arrFolderName;
        /// <summary>
        /// Kept in step with m_arrFolderName: each address book name added there gets, at the same
        /// index, the ID of the contact folder that was being visited when the book was migrated.
        /// </summary>
        private static ArrayList m_arrFolderID;
        #endregion





        #region Novell GroupWise Give Objects

        /// <summary>
        /// Application Object At Novell
        /// </summary>
        private GroupwareTypeLibrary.Application3 GWApplicationObj = null;

        /// <summary>
        /// Application Account Object At Novell
        /// </summary>
        private GroupwareTypeLibrary.Account2 GWAccountObj = null;

        /// <summary>
        /// Set by LoginToMailbox and read by GetAddressbookEnteries, which releases the COM object
        /// and sets this field back to null when it finishes.
        /// </summary>
        private GroupwareTypeLibrary.Account2 GWAccountMainObj = null;

        /// <summary>
        /// Proxy Account Object At Novell
        /// </summary>
        private GroupwareTypeLibrary.Account2 GWProxyAccountObj = null;

        /// <summary>
        /// Root Folder At Novell
        /// </summary>
        private GroupwareTypeLibrary.Folder6 GWRootFolderObj = null;


        #endregion

        #region Login Methods

        /// <summary>
        /// LoginToMailbox methos is to Login perticuler user id
        /// </summary>
        /// <returns>user accoutn object is retured</returns>
        public GroupwareTypeLibrary.Account2 LoginToMailbox()
        {
            /**************************************************************************
             * This method is used to get the account object of the user on whose behalf
             * the client wants to work.
             *
             * All the mailbox activity process will take place based on this object it is
             * recommended to pass this object to all the methods which process any mailbox
             * item's activity.
             *
             * Input to this method is ,
             * UserID    - Id of the particular user, who we want to login to his mailbox.
             * DomainName- Name of the resource on the server, in our case it can be TCP/IP
             * Connectionstring - The IP of the server.
             * and password.
             ***************************************************************************/
            bool blnProcessSuccess = false;
            // Logs in with the stored password first. Any exception falls through to a second
            // attempt with no password, and the method returns whichever account object exists
            // afterwards.
            try
            {
                // MultiLogin takes user id, VCmdLine, password, the egwPromptIfNeeded login
                // constant and a null last argument, and returns an object that is cast to
                // Account2.
                GWAccountMainObj = (GroupwareTypeLibrary.Account2)GWApplicationObj.MultiLogin(NovellUserId, NovellVCmdLine,NovellPassword, GroupwareTypeLibrary.LoginConstants.egwPromptIfNeeded, null);
                blnProcessSuccess = true;
                ExceptionLogger.LogInformation("-----------------------------------------------------------------------------------------");
                ExceptionLogger.LogInformation("LoginToMailbox to " + NovellUserId + " For Poupulating the User Account successed...");
            }
            catch (Exception ex)
            {
                
                // Runs the fallback login. A failure of this second attempt is only logged, so the
                // caller learns of it only through the return value.
                try
                {
                    // The retry runs only when no account exists yet. If an earlier call on this
                    // instance succeeded, a later failure skips the retry and the old account
                    // object is returned again.
                    if (GWAccountMainObj == null)
                    {
                        // Clears the stored password field itself, not a copy, so every later
                        // login on this instance also goes out without a password.
                        NovellPassword = null;
                        GWAccountMainObj = (GroupwareTypeLibrary.Account2)GWApplicationObj.MultiLogin(NovellUserId, NovellVCmdLine, NovellPassword, GroupwareTypeLibrary.LoginConstants.egwPromptIfNeeded, null);
                        blnProcessSuccess = true;
                        ExceptionLogger.LogInformation("-----------------------------------------------------------------------------------------");
                        ExceptionLogger.LogInformation("LoginToMailbox to " + NovellUserId + " For Poupulating the User Account successed...");
                    }
                }
                catch (Exception ex1)
                {
                    ExceptionLogger.LogInformation("-----------------------------------------------------------------------------------------");
                    ExceptionLogger.LogInformation("LoginToMailbox to " + NovellUserId + "For Poupulating the User Account Failed");
                }
            }
            // Returns null when both attempts failed on an instance that never logged in;
            // otherwise returns the account that MultiLogin produced on this or an earlier call.
            return GWAccountMainObj;
        }

        /// <summary>
        /// LoginToMailbox to GroupWise server For Proxy Method
        /// </summary>
        /// <param name="P_IPAddress">IP of GroupWise Server</param>
        /// <param name="P_AdminName">GroupWize Server admin name</param>
        /// <param name="p_Password">GroupWize Server admin password</param>
        /// <returns>returns admin mailbox object</returns>
        public GroupwareTypeLibrary.Account2 LoginToMailboxforProcess(string P_IPAddress, string P_AdminName, string p_Password)
        {
            /**************************************************************************
             * This method is used to get the account object of the user on whose behalf
             * the client wants to work.
             *
             * All the mailbox activity process will take place based on this object it is
             * recommended to pass this object to all the methods which process any mailbox
             * item's activity.
             *
             * Input to this method is ,
             * UserID    - Id of the particular user, who we want to login to his mailbox.
             * DomainName- Name of the resource on the server, in our case it can be TCP/IP
             * Connectionstring - The IP of the server.
             * and password.
             * 
             * Output is ,
             * GWAccountObj
             ***************************************************************************/

            bool blnProcessSuccess = false;
            // Follows the same try-then-retry-without-password pattern as LoginToMailbox, but uses
            // the admin name, the server IP and the password passed in, and stores the result in
            // GWAccountObj, not GWAccountMainObj.
            try
            {
                GWAccountObj = (GroupwareTypeLibrary.Account2)GWApplicationObj.MultiLogin(P_AdminName, P_IPAddress, p_Password, GroupwareTypeLibrary.LoginConstants.egwPromptIfNeeded, null);
                blnProcessSuccess = true;
                ExceptionLogger.LogInformation("-----------------------------------------------------------------------------------------");
                ExceptionLogger.LogInformation("LoginToMailboxforProcess to " + P_AdminName + " For Proxy Access successed...");
            }
            catch (Exception ex)
            {
                try
                {
                    if (GWAccountObj == null)
                    {
                        // Only the parameter is cleared here, so, unlike LoginToMailbox, the
                        // stored NovellPassword field keeps its value.
                        p_Password = null;
                        GWAccountObj = (GroupwareTypeLibrary.Account2)GWApplicationObj.MultiLogin(P_AdminName, P_IPAddress, p_Password, GroupwareTypeLibrary.LoginConstants.egwPromptIfNeeded, null);
                        blnProcessSuccess = true;
                        ExceptionLogger.LogInformation("LoginToMailboxforProcess to " + P_AdminName + " For Proxy Access successed...");
                    }
                }
                catch (Exception ex1)
                {
                    ExceptionLogger.LogInformation("NovellUserId :: " + NovellUserId + " Failed to login for LoginToMailboxforProcess.");
                }
            }
            // The caller is expected to pass this account to LoginToProxyMailboxProcess. A null
            // return leads to an exception inside that method, which is caught there and reported
            // as false.
            return GWAccountObj;
        }

        /// <summary>
        /// LoginToProxyMailboxProcess on behalf of user
        /// </summary>
        /// <param name="p_ProxyUserId">User mailbox name</param>
        /// <param name="p_AccountObj">User mailbox account object</param>
        /// <returns>returns boolean</returns> 
        public bool LoginToProxyMailboxProcess(string p_ProxyUserId, string ProxyUserPwd, GroupwareTypeLibrary.Account2 p_AccountObj)
        {
            bool blnProcessSuccess = false;
            // The proxy user id is stored before the attempt, so it keeps the new value even when
            // the proxy fails. MigrateToPst later passes it to LogonAndCreateFolder together with
            // the output location.
            this.ProxyUserId = p_ProxyUserId;
            try
            {
                // Opens the named user's mailbox through the given admin account. The result
                // becomes GWProxyAccountObj, the account from which MigrateToPst reads folders,
                // address books and trash.
                GWProxyAccountObj = (GroupwareTypeLibrary.Account2)p_AccountObj.Proxy(p_ProxyUserId);
                blnProcessSuccess = true;
                ExceptionLogger.LogInformation("-----------------------------------------------------------------------------------------");
                ExceptionLogger.LogInformation("LoginToProxyMailboxProcess ::" + ProxyUserId + " successed");
            }
            catch (Exception ex)
            {
                PrinoVex.NovellToExchangeAPI.Common.ExceptionLogger.LogError("NovellMailbox", "LoginToProxyMailboxProcess", ex);
                ExceptionLogger.LogInformation("ProxyUserId :: " + ProxyUserId + " Failed to login.");
            }

            // True only when Proxy returned without throwing. On false, GWProxyAccountObj keeps
            // whatever value it had before, and null on a new instance makes MigrateToPst fail at
            // its first use of the account.
            return blnProcessSuccess;
        }
        #endregion

        #region User name retriving methods

        /// <summary>
        ///  To fetch the user from addresbook and addes to data table
        /// </summary>
        /// <param name="P_strIDField">To pass the feild name</param>
        /// <returns>Returns datatable</returns>
        public DataTable GetAddressbookEnteries(string P_strIDField)
        {
            // The schema is built before any COM call, so even when the lookup fails the caller
            // gets a table with all five columns and no rows.
            DataTable EntUserDt = new DataTable();
            bool isSuccess = false;
           
            
            

            #region Created table header

            // Index is a one-based row number and SelectedValue always starts false. LastName is
            // filled from the entry's DisplayName, not from a surname field.
            EntUserDt.Columns.Add("Index", typeof(int));
            EntUserDt.Columns.Add("SelectedValue", typeof(bool));
            EntUserDt.Columns.Add("UserId", typeof(string));
            EntUserDt.Columns.Add("EmailAddress", typeof(string));
            EntUserDt.Columns.Add("LastName", typeof(string));

            #endregion

            try
            {
                GroupwareTypeLibrary.AddressBooks2 ObjAddressBooks=null;
                // Needs a prior LoginToMailbox. When GWAccountMainObj is null this line throws,
                // the outer catch logs it, and the empty table is returned.
                ObjAddressBooks = (GroupwareTypeLibrary.AddressBooks2)GWAccountMainObj.AddressBooks;
                GroupwareTypeLibrary.AddressBookEntries ObjGwAddressBookEntries = null;

                // Every group address book overwrites the variable, so only the last one's entries
                // are kept, and they are used only for the count logged below.
                foreach(GroupwareTypeLibrary.AddressBook2 ObjGwAddressBook in ObjAddressBooks)
                {
                    if (ObjGwAddressBook.ObjType == GroupwareTypeLibrary.AddressBookTypeConstants.egwGroupAddressBook)
                    {
                        ObjGwAddressBookEntries = ObjGwAddressBook.AddressBookEntries;
                    }
                }

                ExceptionLogger.LogInformation("----------------------------------------------------------------------------------------");
                // When no address book has the group type, the variable is still null here. The
                // exception from reading Count reaches the outer catch, and the second loop never
                // runs.
                ExceptionLogger.LogInformation("Total Nunber of maibox entery are  :: " + ObjGwAddressBookEntries.Count);

                // Reads group address books one at a time and stops after the first one that sets
                // isSuccess, so rows come from a single address book.
                foreach (GroupwareTypeLibrary.AddressBook2 objGw in ObjAddressBooks)
                {
                    try
                    {
                        if (objGw.ObjType == GroupwareTypeLibrary.AddressBookTypeConstants.egwGroupAddressBook)
                        {
                            GroupwareTypeLibrary.AddressBookEntries2 objGwAddressBookEntries =null;
                            objGwAddressBookEntries = (GroupwareTypeLibrary.AddressBookEntries2)objGw.AddressBookEntries;

                            // Row numbers restart for each group book, but the break below means
                            // rows from only one book reach the table, so the Index values run
                            // from 1 upward.
                            int counter = 0;
                            foreach (GroupwareTypeLibrary.AddressBookEntry2 objGWAddressEntry in objGwAddressBookEntries)
                            {
                                if (objGWAddressEntry.ObjType == GroupwareTypeLibrary.AddressTypeConstants.egwUserAddressType)
                                {
                                    GroupwareTypeLibrary.Fields Objfields = objGWAddressEntry.Fields;
                                    try
                                    {
                                        // The arguments are evaluated left to right, so counter
                                        // goes up before the P_strIDField lookup. If that lookup
                                        // throws, no row is added but the number is used up: with
                                        // entries A, B and C where B's lookup fails, the Index
                                        // values are 1 and 3.
                                        EntUserDt.Rows.Add(++counter, false, Objfields.Item(P_strIDField, GroupwareTypeLibrary.FieldTypeConstants.egwString).Value, objGWAddressEntry.EMailAddress, objGWAddressEntry.DisplayName);
                                    }
                                    catch (Exception ex)
                                    {
                                        ExceptionLogger.LogError("NovellMailbox", "GetAddressbookEnteries", ex);
                                    }
                                }
                                // Set for any entry of a group book, even one that is not a user
                                // entry, so a group book with entries of other types alone still
                                // ends the loop after it.
                                isSuccess = true;
                            }
                        }
                        // Skipped for non-group books and for empty group books, so the loop goes
                        // on to the next address book.
                        if (isSuccess)
                        {
                            ExceptionLogger.LogInformation("-----------------------------------------------------------------------------------------");
                            ExceptionLogger.LogInformation("Mailboxes entry are filled in DataTable");
                            break;
                        }
                    }
                    catch (Exception e)
                    {
                        ExceptionLogger.LogError("NovellMailbox", "GetAddressbookEnteries", e);
                    }
                    finally
                    {
                        // Runs after every address book, not once at the end, so GWAccountMainObj
                        // is released and null after the first one. Another call to this method
                        // then needs a fresh LoginToMailbox, or it returns an empty table.
                        if (GWAccountMainObj != null)
                        {
                            if (System.Runtime.InteropServices.Marshal.IsComObject(GWAccountMainObj)) System.Runtime.InteropServices.Marshal.ReleaseComObject(GWAccountMainObj);
                            GWAccountMainObj = null;
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                //log err
                ExceptionLogger.LogError("NovellMailbox", "GetAddressbookEnteries", Ex);
                
            }
            // Holds whatever rows were added before any failure. Entry-level failures are logged
            // and skipped; a failure outside the loop leaves only the schema.
            return EntUserDt;
        }

        #endregion

        #region To migrte PST from novell GroupWise
        /// <summary>
        /// Migrates novell mailbox to specified pst
        /// </summary>
        /// <param name="FilterObj">This is MailBoxFilterObject</param>
        /// <param name="OutputLocation">Output path</param>
        public void MigrateToPst(string OutputLocation, MailboxFilter FilterObj)
        {
            /*--------------------------------------------------------------
             * FUNCTIONALITY IMPLEMENTED
             * 1. Creates the Root Folder of the user account as PST
             * 2. Iterate Checks whether the Parent Folder is Mail then create a blank psot.
             * 3. Copies all the mails from the Parent Folder to the newely Created PST.
             * 4. Checks and creates the Subfolders of the Root Folder.
             * 5. Follows the sequence 2 to 4 untill all the Subfolders of the Root Folder are Created.
             * 
             * ------------------------------------------------------------*/

            #region MigrateToPst

            try
            {
                // Stored in a field because the folder, contact and trash methods all read the
                // filter without receiving it as a parameter.
                ObjMailboxFilter = FilterObj;

                // Zeroed first, so a run that throws before AssignTotalMigratedItems reports 0 for
                // every category and never the totals of an earlier run.
                MigratedMailCount = 0;
                MigratedCalendarCount = 0;
                MigratedContactCount = 0;
                MigratedGroupCount = 0;
                MigratedTaskCount = 0;
                MigratedJournalDocCount = 0;

                // Picked once per run and passed to every Create call as BodyFormat.
                if (ObjMailboxFilter.EnableHTMLFormatting)
                {
                    BodyFormat = "HTML";
                }
                else
                {
                    BodyFormat = "PLAINTEXT";
                }

                // A new writer for every run. The finally block below releases it, so counters and
                // state do not carry over between runs.
                ObjExchangeMailbox = new CreateExchangeMaibox();

                // Starting new lists lets a second run migrate the same address books again.
                // Skipping this would leave every book already seen in an earlier run marked as
                // done.
                m_arrFolderName = new ArrayList();
                m_arrFolderID = new ArrayList();
                // Reads the proxied user's root folder. Without a successful
                // LoginToProxyMailboxProcess the proxy account is null, the exception lands in the
                // catch below, and nothing is written.
                GWRootFolderObj = (GroupwareTypeLibrary.Folder6)GWProxyAccountObj.RootFolder;


                // Has to run before the folder walk, because every later SetTargetPstFolder and
                // Create call goes to the writer prepared here with the output location, proxy
                // user id and root folder.
                ObjExchangeMailbox.LogonAndCreateFolder(OutputLocation, ProxyUserId, GWRootFolderObj);

                // This Function Will Iterate Mailbox Folders
                IterateMailboxFolders(GWRootFolderObj);

                // Trash is read only when deleted items are not excluded, so inside
                // AccessTrashFolder ExcludeDeletedItems is always false when the call comes from
                // here.
                if (!ObjMailboxFilter.ExcludeDeletedItems)
                {
                    AccessTrashFolder();
                }

                // Must run while ObjExchangeMailbox is still alive, because the finally block
                // releases the writer and sets it to null right after.
                AssignTotalMigratedItems();

            }
            catch (Exception ex)
            {
                // Any exception stops the whole run at that point. The public counters keep their
                // values, which are still 0 if AssignTotalMigratedItems was not reached.
                ExceptionLogger.LogError("NovellMailbox", "MigrateToPst", ex);
            }
            finally
            {
                //To Close All The Third Party Objects Used
                if (ObjExchangeMailbox != null)
                    ObjExchangeMailbox.ReleaseResources();
                ObjExchangeMailbox = null;
            }

            #endregion
        }

        /// <summary>
        /// To get the count for all migrated items
        /// </summary>
        private void AssignTotalMigratedItems()
        {
            #region AssignTotalMigratedItems

            try
            {
                // Copies the writer's per-type totals into the public fields. The items are
                // counted by the writer, not by this class, so these numbers reflect what it
                // recorded.
                MigratedMailCount = ObjExchangeMailbox.m_iMailCnt;
                MigratedCalendarCount = ObjExchangeMailbox.m_iCalenderCnt;
                MigratedContactCount = ObjExchangeMailbox.m_iContactCnt;
                MigratedGroupCount = ObjExchangeMailbox.m_iGroupCnt;
                MigratedTaskCount = ObjExchangeMailbox.m_iTaskCnt;
                MigratedJournalDocCount = ObjExchangeMailbox.m_iJournalDocCnt;
            }
            catch (Exception Ex)
            {
                ExceptionLogger.LogError("NovellMailbox", "AssignTotalMigratedItems", Ex);
            }

            #endregion
        }

        /// <summary>
        /// Iterate Mailbox Folders
        /// </summary>
        /// <param name="GWFolderObj"> Folder object</param>
        private void IterateMailboxFolders(GroupwareTypeLibrary.Folder6 GWFolderObj)
        {
            #region Iterate Mailbox Folders

            try
            {
                // Walks direct child folders depth first: each folder is handled before its own
                // subfolders, and siblings are handled in the order the Folders collection gives
                // them.
                foreach (GroupwareTypeLibrary.Folder6 ObjGWFolder in GWFolderObj.Folders)
                {
                    // Resets the writer's per-folder item counter so it counts only items of the
                    // folder about to be processed.
                    ObjExchangeMailbox.m_iMigrationFolderItemCnt = 0;

                    ExceptionLogger.LogInformation("--------------------------------------------------------------------");
                    ExceptionLogger.LogInformation("GroupWise Folder Name::" + ObjGWFolder.Name.ToString());

                    // Sets The Active Folder, Items of this Folder will get migrated in this pst.
                    ObjExchangeMailbox.SetTargetPstFolder(ObjGWFolder.FolderID);

                    // Contact folders go to AccessNovellContacts when ContactsCategory is set,
                    // document and mail folder types have their own items skipped, and every other
                    // folder type has its messages read. Subfolders are visited in every case.
                    if ((ObjGWFolder.ObjType == GroupwareTypeLibrary.FolderTypeConstants.egwContactFolder))
                    {
                        if (ObjMailboxFilter.ContactsCategory)
                        {
                            AccessNovellContacts(ObjGWFolder.ObjType, ObjGWFolder.FolderID);
                        }
                    }
                    else if (ObjGWFolder.ObjType == GroupwareTypeLibrary.FolderTypeConstants.egwDocumentFolder)
                    {
                    }
                    else if (ObjGWFolder.ObjType == GroupwareTypeLibrary.FolderTypeConstants.egwMailFolder)
                    {
                    }
                    else
                    {

                        // For Normal Item, Default: FDL OR USER Define Folders
                        NovellFolderMsgCnt = ObjGWFolder.Messages.Count;
                        // Each call starts its own five-per-kind budgets, so in the capped mode
                        // the limit applies per folder and not per mailbox.
                        IterateFolderItems(ObjGWFolder);
                       
                    }
                    
                    // The recursion ignores ArrExcludeFolders and ExcludeSentItems. Those are only
                    // checked inside IterateFolderItems, so the subfolders of an excluded folder
                    // are still migrated.
                    if (ObjGWFolder.Folders.Count > 0)
                    {
                        // This function if count of subfolders is more then 0 then execute
                        IterateMailboxFolders(ObjGWFolder);

                    }

                }
            }
            catch (Exception Ex)
            {
                // Catches failures for this level only. An exception inside a nested call is
                // caught by that call, so the parent moves on to the next sibling, but an
                // exception at this level ends the loop over the rest of this folder's siblings.
                ExceptionLogger.LogError("NovellMailbox", "IterateMailboxFolders", Ex);
            }

            #endregion
        }

        /// <summary>
        /// Method to iterate in to the Folders
        /// </summary>
        /// <param name="GWFolder">Folder object</param>
        private void IterateFolderItems(GroupwareTypeLibrary.Folder6 GWFolder)
        {
            #region IterateFolderItems

            // Checks the folder-level exclusions, then reads every message by index and dispatches
            // on its class name. Each item has its own try block, so one bad message is logged and
            // the loop moves on.
            try
            {
                // Per-kind budgets for the mode where Util.IsFullVersion() returns false. Each one
                // starts at 5 and drops as items of that kind are handled, and the check on it
                // stops that kind once it reaches 0.
                int MailCount = 5;
                int CalendarCount = 5;
                int TaskCount = 5;
                int NoteCount = 5;

                // Sent items are skipped by folder type, not by name, so this check applies
                // whatever the folder is called.
                if (ObjMailboxFilter.ExcludeSentItems && GWFolder.ObjType == GroupwareTypeLibrary.FolderTypeConstants.egwSentItemsFolder)
                {
                    return;
                }
                // Exact, case-sensitive name match against the folder's Name. A folder named
                // "Archive" is not excluded by the entry "archive".
                if (ObjMailboxFilter.ArrExcludeFolders != null)
                {
                    foreach (string s in ObjMailboxFilter.ArrExcludeFolders)
                    {
                        if (s == GWFolder.Name)
                        {
                            return;
                        }
                    }
                }

                // Running numbers used only in log lines. Mail, task, appointment and note items
                // each get their own sequence within the folder.
                int i_Case_AppointmentFolders = 0;
                int i_Case_MailFolders = 0;
                int i_Case_TaskFolders = 0;
                int i_Case_NoteFolders = 0;

                ExceptionLogger.LogInformation("GWFolder ::" + GWFolder.Name.ToString() + ":: Contain Total Items Count ::" + GWFolder.Messages.Count);

                // GroupWise Messages collections are indexed from 1, so j runs from 1 to Count,
                // and Count is read again on every pass.
                for (int j = 1; j <= GWFolder.Messages.Count; j++)
                {
                    try
                    {
                        // A null item is skipped without touching the budgets or the log counters.
                        GroupwareTypeLibrary.Message Message = GWFolder.Messages.Item(j);
                        if (Message != null)
                        {
                            // Class names are upper-cased first, so the cases match on upper-case
                            // text. Any class not listed falls to the default branch and is
                            // treated as mail.
                            switch (Message.ClassName.ToUpper())
                            {
                                // Default branch: the item is cast to Mail6. A class that cannot
                                // be cast throws here, and the exception is logged by the outer
                                // catch of this branch, so the item is skipped.
                                default:
                                    try
                                    {
                                        GroupwareTypeLibrary.Mail6 Mails = (GroupwareTypeLibrary.Mail6)Message;
                                        if (ObjMailboxFilter.MailCategory)
                                        {
                                            try
                                            {
                                                // With the full check true, every mail in the window
                                                // is written with no budget. Otherwise at most five
                                                // mails per folder are counted against MailCount.
                                                if (PrinoVex.Gadgets.Util.IsFullVersion())
                                                {
                                                    if (ObjMailboxFilter.MailInterval)
                                                    {
                                                        // The window is inclusive on both ends by calendar
                                                        // day: a mail delivered at 23:59 on the dt_MailTo
                                                        // day passes, because only the Date part is compared
                                                        // at the upper end.
                                                        if (Mails.DeliveredDate >= ObjMailboxFilter.dt_MailFrom.Date && Mails.DeliveredDate.Date <= ObjMailboxFilter.dt_MailTo.Date)
                                                        {
                                                            if (Mails != null)
                                                            {
                                                                ExceptionLogger.LogInformation("----------------------------------------------------------------------------------------");
                                                                ExceptionLogger.LogInformation("Count::" + ++i_Case_MailFolders);
                                                                ExceptionLogger.LogInformation("GWmail Obj Of Subject :: " + Mails.Subject.PlainText.ToString() + ":: is Readed From Folder");
                                                                ObjExchangeMailbox.CreateMailItem(Mails, BodyFormat);
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (Mails != null)
                                                        {
                                                            ExceptionLogger.LogInformation("----------------------------------------------------------------------------------------");
                                                            ExceptionLogger.LogInformation("Count::" + ++i_Case_MailFolders);
                                                            ExceptionLogger.LogInformation("GWmail Obj Of Subject :: " + Mails.Subject.PlainText.ToString() + " is Readed From Folder");
                                                            ObjExchangeMailbox.CreateMailItem(Mails, BodyFormat);
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // In capped mode every mail seen uses budget, even
                                                    // when it falls outside the date window and is not
                                                    // written. So five out-of-window mails leave no
                                                    // budget for the rest of the folder.
                                                    if (MailCount != 0)
                                                    {
                                                        if (ObjMailboxFilter.MailInterval)
                                                        {
                                                            if (Mails.DeliveredDate.Date >= ObjMailboxFilter.dt_MailFrom.Date && Mails.DeliveredDate.Date <= ObjMailboxFilter.dt_MailTo.Date)
                                                            {
                                                                if (Mails != null)
                                                                {
                                                                    ExceptionLogger.LogInformation("----------------------------------------------------------------------------------------");
                                                                    ExceptionLogger.LogInformation("Count::" + ++i_Case_MailFolders);
                                                                    ExceptionLogger.LogInformation("GWmail Obj Of Subject :: " + Mails.Subject.PlainText.ToString() + " is Readed From Folder");
                                                                    ObjExchangeMailbox.CreateMailItem(Mails, BodyFormat);
                                                                }
                                                            }
                                                            // Outgoing items in the folder named "Mailbox" do
                                                            // not use budget. With three outgoing and four
                                                            // incoming mails there, all three outgoing and the
                                                            // first four incoming are processed before the cap
                                                            // is reached.
                                                            if (Mails.BoxType.ToString() == "egwOutgoing" && GWFolder.Name == "Mailbox")
                                                            {
                                                                // no need to decls the count                                                       
                                                            }
                                                            else
                                                            {
                                                                MailCount--;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if (Mails != null)
                                                            {
                                                                ExceptionLogger.LogInformation("----------------------------------------------------------------------------------------");
                                                                ExceptionLogger.LogInformation("Count::" + ++i_Case_MailFolders);
                                                                ExceptionLogger.LogInformation("GWmail Obj Of Subject :: " + Mails.Subject.PlainText.ToString() + " is Readed From Folder");
                                                                ObjExchangeMailbox.CreateMailItem(Mails, BodyFormat);
                                                            }
                                                            if (Mails.BoxType.ToString() == "egwOutgoing" && GWFolder.Name == "Mailbox")
                                                            {
                                                                // no need to decls the count                                                       
                                                            }
                                                            else
                                                            {
                                                                MailCount--;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            catch (Exception Ex)
                                            {
                                                ExceptionLogger.LogInformation("Exception occours in Appoinment with Subject:: " + Mails.Subject.PlainText.ToString());
                                                ExceptionLogger.LogError("NovellMailbox", "IterateFolderItem \n under the MAIL type cast ", Ex);
                                            }
                                        }
                                        // Releases the COM wrapper for the mail right away instead
                                        // of leaving it to garbage collection. This runs whether
                                        // or not MailCategory was set.
                                        if (Mails != null)
                                        {
                                            if (System.Runtime.InteropServices.Marshal.IsComObject(Mails)) System.Runtime.InteropServices.Marshal.ReleaseComObject(Mails);
                                            Mails = null;
                                        }

                                    }

                                    catch (Exception Ex)
                                    {
                                        ExceptionLogger.LogError("NovellMailbox", "IterateFolderItem \n under the mail type cast ", Ex);
                                    }
                                    break;

                                // Tasks are cast only when TaskCategory is set, so with that flag
                                // off a task item is skipped without being read.
                                case "GW.MESSAGE.TASK":
                                    try
                                    {
                                        if (ObjMailboxFilter.TaskCategory)
                                        {
                                       GroupwareTypeLibrary.Task6 objTask = (GroupwareTypeLibrary.Task6)Message;
                                       if (PrinoVex.Gadgets.Util.IsFullVersion())
                                       {
                                           // CalenderInterval filters tasks by StartDate only in
                                           // the folders named "Calendar", "Checklist" and "Sent
                                           // Items". Tasks in any other folder are written
                                           // whatever their start date.
                                           if (ObjMailboxFilter.CalenderInterval)
                                           {
                                               if (GWFolder.Name == "Calendar")
                                               {
                                                   if (objTask.StartDate.Date >= ObjMailboxFilter.dt_CalenderFrom.Date && objTask.StartDate.Date <= ObjMailboxFilter.dt_CalenderTo.Date)
                                                   {
                                                       ExceptionLogger.LogInformation("----------------------------------------------------------------------------------------");
                                                       ExceptionLogger.LogInformation("Count ::" + ++i_Case_TaskFolders);
                                                       ObjExchangeMailbox.CreateTaskItem(objTask, BodyFormat);
                                                   }
                                               }
                                               else if (GWFolder.Name == "Checklist")
                                               {
                                                   if (objTask.StartDate.Date >= ObjMailboxFilter.dt_CalenderFrom.Date && objTask.StartDate.Date <= ObjMailboxFilter.dt_CalenderTo.Date)
                                                   {
                                                       ExceptionLogger.LogInformation("----------------------------------------------------------------------------------------");
                                                       ExceptionLogger.LogInformation("Count ::" + ++i_Case_TaskFolders);
                                                       ObjExchangeMailbox.CreateTaskItem(objTask, BodyFormat);
                                                   }
                                               }
                                               else if (GWFolder.Name == "Sent Items")
                                               {
                                                   if (objTask.StartDate.Date >= ObjMailboxFilter.dt_CalenderFrom.Date && objTask.StartDate.Date <= ObjMailboxFilter.dt_CalenderTo.Date)
                                                   {
                                                       ExceptionLogger.LogInformation("----------------------------------------------------------------------------------------");
                                                       ExceptionLogger.LogInformation("Count ::" + ++i_Case_TaskFolders);
                                                      
                                                       ObjExchangeMailbox.CreateTaskItem(objTask, BodyFormat);
                                                       
                                                   }
                                               }
                                               else
                                               {
                                                       // Folders outside the three named ones take every
                                                       // task, even with a calendar window set.
                                                       ExceptionLogger.LogInformation("----------------------------------------------------------------------------------------");
                                                       ExceptionLogger.LogInformation("Count ::" + ++i_Case_TaskFolders);
                                                       ObjExchangeMailbox.CreateTaskItem(objTask, BodyFormat); 
                                               }
                                           }
                                           else
                                           {
                                               ExceptionLogger.LogInformation("----------------------------------------------------------------------------------------");
                                               ExceptionLogger.LogInformation("Count ::" + ++i_Case_TaskFolders);
                                                    ObjExchangeMailbox.CreateTaskItem(objTask, BodyFormat);
                                           }
                                       }
                                       else
                                       {
                                           // Capped mode keeps the same folder-name split as above
                                           // but does not log a running count for tasks, and it
                                           // uses budget for every task it sees, in or out of the
                                           // window.
                                           if (TaskCount != 0 || TaskCount > 0)
                                           {
                                               if (ObjMailboxFilter.CalenderInterval)
                                               {
                                                   if (GWFolder.Name == "Calendar")
                                                   {
                                                       if (objTask.StartDate.Date >= ObjMailboxFilter.dt_CalenderFrom.Date && objTask.StartDate.Date <= ObjMailboxFilter.dt_CalenderTo.Date)
                                                       {
                                                           ExceptionLogger.LogInformation("----------------------------------------------------------------------------------------");
                                                           ObjExchangeMailbox.CreateTaskItem(objTask, BodyFormat);
                                                       }
                                                       // Outgoing tasks in the "Calendar" folder do not use
                                                       // budget. Every other task here reduces TaskCount by
                                                       // one.
                                                       if (GWFolder.Name == "Calendar" && objTask.BoxType.ToString() == "egwOutgoing")
                                                       {

                                                       }
                                                       else
                                                       {
                                                           TaskCount--;
                                                       }
                                                   }
                                                   else if (GWFolder.Name == "Checklist")
                                                   {
                                                       if (objTask.StartDate.Date >= ObjMailboxFilter.dt_CalenderFrom.Date && objTask.StartDate.Date <= ObjMailboxFilter.dt_CalenderTo.Date)
                                                       {
                                                           ExceptionLogger.LogInformation("----------------------------------------------------------------------------------------");
                                                           ObjExchangeMailbox.CreateTaskItem(objTask, BodyFormat);
                                                       }
                                                       // Within this Checklist branch the folder name test
                                                       // for "Calendar" is false, so every task here
                                                       // reduces TaskCount.
                                                       if (GWFolder.Name == "Calendar" && objTask.BoxType.ToString() == "egwOutgoing")
                                                       {

                                                       }
                                                       else
                                                       {
                                                           TaskCount--;
                                                       }
                                                   }
                                                   else if (GWFolder.Name == "Sent Items")
                                                   {
                                                       if (objTask.StartDate.Date >= ObjMailboxFilter.dt_CalenderFrom.Date && objTask.StartDate.Date <= ObjMailboxFilter.dt_CalenderTo.Date)
                                                       {
                                                           ExceptionLogger.LogInformation("----------------------------------------------------------------------------------------");
                                                           ObjExchangeMailbox.CreateTaskItem(objTask, BodyFormat);
                                                       }
                                                       if (GWFolder.Name == "Calendar" && objTask.BoxType.ToString() == "egwOutgoing")
                                                       {

                                                       }
                                                       else
                                                       {
                                                           TaskCount--;
                                                       }
                                                   }
                                                   else
                                                   {
                                                       ExceptionLogger.LogInformation("----------------------------------------------------------------------------------------");
                                                       ObjExchangeMailbox.CreateTaskItem(objTask, BodyFormat);
                                                       if (GWFolder.Name == "Calendar" && objTask.BoxType.ToString() == "egwOutgoing")
                                                       {

                                                       }
                                                       else
                                                       {
                                                           TaskCount--;
                                                       }
                                                   }
                                               }
                                               else
                                               {
                                                   ExceptionLogger.LogInformation("----------------------------------------------------------------------------------------");
                                                   ObjExchangeMailbox.CreateTaskItem(objTask, BodyFormat);
                                                   if (GWFolder.Name == "Calendar" && objTask.BoxType.ToString() == "egwOutgoing")
                                                   {

                                                   }
                                                   else
                                                   {
                                                       TaskCount--;
                                                   }
                                               }
                                           }
                                       }
                                            // Releases the task wrapper inside the TaskCategory
                                            // block, because the variable exists only there.
                                            if (objTask != null)
                                            {
                                                if (System.Runtime.InteropServices.Marshal.IsComObject(objTask)) System.Runtime.InteropServices.Marshal.ReleaseComObject(objTask);
                                                objTask = null;
                                            }
                                        }
                                    }
                                    catch (Exception Ex)
                                    {
                                        ExceptionLogger.LogError("NovellMailbox", "IterateFolderItem \n under the Task type cast ", Ex);
                                    }
                                    break;

                                // Appointments are cast to Appointment7 before the category check,
                                // so a failed cast is logged even when CalenderCategory is off.
                                case "GW.MESSAGE.APPOINTMENT":
                                    try
                                    {
                                        GroupwareTypeLibrary.Appointment7 Appointment = (GroupwareTypeLibrary.Appointment7)Message;
                                        
                                        // Calendar items are filtered on StartDate against
                                        // dt_CalenderFrom and dt_CalenderTo, both compared by date
                                        // only.
                                        if (ObjMailboxFilter.CalenderCategory)
                                        {
                                            try
                                            {
                                                if (PrinoVex.Gadgets.Util.IsFullVersion())
                                                {
                                                    if (ObjMailboxFilter.CalenderInterval)
                                                    {
                                                        if (Appointment.StartDate.Date >= ObjMailboxFilter.dt_CalenderFrom.Date && Appointment.StartDate.Date <= ObjMailboxFilter.dt_CalenderTo.Date)
                                                        {
                                                            if (Appointment != null)
                                                            {
                                                                ExceptionLogger.LogInformation("----------------------------------------------------------------------------------------");
                                                                ExceptionLogger.LogInformation("Count ::" + ++i_Case_AppointmentFolders);
                                                                ObjExchangeMailbox.CreateCalendarItem(Appointment, BodyFormat);
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (Appointment != null)
                                                        {
                                                            ExceptionLogger.LogInformation("----------------------------------------------------------------------------------------");
                                                            ExceptionLogger.LogInformation("Count ::" + ++i_Case_AppointmentFolders);
                                                            ObjExchangeMailbox.CreateCalendarItem(Appointment, BodyFormat);
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Capped mode: out-of-window appointments still use
                                                    // budget, except outgoing ones in the "Calendar"
                                                    // folder. After five counted appointments the rest
                                                    // of the folder's appointments are skipped.
                                                    if (CalendarCount != 0 || CalendarCount > 0)
                                                    {
                                                        if (ObjMailboxFilter.CalenderInterval)
                                                        {
                                                            if (Appointment.StartDate.Date >= ObjMailboxFilter.dt_CalenderFrom.Date && Appointment.StartDate.Date <= ObjMailboxFilter.dt_CalenderTo.Date)
                                                            {
                                                                if (Appointment != null)
                                                                {
                                                                    ExceptionLogger.LogInformation("----------------------------------------------------------------------------------------");
                                                                    ObjExchangeMailbox.CreateCalendarItem(Appointment, BodyFormat);
                                                                }
                                                            }
                                                            if (GWFolder.Name == "Calendar" && Appointment.BoxType.ToString() == "egwOutgoing")
                                                            {

                                                            }
                                                            else
                                                            {
                                                                CalendarCount--;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if (Appointment != null)
                                                            {
                                                                ExceptionLogger.LogInformation("----------------------------------------------------------------------------------------");
                                                                ObjExchangeMailbox.CreateCalendarItem(Appointment, BodyFormat);
                                                            }
                                                            if (GWFolder.Name == "Calendar" && Appointment.BoxType.ToString() == "egwOutgoing")
                                                            {

                                                            }
                                                            else
                                                            {
                                                                CalendarCount--;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            catch (Exception Ex)
                                            {
                                                ExceptionLogger.LogInformation("Exception occours in Appoinment with Subject:: " + Appointment.Subject.PlainText.ToString());
                                                ExceptionLogger.LogError("NovellMailbox", "IterateFolderItem \n under the Appoinment type cast ", Ex);
                                            }
                                        }
                                        if (Appointment != null)
                                        {
                                            if (System.Runtime.InteropServices.Marshal.IsComObject(Appointment)) System.Runtime.InteropServices.Marshal.ReleaseComObject(Appointment);
                                            Appointment = null;
                                        }
                                    }
                                    catch (Exception Ex)
                                    {
                                        ExceptionLogger.LogError("NovellMailbox", "IterateFolderItem \n under the Appoinment type cast ", Ex);
                                    }
                                    break;

                                // Plain notes, MAPI-associated items, posted reminders and contact
                                // notes are all written as reminder notes.
                                case "GW.MESSAGE.NOTE":
                                case "GW.MESSAGE.NOTE.NGW_MAPI_ASSOCIATED_ITEM":
                                case "GW.MESSAGE.NOTE.POSTED REMINDER":
                                case "GW.MESSAGE.NOTE.CONTACTNOTE":
                                    try
                                    {
                                        GroupwareTypeLibrary.Note2 Note = (GroupwareTypeLibrary.Note2)Message;
                                        // Notes are gated by CalenderCategory and
                                        // CalenderInterval, the same flags as appointments. There
                                        // is no separate note category in the filter.
                                        if (ObjMailboxFilter.CalenderCategory)
                                        {
                                            try
                                            {
                                                if (PrinoVex.Gadgets.Util.IsFullVersion())
                                                {
                                                    if (ObjMailboxFilter.CalenderInterval)
                                                    {
                                                        if (Note.StartDate.Date >= ObjMailboxFilter.dt_CalenderFrom.Date && Note.StartDate.Date <= ObjMailboxFilter.dt_CalenderTo.Date)
                                                        {
                                                            ExceptionLogger.LogInformation("----------------------------------------------------------------------------------------");
                                                            ExceptionLogger.LogInformation("Count :: " + ++i_Case_NoteFolders);
                                                            ObjExchangeMailbox.CreateReminderNote(Note, BodyFormat);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (Note != null)
                                                        {
                                                            ExceptionLogger.LogInformation("----------------------------------------------------------------------------------------");
                                                            ExceptionLogger.LogInformation("Count :: " + ++i_Case_NoteFolders);
                                                            ObjExchangeMailbox.CreateReminderNote(Note, BodyFormat);
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Same budget rule as appointments, counted
                                                    // separately in NoteCount, so one folder can
                                                    // contribute up to five appointments and five notes.
                                                    if (NoteCount != 0 || NoteCount > 0)
                                                    {
                                                        if (ObjMailboxFilter.CalenderInterval)
                                                        {
                                                            if (Note.StartDate.Date >= ObjMailboxFilter.dt_CalenderFrom.Date && Note.StartDate.Date <= ObjMailboxFilter.dt_CalenderTo.Date)
                                                            {
                                                                ExceptionLogger.LogInformation("----------------------------------------------------------------------------------------");
                                                                ObjExchangeMailbox.CreateReminderNote(Note, BodyFormat);
                                                            }
                                                            if (GWFolder.Name == "Calendar" && Note.BoxType.ToString() == "egwOutgoing")
                                                            {

                                                            }
                                                            else
                                                            {
                                                                NoteCount--;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if (Note != null)
                                                            {
                                                                ExceptionLogger.LogInformation("----------------------------------------------------------------------------------------");
                                                                ObjExchangeMailbox.CreateReminderNote(Note, BodyFormat);
                                                            }
                                                            if (GWFolder.Name == "Calendar" && Note.BoxType.ToString() == "egwOutgoing")
                                                            {

                                                            }
                                                            else
                                                            {
                                                                NoteCount--;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            catch (Exception Ex)
                                            {
                                                ExceptionLogger.LogInformation("Exception occours in Appoinment with Subject:: " + Note.Subject.PlainText.ToString());
                                                ExceptionLogger.LogError("NovellMailbox", "IterateFolderItem \n under the NOTE type cast ", Ex);
                                            }
                                        }
                                        if (Note != null)
                                        {
                                            if (System.Runtime.InteropServices.Marshal.IsComObject(Note)) System.Runtime.InteropServices.Marshal.ReleaseComObject(Note);
                                            Note = null;
                                        }
                                    }
                                    catch (Exception Ex)
                                    {
                                        ExceptionLogger.LogError("NovellMailbox", "IterateFolderItem \n under the NOTE type cast ", Ex);
                                    }
                                    break;

                                case "GW.MESSAGE.NOTE.ContactNote":
                                    break;

                                // Shared-folder notifications are dropped without being cast or
                                // counted.
                                case "GW.MESSAGE.MAIL.NGW.SHARED.FOLDER.NOTIFY":
                                    break;
                             }
                            // Releases the generic message wrapper after the typed one was
                            // released inside its case, so no item wrapper stays referenced
                            // between iterations.
                            if(Message!=null)
                            {
                                if (System.Runtime.InteropServices.Marshal.IsComObject(Message)) System.Runtime.InteropServices.Marshal.ReleaseComObject(Message);
                                Message = null;
                            }

                        }
                    }
                    catch (Exception Ex)
                    {
                        // Catches failures per item, so one unreadable message is logged and the
                        // loop continues with j + 1.
                        ExceptionLogger.LogError("NovellMailbox::", "IterateFolderItems", Ex);
                    }
                }
            }
            catch (Exception Ex)
            {
                ExceptionLogger.LogError("NovellMailbox", "IterateFolderItems", Ex);
            }
            #endregion IterateFolderItems
        }

        /// <summary>
        /// Method to get the contact items from novell GroupWare
        /// </summary>
        /// <param name="GWFolderConstObj">Folder object</param>
        private void AccessNovellContacts(GroupwareTypeLibrary.FolderTypeConstants GWFolderConstObj, string p_FolderID)
        {
            #region AccessNovellContacts

            // Migrates contacts from the proxy account's address books, not from the folder passed
            // in. The folder ID only labels which contact folder led to each book.
            GroupwareTypeLibrary.AddressBookEntries2 GWAddressBookEntries = null;
            GroupwareTypeLibrary.AddressBooks2 GWAddressBooks = null;
            try
            {
                NovellFolderMsgCnt = 0;
                // Every address book of the account is read on each contact-folder visit, and
                // m_arrFolderName makes sure each book is written only once per run.
                GWAddressBooks = (GroupwareTypeLibrary.AddressBooks2)GWProxyAccountObj.AddressBooks;

                foreach (GroupwareTypeLibrary.AddressBook2 objAddressBook in GWAddressBooks)
                {
                    try
                    {
                        // A book is migrated when it has not been seen yet, its subtype is one of
                        // egwContacts, egwFrequentContact, egwUserContacts or egwOther, and its
                        // name differs from "Novell GroupWise Address Book". Subtypes are compared
                        // by their enum names as strings.
                        if ((!m_arrFolderName.Contains(objAddressBook.Name)) && (((objAddressBook.Subtype.ToString() == "egwContacts" || objAddressBook.Subtype.ToString() == "egwFrequentContact" ||
                           objAddressBook.Subtype.ToString() == "egwUserContacts" || objAddressBook.Subtype.ToString() == "egwOther") &&
                                (objAddressBook.Name.ToString() != "Novell GroupWise Address Book"))))
                        {
                            // The book is marked as done before its entries are read, so it is
                            // skipped on later visits even if reading its entries fails.
                            m_arrFolderName.Add(objAddressBook.Name);
                            m_arrFolderID.Add(p_FolderID.ToString());
                            GWAddressBookEntries = (GroupwareTypeLibrary.AddressBookEntries2)objAddressBook.AddressBookEntries;
                            if (GWAddressBookEntries != null)
                            {
                                // Per-book budget for capped mode. Each address book starts again
                                // at five, separate from the folder budgets in IterateFolderItems.
                                int i = 5;
                                NovellFolderMsgCnt = GWAddressBookEntries.Count;

                                // Full mode writes every entry: distribution lists become group
                                // items, and the user, nickname, external-user and generic types
                                // become contact items.
                                if (PrinoVex.Gadgets.Util.IsFullVersion())
                                {
                                    foreach (GroupwareTypeLibrary.AddressBookEntry4 objAddressBookEntry in GWAddressBookEntries)
                                    {
                                        try
                                        {
                                            // Entry types not listed are ignored, but the counter
                                            // below still goes up for them.
                                            switch (objAddressBookEntry.ObjType)
                                            {
                                                case GroupwareTypeLibrary.AddressTypeConstants.egwListAddressType:
                                                    ObjExchangeMailbox.CreateGroupItem(objAddressBookEntry);
                                                    break;
                                                case GroupwareTypeLibrary.AddressTypeConstants.egwUserAddressType:
                                                    ObjExchangeMailbox.CreateContactItem(objAddressBookEntry);
                                                    break;
                                                case GroupwareTypeLibrary.AddressTypeConstants.egwNickAddressType:
                                                    ObjExchangeMailbox.CreateContactItem(objAddressBookEntry);
                                                    break;
                                                case GroupwareTypeLibrary.AddressTypeConstants.egwExternalUserAddressType:
                                                    ObjExchangeMailbox.CreateContactItem(objAddressBookEntry);
                                                    break;
                                                case GroupwareTypeLibrary.AddressTypeConstants.egwGenericAddressType:
                                                    ObjExchangeMailbox.CreateContactItem(objAddressBookEntry);
                                                    break;
                                            }
                                            // NovellFolderMsgCnt was first set to the entry count,
                                            // so after the loop it holds that count plus the
                                            // number of entries processed.
                                            NovellFolderMsgCnt++;
                                        }
                                        catch (Exception ex)
                                        {
                                            ExceptionLogger.LogError("NovellMailbox", "AccessNovellContacts", ex);
                                        }
                                    }
                                }
                                else
                                {
                                    // Capped mode walks the whole collection but writes only while
                                    // the budget lasts.
                                    foreach (GroupwareTypeLibrary.AddressBookEntry4 objAddressBookEntry in GWAddressBookEntries)
                                    {
                                        try
                                        {
                                            // The budget drops before the type switch, so an entry
                                            // of an unlisted type still uses one of the five
                                            // slots. With eight entries, entries one to five are
                                            // considered and six to eight are skipped.
                                            if (i != 0)
                                            {
                                                i--;
                                                switch (objAddressBookEntry.ObjType)
                                                {
                                                    case GroupwareTypeLibrary.AddressTypeConstants.egwListAddressType:
                                                        ObjExchangeMailbox.CreateGroupItem(objAddressBookEntry);
                                                        break;
                                                    case GroupwareTypeLibrary.AddressTypeConstants.egwUserAddressType:
                                                        ObjExchangeMailbox.CreateContactItem(objAddressBookEntry);
                                                        break;
                                                    case GroupwareTypeLibrary.AddressTypeConstants.egwNickAddressType:
                                                        ObjExchangeMailbox.CreateContactItem(objAddressBookEntry);
                                                        break;
                                                    case GroupwareTypeLibrary.AddressTypeConstants.egwExternalUserAddressType:
                                                        ObjExchangeMailbox.CreateContactItem(objAddressBookEntry);
                                                        break;
                                                    case GroupwareTypeLibrary.AddressTypeConstants.egwGenericAddressType:
                                                        ObjExchangeMailbox.CreateContactItem(objAddressBookEntry);
                                                        break;
                                                }
                                                NovellFolderMsgCnt++;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            ExceptionLogger.LogError("NovellMailbox", "AccessNovellContacts", ex);
                                        }
                                    }
                                }
                            }
                        }

                    }
                    catch (Exception Ex)
                    {
                        // A failing address book is logged and the loop moves on to the next one.
                        // The book is already marked as done, so later contact folders will not
                        // retry it.
                        ExceptionLogger.LogError("NovellMailbox", "AccessNovellContacts[Iterate Addressbooks]", Ex);
                        ExceptionLogger.LogInformation("Skipped and move ahead with further address book.");
                    }

                }

            }
            catch (Exception Ex)
            {
                ExceptionLogger.LogError("NovellMailbox", "AccessNovellContacts", Ex);
            }

            #endregion
        }

        #region Document Libraries Not in use
        /// <summary>
        /// Gets the document library
        /// </summary>
        private void AccessDocumentLibrary()
        {
            #region AccessDocumentLibrary

            // Turns the proxy owner's documents from the default document library into journal
            // items, one per document version.
            try
            {
                NovellFolderMsgCnt = 0;
                GroupwareTypeLibrary.DocumentLibrary GWDocLibraryObj = GWProxyAccountObj.DefaultDocumentLibrary;
                if (GWDocLibraryObj == null)
                {
                    // A null default library means there is nothing to migrate and no error is
                    // logged.
                    return;
                }
                foreach (GroupwareTypeLibrary.Document2 ObjDocument in GWDocLibraryObj.Documents)
                {
                    // Only documents whose creator address matches the account owner's address,
                    // ignoring case, are migrated.
                    if (ObjDocument.Creator.EMailAddress.ToUpper() == GWProxyAccountObj.Owner.EMailAddress.ToUpper())
                    {
                        foreach (GroupwareTypeLibrary.DocumentVersion2 ObjDocVersion in ObjDocument.DocumentVersions)
                        {
                            // Every version of a matching document becomes its own journal item,
                            // so a document with three versions gives three entries.
                            ObjExchangeMailbox.CreateJournalItem(ObjDocVersion, GWProxyAccountObj);
                            NovellFolderMsgCnt++;
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                ExceptionLogger.LogError("NovellMailbox", "AccessDocumentLibrary", Ex);
            }

            #endregion
        }

        #endregion
        
        /// <summary>
        /// Method to Access the Trash Folder
        /// </summary>
        private void AccessTrashFolder()
        {
            #region AccessTrashFolder

            try
            {
                // Resets the writer's per-folder counter, because the trash entries are written as
                // a folder of their own.
                ObjExchangeMailbox.m_iMigrationFolderItemCnt = 0;
                // Trash comes from the proxy account, so it belongs to the same user whose folders
                // were migrated.
                GroupwareTypeLibrary.Trash TrashFolderObj = GWProxyAccountObj.Trash;

                GroupwareTypeLibrary.TrashEntries2 TrashEntries = (GroupwareTypeLibrary.TrashEntries2)TrashFolderObj.TrashEntries;
                NovellFolderMsgCnt = TrashEntries.Count;
                ExceptionLogger.LogInformation("Deleted Message Count are ::" + NovellFolderMsgCnt);
                // Full mode writes matching trash items with no budget. The capped branch below
                // applies one five-per-kind budget to the whole trash.
                if (PrinoVex.Gadgets.Util.IsFullVersion())
                {
                    // All trash items go to the target named "Trash", set once before the loop.
                    ObjExchangeMailbox.SetTargetPstFolder("Trash");
                    foreach (GroupwareTypeLibrary.TrashEntry TrashItem in TrashEntries)
                    {
                        GroupwareTypeLibrary.Message3 Message = (GroupwareTypeLibrary.Message3)TrashItem.Message;
                        // Same dispatch as the folder walk: unlisted class names fall to default
                        // and are treated as mail.
                        switch (Message.ClassName.ToUpper())
                        {
                            default:
                                try
                                {
                                    GroupwareTypeLibrary.Mail6 Mails = (GroupwareTypeLibrary.Mail6)Message;
                                    // Deleted mail uses MailCategory and the mail date window, the
                                    // same rules as live mail.
                                    if (ObjMailboxFilter.MailCategory)
                                    {
                                        if (ObjMailboxFilter.MailInterval)
                                        {
                                            if (Mails.DeliveredDate.Date >= ObjMailboxFilter.dt_MailFrom.Date && Mails.DeliveredDate.Date <= ObjMailboxFilter.dt_MailTo.Date)
                                            {
                                                ObjExchangeMailbox.CreateMailItem(Mails, BodyFormat);
                                            }
                                        }
                                        else
                                        {
                                            // Reached only when MailInterval is off. From
                                            // MigrateToPst ExcludeDeletedItems is false here, so
                                            // control goes to the else branch.
                                            if (ObjMailboxFilter.ExcludeDeletedItems)
                                            {
                                                ObjExchangeMailbox.CreateMailItem(Mails, BodyFormat);
                                            }
                                            else
                                            {
                                                // When control gets here MailCategory is true and
                                                // both flags are false, so this test holds and the
                                                // mail is written.
                                                if (!ObjMailboxFilter.MailInterval && !ObjMailboxFilter.ExcludeDeletedItems && ObjMailboxFilter.MailCategory)
                                                {
                                                    ObjExchangeMailbox.CreateMailItem(Mails, BodyFormat);
                                                }
                                            }
                                        }
                                    }
                                    if (Mails != null)
                                    {
                                        if (System.Runtime.InteropServices.Marshal.IsComObject(Mails)) System.Runtime.InteropServices.Marshal.ReleaseComObject(Mails);
                                        if (Mails != null)
                                        {
                                            Mails = null;
                                        }
                                    }
                                }
                                catch (Exception Ex)
                                {
                                    ExceptionLogger.LogError("PrinoVex.NovellToExchangeAPI.NovellMailbox::", "AccessTrashFolder", Ex);
                                }
                                break;
                            // Deleted appointments use CalenderCategory and the calendar date
                            // window, with no folder-name exceptions.
                            case "GW.MESSAGE.APPOINTMENT":
                                try
                                {
                                    GroupwareTypeLibrary.Appointment7 Appointment = (GroupwareTypeLibrary.Appointment7)Message;
                                    if (ObjMailboxFilter.CalenderCategory)
                                    {
                                        if (ObjMailboxFilter.CalenderInterval)
                                        {
                                            if (Appointment.StartDate.Date >= ObjMailboxFilter.dt_CalenderFrom.Date && Appointment.StartDate.Date <= ObjMailboxFilter.dt_CalenderTo.Date)
                                            {
                                                ObjExchangeMailbox.CreateCalendarItem(Appointment, BodyFormat);

                                            }
                                        }
                                        else
                                        {
                                            ObjExchangeMailbox.CreateCalendarItem(Appointment, BodyFormat);
                                        }
                                    }
                                    if (Appointment != null)
                                    {
                                        if (System.Runtime.InteropServices.Marshal.IsComObject(Appointment)) System.Runtime.InteropServices.Marshal.ReleaseComObject(Appointment);
                                        if (Appointment != null)
                                        {
                                            Appointment = null;
                                        }
                                    }
                                }
                                catch (Exception Ex)
                                {
                                    ExceptionLogger.LogError("PrinoVex.NovellToExchangeAPI.NovellMailbox::", "AccessTrashFolder", Ex);
                                }
                                break;
                            // Deleted tasks use TaskCategory and the calendar window. Unlike live
                            // tasks, the window applies to every deleted task.
                            case "GW.MESSAGE.TASK":
                                try
                                {
                                    GroupwareTypeLibrary.Task6 Task = (GroupwareTypeLibrary.Task6)Message;
                                    if (ObjMailboxFilter.TaskCategory)
                                    {
                                        if (ObjMailboxFilter.CalenderInterval)
                                        {
                                            if (Task.StartDate.Date >= ObjMailboxFilter.dt_CalenderFrom.Date && Task.StartDate.Date <= ObjMailboxFilter.dt_CalenderTo.Date)
                                            {
                                                ObjExchangeMailbox.CreateTaskItem(Task, BodyFormat);

                                            }
                                        }
                                        else
                                        {
                                            ObjExchangeMailbox.CreateTaskItem(Task, BodyFormat);
                                        }
                                    }
                                    if (Task != null)
                                    {
                                        if (System.Runtime.InteropServices.Marshal.IsComObject(Task)) System.Runtime.InteropServices.Marshal.ReleaseComObject(Task);
                                        if (Task != null)
                                        {
                                            Task = null;
                                        }
                                    }
                                }
                                catch (Exception Ex)
                                {
                                    ExceptionLogger.LogError("PrinoVex.NovellToExchangeAPI.NovellMailbox::", "AccessTrashFolder", Ex);
                                }
                                break;
                            // Trash handles three note classes in full mode. Contact notes have
                            // their own empty case and are not written, unlike in the folder walk.
                            case "GW.MESSAGE.NOTE":
                            case "GW.MESSAGE.NOTE.NGW_MAPI_ASSOCIATED_ITEM":
                            case "GW.MESSAGE.NOTE.POSTED REMINDER":
                                try
                                {
                                    GroupwareTypeLibrary.Note2 Note = (GroupwareTypeLibrary.Note2)Message;
                                    if (ObjMailboxFilter.CalenderCategory)
                                    {
                                        if (ObjMailboxFilter.CalenderInterval)
                                        {
                                            if (Note.StartDate.Date >= ObjMailboxFilter.dt_CalenderFrom.Date && Note.StartDate.Date <= ObjMailboxFilter.dt_CalenderTo.Date)
                                            {
                                                ObjExchangeMailbox.CreateReminderNote(Note, BodyFormat);
                                            }
                                        }
                                        else
                                        {
                                            ObjExchangeMailbox.CreateReminderNote(Note, BodyFormat);
                                        }
                                    }
                                    if (Note != null)
                                    {
                                        if (System.Runtime.InteropServices.Marshal.IsComObject(Note)) System.Runtime.InteropServices.Marshal.ReleaseComObject(Note);
                                        if (Note != null)
                                        {
                                            Note = null;
                                        }
                                    }
                                }
                                catch (Exception Ex)
                                {
                                    ExceptionLogger.LogError("NovellMailbox::", "AccessTrashFolder", Ex);
                                }
                                break;
                            case "GW.MESSAGE.NOTE.CONTACTNOTE":
                                try
                                {
                                }
                                catch (Exception Ex)
                                {
                                    ExceptionLogger.LogError("NovellMailbox::", "AccessTrashFolder", Ex);
                                }
                                break;
                        }
                        // Each trash message wrapper is released after its case is handled,
                        // whichever case ran.
                        if (Message != null)
                        {
                            if (System.Runtime.InteropServices.Marshal.IsComObject(Message)) System.Runtime.InteropServices.Marshal.ReleaseComObject(Message);
                            Message = null;
                        }
                    }
                }
                else
                {
                    // Capped trash mode: the four budgets are declared once, outside the loop, so
                    // they cover the whole trash rather than one folder.
                    ObjExchangeMailbox.SetTargetPstFolder("Trash");
                    int MailCount = 5;
                    int TaskCount = 5;
                    int CalendarCount = 5;
                    int NoteCount = 5;
                    foreach (GroupwareTypeLibrary.TrashEntry TrashItem in TrashEntries)
                    {
                        GroupwareTypeLibrary.Message3 Message = (GroupwareTypeLibrary.Message3)TrashItem.Message;
                        switch (Message.ClassName.ToUpper())
                        {
                            // The explicit cases come before default. Only the exact class
                            // "GW.MESSAGE.NOTE" is handled as a note here; other note classes fall
                            // to default and go through the mail path.
                            case "GW.MESSAGE.TASK":
                                try
                                {
                                    GroupwareTypeLibrary.Task6 Task = (GroupwareTypeLibrary.Task6)Message;
                                    if (ObjMailboxFilter.TaskCategory)
                                    {
                                        // Tasks are checked against the budget only after
                                        // TaskCategory. With that flag off, deleted tasks never
                                        // use budget.
                                        if (TaskCount != 0 && TaskCount > 0)
                                        {
                                            if (ObjMailboxFilter.CalenderInterval)
                                            {
                                                if (Task.StartDate.Date >= ObjMailboxFilter.dt_CalenderFrom.Date && Task.StartDate.Date <= ObjMailboxFilter.dt_CalenderTo.Date)
                                                {
                                                    ObjExchangeMailbox.CreateTaskItem(Task, BodyFormat);

                                                }
                                                // With a window set, each deleted task uses budget
                                                // whether or not it is written, so five
                                                // out-of-window tasks block the rest.
                                                TaskCount--;
                                            }
                                            else
                                            {
                                                ObjExchangeMailbox.CreateTaskItem(Task, BodyFormat);
                                                TaskCount--;
                                            }
                                        }
                                    }
                                    if (Task != null)
                                    {
                                        if (System.Runtime.InteropServices.Marshal.IsComObject(Task)) System.Runtime.InteropServices.Marshal.ReleaseComObject(Task);
                                        if (Task != null)
                                        {
                                            Task = null;
                                        }
                                    }
                                }
                                catch (Exception Ex)
                                {
                                    ExceptionLogger.LogError("NovellMailbox ::", "AccessTrasholder", Ex);
                                }
                                break;
                            case "GW.MESSAGE.APPOINTMENT":
                                try
                                {
                                    GroupwareTypeLibrary.Appointment7 Appointment = (GroupwareTypeLibrary.Appointment7)Message;
                                    if (ObjMailboxFilter.CalenderCategory)
                                    {
                                        // Same budget rule for appointments, counted in
                                        // CalendarCount independently of tasks and notes.
                                        if (CalendarCount != 0 && CalendarCount > 0)
                                        {
                                            if (ObjMailboxFilter.CalenderInterval)
                                            {
                                                if (Appointment.StartDate.Date >= ObjMailboxFilter.dt_CalenderFrom.Date && Appointment.StartDate.Date <= ObjMailboxFilter.dt_CalenderTo.Date)
                                                {
                                                    ObjExchangeMailbox.CreateCalendarItem(Appointment, BodyFormat);

                                                }
                                                CalendarCount--;
                                            }
                                            else
                                            {
                                                ObjExchangeMailbox.CreateCalendarItem(Appointment, BodyFormat);
                                                CalendarCount--;
                                            }
                                        }
                                    }
                                    if (Appointment != null)
                                    {
                                        if (System.Runtime.InteropServices.Marshal.IsComObject(Appointment)) System.Runtime.InteropServices.Marshal.ReleaseComObject(Appointment);
                                        if (Appointment != null)
                                        {
                                            Appointment = null;
                                        }
                                    }
                                }
                                catch (Exception Ex)
                                {
                                    ExceptionLogger.LogError("NovellMailbox ::", "AccessTrasholder", Ex);
                                }
                                break;
                            case "GW.MESSAGE.NOTE":
                                try
                                {
                                    GroupwareTypeLibrary.Note2 Note = (GroupwareTypeLibrary.Note2)Message;
                                    if (ObjMailboxFilter.CalenderCategory)
                                    {
                                        // Notes also need CalenderCategory and have their own
                                        // budget of five.
                                        if (NoteCount != 0 && NoteCount > 0)
                                        {
                                            if (ObjMailboxFilter.CalenderInterval)
                                            {
                                                if (Note.StartDate.Date >= ObjMailboxFilter.dt_CalenderFrom.Date && Note.StartDate.Date <= ObjMailboxFilter.dt_CalenderTo.Date)
                                                {
                                                    ObjExchangeMailbox.CreateReminderNote(Note, BodyFormat);
                                                }
                                                NoteCount--;
                                            }
                                            else
                                            {
                                                ObjExchangeMailbox.CreateReminderNote(Note, BodyFormat);
                                                NoteCount--;
                                            }
                                        }
                                    }
                                    if (Note != null)
                                    {
                                        if (System.Runtime.InteropServices.Marshal.IsComObject(Note)) System.Runtime.InteropServices.Marshal.ReleaseComObject(Note);
                                        if (Note != null)
                                        {
                                            Note = null;
                                        }
                                    }
                                }
                                catch (Exception Ex)
                                {
                                    ExceptionLogger.LogError("NovellMailbox ::", "AccessTrasholder", Ex);
                                }
                                break;
                            case "GW.MESSAGE.NOTE.CONTACTNOTE":
                                break;
                            // Mail path for trash entries whose class matches no case above.
                            default:
                                try
                                {
                                    if (ObjMailboxFilter.MailCategory)
                                    {
                                        // This break leaves the switch, not the loop, so the mail
                                        // is neither cast nor written and the generic wrapper is
                                        // still released below.
                                        if (MailCount == 0 || MailCount <= 0) break;
                                        GroupwareTypeLibrary.Mail6 Mails = (GroupwareTypeLibrary.Mail6)Message;
                                        if (ObjMailboxFilter.MailInterval)
                                        {
                                            if (Mails.DeliveredDate.Date >= ObjMailboxFilter.dt_MailFrom.Date && Mails.DeliveredDate.Date <= ObjMailboxFilter.dt_MailTo.Date)
                                            {
                                                ObjExchangeMailbox.CreateMailItem(Mails, BodyFormat);
                                            }
                                            // In window mode budget drops for every mail seen, in
                                            // or out of the window.
                                            MailCount--;
                                        }
                                        else
                                        {
                                            // Not reached from MigrateToPst, since
                                            // AccessTrashFolder runs only when ExcludeDeletedItems
                                            // is false; the mail is written in the else branch and
                                            // budget drops only then.
                                            if (ObjMailboxFilter.ExcludeDeletedItems)
                                            {
                                                ObjExchangeMailbox.CreateMailItem(Mails, BodyFormat);
                                                MailCount--;
                                            }
                                            else
                                            {
                                                if (!ObjMailboxFilter.MailInterval && !ObjMailboxFilter.ExcludeDeletedItems && ObjMailboxFilter.MailCategory)
                                                {
                                                    ObjExchangeMailbox.CreateMailItem(Mails, BodyFormat);
                                                    MailCount--;
                                                }
                                            }
                                        }
                                        if (Mails != null)
                                        {
                                            if (System.Runtime.InteropServices.Marshal.IsComObject(Mails)) System.Runtime.InteropServices.Marshal.ReleaseComObject(Mails);
                                            if (Mails != null)
                                            {
                                                Mails = null;
                                            }
                                        }
                                    }
                                }
                                catch (Exception Ex)
                                {
                                    ExceptionLogger.LogError("NovellMailbox ::", "AccessTrasholder", Ex);
                                }
                                break;
                        }
                        // Releases the trash message wrapper after each entry, including entries
                        // skipped by the budget.
                        if (Message != null)
                        {
                            if (System.Runtime.InteropServices.Marshal.IsComObject(Message)) System.Runtime.InteropServices.Marshal.ReleaseComObject(Message);
                            Message = null;
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                // An exception outside the per-item blocks, for example when reading the trash
                // itself, ends trash processing. MigrateToPst still goes on to
                // AssignTotalMigratedItems.
                ExceptionLogger.LogError("NovellMailbox", "AccessTrashFolder", Ex);
            }

            #endregion
        }

        #endregion
    }
}
