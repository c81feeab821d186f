/*****************************************************************
 * Stand-in for the Novell GroupWise Object API (GroupwareTypeLibrary),
 * which can't be had here: the login and the accounts. A post office
 * is an XML file, named by the login's command line, read with
 * System.Xml.Linq:
 *
 * <PostOffice>
 *   <User ID="" Password="" DisplayName="" EMailAddress="">
 *     <Field Name="User ID" Value=""/>            fields of the user's address book entry
 *     <Folder Name="" ObjType="" FolderID="">     FolderID defaults to the folder's path
 *       <Message ClassName="" DeliveredDate="" BoxType="" Priority="" Opened="" ...>
 *         <Subject/> <BodyText RTF=""/> <Sender DisplayName="" EMailAddress=""/>
 *         <Recipient TargetType="" EMailAddress=""/> <Category Name=""/>
 *         <Attachment fileName="" DisplayName="" Base64="">content</Attachment>
 *       </Message>
 *       <Folder .../>
 *     </Folder>
 *     <AddressBook Name="" ObjType="" Subtype="">
 *       <Entry ObjType="" DisplayName="" EMailAddress="">
 *         <Field/> <EMailAddress>more</EMailAddress> <Category/> <Member DisplayName="" EMailAddress=""/>
 *       </Entry>
 *     </AddressBook>
 *     <Trash> <Message .../> </Trash>
 *   </User>
 *   <AddressBook ObjType="egwGroupAddressBook" ...>   the system book: an entry for each user, then its own
 *   <DocumentLibrary>
 *     <Document Subject="" CreatorID="">
 *       <Version VersionNumber="" CreationDate="" OriginalFileType="" CreatorID="">content</Version>
 *     </Document>
 *   </DocumentLibrary>
 * </PostOffice>
 *
 * A user's address books are the ones under the post office and
 * under the user, in the file's order. Attributes are read into the
 * properties of the same name.
 *****************************************************************/
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml.Linq;

namespace GroupwareTypeLibrary
{
    public interface Application3
    {
        Account2 MultiLogin(string UserId, string CommandLine, string Password, LoginConstants WhenToPrompt, object Reserved);
    }

    public class Application3Class : Application3
    {
        /// <summary>
        /// Logs in to the post office file that the command line names; no prompt can be shown,
        /// so a null password logs in only a user who has none
        /// </summary>
        public Account2 MultiLogin(string UserId, string CommandLine, string Password, LoginConstants WhenToPrompt, object Reserved)
        {
            PostOffice objPostOffice = new PostOffice(XDocument.Load(CommandLine));
            XElement objUser = objPostOffice.FindUser(UserId);
            if ((Password ?? "") != ((string)objUser.Attribute("Password") ?? ""))
            {
                throw new COMException("Login of " + UserId + " refused: wrong password");
            }
            return objPostOffice.OpenAccount(objUser);
        }
    }

    public class Account2
    {
        internal PostOffice PostOffice;

        public Address Owner { get; set; }
        public Folder6 RootFolder { get; set; }
        public AddressBooks2 AddressBooks { get; } = new AddressBooks2();
        public Trash Trash { get; } = new Trash();
        public DocumentLibrary DefaultDocumentLibrary { get; set; }

        public Folder6 MailBox
        {
            get { return RootFolder; }
        }

        /// <summary>
        /// Returns the account of another user of the same post office
        /// </summary>
        public Account2 Proxy(string UserId)
        {
            return PostOffice.OpenAccount(PostOffice.FindUser(UserId));
        }
    }

    /// <summary>
    /// Reads a post office file into the objects of the API
    /// </summary>
    internal class PostOffice
    {
        private readonly XElement m_objRoot;

        internal PostOffice(XDocument PostOfficeFile)
        {
            m_objRoot = PostOfficeFile.Root;
        }

        internal XElement FindUser(string UserId)
        {
            XElement objUser = m_objRoot.Elements("User").FirstOrDefault(u => string.Equals((string)u.Attribute("ID"), UserId, StringComparison.OrdinalIgnoreCase));
            if (objUser == null)
            {
                throw new COMException("No user " + UserId + " in the post office");
            }
            return objUser;
        }

        internal Account2 OpenAccount(XElement User)
        {
            Account2 objAccount = new Account2 { PostOffice = this, Owner = Fill(new Address(), User) };
            objAccount.RootFolder = ReadFolder(User, new Folder6 { Name = objAccount.Owner.DisplayName, FolderID = (string)User.Attribute("ID") }, objAccount.Owner);
            foreach (XElement objBook in m_objRoot.Descendants("AddressBook").Where(b => b.Parent == m_objRoot || b.Parent == User))
            {
                objAccount.AddressBooks.List.Add(ReadAddressBook(objBook));
            }
            foreach (XElement objMessage in User.Elements("Trash").Elements("Message"))
            {
                objAccount.Trash.TrashEntries.List.Add(new TrashEntry { Message = ReadMessage(objMessage) });
            }
            XElement objLibrary = m_objRoot.Element("DocumentLibrary");
            if (objLibrary != null)
            {
                objAccount.DefaultDocumentLibrary = new DocumentLibrary();
                foreach (XElement objDocument in objLibrary.Elements("Document"))
                {
                    objAccount.DefaultDocumentLibrary.Documents.List.Add(ReadDocument(objDocument));
                }
            }
            return objAccount;
        }

        private Folder6 ReadFolder(XElement Element, Folder6 Folder, Address Owner)
        {
            Folder.Owner = Owner;
            foreach (XElement objMessage in Element.Elements("Message"))
            {
                Folder.Messages.List.Add(ReadMessage(objMessage));
            }
            foreach (XElement objSubFolder in Element.Elements("Folder"))
            {
                Folder6 objFolder = Fill(new Folder6(), objSubFolder);
                objFolder.FolderID = objFolder.FolderID ?? Folder.FolderID + "/" + objFolder.Name;
                Folder.Folders.List.Add(ReadFolder(objSubFolder, objFolder, Owner));
            }
            return Folder;
        }

        private static Message ReadMessage(XElement Element)
        {
            string strClassName = ((string)Element.Attribute("ClassName") ?? "").ToUpperInvariant();
            Message objMessage;
            if (strClassName.StartsWith("GW.MESSAGE.APPOINTMENT"))
            {
                objMessage = new Appointment7();
            }
            else if (strClassName.StartsWith("GW.MESSAGE.TASK"))
            {
                objMessage = new Task6();
            }
            else if (strClassName.StartsWith("GW.MESSAGE.NOTE"))
            {
                objMessage = new Note2();
            }
            else
            {
                objMessage = new Mail6();
            }
            Fill(objMessage, Element);
            objMessage.Subject = ReadText(Element.Element("Subject"));
            objMessage.BodyText = ReadText(Element.Element("BodyText"));
            objMessage.Sender = Fill(new Address(), Element.Element("Sender"));
            objMessage.Recipients.List.AddRange(Element.Elements("Recipient").Select(r => Fill(new Recipient(), r)));
            objMessage.Categories.List.AddRange(Element.Elements("Category").Select(c => Fill(new Category(), c)));
            objMessage.Attachments.List.AddRange(Element.Elements("Attachment").Select(a => Fill(new Attachment2 { Message = objMessage, Content = ReadContent(a) }, a)));
            return objMessage;
        }

        private static FormattedText ReadText(XElement Element)
        {
            return new FormattedText { PlainText = Element == null ? "" : Element.Value, RTF = (string)Element?.Attribute("RTF") };
        }

        private static byte[] ReadContent(XElement Element)
        {
            return (bool?)Element.Attribute("Base64") == true ? Convert.FromBase64String(Element.Value) : Encoding.UTF8.GetBytes(Element.Value);
        }

        private AddressBook2 ReadAddressBook(XElement Element)
        {
            AddressBook2 objBook = Fill(new AddressBook2(), Element);
            if (objBook.ObjType == AddressBookTypeConstants.egwGroupAddressBook)
            {
                objBook.AddressBookEntries.List.AddRange(m_objRoot.Elements("User").Select(ReadEntry));
            }
            objBook.AddressBookEntries.List.AddRange(Element.Elements("Entry").Select(ReadEntry));
            return objBook;
        }

        private static AddressBookEntry4 ReadEntry(XElement Element)
        {
            AddressBookEntry4 objEntry = Fill(new AddressBookEntry4(), Element);
            objEntry.Fields.List.AddRange(Element.Elements("Field").Select(f => Fill(new Field(), f)));
            objEntry.EMailAddresses.List.AddRange(new[] { objEntry.EMailAddress }.Concat(Element.Elements("EMailAddress").Select(e => e.Value)).Where(e => e != null).Select(e => new EMailAddress { MailAddress = e }));
            objEntry.Categories.List.AddRange(Element.Elements("Category").Select(c => Fill(new Category(), c)));
            objEntry.Members.List.AddRange(Element.Elements("Member").Select(m => Fill(new GroupMember(), m)));
            return objEntry;
        }

        private Document2 ReadDocument(XElement Element)
        {
            Document2 objDocument = Fill(new Document2 { Creator = Fill(new Address(), FindUser((string)Element.Attribute("CreatorID"))) }, Element);
            foreach (XElement objVersion in Element.Elements("Version"))
            {
                objDocument.DocumentVersions.List.Add(Fill(new DocumentVersion2 { Document = objDocument, Content = ReadContent(objVersion), Creator = Fill(new Address(), FindUser((string)objVersion.Attribute("CreatorID"))) }, objVersion));
            }
            return objDocument;
        }

        /// <summary>
        /// Sets each property of the object from the element's attribute of the same name
        /// </summary>
        private static T Fill<T>(T Target, XElement Element)
        {
            foreach (XAttribute objAttribute in Element?.Attributes() ?? Enumerable.Empty<XAttribute>())
            {
                PropertyInfo objProperty = Target.GetType().GetProperty(objAttribute.Name.LocalName);
                if (objProperty != null && objProperty.CanWrite)
                {
                    Type objType = objProperty.PropertyType;
                    objProperty.SetValue(Target, objType.IsEnum ? Enum.Parse(objType, objAttribute.Value) : Convert.ChangeType(objAttribute.Value, objType, CultureInfo.InvariantCulture));
                }
            }
            return Target;
        }
    }
}
