/*****************************************************************
 * Stand-in for the Novell GroupWise Object API (GroupwareTypeLibrary),
 * which can't be had here: the folders, messages, address books,
 * trash and documents that NovellMailbox and CreateExchangeMaibox
 * walk, as PostOffice reads them from a post office file.
 *****************************************************************/
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GroupwareTypeLibrary
{
    #region Collections

    /// <summary>
    /// A GroupWise collection: Item counts from 1, foreach walks every object
    /// </summary>
    public class GroupWiseCollection<T> : IEnumerable
    {
        internal List<T> List = new List<T>();

        public int Count
        {
            get { return List.Count; }
        }

        public T Item(int Index)
        {
            return List[Index - 1];
        }

        public IEnumerator GetEnumerator()
        {
            return List.GetEnumerator();
        }
    }

    public class AddressBooks2 : GroupWiseCollection<AddressBook2> { }

    public class AddressBookEntries : GroupWiseCollection<AddressBookEntry4> { }

    public class AddressBookEntries2 : AddressBookEntries { }

    public class Attachments : GroupWiseCollection<Attachment2> { }

    public class Categories : GroupWiseCollection<Category> { }

    public class GroupMembers : GroupWiseCollection<GroupMember> { }

    public class TrashEntries2 : GroupWiseCollection<TrashEntry> { }

    public class Fields : GroupWiseCollection<Field>
    {
        /// <summary>
        /// Returns the field of that name; throws for a field the entry lacks
        /// </summary>
        public Field Item(string Name, FieldTypeConstants FieldType)
        {
            // FieldType is ignored here and the first field with that name is returned, whereas
            // the GroupWise Fields collection picks a field by both name and type.
            Field objField = List.FirstOrDefault(f => f.Name == Name);
            if (objField == null)
            {
                throw new ArgumentException("The entry has no field " + Name);
            }
            return objField;
        }
    }

    #endregion

    #region Folders and messages

    public class Folder6
    {
        public string Name { get; set; }
        public string FolderID { get; set; }
        public FolderTypeConstants ObjType { get; set; }
        public Address Owner { get; set; }
        public GroupWiseCollection<Folder6> Folders { get; } = new GroupWiseCollection<Folder6>();
        public GroupWiseCollection<Message> Messages { get; } = new GroupWiseCollection<Message>();
    }

    public class Message
    {
        public string ClassName { get; set; } = "GW.MESSAGE.MAIL";
        public FormattedText Subject { get; set; }
        public FormattedText BodyText { get; set; }
        public Address Sender { get; set; }
        public GroupWiseCollection<Recipient> Recipients { get; } = new GroupWiseCollection<Recipient>();
        public DateTime DeliveredDate { get; set; }
        public MessageBoxTypeConstants BoxType { get; set; }
        public MessagePriorityConstants Priority { get; set; } = MessagePriorityConstants.egwPriorityStandard;
        public bool Opened { get; set; }
        public bool Read { get; set; }
        public bool Private { get; set; }
        public int Size { get; set; }
        public Categories Categories { get; } = new Categories();
        public Attachments Attachments { get; } = new Attachments();
    }

    public class Message3 : Message { }

    public class Mail6 : Message3 { }

    public class Appointment7 : Mail6
    {
        public string Place { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public DateTime DelayedDeliveryDate { get; set; }
        public bool AllDay { get; set; }
        public TimeBlockConstants BusyType { get; set; }
        public bool AlarmSet { get; set; }
        public DateTime AlarmTime { get; set; }
        public int AlarmReminderMinutes { get; set; }
    }

    public class Task6 : Mail6
    {
        public DateTime StartDate { get; set; }
        public DateTime DueDate { get; set; }
        public bool Completed { get; set; }
    }

    public class Note2 : Mail6
    {
        public DateTime StartDate { get; set; }
    }

    public class FormattedText
    {
        public string PlainText { get; set; }
        public string RTF { get; set; }
    }

    public class Address
    {
        public string DisplayName { get; set; }
        public string EMailAddress { get; set; }
    }

    public class Recipient : Address
    {
        public AddressTargetTypeConstants TargetType { get; set; }
    }

    public class Category
    {
        public string Name { get; set; }
    }

    public class Attachment2
    {
        internal byte[] Content;

        public string fileName { get; set; }
        public string DisplayName { get; set; }
        public Message Message { get; set; }

        /// <summary>
        /// Writes the attachment's content to the path
        /// </summary>
        public void Save(string Path)
        {
            File.WriteAllBytes(Path, Content);
        }
    }

    public class Trash
    {
        public TrashEntries2 TrashEntries { get; } = new TrashEntries2();
    }

    public class TrashEntry
    {
        public Message Message { get; set; }
    }

    #endregion

    #region Address books

    public class AddressBook2
    {
        public string Name { get; set; }
        public AddressBookTypeConstants ObjType { get; set; }
        public AddressBookSubtypeConstants Subtype { get; set; }
        public AddressBookEntries AddressBookEntries { get; } = new AddressBookEntries2();
    }

    public class AddressBookEntry2 : Address
    {
        public AddressTypeConstants ObjType { get; set; }
        public Fields Fields { get; } = new Fields();
    }

    public class AddressBookEntry4 : AddressBookEntry2
    {
        public GroupWiseCollection<EMailAddress> EMailAddresses { get; } = new GroupWiseCollection<EMailAddress>();
        public Categories Categories { get; } = new Categories();
        public GroupMembers Members { get; } = new GroupMembers();
    }

    public class Field
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }

    public class EMailAddress
    {
        public string MailAddress { get; set; }
    }

    public class GroupMember : Address { }

    #endregion

    #region Documents

    public class DocumentLibrary
    {
        public GroupWiseCollection<Document2> Documents { get; } = new GroupWiseCollection<Document2>();
    }

    public class Document2
    {
        public string Subject { get; set; }
        public Address Creator { get; set; }
        public GroupWiseCollection<DocumentVersion2> DocumentVersions { get; } = new GroupWiseCollection<DocumentVersion2>();
    }

    public class DocumentVersion2
    {
        internal byte[] Content;

        public Document2 Document { get; set; }
        public int VersionNumber { get; set; }
        public DateTime CreationDate { get; set; }
        public string OriginalFileType { get; set; }
        public Address Creator { get; set; }

        /// <summary>
        /// Writes the version's content to the path
        /// </summary>
        public void CopyOut(string Path)
        {
            File.WriteAllBytes(Path, Content);
        }
    }

    #endregion
}
