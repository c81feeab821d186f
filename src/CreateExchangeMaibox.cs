/*
 * Copies one GroupWise mailbox into a PST file through a Redemption session. LogonAndCreateFolder
 * runs first: it opens a new PST, clears its top-level folders except Deleted Items, makes a
 * scratch folder for attachment copies, opens two CSV reports and rebuilds the source folder tree,
 * mapping each source FolderID to its PST path. SetTargetPstFolder then picks a mapped folder, and
 * each Create*Item call builds one item there, saving attachments to disk and adding them back.
 * Failures are mostly caught and logged, and unsaved items and unextracted attachments go to the
 * CSV reports. ReleaseResources saves the store, deletes the scratch folder, closes the reports
 * and logs off.
 */
using System;
using System.Collections;
using System.IO;
using System.Globalization;
using System.Linq;
using log4net;
using log4net.Config;
using GroupwareTypeLibrary;
using Redemption;
using System.Reflection;
using PrinoVex.NovellToExchangeAPI.Common;

namespace PrinoVex.NovellToExchangeAPI
{
    /// <summary>
    /// Holds the per-run state for migrating one mailbox: the session and store, the map from
    /// source folder IDs to PST paths, the scratch folder paths and the success counters.
    /// OutputPath, m_objCsvReport and the six unmigrated counters are static, so every instance in
    /// the process shares them, and a later CreatePstFile or CreateMigrationReport on any instance
    /// replaces the path or writer for all of them.
    /// </summary>
    public class CreateExchangeMaibox
    {
        /// <summary>
        /// Created in the constructor. It is used for the PST logon, for resolving folder paths in
        /// SetTargetPstFolder and CreatePSTFolder, and for the final Logoff in ReleaseResources.
        /// </summary>
        private RDOSession ObjRdoSession;
        /// <summary>
        /// Set by CreatePstFile. It stays null if both logon attempts throw; the folder hierarchy
        /// step and the Trash mapping then fail and are only logged, and ReleaseResources skips its
        /// Save.
        /// </summary>
        private RDOPstStore ObjRdoPstStore;
        /// <summary>
        /// The folder every Create*Item method adds its item to. Only SetTargetPstFolder assigns
        /// it, so it must be called before the first item. A failed lookup there leaves the
        /// previous folder in place, and the following items then land in that earlier folder.
        /// </summary>
        private RDOFolder ObjRdoTargetFolder;
        /// <summary>
        /// Maps a source FolderID to a PST FolderPath; CreatePSTFolder fills it and
        /// SetTargetPstFolder reads it. Entries go in with Hashtable.Add, so a FolderID seen twice
        /// throws on the second add. That throw is caught and logged, and the first path stays
        /// mapped.
        /// </summary>
        private Hashtable ObjFolderPathList;
        /// <summary>
        /// Supplies the random number placed in each scratch file name (.htm bodies, attachment
        /// copies, journal document copies). Attachments with the same name therefore get separate
        /// copies in AttachmentPath; a collision is unlikely but not excluded.
        /// </summary>
        Random ObjRandom;
        /// <summary>
        /// Holds "&lt;exe folder&gt;\&lt;mailbox name&gt;\Attachments", set by CreateTempFolders.
        /// It is null until then, and Path.Combine throws on a null folder, so attachment
        /// extraction fails if CreateTempFolders has not run.
        /// </summary>
        string AttachmentPath;
        /// <summary>
        /// The folder the PST goes into, set by CreatePstFile. Both CSV reports and the
        /// "&lt;PstName&gt;_Mails" folder for .msg fallbacks are created here. Because it is
        /// static, it holds whatever the last CreatePstFile call on any instance set.
        /// </summary>
        public static string OutputPath = null;
        /// <summary>
        /// The PST file name without ".pst". It already carries a "(n)" suffix when GetNewPstName
        /// had to pick one, and it prefixes both report names and the .msg fallback folder.
        /// </summary>
        string PstName;
        /// <summary>
        /// Root of the scratch tree from CreateTempFolders. ReleaseResources deletes it
        /// recursively, taking the extracted attachments and .htm files with it.
        /// </summary>
        string PathToDelete;
        /// <summary>
        /// EntryID of the PST's Deleted Items folder, which CreatePstFile uses to spare that one
        /// folder while clearing the root. Entry IDs are compared, not names, so another folder
        /// that merely has the same name is still removed.
        /// </summary>
        string DeletedItemsEntryId;
        /// <summary>
        /// The unmigrated-item CSV. CreateMigrationLogFile opens it, UpdateMigrationLogFile writes
        /// rows to it, and ReleaseResources closes it.
        /// </summary>
        public StreamWriter m_objCsvWriter = null;

        /// <summary>
        /// The unmigrated-attachment CSV that AddFolderReport writes to. It is static, so each
        /// CreateMigrationReport call, from any instance, replaces the writer that all instances
        /// use.
        /// </summary>
        public static StreamWriter m_objCsvReport = null;

        /// <summary>
        /// Running counts of items that reached the unmigrated log, one per item kind. Each is
        /// pre-incremented inside the UpdateMigrationLogFile call, so the Count column reads 1 for
        /// the first failure of a kind, 2 for the second, and so on. They are static and the
        /// constructor does not reset them.
        /// </summary>
        public static int m_iUnMigretedMailCnt = 0;
        public static int m_iUnMigretedAppoinCnt = 0;
        public static int m_iUnMigretedReminNoteCnt = 0;
        public static int m_iUnMigretedTaskCnt = 0;
        public static int m_iUnMigretedContactCnt = 0;
        public static int m_iUnMigretedGroupContactCnt = 0;

        /// <summary>
        /// Cast to int and passed to RDOItems.Add to choose the kind of item created. The values
        /// are the implicit ordinals 0 to 5, so inserting or reordering a member changes which kind
        /// each Add call produces.
        /// </summary>
        private enum DefaultItemType
        {
            Mail,
            Calendar,
            Contact,
            Task,
            Journal,
            Note
        }
        /// <summary>
        /// Passed as the folder-kind argument of Folders.Add in CreatePSTFolder. The numbers are
        /// explicit, and changing one changes the kind of PST folder created for each source folder
        /// mapped to it.
        /// </summary>
        private enum FolderType
        {
            Mail = 6,
            Calendar = 9,
            Contact = 10,
            Journal = 11,
            Notes = 12,
            Task = 13
        }

        /// <summary>
        /// Per-instance success counters, each raised right after a successful Save.
        /// m_iMigrationFolderItemCnt counts saved items of every kind plus mails written out as
        /// .msg files. Tasks saved into a folder named "Checklist" raise no counter.
        /// </summary>
        public int m_iMailCnt = 0;
        public int m_iCalenderCnt = 0;
        public int m_iContactCnt = 0;
        public int m_iGroupCnt = 0;
        public int m_iJournalDocCnt = 0;
        public int m_iTaskCnt = 0;
        public static log4net.ILog m_objLogFile = log4net.LogManager.GetLogger("CreateExchangeMailbox class");
        public int m_iMigrationFolderItemCnt = 0;

        /// <summary>
        /// Resets the instance fields and creates a fresh session and path table. The static
        /// OutputPath, report writer and unmigrated counters are left untouched, so they carry over
        /// values from any earlier instance.
        /// </summary>
        public CreateExchangeMaibox()
        {
            ObjRdoSession = null;
            ObjRdoPstStore = null;
            ObjRdoTargetFolder = null;
            ObjFolderPathList = null;
            ObjRandom = new Random();
            AttachmentPath = null;        
            PstName = null;
            PathToDelete = null;
            DeletedItemsEntryId = null;
            m_objCsvWriter = null;
            m_iMailCnt = 0;
            m_iCalenderCnt = 0;
            m_iContactCnt = 0;
            m_iGroupCnt = 0;
            m_iJournalDocCnt = 0;
            m_iTaskCnt = 0;
            m_iMigrationFolderItemCnt = 0;                        

            // Each instance gets its own session, and ReleaseResources is the only place that logs
            // it off.
            ObjRdoSession = new RDOSession();
            ObjFolderPathList = new Hashtable();
        }

        /// <summary>
        /// Prepares a run, and the order of the steps matters. CreatePstFile sets OutputPath and
        /// PstName, which both report file names use, and opens the store the folder tree is
        /// written into. CreateTempFolders sets AttachmentPath for later attachment extraction.
        /// Each step catches its own exceptions, so a failure in one still lets the next run
        /// against whatever state it left.
        /// </summary>
        public void LogonAndCreateFolder(string PstLocation, string NovellMailboxName, Folder6 NovellRootFolderObj)
        {            
            CreatePstFile(PstLocation, NovellMailboxName);
            CreateTempFolders(NovellMailboxName);
            CreateCSVReport();
            CreatePSTFolderHierarchy(NovellRootFolderObj);            
        }
        /// <summary>
        /// Picks a file name that does not exist yet and logs onto it as a PST store. It then
        /// deletes the top-level folders except Deleted Items, so the folder tree built next starts
        /// from an almost empty root. Any exception is logged, and the store may stay null.
        /// </summary>
        public void CreatePstFile(string PstLocation, string NovellMailboxName)
        {
            string strPstName;
            try
            {
                // OutputPath and PstName are set before anything can fail, so the report files are
                // still named and placed even when the logon below throws.
                OutputPath = PstLocation;
                PstName = NovellMailboxName;

                strPstName = System.IO.Path.Combine(PstLocation, PstName + ".pst");
                // An existing PST is never opened as it is. If "Box.pst" and "Box(1).pst" both
                // exist, GetNewPstName returns "Box(2)" and the store is created as "Box(2).pst".
                if (File.Exists(strPstName))
                {
                    PstName = GetNewPstName(PstLocation, PstName);
                    strPstName = System.IO.Path.Combine(PstLocation, PstName + ".pst");
                }
                try
                {
                    // The second argument is a format value passed through to LogonPstStore. If
                    // the first value makes the call throw, the logon is retried once with the
                    // other value, and a second throw goes to the outer catch.
                    ObjRdoPstStore = ObjRdoSession.LogonPstStore(strPstName, 2, PstName, null, null);
                }
                catch (Exception ex)
                {
                    ObjRdoPstStore = ObjRdoSession.LogonPstStore(strPstName, 3, PstName, null, null);
                }
                ExceptionLogger.LogInformation("LogonPstStore for pstFileName::" + NovellMailboxName + " successfully.");
                // Deleted Items is kept because SetTargetPstFolder sends the source "Trash" folder
                // to it. Its EntryID is read before the loop so that each root subfolder can be
                // compared against it.
                RDOFolder PstDeletedItems = ObjRdoPstStore.GetDefaultFolder(rdoDefaultFolders.olFolderDeletedItems);
                DeletedItemsEntryId = PstDeletedItems.EntryID;
                //Iteratating The RdoPstRootFolder
                foreach (RDOFolder PstRootSubFolder in ObjRdoPstStore.IPMRootFolder.Folders)
                {
                    if (DeletedItemsEntryId != PstRootSubFolder.EntryID)
                    {
                        PstRootSubFolder.Delete();
                    }
                }

                ExceptionLogger.LogInformation("Folder are Deleted with deleted entry ");
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogError("CreateExchangeMailbox", "CreatePstFile", ex);
            }
        }
        /// <summary>
        /// Tries "Name(1)" up to "Name(99)" in PstLocation and returns the first one whose .pst
        /// file does not exist. If all 99 exist, the loop ends with "Name(99)", which is returned
        /// even though that file is present. If a check throws, the candidate being tried at that
        /// moment is returned.
        /// </summary>
        private string GetNewPstName(string PstLocation, string PstName)
        {
            string actual = null;
            string newfilename;
            try
            {
                // Candidates are built without ".pst". The extension is added only for the
                // existence check here and again by the caller.
                for (int i = 1; i < 100; i++)
                {
                    newfilename = PstName + "(" + i + ")";
                    actual = newfilename;
                    // Check for the file existance
                    if (File.Exists(System.IO.Path.Combine(PstLocation, newfilename + ".pst")) == false)
                    {
                        // new file not exist, so we can used this new file name
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogError("CreateExchangeMailbox", "GetNewPstName", ex);
            }
            return actual;
        }
        /// <summary>
        /// Opens both CSV reports in OutputPath. It depends on CreatePstFile having run, because
        /// both file names start with PstName and both files go into OutputPath. Before that,
        /// Path.Combine gets a null folder and each report's own catch logs the failure.
        /// </summary>
        public void CreateCSVReport()
        {
            try
            {
                CreateMigrationLogFile(OutputPath);
                CreateMigrationReport(OutputPath);
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogError("CreateExchangeMailbox", "CreateCSVReport", ex);
            }
        }


        /// <summary>
        /// Opens a new attachment report in OutputPath and makes it the writer AddFolderReport
        /// uses. The unmigrated-item log is left as it is.
        /// </summary>
        public void CreateCSVReportForAttachment()
        {
            try
            {
                CreateMigrationReport(OutputPath);
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogError("CreateExchangeMailbox", "CreateCSVReport", ex);
            }
        }

        /// <summary>
        /// Builds "&lt;folder of the running assembly&gt;\&lt;NovellMailboxName&gt;\Attachments".
        /// It records the mailbox folder for deletion at the end and the Attachments path for every
        /// extracted file.
        /// </summary>
        public void CreateTempFolders(string NovellMailboxName)
        {
            try
            {
                //Get the Executing File 
                string exePath = Assembly.GetExecutingAssembly().Location;

                //Remove file name from complete path
                exePath = exePath.Substring(0, exePath.LastIndexOf(System.IO.Path.DirectorySeparatorChar));

                exePath = exePath.Trim('\\');
              

                // Directory.CreateDirectory returns the existing folder without error when it is
                // already there. A rerun for the same mailbox therefore reuses that folder and any
                // files left in it.
                DirectoryInfo di = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(exePath, NovellMailboxName));
                
                PathToDelete = di.FullName;
                // Combine adds the separator between the mailbox folder and "Attachments"; both
                // directories exist after the next line.
                AttachmentPath = System.IO.Path.Combine(di.FullName, "Attachments");
                System.IO.Directory.CreateDirectory(AttachmentPath);

            }
            catch (Exception ex)
            {
                ExceptionLogger.LogError("CreateExchangeMailbox", "CreateTempFolders", ex);
            }
        }
        /// <summary>
        /// Starts the recursive copy of the source folder tree at the PST's IPM root. It needs the
        /// store from CreatePstFile; with a null store the access throws and is only logged,
        /// leaving the path map empty.
        /// </summary>
        public void CreatePSTFolderHierarchy(Folder6 NovellRootFolderObj)
        {
            try
            {
                CreatePSTFolder(NovellRootFolderObj, (RDOFolder2)ObjRdoPstStore.IPMRootFolder);
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogError("CreateExchangeMailbox", "CreatePSTFolderHierarchy", ex);
            }
        }
        /// <summary>
        /// Copies one level of the source tree, depth first. For each subfolder that does not match
        /// the exclusion name, it adds a PST subfolder under ObjRdoFolder with a kind chosen from
        /// the source folder type, records the source FolderID against the new folder's path, and
        /// recurses when the subfolder has children. Names are passed unchanged, so the PST tree
        /// mirrors the source names.
        /// </summary>
        private void CreatePSTFolder(Folder6 NovellFolderObj, RDOFolder2 ObjRdoFolder)
        {
            string strSkipFolderName;
            try
            {
                foreach (Folder6 NovellSubFolderObj in NovellFolderObj.Folders)
                {
                    RDOFolder2 ObjRdoSubFolder = null;
                    // MessageClass.ExcludeFolderList is compared to the folder name as one whole
                    // string with ordinal, case-sensitive equality. Only a subfolder with exactly
                    // that name is skipped, together with its whole subtree.
                    strSkipFolderName = MessageClass.ExcludeFolderList;
                    if (strSkipFolderName != NovellSubFolderObj.Name)
                    {
                        ExceptionLogger.LogInformation("---------------------------------------------------------");
                        ExceptionLogger.LogInformation("Folder Type ::" + NovellSubFolderObj.ObjType.ToString());

                        // Appointment folders become Calendar folders. Task and document-reference
                        // folders become Task folders. Journal and team folders become Journal
                        // folders. Mail, to-do, system, archived-backup, personal-address-list and
                        // any unlisted type become Mail folders.
                        switch (NovellSubFolderObj.ObjType)
                        {
                            case FolderTypeConstants.egwFolderMail:
                                try
                                {
                                    ExceptionLogger.LogInformation("----------------------------------------------------------------");
                                    ExceptionLogger.LogInformation("GroupWise Folder Type ::" + NovellSubFolderObj.ObjType);
                                    ExceptionLogger.LogInformation("GroupWise Folder Name::" + NovellSubFolderObj.Name);
                                    try
                                    {
                                        // If the add throws, the folder is looked up by its bare
                                        // name through the session instead. If that lookup fails
                                        // as well, the outer catch of this case logs it, and
                                        // ObjRdoSubFolder stays null for the steps below.
                                        ObjRdoSubFolder = (RDOFolder2)ObjRdoFolder.Folders.Add(NovellSubFolderObj.Name, (int)FolderType.Mail);
                                        ExceptionLogger.LogInformation("Folder Name ::" + NovellSubFolderObj.Name + " is added To PST With Corresponding Name::" + ObjRdoSubFolder.Name);
                                    }
                                    catch (Exception ex)
                                    {
                                        ObjRdoSubFolder = (RDOFolder2)ObjRdoSession.GetFolderFromPath(NovellSubFolderObj.Name.ToString());
                                        ExceptionLogger.LogInformation("Control in Exception Block");
                                        ExceptionLogger.LogInformation("Folder Name ::" + NovellSubFolderObj.Name + " is added To PST With Corresponding Name::" + ObjRdoSubFolder.Name);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    ExceptionLogger.LogError("CreateExchangeMaibox", "CreatePSTFolder", ex);
                                }
                                break;
                            case FolderTypeConstants.egwFolderAppointment:
                                try
                                {
                                    ExceptionLogger.LogInformation("----------------------------------------------------------------");
                                    ExceptionLogger.LogInformation("GroupWise Folder Type ::" + NovellSubFolderObj.ObjType);
                                    ExceptionLogger.LogInformation("GroupWise Folder Name::" + NovellSubFolderObj.Name);
                                    ObjRdoSubFolder = (RDOFolder2)ObjRdoFolder.Folders.Add(NovellSubFolderObj.Name, (int)FolderType.Calendar);
                                    ExceptionLogger.LogInformation("Folder Name ::" + NovellSubFolderObj.Name + " is added To PST With Corresponding Name::" + ObjRdoSubFolder.Name);
                                }
                                catch (Exception ex)
                                {
                                    ExceptionLogger.LogError("CreateExchangeMaibox", "CreatePSTFolder", ex);
                                }
                                break;
                            case FolderTypeConstants.egwFolderTask:
                                try
                                {
                                    ExceptionLogger.LogInformation("----------------------------------------------------------------");
                                    ExceptionLogger.LogInformation("GroupWise Folder Type ::" + NovellSubFolderObj.ObjType);
                                    ExceptionLogger.LogInformation("GroupWise Folder Name::" + NovellSubFolderObj.Name);
                                    ObjRdoSubFolder = (RDOFolder2)ObjRdoFolder.Folders.Add(NovellSubFolderObj.Name, (int)FolderType.Task);
                                    ExceptionLogger.LogInformation("Folder Name ::" + NovellSubFolderObj.Name + " is added To PST With Corresponding Name::" + ObjRdoSubFolder.Name);
                                }
                                catch (Exception ex)
                                {
                                    ExceptionLogger.LogError("CreateExchangeMaibox", "CreatePSTFolder", ex);
                                }
                                break;
                            case FolderTypeConstants.egwFolderJournal:
                                try
                                {
                                    ExceptionLogger.LogInformation("----------------------------------------------------------------");
                                    ExceptionLogger.LogInformation("GroupWise Folder Type ::" + NovellSubFolderObj.ObjType);
                                    ExceptionLogger.LogInformation("GroupWise Folder Name::" + NovellSubFolderObj.Name);
                                    ObjRdoSubFolder = (RDOFolder2)ObjRdoFolder.Folders.Add(NovellSubFolderObj.Name, (int)FolderType.Journal);
                                    ExceptionLogger.LogInformation("Folder Name ::" + NovellSubFolderObj.Name + " is added To PST With Corresponding Name::" + ObjRdoSubFolder.Name);
                                }
                                catch (Exception ex)
                                {
                                    ExceptionLogger.LogError("CreateExchangeMaibox", "CreatePSTFolder", ex);
                                }
                                break;
                            // Unlike most cases, this one has no try block. If the add throws,
                            // control jumps to the method's outer catch, and the remaining
                            // subfolders at this level are not created.
                            case FolderTypeConstants.egwFolderDocReferences:
                                ExceptionLogger.LogInformation("----------------------------------------------------------------");
                                ExceptionLogger.LogInformation("GroupWise Folder Type ::" + NovellSubFolderObj.ObjType);
                                ExceptionLogger.LogInformation("GroupWise Folder Name::" + NovellSubFolderObj.Name);
                                ObjRdoSubFolder = (RDOFolder2)ObjRdoFolder.Folders.Add(NovellSubFolderObj.Name, (int)FolderType.Task);
                                ExceptionLogger.LogInformation("Folder Name ::" + NovellSubFolderObj.Name + " is added To PST With Corresponding Name::" + ObjRdoSubFolder.Name);
                                break;
                            case FolderTypeConstants.egwFolderToDo:
                                try
                                {
                                    ExceptionLogger.LogInformation("----------------------------------------------------------------");
                                    ExceptionLogger.LogInformation("GroupWise Folder Type ::" + NovellSubFolderObj.ObjType);
                                    ExceptionLogger.LogInformation("GroupWise Folder Name::" + NovellSubFolderObj.Name);
                                    ObjRdoSubFolder = (RDOFolder2)ObjRdoFolder.Folders.Add(NovellSubFolderObj.Name, (int)FolderType.Mail);
                                    ExceptionLogger.LogInformation("Folder Name ::" + NovellSubFolderObj.Name + " is added To PST With Corresponding Name::" + ObjRdoSubFolder.Name);
                                }
                                catch (Exception ex)
                                {
                                    ExceptionLogger.LogError("CreateExchangeMaibox", "CreatePSTFolder", ex);
                                }
                                break;
                            case FolderTypeConstants.egwFolderTeam:
                                try
                                {
                                    ExceptionLogger.LogInformation("----------------------------------------------------------------");
                                    ExceptionLogger.LogInformation("GroupWise Folder Type ::" + NovellSubFolderObj.ObjType);
                                    ExceptionLogger.LogInformation("GroupWise Folder Name::" + NovellSubFolderObj.Name);
                                    ObjRdoSubFolder = (RDOFolder2)ObjRdoFolder.Folders.Add(NovellSubFolderObj.Name, (int)FolderType.Journal);
                                    ExceptionLogger.LogInformation("Folder Name ::" + NovellSubFolderObj.Name + " is added To PST With Corresponding Name::" + ObjRdoSubFolder.Name);
                                }
                                catch (Exception ex)
                                {
                                    ExceptionLogger.LogError("CreateExchangeMaibox", "CreatePSTFolder", ex);
                                }
                                break;
                            case FolderTypeConstants.egwFolderSystem:
                                try
                                {
                                    ExceptionLogger.LogInformation("----------------------------------------------------------------");
                                    ExceptionLogger.LogInformation("GroupWise Folder Type ::" + NovellSubFolderObj.ObjType);
                                    ExceptionLogger.LogInformation("GroupWise Folder Name::" + NovellSubFolderObj.Name);
                                    ObjRdoSubFolder = (RDOFolder2)ObjRdoFolder.Folders.Add(NovellSubFolderObj.Name, (int)FolderType.Mail);
                                    ExceptionLogger.LogInformation("Folder Name ::" + NovellSubFolderObj.Name + " is added To PST With Corresponding Name::" + ObjRdoSubFolder.Name);
                                }
                                catch (Exception ex)
                                {
                                    ExceptionLogger.LogError("CreateExchangeMaibox", "CreatePSTFolder", ex);
                                }
                                break;
                            case FolderTypeConstants.egwFolderArchivedBackup:
                                try
                                {
                                    ExceptionLogger.LogInformation("----------------------------------------------------------------");
                                    ExceptionLogger.LogInformation("GroupWise Folder Type ::" + NovellSubFolderObj.ObjType);
                                    ExceptionLogger.LogInformation("GroupWise Folder Name::" + NovellSubFolderObj.Name);
                                    try
                                    {
                                        ObjRdoSubFolder = (RDOFolder2)ObjRdoFolder.Folders.Add(NovellSubFolderObj.Name, (int)FolderType.Mail);
                                        ExceptionLogger.LogInformation("Folder Name ::" + NovellSubFolderObj.Name + " is added To PST With Corresponding Name::" + ObjRdoSubFolder.Name);
                                    }
                                    catch (Exception ex)
                                    {
                                        ObjRdoSubFolder = (RDOFolder2)ObjRdoSession.GetFolderFromPath(NovellSubFolderObj.Name.ToString());
                                        ExceptionLogger.LogInformation("Folder Name ::" + NovellSubFolderObj.Name + " is added To PST With Corresponding Name::" + ObjRdoSubFolder.Name);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    ExceptionLogger.LogError("CreateExchangeMaibox", "CreatePSTFolder", ex);
                                }
                                break;
                            case FolderTypeConstants.egwFolderPersonalAddressList:
                                try
                                {
                                    ExceptionLogger.LogInformation("----------------------------------------------------------------");
                                    ExceptionLogger.LogInformation("GroupWise Folder Type ::" + NovellSubFolderObj.ObjType);
                                    ExceptionLogger.LogInformation("GroupWise Folder Name::" + NovellSubFolderObj.Name);
                                    try
                                    {
                                        ObjRdoSubFolder = (RDOFolder2)ObjRdoFolder.Folders.Add(NovellSubFolderObj.Name, (int)FolderType.Mail);
                                    }
                                    catch (Exception ex)
                                    {
                                        ObjRdoSubFolder = (RDOFolder2)ObjRdoSession.GetFolderFromPath(NovellSubFolderObj.Name.ToString());
                                        ExceptionLogger.LogInformation("Folder Name ::" + NovellSubFolderObj.Name + " is added To PST With Corresponding Name::" + ObjRdoSubFolder.Name);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    ExceptionLogger.LogError("CreateExchangeMaibox", "CreatePSTFolder", ex);
                                }
                                break;
                            // As with document references, there is no try here. A failing add for
                            // an unlisted folder type ends this level through the outer catch.
                            default:
                                ExceptionLogger.LogInformation("----------------------------------------------------------------");
                                ExceptionLogger.LogInformation("GroupWise Folder Type ::" + NovellSubFolderObj.ObjType);
                                ExceptionLogger.LogInformation("GroupWise Folder Name::" + NovellSubFolderObj.Name);
                                ObjRdoSubFolder = (RDOFolder2)ObjRdoFolder.Folders.Add(NovellSubFolderObj.Name, (int)FolderType.Mail);
                                ExceptionLogger.LogInformation("Folder Name ::" + NovellSubFolderObj.Name + " is added To PST With Corresponding Name::" + ObjRdoSubFolder.Name);
                                break;
                        }

                        // When ObjRdoSubFolder is null, reading FolderPath throws here and is
                        // logged. That source folder then gets no entry, and a later
                        // SetTargetPstFolder for its ID fails.
                        try
                        {
                            // Folders with a null FolderID are created but never mapped, so no
                            // items can be routed to them by ID.
                            if (NovellSubFolderObj.FolderID != null && ObjRdoSubFolder.FolderPath != null)
                            {
                                ObjFolderPathList.Add(NovellSubFolderObj.FolderID, ObjRdoSubFolder.FolderPath);
                            }
                        }
                        catch (Exception ex)
                        {
                            ExceptionLogger.LogError("CreateExchangeMaibox", "CreatePSTFolder:: addinng To Path ", ex);
                        }

                        // Recursion happens even when ObjRdoSubFolder is null. The child level
                        // then fails on its adds and logs them, and none of that subtree is
                        // created.
                        if (NovellSubFolderObj.Folders.Count > 0)
                        {
                            CreatePSTFolder(NovellSubFolderObj, ObjRdoSubFolder);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogError("CreateExchangeMailbox", "CreatePSTFolder", ex);
            }
        }
        /// <summary>
        /// Chooses where the following Create*Item calls put their items. The literal ID "Trash"
        /// maps to the PST's Deleted Items, and any other ID is looked up in ObjFolderPathList and
        /// resolved through the session. An ID missing from the map yields null, its ToString
        /// throws, and the catch leaves ObjRdoTargetFolder pointing at the previous target.
        /// </summary>
        public void SetTargetPstFolder(string NovellFolderId)
        {
            try
            {
                if (NovellFolderId != "Trash")
                {
                    ObjRdoTargetFolder = ObjRdoSession.GetFolderFromPath(ObjFolderPathList[NovellFolderId].ToString());
                    ExceptionLogger.LogInformation("Mapped Outlook Folder Name::" + ObjRdoTargetFolder.Name);
                }
                else
                {
                    ObjRdoTargetFolder = ObjRdoPstStore.GetDefaultFolder(rdoDefaultFolders.olFolderDeletedItems);
                    ExceptionLogger.LogInformation("Mapped Outlook Folder Name::" + ObjRdoTargetFolder.Name);
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogError("CreateExchangeMailbox", "SetTargetPstFolder", ex);
            }
        }
        /// <summary>
        /// Creates one mail in the target folder from a source message. Each group of properties is
        /// set in its own try, so one failing property does not lose the item. Attachments are
        /// saved to disk first and added back from there, and the body form follows BodyFormat. A
        /// failed Save falls back to writing a .msg file beside the PST and logging the item as
        /// unmigrated.
        /// </summary>
        public void CreateMailItem(Mail6 NovellMailObj, string BodyFormat)
        {
            RDOMail ObjMail = null;
            RDOItems ObjRdoItems = null;
            RDOAttachments objAttachments = null;
            string HtmFilePath = null;
            string strTo = null;
            string strCC = null;
            string strBCC = null;
            string strRawTo = null;
            string strRawCc = null;
            string strRawBcc = null;

            // Scratch file paths filled by GetAttachmentsNInlineImages: image files for the body
            // go in one list and everything else in the other.
            ArrayList ObjLstOfInlineImages = new ArrayList();
            ArrayList ObjLstOfAttachments = new ArrayList();

            try
            {
                try
                {
                    // If the add throws, ObjMail stays null. The wrapped steps below log and
                    // continue, and the first unwrapped use of ObjMail (the body or the attachment
                    // loop) goes to the outer catch, which records the message as unmigrated.
                    ObjRdoItems = ObjRdoTargetFolder.Items;

                    ObjMail = ObjRdoItems.Add((int)DefaultItemType.Mail);
                }
                catch (Exception ex)
                {
                    ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateMailItem", ex);
                }


                try
                {
                    ObjMail.Subject = NovellMailObj.Subject.PlainText;
                    // SentOn here and ReceivedTime below both take DeliveredDate; no separate sent
                    // time is read from the source.
                    ObjMail.SentOn = NovellMailObj.DeliveredDate;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateMailItem", ex);
                }
                ExceptionLogger.LogInformation("Mail Box Type ::" + NovellMailObj.BoxType.ToString());
                try
                {
                    ObjMail.ReceivedTime = NovellMailObj.DeliveredDate;
                    // The received-by name and the sender address are both taken from the source
                    // sender.
                    ObjMail.ReceivedByName = NovellMailObj.Sender.DisplayName;
                    ObjMail.SenderEmailAddress = NovellMailObj.Sender.EMailAddress;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateMailItem", ex);
                }
                
                // Addresses are grouped by target type, each followed by ';', and types other than
                // To, Cc and Bc are ignored. With To A and B and Cc C, strRawTo is "A;B;" and
                // strRawCc is "C;", which are trimmed below to "A;B" and "C".
                if ((NovellMailObj.Recipients != null) && (NovellMailObj.Recipients.Count > 0))
                {
                    // The loop has no braces, so the try block is its whole body. A recipient that
                    // throws is skipped on its own while the others are still added.
                    foreach (Recipient objRecipient in NovellMailObj.Recipients)
                        try
                        {

                            switch (objRecipient.TargetType)
                            {
                                case AddressTargetTypeConstants.egwTo:
                                    strRawTo = strRawTo + objRecipient.EMailAddress + ";";
                                    break;
                                case AddressTargetTypeConstants.egwCc:
                                    strRawCc = strRawCc + objRecipient.EMailAddress + ";";
                                    break;
                                case AddressTargetTypeConstants.egwBc:
                                    strRawBcc = strRawBcc + objRecipient.EMailAddress + ";";
                                    break;
                            }
                        }
                        catch (Exception ex)
                        {
                            ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateMailItem", ex);
                        }

                    try
                    {
                        // A raw list stays null when no recipient had that type. The matching To,
                        // CC or BCC property is then not assigned at all.
                        if (strRawTo != null)
                        {
                            strTo = strRawTo.TrimEnd(';');
                        }
                        if (strRawCc != null)
                        {
                            strCC = strRawCc.TrimEnd(';');
                        }
                        if (strRawBcc != null)
                        {
                            strBCC = strRawBcc.TrimEnd(';');
                        }

                        if (!string.IsNullOrEmpty(strTo))
                        {
                            ObjMail.To = strTo;
                        }
                        if (!string.IsNullOrEmpty(strCC))
                        {
                            ObjMail.CC = strCC;
                        }
                        if (!string.IsNullOrEmpty(strBCC))
                        {
                            ObjMail.BCC = strBCC;
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateMailItem", ex);
                    }
                }
                try
                {
                    // High maps to importance 2, Standard to 1 and Low to 0. Any other priority
                    // value leaves the item's default importance.
                    switch (NovellMailObj.Priority)
                    {
                        case MessagePriorityConstants.egwPriorityHigh:
                            ObjMail.Importance = 2;
                            break;
                        case MessagePriorityConstants.egwPriorityStandard:
                            ObjMail.Importance = 1;
                            break;
                        case MessagePriorityConstants.egwPriorityLow:
                            ObjMail.Importance = 0;
                            break;
                    }
                }
                catch (Exception ex)
                {
                    ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateMailItem", ex);
                }
                try
                {
                    // SenderName is set only when the source display name is not empty.
                    // SentOnBehalfOfName below copies whatever SenderName then holds.
                    if (!string.IsNullOrEmpty(NovellMailObj.Sender.DisplayName))
                    {
                        ObjMail.SenderName = NovellMailObj.Sender.DisplayName;
                    }

                    if (!string.IsNullOrEmpty(ObjMail.To))
                    {
                        // Adds the whole joined To string as one entry of the Recipients
                        // collection, after To itself was already set above.
                        ObjMail.Recipients.Add(ObjMail.To);
                    }

                    if (!string.IsNullOrEmpty(ObjMail.SenderName))
                    {
                        ObjMail.SentOnBehalfOfName = ObjMail.SenderName;
                    }

                }
                catch (Exception ex)
                {
                    ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateMailItem", ex);
                }
                //Attachments Mining 
                GetAttachmentsNInlineImages(NovellMailObj.Attachments, ref ObjLstOfAttachments, ref ObjLstOfInlineImages, ref HtmFilePath, ObjRdoTargetFolder.Name); //for inlineImages

                // BodyFormat is matched exactly against "RICHTEXT", "HTML" and "PLAINTEXT". Any
                // other value sets no body and drops the inline images, leaving only the ordinary
                // attachments added below.
                switch (BodyFormat)
                {
                    case "RICHTEXT":
                        ObjMail.RTFBody = NovellMailObj.BodyText.RTF;
                        break;
                    case "HTML":
                        // CreateHTMLBody rewrites the image sources in the saved .htm file to
                        // "cid:" plus each inline file name and returns the text. It returns null
                        // on any failure, including when no .htm attachment set HtmFilePath, and
                        // the plain text then becomes the body instead.
                        string HTML_BODY = CreateHTMLBody(ref HtmFilePath, ObjLstOfInlineImages);
                        ObjMail.DownloadPictures = true;
                        ObjMail.HTMLBody = HTML_BODY;
                        if (HTML_BODY == null)
                        {
                            ObjMail.Body = NovellMailObj.BodyText.PlainText;
                        }
                        // Each inline image is attached with position 1 and then tagged with its
                        // file name under the property set in the next lines. The src values that
                        // CreateHTMLBody wrote as "cid:" plus the same file name refer to these
                        // attachments, so the two names must stay identical.
                        for (int i = 0; i < ObjLstOfInlineImages.Count; i++)
                        {
                            try
                            {
                                string fileName = System.IO.Path.GetFileName(ObjLstOfInlineImages[i].ToString());
                                RDOAttachment objAdd = ObjMail.Attachments.Add(ObjLstOfInlineImages[i], 1, 1, "");
                                objAdd.set_Fields(0x3712001F, fileName);
                            }
                            catch (Exception ex)
                            {
                                ExceptionLogger.LogError("CreateMailItem", "createMailItem[objAttachments.Add(Attachment Path)]", ex);
                                ExceptionLogger.LogInformation(" Folder Name     :: " + ObjRdoTargetFolder.Name.ToString());
                                ExceptionLogger.LogInformation(" Subject Name    :: " + ObjMail.Subject.ToString());
                                ExceptionLogger.LogInformation(" Attachment Name :: " + ObjLstOfInlineImages[i].ToString());
                            }
                        }
                        break;
                    // In plain-text mode the body cannot refer to the image files, so they are
                    // appended to the ordinary attachment list and added like any other file.
                    case "PLAINTEXT":
                        try
                        {
                            ObjMail.Body = NovellMailObj.BodyText.PlainText;
                        }
                        catch (Exception ex)
                        {
                            ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateMailItem", ex);
                        }
                        if (ObjLstOfInlineImages != null)
                        {
                            for (int i = 0; i < ObjLstOfInlineImages.Count; i++)
                            {
                                if (ObjLstOfAttachments == null)
                                {
                                    ObjLstOfAttachments = new ArrayList();
                                }
                                try
                                {
                                    ObjLstOfAttachments.Add(ObjLstOfInlineImages[i].ToString());
                                }
                                catch (Exception ex)
                                {
                                    ExceptionLogger.LogError("CreateMailItem::", "ObjLstOfAttachments.Add()::", ex);
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }

                // Ordinary attachments are added in list order at positions 1, 2, 3 and so on (i +
                // 1). A file that fails is logged with its folder, subject and path, and the loop
                // continues.
                if (ObjLstOfAttachments != null)
                {
                    objAttachments = ObjMail.Attachments;
                    for (int i = 0; i < ObjLstOfAttachments.Count; i++)
                    {
                        try
                        {
                            objAttachments.Add(ObjLstOfAttachments[i].ToString(), 1, i + 1, "");
                        }
                        catch (Exception ex)
                        {
                            ExceptionLogger.LogError("CreateExchangeMailbox", "createMailItem[objAttachments.Add(Attachment Path)]", ex);
                            ExceptionLogger.LogInformation(" Folder Name     :: " + ObjRdoTargetFolder.Name.ToString());
                            ExceptionLogger.LogInformation(" Subject Name    :: " + ObjMail.Subject.ToString());
                            ExceptionLogger.LogInformation(" Attachment Name :: " + ObjLstOfAttachments[i].ToString());
                        }
                    }
                }

                try
                {
                    // A message never opened in the source is marked unread. An opened one is
                    // marked read only through the UnRead flag.
                    if (!NovellMailObj.Opened)
                    {
                        ObjMail.MarkRead(false);
                        ObjMail.UnRead = true;
                    }
                    else
                    {
                        ObjMail.UnRead = false;
                    }
                    try
                    {
                        // Sent is set so the saved item is flagged as sent. Sensitivity takes the
                        // integer conversion of the source Private flag.
                        ObjMail.Sent = true;
                        ObjMail.Sensitivity = Convert.ToInt32(NovellMailObj.Private);
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateMailItem", ex);
                    }
                }
                catch (Exception ex)
                {
                    ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateMailItem", ex);
                }

                // Outgoing messages bound for a target folder named exactly "Mailbox" are not
                // saved, not counted and not logged as unmigrated. The check compares the enum
                // name string "egwOutgoing".
                if ((NovellMailObj.BoxType).ToString() == "egwOutgoing" && ObjRdoTargetFolder.Name == "Mailbox")
                {
                    ExceptionLogger.LogInformation(" This is Sent Item Entery  it does not save in this Folder----");
                }
                else
                {
                    try
                    {
                        // A successful save raises both the mail count and the folder item count.
                        ObjMail.Save();

                        ExceptionLogger.LogInformation("Subject of Mail :: " + NovellMailObj.Subject.PlainText.ToString() + ":: Migreted Succefully ");

                        m_iMailCnt++;
                        m_iMigrationFolderItemCnt++;
                    }
                    catch (Exception ex)
                    {
                        // When Save throws, the mail is written as "<folder>_<n>.msg" under
                        // OutputPath\<PstName>_Mails, where n is the number of mails saved plus
                        // the number already logged as unmigrated. After 12 saved and 2 failed,
                        // the next file is "Inbox_14.msg". The mail is then logged as unmigrated
                        // and added to the folder item count, but not to m_iMailCnt.
                        ExceptionLogger.LogInformation("unable to save the mail in PST-Destination Folder.So saving in [.MSG] mail format.");
                        try
                        {
                            string msgFilesPath = Path.Combine(OutputPath, PstName + "_Mails");
                            if (!System.IO.Directory.Exists(msgFilesPath))
                            {
                                System.IO.Directory.CreateDirectory(msgFilesPath);
                            }
                            ObjMail.SaveAs(Path.Combine(msgFilesPath, ObjRdoTargetFolder.Name + "_" + (m_iMailCnt + m_iUnMigretedMailCnt) + ".msg"), rdoSaveAsType.olMSG);
                            // The counter is pre-incremented inside the call, so this row carries
                            // the new count. The reason column holds the original Save error.
                            UpdateMigrationLogFile(ObjRdoTargetFolder.Name, NovellMailObj.Subject.PlainText, NovellMailObj.Sender.DisplayName, NovellMailObj.DeliveredDate.ToString(), ++m_iUnMigretedMailCnt, "CreateMailItem() : " + ex.Message);
                            m_iMigrationFolderItemCnt++;
                            ExceptionLogger.LogInformation("Saved the mail as MSG in the Destination Folder.");
                        }
                        catch (Exception ex2)
                        {
                            // If writing the .msg file fails too, only the error log records it,
                            // and no CSV row is written for this item.
                            ExceptionLogger.LogError("CreateExchangeMailbox", "CreateMailItem[objMail.SaveAs(MSG File)]", ex2);
                        }
                    }


                }
            }


            catch (Exception ex)
            {
                // Reached from any unwrapped failure above. It reads the subject, sender and date
                // from the source message again; if one of those throws here, the exception leaves
                // the method once the finally block has run.
                UpdateMigrationLogFile(ObjRdoTargetFolder.Name, NovellMailObj.Subject.PlainText, NovellMailObj.Sender.DisplayName, NovellMailObj.DeliveredDate.ToString(), ++m_iUnMigretedMailCnt, "CreateMailItem() : " + ex.Message);

                ExceptionLogger.LogError("CreateExchangeMailbox", "CreateMailItem", ex);
            }
            finally
            {
                // Releases the COM wrappers for the attachment collection, the mail and the items
                // collection after every call, successful or not, instead of waiting for the
                // garbage collector.
                if (objAttachments != null)
                    if (System.Runtime.InteropServices.Marshal.IsComObject(objAttachments)) System.Runtime.InteropServices.Marshal.ReleaseComObject(objAttachments);
                objAttachments = null;

                if (ObjMail != null)
                    if (System.Runtime.InteropServices.Marshal.IsComObject(ObjMail)) System.Runtime.InteropServices.Marshal.ReleaseComObject(ObjMail);
                ObjMail = null;
                if (ObjRdoItems != null)
                    if (System.Runtime.InteropServices.Marshal.IsComObject(ObjRdoItems)) System.Runtime.InteropServices.Marshal.ReleaseComObject(ObjRdoItems);
                ObjRdoItems = null;
            }
        }

        /// <summary>
        /// Sorts a message's attachments by file name and saves each one under AttachmentPath.
        /// Names containing ".htm" (".html" too, matched case-sensitively) become the body file.
        /// Names containing .bmp, .jpg, .jpeg or .gif in any case become inline images, and the
        /// rest become plain attachments. Failed saves go to the attachment CSV, except for
        /// incoming messages bound for a folder named "Mailbox", which are dropped silently.
        /// </summary>
        private void GetAttachmentsNInlineImages(Attachments ObjAttachments, ref ArrayList ObjLstOfAttachments, ref ArrayList ObjLstOfInlineImages, ref string HtmFilePath, string p_DestFolderName)
        {
            try
            {
                foreach (Attachment2 Attch in ObjAttachments)
                {
                    if (Attch.fileName.Contains(".htm"))
                    {
                        try
                        {
                            // Each .htm attachment gets its own random file name, and HtmFilePath
                            // ends up holding the last one. With several .htm attachments, only
                            // the last becomes the body, and all of them stay on disk until
                            // ReleaseResources.
                            HtmFilePath = Path.Combine(AttachmentPath, ObjRandom.Next().ToString() + ".htm");
                            Attch.Save(HtmFilePath);
                        }
                        catch (Exception ex)
                        {
                            // The empty branch is the silent case: an incoming message in
                            // "Mailbox" gets no report row and no log entry.
                            if (p_DestFolderName == "Mailbox" && Attch.Message.BoxType.ToString() == "egwIncoming")
                            {
                             
                            }
                            else
                            {
                                AddFolderReport(p_DestFolderName, Attch.Message.Subject.PlainText.ToString(), Attch.Message.Sender.EMailAddress.ToString(), Attch.DisplayName.ToString(), ex.Message.ToString());
                                ExceptionLogger.LogDebug("--------------------------------------------------------------------------------------------------------------");
                                ExceptionLogger.LogInformation("Folder Name ::" + p_DestFolderName + "::Mail Subject ::" + Attch.Message.Subject.PlainText.ToString());
                                ExceptionLogger.LogError("CreateExchangeMailbox", "GetAttachmentsNInlineImages", ex);
                            }
                        }
                    }
                    else
                    {


                        // The image test looks for the extension anywhere in the lowercased name.
                        // So "scan.jpg.zip" counts as an image and "photo.png" does not.
                        if (Attch.fileName.ToLower().Contains(".bmp")
                            || Attch.fileName.ToLower().Contains(".jpg")
                            || Attch.fileName.ToLower().Contains(".jpeg")
                            || Attch.fileName.ToLower().Contains(".gif"))
                        {
                            // GetAttachmentCopyPath inserts a random number before the extension,
                            // so two attachments that are both named "image.gif" get separate
                            // files.
                            string InlineImage = GetAttachmentCopyPath(Attch.fileName);

                            try
                            {
                                Attch.Save(InlineImage);
                                ObjLstOfInlineImages.Add(InlineImage);
                            }
                            catch (Exception ex)
                            {
                                if (p_DestFolderName == "Mailbox" && Attch.Message.BoxType.ToString() == "egwIncoming")
                                {
                                    
                                }
                                else
                                {
                                    AddFolderReport(p_DestFolderName, Attch.Message.Subject.PlainText.ToString(), Attch.Message.Sender.EMailAddress.ToString(), Attch.DisplayName.ToString(), ex.Message.ToString());
                                    ExceptionLogger.LogDebug("--------------------------------------------------------------------------------------------------------------");
                                    ExceptionLogger.LogInformation("Folder Name ::" + p_DestFolderName + "::Mail Subject ::" + Attch.Message.Subject.PlainText.ToString());
                                    ExceptionLogger.LogError("CreateExchangeMailbox", "GetAttachmentsNInlineImages", ex);
                                }
                            }
                        }
                        else
                        {
                            string NonInlineImage = GetAttachmentCopyPath(Attch.fileName);
                            try
                            {
                                Attch.Save(NonInlineImage);
                                ObjLstOfAttachments.Add(NonInlineImage);
                            }
                            catch (Exception ex)
                            {
                                if (p_DestFolderName == "Mailbox" && Attch.Message.BoxType.ToString() == "egwIncoming")
                                {
                                  
                                }
                                else
                                {
                                    AddFolderReport(p_DestFolderName, Attch.Message.Subject.PlainText.ToString(), Attch.Message.Sender.EMailAddress.ToString(), Attch.DisplayName.ToString(), ex.Message.ToString());
                                    ExceptionLogger.LogDebug("--------------------------------------------------------------------------------------------------------------");
                                    ExceptionLogger.LogInformation("Folder Name ::" + p_DestFolderName + "::Mail Subject ::" + Attch.Message.Subject.PlainText.ToString());
                                    ExceptionLogger.LogError("CreateExchangeMailbox", "GetAttachmentsNInlineImages", ex);
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception outside the per-file try blocks, such as one from a null fileName,
                // ends the loop. Attachments after that one are neither saved nor reported.
                ExceptionLogger.LogError("CreateExchangeMailbox", "GetAttachmentsNInlineImages", ex);
            }
        }

        /// <summary>
        /// Saves each attachment whose name does not contain ".htm" under AttachmentPath and lists
        /// the paths. The list is replaced at entry, and a failed save ends the loop through the
        /// catch, so the list then holds only the files saved before it.
        /// </summary>
        private void GetAttachments(Attachments ObjAttachments, ref ArrayList ObjLstOfAttachments)
        {
            ObjLstOfAttachments = new ArrayList();

            try
            {
                foreach (Attachment2 Attch in ObjAttachments)
                {
                    if (Attch.fileName.Contains(".htm"))
                    {
                        continue;
                    }
                    else
                    {
                        string Normalfile = GetAttachmentCopyPath(Attch.fileName);

                        Attch.Save(Normalfile);
                        ObjLstOfAttachments.Add(Normalfile);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogError("CreateExchangeMailbox", "GetAttachments", ex);
            }
        }
        /// <summary>
        /// Path of an attachment's copy in the temporary folder: its name with a random number before the extension
        /// </summary>
        private string GetAttachmentCopyPath(string FileName)
        {
            // Only the last extension is split off. "Report.final.pdf" becomes
            // "Report.final_<random>.pdf", and a name without an extension, such as "notes",
            // becomes "notes_<random>".
            return Path.Combine(AttachmentPath, Path.GetFileNameWithoutExtension(FileName) + "_" + ObjRandom.Next().ToString() + Path.GetExtension(FileName));
        }
        /// <summary>
        /// Rewrites the saved .htm body so that its images point at the inline attachments: the nth
        /// matched img gets "cid:" plus the file name of the nth inline image. The edited document
        /// is saved over the same file and read back as the returned text. Any exception yields
        /// null, which callers treat as "use the plain text".
        /// </summary>
        private string CreateHTMLBody(ref string htmFilePath, ArrayList ObjLstOfInlineImages)
        {
            StreamReader objSr = null;
            HtmlAgilityPack.HtmlDocument htmlDocumentObj = null;
            HtmlAgilityPack.HtmlNodeCollection htmlNodeCollectionObj = null;
            string HTML_BODY = null;
            try
            {
                htmlDocumentObj = new HtmlAgilityPack.HtmlDocument();
                htmlDocumentObj.Load(htmFilePath);
                htmlNodeCollectionObj = htmlDocumentObj.DocumentNode.SelectNodes("/html[1]/body[1]/div[/*]/img[/*]");

                int count = 0;
                if (htmlNodeCollectionObj != null)
                {
                    foreach (HtmlAgilityPack.HtmlNode node in htmlNodeCollectionObj)
                    {
                        // Images and files are paired by position only. With three matched img
                        // elements and two inline files, the third img keeps its src. With fewer
                        // img elements than files, the extra files are still attached by the
                        // caller, but nothing in the body refers to them.
                        if (count >= ObjLstOfInlineImages.Count)
                        {
                            break;
                        }
                        // An img without a src attribute gives null here and the assignment
                        // throws. The whole method then returns null, so the item falls back to
                        // plain text.
                        HtmlAgilityPack.HtmlAttribute attribute = node.Attributes["src"];

                        string fileName = System.IO.Path.GetFileName(ObjLstOfInlineImages[count].ToString());
                        attribute.Value = "cid:" + fileName;
                        count++;
                    }
                }
                // Saving back to htmFilePath and reading the file again yields the HTML text with
                // the rewritten sources. The file itself is removed later along with the scratch
                // folder.
                htmlDocumentObj.Save(htmFilePath);
                objSr = new StreamReader(htmFilePath);
                HTML_BODY = objSr.ReadToEnd();
                objSr.Close();
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogError("CreateExchangeMailbox", "CreateHTMLBody", ex);
            }
            return HTML_BODY;
        }
        /// <summary>
        /// Creates one appointment in the target folder from a source appointment. The item kind is
        /// tried three ways, then categories, subject, recipients, times, busy state, importance,
        /// reminder, body and attachments are set, each step in its own try. Items in a folder
        /// named "Calendar" are skipped when they are outgoing or drafts. A Save failure is only
        /// logged, while an unwrapped failure records the item in the unmigrated CSV.
        /// </summary>
        public void CreateCalendarItem(Appointment7 NovellApptObj, string BodyFormat)
        {
            RDOAppointmentItem ObjRdoAppItem = null;
            RDOItems ObjRdoApptItems = null;
            string strCategories = null;

            string strTo = null;
            string strCC = null;
            string strBCC = null;
            string strRawTo = null;
            string strRawCc = null;
            string strRawBcc = null;
            string HtmFilePath = null;
            //Length of Body Defined Just to implement Check in attachment section
            int bodylength = 0;
            ArrayList ObjLstOfInlineImages = new ArrayList();
            ArrayList ObjLstOfAttachments = new ArrayList();

            try
            {
                ExceptionLogger.LogInformation(" Target Folder Name ::" + ObjRdoTargetFolder.Name.ToString());
                try
                {
                    ObjRdoApptItems = ObjRdoTargetFolder.Items;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateCalendarItem", ex);
                }

                try
                {
                    // The first attempt uses the target folder's own default item type. If that
                    // add throws, or the result is not an appointment and the cast throws,
                    // DefaultItemType.Calendar is tried, and after that the message class
                    // "IPM.Appointment".
                    ExceptionLogger.LogInformation(" Target Folder Type ::" + ((int)ObjRdoTargetFolder.DefaultItemType).ToString());
                    ObjRdoAppItem = (RDOAppointmentItem)ObjRdoApptItems.Add((int)ObjRdoTargetFolder.DefaultItemType);
                    ExceptionLogger.LogInformation("ObjRdoTargetFolder.DefaultItemType:: is Added Successfully  ");
                }
                catch (Exception ex)
                {
                    try
                    {
                        ObjRdoAppItem = (RDOAppointmentItem)ObjRdoApptItems.Add((int)DefaultItemType.Calendar);
                        ExceptionLogger.LogInformation("DefaultItemType.Calendar:: is Added Successfully  ");
                    }
                    catch (Exception ex2)
                    {
                        ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateCalendarItem", ex2);
                        ObjRdoAppItem = (RDOAppointmentItem)ObjRdoApptItems.Add("IPM.Appointment");
                        ExceptionLogger.LogInformation("Control under Catch Block of (Redemption.RDOAppointmentItem)ObjRdoApptItems.Add((int)DefaultItemType.Calendar) ");
                    }
                }

                ExceptionLogger.LogInformation(" Calander Folder Type Added Successfully ");
                //Appointment Categories
                try
                {
                    // Category names are joined with commas and the outer commas trimmed, so
                    // "Work" and "Travel" give "Work,Travel". With no categories the string stays
                    // null and Categories is left unset.
                    Categories CategoriesObj = NovellApptObj.Categories;
                    foreach (Category CategoryObj in CategoriesObj)
                    {
                        strCategories = strCategories + CategoryObj.Name + ",";
                    }
                    if (strCategories != null)
                    {
                        strCategories = strCategories.Trim(',');
                        ObjRdoAppItem.Categories = strCategories;
                    }
                }
                catch (Exception ex)
                {
                    ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateCalendarItem", ex);
                }

                try
                {
                    ExceptionLogger.LogInformation("Appoinment With Subject::" + NovellApptObj.Subject.PlainText);
                    ExceptionLogger.LogInformation("Box Type is " + NovellApptObj.BoxType);


                    ObjRdoAppItem.Subject = NovellApptObj.Subject.PlainText;

                    ObjRdoAppItem.SenderEmailAddress = NovellApptObj.Sender.EMailAddress;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateCalendarItem", ex);
                }

                try
                {
                    // Recipients are collected as in CreateMailItem, with a try per recipient.
                    // Unlike there, To, CC and BCC are assigned even when they are null.
                    if ((NovellApptObj.Recipients != null) && (NovellApptObj.Recipients.Count > 0))
                    {
                        foreach (Recipient objRecipient in NovellApptObj.Recipients)
                        {
                            try
                            {
                                switch (objRecipient.TargetType)
                                {
                                    case AddressTargetTypeConstants.egwTo:
                                        strRawTo = strRawTo + objRecipient.EMailAddress + ";";
                                        break;
                                    case AddressTargetTypeConstants.egwCc:
                                        strRawCc = strRawCc + objRecipient.EMailAddress + ";";
                                        break;
                                    case AddressTargetTypeConstants.egwBc:
                                        strRawBcc = strRawBcc + objRecipient.EMailAddress + ";";
                                        break;
                                }
                            }
                            catch (Exception ex)
                            {
                                ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateCalendarItem", ex);
                            }
                        }
                        try
                        {
                            if (strRawTo != null)
                            {
                                strTo = strRawTo.TrimEnd(';');
                            }
                            if (strRawCc != null)
                            {
                                strCC = strRawCc.TrimEnd(';');
                            }
                            if (strRawBcc != null)
                            {
                                strBCC = strRawBcc.TrimEnd(';');
                            }
                            ObjRdoAppItem.To = strTo;
                            ObjRdoAppItem.CC = strCC;
                            ObjRdoAppItem.BCC = strBCC;
                        }
                        catch (Exception ex)
                        {
                            ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateCalendarItem", ex);
                        }
                    }
                }
                catch (Exception ex)
                {
                    ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateCalendarItem", ex);
                }

                try
                {
                    // Location and times are copied directly, and DelayedDeliveryDate goes to
                    // DeferredDeliveryTime. A throw on one of these skips the assignments after it
                    // in this block.
                    ObjRdoAppItem.Location = NovellApptObj.Place;
                    ObjRdoAppItem.Start = NovellApptObj.StartDate;
                    ObjRdoAppItem.End = NovellApptObj.EndDate;
                    ObjRdoAppItem.DeferredDeliveryTime = NovellApptObj.DelayedDeliveryDate;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateCalendarItem", ex);
                }

                try
                {
                    // For all-day appointments the same start and end are assigned again and then
                    // AllDayEvent is set. The source dates are not adjusted to day boundaries.
                    if (NovellApptObj.AllDay)
                    {
                        ObjRdoAppItem.Start = NovellApptObj.StartDate;
                        ObjRdoAppItem.End = NovellApptObj.EndDate;
                        ObjRdoAppItem.AllDayEvent = true;
                    }
                }
                catch (Exception ex)
                {
                    ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateCalendarItem", ex);
                }
                try
                {
                    // BCC is assigned a second time and ResolveAll is called on the recipients. A
                    // throw from either step is only logged, and the item goes on to be saved.
                    ObjRdoAppItem.BCC = strBCC;
                    ObjRdoAppItem.Recipients.ResolveAll();
                }
                catch (Exception ex)
                {
                    ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateCalendarItem", ex);
                }
                try
                {
                    // Busy, Free, OutOfOffice and Tentative map to the matching Redemption busy
                    // states. Any other value keeps the item's default.
                    switch (NovellApptObj.BusyType)
                    {
                        case TimeBlockConstants.egwBusy:
                            ObjRdoAppItem.BusyStatus = rdoBusyStatus.olBusy;
                            break;
                        case TimeBlockConstants.egwFree:
                            ObjRdoAppItem.BusyStatus = rdoBusyStatus.olFree;
                            break;
                        case TimeBlockConstants.egwOutOfOffice:
                            ObjRdoAppItem.BusyStatus = rdoBusyStatus.olOutOfOffice;
                            break;
                        case TimeBlockConstants.egwTentative:
                            ObjRdoAppItem.BusyStatus = rdoBusyStatus.olTentative;
                            break;
                    }
                }
                catch (Exception ex)
                {
                    ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateCalendarItem", ex);
                }

                try
                {
                    switch (NovellApptObj.Priority)
                    {
                        case MessagePriorityConstants.egwPriorityHigh:
                            ObjRdoAppItem.Importance = 2;
                            break;
                        case MessagePriorityConstants.egwPriorityStandard:
                            ObjRdoAppItem.Importance = 1;
                            break;
                        case MessagePriorityConstants.egwPriorityLow:
                            ObjRdoAppItem.Importance = 0;
                            break;
                    }
                }
                catch (Exception ex)
                {
                    ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateCalendarItem", ex);
                }
                try
                {
                    // When an alarm is set, ReminderTime takes AlarmTime, and
                    // ReminderMinutesBeforeStart takes the absolute value of AlarmReminderMinutes,
                    // so -15 and 15 both give 15 minutes. Without an alarm, the reminder is
                    // switched off explicitly.
                    if (NovellApptObj.AlarmSet)
                    {
                        int iAlarmReminderMinutes;
                        int iReminderMinutes;

                        iAlarmReminderMinutes = 0;
                        iReminderMinutes = 0;
                        ObjRdoAppItem.ReminderSet = true;
                        ObjRdoAppItem.ReminderTime = NovellApptObj.AlarmTime;

                        iAlarmReminderMinutes = NovellApptObj.AlarmReminderMinutes;

                        if (iAlarmReminderMinutes < 0)
                        {
                            iReminderMinutes = System.Math.Abs(iAlarmReminderMinutes);
                            ObjRdoAppItem.ReminderMinutesBeforeStart = iReminderMinutes;
                        }
                        else
                        {
                            iReminderMinutes = System.Math.Abs(iAlarmReminderMinutes);
                            ObjRdoAppItem.ReminderMinutesBeforeStart = iReminderMinutes;
                        }
                    }
                    else
                    {
                        ObjRdoAppItem.ReminderSet = false;
                    }
                }
                catch (Exception ex)
                {
                    ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateCalendarItem", ex);
                }
                // Uses the same attachment split as for mail: inline images and the .htm body file
                // are saved under AttachmentPath.
                GetAttachmentsNInlineImages(NovellApptObj.Attachments, ref ObjLstOfAttachments, ref ObjLstOfInlineImages, ref HtmFilePath, ObjRdoTargetFolder.Name); //for inlineImages

                switch (BodyFormat)
                {
                    case "RICHTEXT":
                        ObjRdoAppItem.RTFBody = NovellApptObj.BodyText.RTF;
                        break;
                    case "HTML":
                        string HTML_BODY = CreateHTMLBody(ref HtmFilePath, ObjLstOfInlineImages);
                        ObjRdoAppItem.DownloadPictures = true;
                        ObjRdoAppItem.HTMLBody = HTML_BODY;
                        if (HTML_BODY == null)
                        {
                            ObjRdoAppItem.Body = NovellApptObj.BodyText.PlainText;
                        }

                        // Unlike CreateMailItem, these inline adds have no per-file try. One
                        // failing image sends control to the outer catch, and the appointment is
                        // logged as unmigrated without being saved.
                        for (int i = 0; i < ObjLstOfInlineImages.Count; i++)
                        {
                            string fileName = System.IO.Path.GetFileName(ObjLstOfInlineImages[i].ToString());
                            RDOAttachment objAdd = ObjRdoAppItem.Attachments.Add(ObjLstOfInlineImages[i], 1, 1, "");
                            objAdd.set_Fields(0x3712001F, fileName);
                        }

                        break;
                    case "PLAINTEXT":
                        try
                        {
                            ObjRdoAppItem.Body = NovellApptObj.BodyText.PlainText;
                            // The body length plus 10 is the base for the attachment positions
                            // below. A 40-character body gives 50, so the attachments go at
                            // positions 51, 52 and so on. Only the plain-text branch sets this
                            // value; rich text and HTML leave it at 0 and use positions 1, 2, 3.
                            bodylength = NovellApptObj.BodyText.PlainText.Length + 10;
                        }
                        catch (Exception ex)
                        {
                            ExceptionLogger.LogError("CreateExchangeMaibox", "CreateCalendarItem", ex);
                        }
                        if (ObjLstOfInlineImages != null)
                        {
                            for (int i = 0; i < ObjLstOfInlineImages.Count; i++)
                            {
                                try
                                {
                                    if (ObjLstOfAttachments == null)
                                    {
                                        ObjLstOfAttachments = new ArrayList();
                                    }
                                    ObjLstOfAttachments.Add(ObjLstOfInlineImages[i].ToString());
                                }
                                catch (Exception ex)
                                {
                                    ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateCalendarItem", ex);
                                }
                            }
                        }
                        break;


                    default:
                        break;
                }
                if (ObjLstOfAttachments != null)
                {
                    try
                    {
                        for (int i = 0; i < ObjLstOfAttachments.Count; i++)
                        {
                            try
                            {
                                // Each attachment has its own try, so one unreadable file is
                                // logged and the rest are still added.
                                ObjRdoAppItem.Attachments.Add(ObjLstOfAttachments[i], 1, bodylength + i + 1, "");
                            }
                            catch (Exception ex)
                            {
                                ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateCalendarItem", ex);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.LogError("CreateCalenderAppoinment", "createCalenderItem[objAttachments.Add(Attachment Path)]", ex);
                        ExceptionLogger.LogInformation(" Folder Name     :: " + ObjRdoTargetFolder.Name.ToString());
                        ExceptionLogger.LogInformation(" Subject Name    :: " + NovellApptObj.Subject.PlainText);
                        ExceptionLogger.LogInformation(" Attachment Body Size(length) :: " + NovellApptObj.Size);
                    }
                }
                try
                {
                    // Sensitivity comes from the Private flag. An unread source item is marked
                    // unread, and a read one is marked read.
                    ObjRdoAppItem.Sensitivity = Convert.ToInt32(NovellApptObj.Private);
                    if (!NovellApptObj.Read)
                    {
                        ObjRdoAppItem.MarkRead(false);
                        ObjRdoAppItem.UnRead = true;
                    }
                    else
                    {
                        ObjRdoAppItem.MarkRead(true);
                    }
                }
                catch (Exception ex)
                {
                    ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateCalendarItem", ex);
                }
                try
                {
                    // A "Calendar" target with an outgoing or draft source item is not saved or
                    // counted. Any other combination is flagged as sent, saved and counted. The
                    // checks compare the BoxType enum name strings.
                    if (ObjRdoTargetFolder.Name == "Calendar" && NovellApptObj.BoxType.ToString() == "egwOutgoing")
                    {
                        ExceptionLogger.LogInformation("Appoinment with subject" + NovellApptObj.Subject.PlainText.ToString() + "::has BoxType " + NovellApptObj.BoxType.ToString() + " Thats why it is not saved in Calander Folder");
                    }
                    else
                    {
                        if (ObjRdoTargetFolder.Name == "Calendar" && NovellApptObj.BoxType.ToString() == "egwDraft")
                        {
                        }
                        else
                        {
                            ObjRdoAppItem.Sent = true;
                            ObjRdoAppItem.Save();
                            m_iCalenderCnt++;
                            m_iMigrationFolderItemCnt++;
                            ExceptionLogger.LogInformation("Appoinment with subject::" + NovellApptObj.Subject.PlainText.ToString() + "Saved Successfully ");
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A Save failure lands here and is only written to the error log, so the
                    // appointment appears in neither CSV report.
                    ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateCalendarItem", ex);
                }
            }
            catch (Exception ex)
            {
                // Any unwrapped failure above records the appointment with its DeliveredDate in
                // the unmigrated CSV.
                UpdateMigrationLogFile(ObjRdoTargetFolder.Name, NovellApptObj.Subject.PlainText, NovellApptObj.Sender.DisplayName, NovellApptObj.DeliveredDate.ToString(), ++m_iUnMigretedAppoinCnt, "CreateCalendarItem() : " + ex.Message);
                ExceptionLogger.LogError("CreateExchangeMailbox", "CreateCalendarItem", ex);
            }
            finally
            {
                // Releases the COM wrappers of the appointment and the items collection after each
                // call.
                if (ObjRdoAppItem != null)
                {
                    if (System.Runtime.InteropServices.Marshal.IsComObject(ObjRdoAppItem)) System.Runtime.InteropServices.Marshal.ReleaseComObject(ObjRdoAppItem);
                    if (ObjRdoAppItem != null)
                    {
                        ObjRdoAppItem = null;
                    }
                }
                if (ObjRdoApptItems != null)
                {
                    if (System.Runtime.InteropServices.Marshal.IsComObject(ObjRdoApptItems)) System.Runtime.InteropServices.Marshal.ReleaseComObject(ObjRdoApptItems);
                    if (ObjRdoApptItems != null)
                    {
                        ObjRdoApptItems = null;
                    }
                }
            }
        }
        /// <summary>
        /// Turns a source note into an appointment rather than a note item. It adds a Calendar-type
        /// item, copies the subject, recipients and privacy, uses StartDate for both start and end,
        /// then sets importance, body and attachments as CreateCalendarItem does. The same
        /// "Calendar" outgoing and draft rule decides whether it is saved. Here a Save failure is
        /// also written to the unmigrated CSV.
        /// </summary>
        public void CreateReminderNote(Note2 NovellNoteObj, string BodyFormat)
        {
            //Note
            RDONoteItem ObjRdoNoteItem = null;
            RDOItems ObjRdoApptItems = null;
            RDOAppointmentItem ObjRdoAppItem = null;
            string strTo = null;
            string strCC = null;
            string strBCC = null;
            string HtmFilePath = null;
            //Length of Body Defined Just to implement Check in attachment section
            int bodylength = 0;
            ArrayList ObjLstOfInlineImages = new ArrayList();
            ArrayList ObjLstOfAttachments = new ArrayList();

            try
            {
                try
                {
                    ObjRdoApptItems = ObjRdoTargetFolder.Items;

                    // Always a Calendar-type add, with none of the fallbacks CreateCalendarItem
                    // tries. If it throws, ObjRdoAppItem stays null, and later steps fail until
                    // the first unwrapped one reaches the outer catch.
                    ObjRdoAppItem = (RDOAppointmentItem)ObjRdoApptItems.Add((int)DefaultItemType.Calendar);
                }
                catch (Exception ex)
                {
                    ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateReminderNote", ex);
                }
                try
                {
                    ObjRdoAppItem.Subject = NovellNoteObj.Subject.PlainText;
                    ExceptionLogger.LogInformation("Reminder Note With Subject ::" + NovellNoteObj.Subject.PlainText);
                    ExceptionLogger.LogInformation("Box Type " + NovellNoteObj.BoxType);
                }
                catch (Exception ex)
                {
                    ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateReminderNote", ex);
                }

                try
                {
                    if ((NovellNoteObj.Recipients != null) && (NovellNoteObj.Recipients.Count > 0))
                    {
                        // There is no per-recipient try here. One recipient that throws abandons
                        // the whole block through the catch below, so none of To, CC and BCC is
                        // set.
                        foreach (Recipient objRecipient in NovellNoteObj.Recipients)
                        {
                            switch (objRecipient.TargetType)
                            {
                                case AddressTargetTypeConstants.egwTo:
                                    // The address lists are built straight into strTo, strCC and
                                    // strBCC and trimmed in place, without the separate raw
                                    // strings the other methods use.
                                    strTo = strTo + objRecipient.EMailAddress + ";";
                                    break;
                                case AddressTargetTypeConstants.egwCc:
                                    strCC = strCC + objRecipient.EMailAddress + ";";
                                    break;
                                case AddressTargetTypeConstants.egwBc:
                                    strBCC = strBCC + objRecipient.EMailAddress + ";";
                                    break;

                            }
                        }
                        try
                        {
                            if (strTo != null)
                            {
                                strTo = strTo.TrimEnd(';');
                            }

                            if (strCC != null)
                            {
                                strCC = strCC.TrimEnd(';');
                            }

                            if (strBCC != null)
                            {
                                strBCC = strBCC.TrimEnd(';');
                            }

                            ObjRdoAppItem.To = strTo;
                            ObjRdoAppItem.CC = strCC;
                            ObjRdoAppItem.BCC = strBCC;
                        }
                        catch (Exception ex)
                        {
                            ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateReminderNote", ex);
                        }
                    }
                }
                catch (Exception ex)
                {
                    ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateReminderNote", ex);
                }

                try
                {
                    ObjRdoAppItem.Start = NovellNoteObj.StartDate;
                    // End equals Start, so the note becomes a zero-length appointment at its start
                    // time.
                    ObjRdoAppItem.End = NovellNoteObj.StartDate;
                    ObjRdoAppItem.Sensitivity = Convert.ToInt32(NovellNoteObj.Private);
                }
                catch (Exception ex)
                {
                    ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateReminderNote", ex);
                }
                try
                {
                    // BCC is assigned again and the recipients are resolved. A throw from either
                    // step is only logged.
                    ObjRdoAppItem.BCC = strBCC;
                    ObjRdoAppItem.Recipients.ResolveAll();
                }
                catch (Exception ex)
                {
                    ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateReminderNote", ex);
                }
                try
                {
                    switch (NovellNoteObj.Priority)
                    {
                        case MessagePriorityConstants.egwPriorityHigh:
                            ObjRdoAppItem.Importance = 2;
                            break;
                        case MessagePriorityConstants.egwPriorityStandard:
                            ObjRdoAppItem.Importance = 1;
                            break;
                        case MessagePriorityConstants.egwPriorityLow:
                            ObjRdoAppItem.Importance = 0;
                            break;
                    }
                }
                catch (Exception ex)
                {
                    ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateReminderNote", ex);
                }
                //Attachments Mining 
                GetAttachmentsNInlineImages(NovellNoteObj.Attachments, ref ObjLstOfAttachments, ref ObjLstOfInlineImages, ref HtmFilePath, ObjRdoTargetFolder.Name); //for inlineImages

                switch (BodyFormat)
                {
                    case "RICHTEXT":
                        ObjRdoAppItem.RTFBody = NovellNoteObj.BodyText.RTF;
                        break;
                    case "HTML":
                        string HTML_BODY = CreateHTMLBody(ref HtmFilePath, ObjLstOfInlineImages);
                        ObjRdoAppItem.DownloadPictures = true;
                        ObjRdoAppItem.HTMLBody = HTML_BODY;
                        if (HTML_BODY == null)
                        {
                            ObjRdoAppItem.Body = NovellNoteObj.BodyText.PlainText;
                        }
                        // As in CreateCalendarItem, the inline adds have no per-file try. One
                        // failure sends control to the outer catch, and the note is logged as
                        // unmigrated.
                        for (int i = 0; i < ObjLstOfInlineImages.Count; i++)
                        {
                            string fileName = System.IO.Path.GetFileName(ObjLstOfInlineImages[i].ToString());
                            RDOAttachment objAdd = ObjRdoAppItem.Attachments.Add(ObjLstOfInlineImages[i], 1, 1, "");
                            objAdd.set_Fields(0x3712001F, fileName);
                        }
                        break;
                    case "PLAINTEXT":
                        try
                        {
                            ObjRdoAppItem.Body = NovellNoteObj.BodyText.PlainText;
                            // Uses the same offset as CreateCalendarItem: a 50-character body
                            // gives 60, so the first attachment goes at position 61.
                            bodylength = NovellNoteObj.BodyText.PlainText.Length + 10;
                        }
                        catch (Exception ex)
                        {
                            ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateReminderNote", ex);
                        }
                        if (ObjLstOfInlineImages != null)
                        {
                            for (int i = 0; i < ObjLstOfInlineImages.Count; i++)
                            {
                                try
                                {
                                    if (ObjLstOfAttachments == null)
                                    {
                                        ObjLstOfAttachments = new ArrayList();
                                    }
                                    ObjLstOfAttachments.Add(ObjLstOfInlineImages[i].ToString());
                                }
                                catch (Exception ex)
                                {
                                    ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateReminderNote", ex);
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }

                if (ObjLstOfAttachments != null)
                {
                    try
                    {
                        for (int i = 0; i < ObjLstOfAttachments.Count; i++)
                        {
                            try
                            {
                                // Each attachment has its own try, and positions start after the
                                // body-length offset.
                                ObjRdoAppItem.Attachments.Add(ObjLstOfAttachments[i], 1, (bodylength + i + 1), "");
                            }
                            catch (Exception ex)
                            {
                                ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateReminderNote", ex);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.LogError("CreateCalenderReminder", "createReminderNote[objAttachments.Add(Attachment Path)]", ex);
                        ExceptionLogger.LogInformation(" Folder Name     :: " + ObjRdoTargetFolder.Name.ToString());
                        ExceptionLogger.LogInformation(" Subject Name    :: " + NovellNoteObj.Subject.PlainText);
                    }
                }

                try
                {
                    // Follows the same skip rule as CreateCalendarItem, except that each skipped
                    // case writes an information log line.
                    if (ObjRdoTargetFolder.Name == "Calendar" && NovellNoteObj.BoxType.ToString() == "egwOutgoing")
                    {
                        ExceptionLogger.LogInformation("This reminder note could note do not save in calander folder");
                    }
                    else
                    {
                        if (ObjRdoTargetFolder.Name == "Calendar" && NovellNoteObj.BoxType.ToString() == "egwDraft")
                        {
                            ExceptionLogger.LogInformation("This reminder note could note do not save Draft");
                        }
                        else
                        {
                            ObjRdoAppItem.Sent = true;
                            ObjRdoAppItem.Save();

                            m_iCalenderCnt++;
                            m_iMigrationFolderItemCnt++;
                            ExceptionLogger.LogInformation("Reminder Note With Subject ::" + NovellNoteObj.Subject.PlainText.ToString() + " saved succefully ");
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Unlike appointments, a failed Save writes a CSV row here, dated with the
                    // note's StartDate.
                    UpdateMigrationLogFile(ObjRdoTargetFolder.Name, NovellNoteObj.Subject.PlainText, NovellNoteObj.Sender.DisplayName, NovellNoteObj.StartDate.ToString(), ++m_iUnMigretedReminNoteCnt, "CreateReminderNote() : " + ex.Message);
                    ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateReminderNote", ex);
                }
            }
            catch (Exception ex)
            {
                // Any unwrapped failure above also records the note, dated with its StartDate, in
                // the unmigrated CSV.
                UpdateMigrationLogFile(ObjRdoTargetFolder.Name, NovellNoteObj.Subject.PlainText, NovellNoteObj.Sender.DisplayName, NovellNoteObj.StartDate.ToString(), ++m_iUnMigretedReminNoteCnt, "CreateReminderNote() : " + ex.Message);
                ExceptionLogger.LogError("CreateExchangeMailbox", "CreateReminderNote", ex);
            }
            finally
            {

                if (ObjRdoNoteItem != null)
                {
                    if (System.Runtime.InteropServices.Marshal.IsComObject(ObjRdoNoteItem)) System.Runtime.InteropServices.Marshal.ReleaseComObject(ObjRdoNoteItem);
                    if (ObjRdoNoteItem != null)
                    {
                        ObjRdoNoteItem = null;
                    }
                }
                if (ObjRdoApptItems != null)
                {
                    if (System.Runtime.InteropServices.Marshal.IsComObject(ObjRdoApptItems)) System.Runtime.InteropServices.Marshal.ReleaseComObject(ObjRdoApptItems);
                    if (ObjRdoApptItems != null)
                    {
                        ObjRdoApptItems = null;
                    }
                }
                // Releases the appointment wrapper that stands in for the note.
                if (ObjRdoAppItem != null)
                {
                    if (System.Runtime.InteropServices.Marshal.IsComObject(ObjRdoAppItem)) System.Runtime.InteropServices.Marshal.ReleaseComObject(ObjRdoAppItem);
                    if (ObjRdoAppItem != null)
                    {
                        ObjRdoAppItem = null;
                    }
                }
            }
        }

        /// <summary>
        /// Creates one contact in the target folder from an address book entry. It sets up to three
        /// e-mail addresses and the categories, copies each named field into the matching contact
        /// property, then saves. Failures are only logged, and a contact that does not save
        /// produces no CSV row.
        /// </summary>
        public void CreateContactItem(AddressBookEntry4 NovellContactObj)
        {
            RDOContactItem ObjRdoContactItem = null;
            RDOItems ObjRdoItems = null;
            string strCategories = null;
            string DisplayName = null;

            try
            {
                // These two lines sit directly in the outer try, so a failed add ends the method
                // at once with only a log entry.
                ObjRdoItems = ObjRdoTargetFolder.Items;

                ObjRdoContactItem = (RDOContactItem)ObjRdoItems.Add((int)DefaultItemType.Contact);

                try
                {
                    // Entries are 1-based, and only the first three addresses have a slot. A
                    // fourth or later address is read by the loop but ignored by the switch.
                    for (int i = 1; i <= NovellContactObj.EMailAddresses.Count; i++)
                    {
                        try
                        {
                            switch (i)
                            {
                                case 1:
                                    ObjRdoContactItem.Email1Address = NovellContactObj.EMailAddresses.Item(1).MailAddress;
                                    break;
                                case 2:
                                    ObjRdoContactItem.Email2Address = NovellContactObj.EMailAddresses.Item(2).MailAddress;
                                    break;
                                case 3:
                                    ObjRdoContactItem.Email3Address = NovellContactObj.EMailAddresses.Item(3).MailAddress;
                                    break;
                            }
                        }
                        catch (Exception ex)
                        {
                            ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateContactItem", ex);
                        }
                    }
                }
                catch (Exception ex)
                {
                    ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateContactItem", ex);
                }

                try
                {
                    Categories CategoriesObj = NovellContactObj.Categories;
                    foreach (Category CategoryObj in CategoriesObj)
                    {
                        strCategories = strCategories + CategoryObj.Name + ",";
                    }
                    if (strCategories != null)
                    {
                        strCategories = strCategories.Trim(',');
                    }
                    // Unlike CreateCalendarItem, Categories is assigned even when no category
                    // exists, in which case it gets null.
                    ObjRdoContactItem.Categories = strCategories;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateContactItem", ex);
                }

                Hashtable contactHashtable = new Hashtable();
                try
                {
                    foreach (Field FieldObj in NovellContactObj.Fields)
                    {

                        // The table add comes before the switch. A field name repeated in the
                        // entry, or a field with a null value, throws here, and the catch below
                        // ends the mapping of every field after it.
                        contactHashtable.Add(FieldObj.Name, FieldObj.Value.ToString());
                        // Field names are matched exactly and case-sensitively, and names not
                        // listed are skipped.
                        switch (FieldObj.Name)
                        {
                            case "Name":
                                // "Name" sets FileAs and also the display name used in the success
                                // log line.
                                ObjRdoContactItem.FileAs = FieldObj.Value.ToString();
                                DisplayName = FieldObj.Value.ToString();
                                break;
                            // No mapping here; the addresses were already taken from
                            // EMailAddresses above.
                            case "E-Mail Address":
                                break;
                            case "Comments":
                                ObjRdoContactItem.Body = FieldObj.Value.ToString();
                                break;
                            case "Callback Phone Number":
                                ObjRdoContactItem.CallbackTelephoneNumber = FieldObj.Value.ToString();
                                break;
                            case "Generation":
                                ObjRdoContactItem.Suffix = FieldObj.Value.ToString();
                                break;
                            case "First Name":
                                ObjRdoContactItem.FirstName = FieldObj.Value.ToString();
                                break;
                            case "Office Phone Number":
                                ObjRdoContactItem.BusinessTelephoneNumber = FieldObj.Value.ToString();
                                break;
                            case "Home Phone Number":
                                ObjRdoContactItem.HomeTelephoneNumber = FieldObj.Value.ToString();
                                break;
                            case "Last Name":
                                ObjRdoContactItem.LastName = FieldObj.Value.ToString();
                                break;
                            case "Organization":
                                ObjRdoContactItem.CompanyName = FieldObj.Value.ToString();
                                break;
                            case "Title":
                                ObjRdoContactItem.JobTitle = FieldObj.Value.ToString();
                                break;
                            case "Department":
                                ObjRdoContactItem.Department = FieldObj.Value.ToString();
                                break;
                            case "Mailstop":
                                ObjRdoContactItem.OfficeLocation = FieldObj.Value.ToString();
                                break;
                            case "Phone Number":
                                ObjRdoContactItem.OtherTelephoneNumber = FieldObj.Value.ToString();
                                break;
                            case "Mobile Phone":
                                ObjRdoContactItem.MobileTelephoneNumber = FieldObj.Value.ToString();
                                break;

                            case "Radio Phone Number":
                                ObjRdoContactItem.RadioTelephoneNumber = FieldObj.Value.ToString();
                                break;
                            case "Car Phone Number":
                                ObjRdoContactItem.CarTelephoneNumber = FieldObj.Value.ToString();
                                break;
                            case "Pager Number":
                                ObjRdoContactItem.PagerNumber = FieldObj.Value.ToString();
                                break;

                            case "Fax Number":
                                ObjRdoContactItem.OtherFaxNumber = FieldObj.Value.ToString();
                                break;
                            case "Office Fax Number":
                                ObjRdoContactItem.BusinessFaxNumber = FieldObj.Value.ToString();
                                break;
                            case "Home Fax Number":
                                ObjRdoContactItem.HomeFaxNumber = FieldObj.Value.ToString();
                                break;

                            // Plain "Country", "City", "State", "Address" and "ZIP Code" fill the
                            // business address. The "Home ...", "Other ..." and "Mailing ..."
                            // fields below fill the other three address blocks.
                            case "Country":
                                ObjRdoContactItem.BusinessAddressCountry = FieldObj.Value.ToString();
                                break;
                            case "City":
                                ObjRdoContactItem.BusinessAddressCity = FieldObj.Value.ToString();
                                break;
                            case "State":
                                ObjRdoContactItem.BusinessAddressState = FieldObj.Value.ToString();
                                break;
                            case "Address":
                                ObjRdoContactItem.BusinessAddress = FieldObj.Value.ToString();
                                break;
                            case "ZIP Code":
                                ObjRdoContactItem.BusinessAddressPostalCode = FieldObj.Value.ToString();
                                break;

                            case "Telex Number":
                                ObjRdoContactItem.TelexNumber = FieldObj.Value.ToString();
                                break;
                            case "ISDN Number":
                                ObjRdoContactItem.ISDNNumber = FieldObj.Value.ToString();
                                break;

                            case "Assistant's Phone Number":
                                ObjRdoContactItem.AssistantTelephoneNumber = FieldObj.Value.ToString();
                                break;
                            case "Assistant's Name":
                                ObjRdoContactItem.AssistantName = FieldObj.Value.ToString();
                                break;

                            case "Hobbies":
                                ObjRdoContactItem.Hobby = FieldObj.Value.ToString();
                                break;
                            case "Middle Name":
                                ObjRdoContactItem.MiddleName = FieldObj.Value.ToString();
                                break;
                            case "Prefix":
                                ObjRdoContactItem.Initials = FieldObj.Value.ToString();
                                break;
                            case "Profession":
                                ObjRdoContactItem.Profession = FieldObj.Value.ToString();
                                break;
                            case "TTY/TDD Phone Number":
                                ObjRdoContactItem.TTYTDDTelephoneNumber = FieldObj.Value.ToString();
                                break;

                            case "Manager":
                                ObjRdoContactItem.ManagerName = FieldObj.Value.ToString();
                                break;
                            case "Personal Web Site":
                                ObjRdoContactItem.PersonalHomePage = FieldObj.Value.ToString();
                                break;
                            case "Office Web Site":
                                ObjRdoContactItem.BusinessHomePage = FieldObj.Value.ToString();
                                break;

                            case "Home City":
                                ObjRdoContactItem.HomeAddressCity = FieldObj.Value.ToString();
                                break;

                            case "Home Country":
                                ObjRdoContactItem.HomeAddressCountry = FieldObj.Value.ToString();
                                break;



                            case "Home ZIP":
                                ObjRdoContactItem.HomeAddressPostalCode = FieldObj.Value.ToString();
                                break;

                            case "Home State":
                                ObjRdoContactItem.HomeAddressState = FieldObj.Value.ToString();
                                break;

                            case "Home Address":
                                ObjRdoContactItem.HomeAddress = FieldObj.Value.ToString();
                                break;

                            case "Other City":
                                ObjRdoContactItem.OtherAddressCity = FieldObj.Value.ToString();
                                break;

                            case "Other Country":
                                ObjRdoContactItem.OtherAddressCountry = FieldObj.Value.ToString();
                                break;



                            case "Other ZIP":
                                ObjRdoContactItem.OtherAddressPostalCode = FieldObj.Value.ToString();
                                break;

                            case "Other State":
                                ObjRdoContactItem.OtherAddressState = FieldObj.Value.ToString();
                                break;

                            case "Other Address":
                                ObjRdoContactItem.OtherAddress = FieldObj.Value.ToString();
                                break;

                            case "Internet Free/Busy":
                                ObjRdoContactItem.InternetFreeBusyAddress = FieldObj.Value.ToString();
                                break;

                            case "Mailing Address":
                                ObjRdoContactItem.MailingAddress = FieldObj.Value.ToString();
                                break;

                            case "Mailing City":
                                ObjRdoContactItem.MailingAddressCity = FieldObj.Value.ToString();
                                break;

                            case "Mailing State":
                                ObjRdoContactItem.MailingAddressState = FieldObj.Value.ToString();
                                break;

                            case "Mailing ZIP":
                                ObjRdoContactItem.MailingAddressPostalCode = FieldObj.Value.ToString();
                                break;

                            case "Mailing Country":
                                ObjRdoContactItem.MailingAddressCountry = FieldObj.Value.ToString();
                                break;

                            case "BlackBerry PIN":
                                ObjRdoContactItem.MailingAddressPostalCode = FieldObj.Value.ToString();
                                break;

                            case "Government ID":
                                ObjRdoContactItem.GovernmentIDNumber = FieldObj.Value.ToString();
                                break;

                            case "Customer ID":
                                ObjRdoContactItem.CustomerID = FieldObj.Value.ToString();
                                break;

                            case "Nickname":
                                ObjRdoContactItem.NickName = FieldObj.Value.ToString();
                                break;

                            case "AIM/IM Screen Name":
                                ObjRdoContactItem.IMAddress = FieldObj.Value.ToString();
                                break;

                            case "FTP Site":
                                ObjRdoContactItem.FTPSite = FieldObj.Value.ToString();
                                break;

                            case "Computer Network Name":
                                ObjRdoContactItem.ComputerNetworkName = FieldObj.Value.ToString();
                                break;

                            case "Company Phone Number":
                                ObjRdoContactItem.CompanyMainTelephoneNumber = FieldObj.Value.ToString();
                                break;


                            case "User Field 1":
                                ObjRdoContactItem.User1 = FieldObj.Value.ToString();
                                break;

                            case "User Field 2":
                                ObjRdoContactItem.User2 = FieldObj.Value.ToString();
                                break;

                            case "User Field 3":
                                ObjRdoContactItem.User3 = FieldObj.Value.ToString();
                                break;

                            case "User Field 4":
                                ObjRdoContactItem.User4 = FieldObj.Value.ToString();
                                break;
                            case "Organizational ID":
                                ObjRdoContactItem.OrganizationalIDNumber = FieldObj.Value.ToString();
                                break;
                            case "Mileage":
                                ObjRdoContactItem.Mileage = FieldObj.Value.ToString();
                                break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateContactItem", ex);
                }

                try
                {
                    // The contact is counted only after Save returns. If Save throws, no counter
                    // moves and only the error log records the contact.
                    ObjRdoContactItem.Save();

                    m_iContactCnt++;
                    m_iMigrationFolderItemCnt++;
                    ExceptionLogger.LogInformation("----------------------------------------------------------------------");
                    ExceptionLogger.LogInformation("Contact with Dispaly Name:: " + DisplayName + ":: is saved Successfully ");
                }
                catch (Exception ex)
                {
                    ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateContactItem", ex);
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogError("CreateExchangeMailbox", "CreateContactItem", ex);
            }
        }

        /// <summary>
        /// Creates a distribution list in the target folder by message class "IPM.DistList" and
        /// names it after the entry's display name. It takes the first "Comments" field as the
        /// body, adds each member by name and address, sets categories and saves. Errors are
        /// logged, and a failed list produces no CSV row.
        /// </summary>
        public void CreateGroupItem(AddressBookEntry4 NovellGroupObj)
        {
            RDODistListItem ObjRdoDistListItem = null;
            string strCategories = null;

            try
            {
                ObjRdoDistListItem = (RDODistListItem)ObjRdoTargetFolder.Items.Add("IPM.DistList");
                ObjRdoDistListItem.DLName = NovellGroupObj.DisplayName;
                // Set by the first "Comments" field so the loop stops there; the group entry's
                // other fields are not used.
                bool check = false;
                try
                {
                    foreach (Field FieldObj in NovellGroupObj.Fields)
                    {
                        switch (FieldObj.Name)
                        {
                            case "Comments":
                                {
                                    ObjRdoDistListItem.Body = FieldObj.Value.ToString();
                                    check = true;
                                    break;
                                }
                        }

                        if (check == true)
                        {
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateContactItem", ex);
                }

                try
                {
                    // A null member collection is skipped. Otherwise, one throw from any member
                    // ends the rest of the member loop.
                    GroupMembers GroupMembersObj = NovellGroupObj.Members;
                    if (GroupMembersObj != null)
                    {
                        foreach (GroupMember GroupMemberObj in GroupMembersObj)
                        {
                            // The third argument is the text ToString gives for rdoAddressType
                            // value 0, passed as the address type of each member.
                            ObjRdoDistListItem.AddMemberEx(GroupMemberObj.DisplayName, GroupMemberObj.EMailAddress, ((Redemption.rdoAddressType)0).ToString());
                        }
                    }
                }
                catch (Exception ex)
                {
                    ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateContactItem", ex);
                }

                try
                {
                    Categories CategoriesObj = NovellGroupObj.Categories;
                    foreach (Category CategoryObj in CategoriesObj)
                    {
                        strCategories = strCategories + CategoryObj.Name + ",";
                    }
                    if (strCategories != null)
                    {
                        strCategories = strCategories.Trim(',');
                    }
                    // Assigned even when null, as for contacts.
                    ObjRdoDistListItem.Categories = strCategories;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateContactItem", ex);
                }

                try
                {
                    ObjRdoDistListItem.Save();
                    m_iGroupCnt++;
                    m_iMigrationFolderItemCnt++;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateContactItem", ex);
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogError("CreateExchangeMailbox", "CreateGroupItem", ex);
            }
            finally
            {

                // Releases the distribution list's COM wrapper after each call.
                if (ObjRdoDistListItem != null)
                {
                    if (System.Runtime.InteropServices.Marshal.IsComObject(ObjRdoDistListItem)) System.Runtime.InteropServices.Marshal.ReleaseComObject(ObjRdoDistListItem);
                    if (ObjRdoDistListItem != null)
                    {
                        ObjRdoDistListItem = null;
                    }
                }
            }
        }
        /// <summary>
        /// Creates one task in the target folder from a source task. It sets subject, recipients,
        /// categories, dates and completion, sender, privacy, importance, read state, body and
        /// attachments, each step in its own try. The "Calendar" outgoing and draft rule decides
        /// whether it is saved. Tasks saved into a folder named "Checklist" are not counted, and a
        /// failed Save is written to the unmigrated CSV.
        /// </summary>
        public void CreateTaskItem(Task6 NovellTaskObj, string BodyFormat)
        {
            RDOTaskItem ObjRdoTaskItem = null;
            RDOItems ObjRdoApptItems = null;
            string strCategories = null;
            string strTo = null;
            string strCC = null;
            string strBCC = null;
            string strRawTo = null;
            string strRawCc = null;
            string strRawBcc = null;
            string HtmFilePath = null;
            //Length of Body Defined Just to implement Check in attachment section
            int bodylength = 0;
            ArrayList ObjLstOfInlineImages = new ArrayList();
            ArrayList ObjLstOfAttachments = new ArrayList();
            try
            {
                try
                {
                    ObjRdoApptItems = ObjRdoTargetFolder.Items;
                    ObjRdoTaskItem = (RDOTaskItem)ObjRdoApptItems.Add((int)DefaultItemType.Task);
                }
                catch (Exception ex)
                {
                    ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateTaskItem", ex);
                }
                ExceptionLogger.LogInformation("Task With Subject ::" + NovellTaskObj.Subject.PlainText);
                try
                {
                    ObjRdoTaskItem.Subject = NovellTaskObj.Subject.PlainText;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateTaskItem", ex);
                }

                try
                {
                    if (NovellTaskObj.Recipients.Count > 0 && NovellTaskObj.Recipients != null)
                    {
                        // There is no per-recipient try. One recipient that throws ends the block
                        // through the catch below, and To, CC and BCC stay unset.
                        foreach (Recipient objRecipient in NovellTaskObj.Recipients)
                        {
                            switch (objRecipient.TargetType)
                            {
                                case AddressTargetTypeConstants.egwTo:
                                    strRawTo = strRawTo + objRecipient.EMailAddress + ";";
                                    break;
                                case AddressTargetTypeConstants.egwCc:
                                    strRawCc = strRawCc + objRecipient.EMailAddress + ";";
                                    break;
                                case AddressTargetTypeConstants.egwBc:
                                    strRawBcc = strRawBcc + objRecipient.EMailAddress + ";";
                                    break;
                            }
                        }
                        try
                        {
                            if (strRawTo != null)
                            {
                                strTo = strRawTo.TrimEnd(';');
                            }

                            if (strRawCc != null)
                            {
                                strCC = strRawCc.TrimEnd(';');
                            }

                            if (strRawBcc != null)
                            {
                                strBCC = strRawBcc.TrimEnd(';');
                            }

                            ObjRdoTaskItem.To = strTo;
                            ObjRdoTaskItem.CC = strCC;
                            ObjRdoTaskItem.BCC = strBCC;
                        }
                        catch (Exception ex)
                        {
                            ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateTaskItem", ex);
                        }
                    }
                }
                catch (Exception ex)
                {
                    ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateTaskItem", ex);
                }



                try
                {
                    Categories CategoriesObj = NovellTaskObj.Categories;
                    foreach (Category CategoryObj in CategoriesObj)
                    {
                        strCategories = strCategories + CategoryObj.Name + ",";
                    }
                    if (strCategories != null)
                    {
                        strCategories = strCategories.Trim(',');
                        ObjRdoTaskItem.Categories = strCategories;
                    }
                }
                catch (Exception ex)
                {
                    ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateTaskItem", ex);
                }

                ExceptionLogger.LogInformation("Task DateTime");
                try
                {
                    // Start and due dates are copied as they are. Complete is set only when the
                    // source task is completed; otherwise the new item keeps its default.
                    ObjRdoTaskItem.StartDate = NovellTaskObj.StartDate;
                    ObjRdoTaskItem.DueDate = NovellTaskObj.DueDate;
                    if (NovellTaskObj.Completed)
                    {
                        ObjRdoTaskItem.Complete = true;
                    }
                    // Sender name, sender address and sensitivity come from the source sender and
                    // the Private flag. A throw here also skips the assignments after it.
                    ObjRdoTaskItem.SenderName = NovellTaskObj.Sender.DisplayName;
                    ObjRdoTaskItem.SenderEmailAddress = NovellTaskObj.Sender.EMailAddress;
                    ObjRdoTaskItem.Sensitivity = Convert.ToInt32(NovellTaskObj.Private);
                }
                catch (Exception ex)
                {
                    ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateTaskItem", ex);
                }

                try
                {
                    switch (NovellTaskObj.Priority)
                    {
                        case MessagePriorityConstants.egwPriorityHigh:
                            ObjRdoTaskItem.Importance = 2;
                            break;
                        case MessagePriorityConstants.egwPriorityStandard:
                            ObjRdoTaskItem.Importance = 1;
                            break;
                        case MessagePriorityConstants.egwPriorityLow:
                            ObjRdoTaskItem.Importance = 0;
                            break;
                    }
                }
                catch (Exception ex)
                {
                    ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateTaskItem", ex);
                }

                try
                {
                    // An unread source task is marked unread, and a read one is marked read with
                    // MarkRead(true).
                    if (!NovellTaskObj.Read)
                    {
                        ObjRdoTaskItem.MarkRead(false);
                        ObjRdoTaskItem.UnRead = true;
                    }
                    else
                    {
                        ObjRdoTaskItem.MarkRead(true);
                    }
                }
                catch (Exception ex)
                {
                    ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateTaskItem", ex);
                }


                //Attachments Mining
                GetAttachmentsNInlineImages(NovellTaskObj.Attachments, ref ObjLstOfAttachments, ref ObjLstOfInlineImages, ref HtmFilePath, ObjRdoTargetFolder.Name); //for inlineImages


                switch (BodyFormat)
                {
                    case "RICHTEXT":
                        ObjRdoTaskItem.RTFBody = NovellTaskObj.BodyText.RTF;
                        break;
                    case "HTML":
                        string HTML_BODY = CreateHTMLBody(ref HtmFilePath, ObjLstOfInlineImages);
                        ObjRdoTaskItem.DownloadPictures = true;
                        ObjRdoTaskItem.HTMLBody = HTML_BODY;
                        if (HTML_BODY == null)
                        {
                            ObjRdoTaskItem.Body = NovellTaskObj.BodyText.PlainText;
                        }

                        // As with appointments, these inline adds have no per-file try, so one
                        // failure sends control to the outer catch and the task is logged as
                        // unmigrated.
                        for (int i = 0; i < ObjLstOfInlineImages.Count; i++)
                        {
                            string fileName = System.IO.Path.GetFileName(ObjLstOfInlineImages[i].ToString());
                            RDOAttachment objAdd = ObjRdoTaskItem.Attachments.Add(ObjLstOfInlineImages[i], 1, 1, "");
                            objAdd.set_Fields(0x3712001F, fileName);
                        }
                        break;
                    case "PLAINTEXT":
                        try
                        {
                            ObjRdoTaskItem.Body = NovellTaskObj.BodyText.PlainText;
                            // Uses the same offset as CreateCalendarItem: a 20-character body puts
                            // the first attachment at position 31.
                            bodylength = NovellTaskObj.BodyText.PlainText.Length + 10;
                        }
                        catch (Exception ex)
                        {
                            ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateTaskItem", ex);
                        }
                        if (ObjLstOfInlineImages != null)
                        {
                            for (int i = 0; i < ObjLstOfInlineImages.Count; i++)
                            {
                                try
                                {
                                    if (ObjLstOfAttachments == null)
                                    {
                                        ObjLstOfAttachments = new ArrayList();
                                    }
                                    ObjLstOfAttachments.Add(ObjLstOfInlineImages[i].ToString());
                                }
                                catch (Exception ex)
                                {
                                    ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateTaskItem", ex);
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }

                if (ObjLstOfAttachments != null)
                {
                    try
                    {
                        for (int i = 0; i < ObjLstOfAttachments.Count; i++)
                        {
                            try
                            {
                                // Positions follow the body-length offset, and each file has its
                                // own try.
                                ObjRdoTaskItem.Attachments.Add(ObjLstOfAttachments[i], 1, (bodylength + i + 1), "");
                            }
                            catch (Exception ex)
                            {
                                ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateTaskItem", ex);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.LogError("CreateCalenderTask", "createTaskItem[objAttachments.Add(Attachment Path)]", ex);
                        ExceptionLogger.LogInformation(" Folder Name     :: " + ObjRdoTargetFolder.Name.ToString());
                        ExceptionLogger.LogInformation(" Subject Name    :: " + NovellTaskObj.Subject.PlainText);
                        ExceptionLogger.LogInformation(" Attachment Body Size(length) :: " + NovellTaskObj.Size);
                    }
                }

                try
                {
                    // Both empty branches skip outgoing or draft tasks bound for "Calendar"
                    // without any log line.
                    if (ObjRdoTargetFolder.Name == "Calendar" && NovellTaskObj.BoxType.ToString() == "egwOutgoing")
                    {
                    }
                    else
                    {
                        if (ObjRdoTargetFolder.Name == "Calendar" && NovellTaskObj.BoxType.ToString() == "egwDraft")
                        {
                        }
                        else
                        {
                            ObjRdoTaskItem.Sent = true;
                            ObjRdoTaskItem.Save();
                            // A task saved into "Checklist" is kept in the PST but left out of
                            // both counters.
                            if (ObjRdoTargetFolder.Name.ToString() != "Checklist")
                            {
                                m_iTaskCnt++;
                                m_iMigrationFolderItemCnt++;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ExceptionLogger.LogError("CreateExchangeMaibox::", "CreateTaskItem", ex);
                    // Logged in the CSV with the sender's e-mail address in the address column,
                    // where the other methods put the display name.
                    UpdateMigrationLogFile(ObjRdoTargetFolder.Name, NovellTaskObj.Subject.PlainText, NovellTaskObj.Sender.EMailAddress, NovellTaskObj.DeliveredDate.ToString(), ++m_iUnMigretedTaskCnt, "CreateTaskItem() : " + ex.Message);
                }

            }
            catch (Exception ex)
            {
                // Any unwrapped failure records the task with its DeliveredDate in the unmigrated
                // CSV.
                UpdateMigrationLogFile(ObjRdoTargetFolder.Name, NovellTaskObj.Subject.PlainText, NovellTaskObj.Sender.EMailAddress, NovellTaskObj.DeliveredDate.ToString(), ++m_iUnMigretedTaskCnt, "CreateTaskItem() : " + ex.Message);
                ExceptionLogger.LogError("CreateExchangeMailbox", "CreateTaskItem", ex);

            }
            finally
            {
                // Releases the task and items-collection COM wrappers after each call.
                if (ObjRdoTaskItem != null)
                {
                    if (System.Runtime.InteropServices.Marshal.IsComObject(ObjRdoTaskItem)) System.Runtime.InteropServices.Marshal.ReleaseComObject(ObjRdoTaskItem);
                    if (ObjRdoTaskItem != null)
                    {
                        ObjRdoTaskItem = null;
                    }
                }
                if (ObjRdoApptItems != null)
                {
                    if (System.Runtime.InteropServices.Marshal.IsComObject(ObjRdoApptItems)) System.Runtime.InteropServices.Marshal.ReleaseComObject(ObjRdoApptItems);
                    if (ObjRdoApptItems != null)
                    {
                        ObjRdoApptItems = null;
                    }

                }
            }
        }
        /// <summary>
        /// Splits a comma-separated string and adds each piece to the session's category list with
        /// no color and no shortcut key. Pieces are not trimmed, so "Work, Travel" adds "Work" and
        /// " Travel". Any exception ends the loop with nothing logged.
        /// </summary>
        private void addCategories(string NovellCategories)
        {
            try
            {
                string[] strArrayCategories1 = NovellCategories.Split(new char[] { ',' });

                RDOCategories rdocategories = ObjRdoSession.Categories;
                foreach (string category1 in strArrayCategories1)
                {
                    rdocategories.Add(category1, rdoCategoryColor.olCategoryColorNone,
                        rdoCategoryShortcutKey.olCategoryShortcutKeyNone);
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Creates one journal entry from a document version. It sets the subject, creator,
        /// creation date and a type label from the file extension, then copies the document out
        /// under AttachmentPath and attaches that copy. The entry is saved and counted only when
        /// the document creator's display name equals the display name of the proxy account's
        /// mailbox owner; otherwise it is discarded without any log line.
        /// </summary>
        public void CreateJournalItem(DocumentVersion2 NovellDocumentObj, Account2 GWProxyAccountObj)
        {
            RDOJournalItem ObjOutlookJournal = null;

            try
            {
                ObjOutlookJournal = (RDOJournalItem)ObjRdoTargetFolder.Items.Add((int)DefaultItemType.Journal);

                ObjOutlookJournal.Subject = NovellDocumentObj.Document.Subject;
                ObjOutlookJournal.SenderEmailAddress = NovellDocumentObj.Creator.EMailAddress;
                ObjOutlookJournal.SenderName = NovellDocumentObj.Creator.DisplayName;
                ObjOutlookJournal.SentOn = NovellDocumentObj.CreationDate;

                // Extensions are matched exactly and in lower case. Any other extension leaves
                // Type unset.
                switch (NovellDocumentObj.OriginalFileType)
                {
                    case "doc":
                        ObjOutlookJournal.Type = "Microsoft word Document";
                        break;
                    case "xls":
                        ObjOutlookJournal.Type = "Microsoft Excel worksheet";
                        break;
                    case "pot":
                        ObjOutlookJournal.Type = "Microsoft power point presention";
                        break;
                    case "pub":
                        ObjOutlookJournal.Type = "Microsoft office publisher Document";
                        break;
                    case "txt":
                        ObjOutlookJournal.Type = "text Document";
                        break;
                    case "rar":
                        ObjOutlookJournal.Type = "winRAR Archive";
                        break;
                    case "nkfn":
                        ObjOutlookJournal.Type = "Kernal Document";
                        break;
                    case "mdb":
                        ObjOutlookJournal.Type = "Microsoft office Access Application";
                        break;

                }

                // The copy is named "<version>_<random>.<extension>", so version 3 of a "doc"
                // gives "3_<random>.doc". GetFileName below keeps only the last path segment of
                // that name.
                string strNewFileName = NovellDocumentObj.VersionNumber.ToString() + "_" + ObjRandom.Next().ToString() + "." + NovellDocumentObj.OriginalFileType;

                string strNewFile = System.IO.Path.Combine(AttachmentPath, System.IO.Path.GetFileName(strNewFileName));

                // The document is written to disk first because the attachment is added from that
                // path. The copy stays until ReleaseResources deletes the scratch folder.
                NovellDocumentObj.CopyOut(strNewFile);
                ObjOutlookJournal.Attachments.Add(strNewFile, 1, 1, "");

                // The two display names are compared with ordinal, case-sensitive string equality.
                if (NovellDocumentObj.Creator.DisplayName.ToString() == GWProxyAccountObj.MailBox.Owner.DisplayName.ToString())
                {
                    ObjOutlookJournal.Save();
                    m_iJournalDocCnt++;
                    m_iMigrationFolderItemCnt++;
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogError("CreateExchangeMailbox", "CreateJournalItem", ex);
            }
        }
        /// <summary>
        /// Finishes a run and must come last. It saves the store and deletes the scratch folder
        /// with all extracted files. Then, in the finally block, it closes both reports, logs the
        /// session off and forces a garbage collection. The finally block runs even when saving or
        /// deleting fails. Because m_objCsvReport is static, closing it also closes the report for
        /// any other instance still using it.
        /// </summary>
        public void ReleaseResources()
        {
            try
            {
                if (ObjRdoPstStore != null)
                    ObjRdoPstStore.Save();

                // Directory.Exists returns false for a null path, so the delete is skipped when
                // CreateTempFolders failed.
                if (System.IO.Directory.Exists(PathToDelete))
                {
                    System.IO.Directory.Delete(PathToDelete, true);
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogError("CreateExchangeMailbox", "ReleaseMethod", ex);
            }
            finally
            {
                if (m_objCsvWriter != null)
                    m_objCsvWriter.Close();
                if (m_objCsvReport != null)
                    m_objCsvReport.Close();
                // Logoff happens after both writers are closed and before the forced collection,
                // whether or not the save and delete above succeeded.
                ObjRdoSession.Logoff();
                ExceptionLogger.LogInformation("GC Collect Call........");
                GC.Collect();
                ExceptionLogger.LogInformation("after GC Called....... ");
                ExceptionLogger.LogInformation("Migration Completed at" + System.DateTime.Now);
            }
        }
        /// <summary>
        /// Opens the attachment report
        /// "&lt;PstName&gt;_Unmigrated_Attachment_Report_&lt;day&gt;-&lt;month&gt;-&lt;year&gt;_&lt;hour&gt;-&lt;minute&gt;-&lt;second&gt;.csv"
        /// in the given folder. The parts are not zero-padded: day 5, month 3 at 9:07:03 gives
        /// "..._5-3-&lt;year&gt;_9-7-3.csv".
        /// </summary>
        private void CreateMigrationReport(string p_PathToSave)
        {
            try
            {
                string FilePath = null;

                //rename file with time and date.
                string strFileName = PstName + "_Unmigrated_Attachment_Report_" + System.DateTime.Now.Day.ToString() + "-" + System.DateTime.Now.Month.ToString() + "-" + System.DateTime.Now.Year.ToString() + "_" + System.DateTime.Now.Hour.ToString() + "-" + System.DateTime.Now.Minute.ToString() + "-" + System.DateTime.Now.Second.ToString();
                FilePath = System.IO.Path.Combine(p_PathToSave, strFileName + ".csv");

                // Opened for appending: if a file of that name already exists, the header below is
                // added after its rows.
                m_objCsvReport = new StreamWriter(FilePath, true);
                // The five columns match the five fields AddFolderReport writes.
                m_objCsvReport.WriteLine("Folder Name, Subject,EmailAddress,Attachment Name,Reason");
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogError("CreateExchangeMailbox", "CreateMigrationReport", ex);
            }
        }

        /// <summary>
        /// Writes one row for each attachment that could not be extracted, passing each field
        /// through CsvField. If no report is open, the null writer throws and only the error log
        /// notes it.
        /// </summary>
        public void AddFolderReport(string FolderName, string P_Subject, string P_EmailAddress, string P_strAttachName, string P_strAttachReason)
        {
            try
            {
                m_objCsvReport.WriteLine(CsvField(FolderName) + "," + CsvField(P_Subject) + "," + CsvField(P_EmailAddress)
                                         + "," + CsvField(P_strAttachName) + "," + CsvField(P_strAttachReason));
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogError("CreateExchangeMailbox", "AddFolderReport", ex);
            }
        }
        /// <summary>
        /// Opens the unmigrated-item report. Its name follows the same unpadded date pattern as the
        /// attachment report, except that no underscore separates "Report" from the day.
        /// </summary>
        private void CreateMigrationLogFile(string p_PathToSave)
        {
            try
            {
                string strFilePath = null;

                //rename file with time and date.
                string strFileName = PstName + "_UnMigrested_Mail_Report" + System.DateTime.Now.Day.ToString() + "-" + System.DateTime.Now.Month.ToString() + "-" + System.DateTime.Now.Year.ToString() + "_" + System.DateTime.Now.Hour.ToString() + "-" + System.DateTime.Now.Minute.ToString() + "-" + System.DateTime.Now.Second.ToString();
                strFilePath = System.IO.Path.Combine(p_PathToSave, strFileName + ".csv");

                m_objCsvWriter = new StreamWriter(strFilePath, true);
                // The six columns match UpdateMigrationLogFile. The count column holds the running
                // unmigrated count for the item's kind.
                m_objCsvWriter.WriteLine("Folder Name, Subject, Sender EmailAddress,Date,Umigreted Mail Count,Reason");
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogError("CreateExchangeMailbox", "CreateMigrationLogFile", ex);
            }
        }
        /// <summary>
        /// Writes one row for an item that was not saved into the PST. Count is written as a bare
        /// integer, and each text field goes through CsvField.
        /// </summary>
        private void UpdateMigrationLogFile(string FolderName, string Subject, string EmailAddress, string Date, int Count, string Reason)
        {
            try
            {
                m_objCsvWriter.WriteLine(CsvField(FolderName) + "," + CsvField(Subject) + "," + CsvField(EmailAddress)
                                         + "," + CsvField(Date) + "," + Count + "," + CsvField(Reason));
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogError("CreateExchangeMailbox", "UpdateMigrationLogFile", ex);
            }
        }
        /// <summary>
        /// Quotes a report field that holds a comma, a quote or a line break
        /// </summary>
        private static string CsvField(string Value)
        {
            // Commas, quotes and line breaks would otherwise split the row or the field, so He
            // said "hi", ok is written as "He said ""hi"", ok". Null and plain values are returned
            // unchanged, and a null then prints as an empty field.
            if (Value != null && Value.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) != -1)
            {
                return "\"" + Value.Replace("\"", "\"\"") + "\"";
            }
            return Value;
        }
    }
}
