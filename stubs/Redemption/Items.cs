/*****************************************************************
 * Stand-in for Outlook Redemption (RDO over MAPI), which can't be
 * had here: the items of a folder. Each item keeps every property
 * that is set on it, its recipients, members and attachments as
 * XML, which Save puts into its folder of the store; the .pst and
 * .msg files written are not Outlook's formats.
 *****************************************************************/
using System;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml.Linq;

namespace Redemption
{
    public enum rdoSaveAsType
    {
        olMSG = 3
    }

    public enum rdoBusyStatus
    {
        olFree,
        olTentative,
        olBusy,
        olOutOfOffice
    }

    public enum rdoAddressType
    {
        SMTP
    }

    public class RDOItems
    {
        private readonly RDOFolder m_objFolder;

        internal RDOItems(RDOFolder Folder)
        {
            m_objFolder = Folder;
        }

        /// <summary>
        /// Creates an item of the kind that the number (0 mail, 1 appointment, 2 contact, 3 task,
        /// 4 journal, 5 note) or the message class names
        /// </summary>
        public RDOMail Add(object Type)
        {
            // A number indexes the six classes listed, so only 0 to 5 work; 6 and 7, which
            // Redemption takes as a post item and a distribution list, fall outside the array and
            // throw here.
            string strMessageClass = Type as string ?? new[] { "IPM.Note", "IPM.Appointment", "IPM.Contact", "IPM.Task", "IPM.Activity", "IPM.StickyNote" }[(int)Type];
            RDOMail objItem;
            switch (strMessageClass)
            {
                case "IPM.Appointment": objItem = new RDOAppointmentItem(); break;
                case "IPM.Contact": objItem = new RDOContactItem(); break;
                case "IPM.Task": objItem = new RDOTaskItem(); break;
                case "IPM.Activity": objItem = new RDOJournalItem(); break;
                case "IPM.StickyNote": objItem = new RDONoteItem(); break;
                case "IPM.DistList": objItem = new RDODistListItem(); break;
                default: objItem = new RDOMail(); break;
            }
            objItem.Parent = m_objFolder;
            objItem.Element = new XElement("Item", new XAttribute("MessageClass", strMessageClass), new XAttribute("EntryID", Guid.NewGuid().ToString("N")));
            return objItem;
        }
    }

    public class RDOMail
    {
        internal XElement Element;

        public RDOFolder Parent { get; internal set; }

        protected T Get<T>([CallerMemberName] string Name = null)
        {
            string strValue = (string)Element.Element(Name);
            if (strValue == null)
            {
                return default(T);
            }
            return (T)(typeof(T).IsEnum ? Enum.Parse(typeof(T), strValue) : Convert.ChangeType(strValue, typeof(T), CultureInfo.InvariantCulture));
        }

        protected void Set(object Value, [CallerMemberName] string Name = null)
        {
            Element.SetElementValue(Name, Value);
        }

        public string Subject { get { return Get<string>(); } set { Set(value); } }
        public string Body { get { return Get<string>(); } set { Set(value); } }
        public string HTMLBody { get { return Get<string>(); } set { Set(value); } }
        public string RTFBody { get { return Get<string>(); } set { Set(value); } }
        public bool DownloadPictures { get { return Get<bool>(); } set { Set(value); } }
        public string To { get { return Get<string>(); } set { Set(value); } }
        public string CC { get { return Get<string>(); } set { Set(value); } }
        public string BCC { get { return Get<string>(); } set { Set(value); } }
        public string SenderName { get { return Get<string>(); } set { Set(value); } }
        public string SenderEmailAddress { get { return Get<string>(); } set { Set(value); } }
        public string SentOnBehalfOfName { get { return Get<string>(); } set { Set(value); } }
        public string ReceivedByName { get { return Get<string>(); } set { Set(value); } }
        public DateTime SentOn { get { return Get<DateTime>(); } set { Set(value); } }
        public DateTime ReceivedTime { get { return Get<DateTime>(); } set { Set(value); } }
        public DateTime DeferredDeliveryTime { get { return Get<DateTime>(); } set { Set(value); } }
        public int Importance { get { return Get<int>(); } set { Set(value); } }
        public int Sensitivity { get { return Get<int>(); } set { Set(value); } }
        public bool UnRead { get { return Get<bool>(); } set { Set(value); } }
        public bool Sent { get { return Get<bool>(); } set { Set(value); } }
        public string Categories { get { return Get<string>(); } set { Set(value); } }

        public RDORecipients Recipients
        {
            get { return new RDORecipients(Element); }
        }

        public RDOAttachments Attachments
        {
            get { return new RDOAttachments(Element); }
        }

        /// <summary>
        /// Marks the item read; SuppressReceipt leaves out the read receipt, which a store has none of
        /// </summary>
        public void MarkRead(bool SuppressReceipt)
        {
            UnRead = false;
        }

        /// <summary>
        /// Puts the item into its folder of the store
        /// </summary>
        public void Save()
        {
            // Only the first call attaches the item to its folder's XML, and the .pst file changes
            // only when RDOPstStore.Save writes the whole store, whereas Redemption's Save commits
            // the item to the store at once.
            if (Element.Parent == null)
            {
                Parent.Element.Add(Element);
            }
        }

        /// <summary>
        /// Writes the one item to the path, in the store's format
        /// </summary>
        public void SaveAs(string Path, rdoSaveAsType Type)
        {
            // Type is not read, so every call writes the same XML, whereas Redemption picks the
            // output format by Type.
            new XDocument(new XElement(Element)).Save(Path);
        }
    }

    public class RDOAppointmentItem : RDOMail
    {
        public string Location { get { return Get<string>(); } set { Set(value); } }
        public DateTime Start { get { return Get<DateTime>(); } set { Set(value); } }
        public DateTime End { get { return Get<DateTime>(); } set { Set(value); } }
        public bool AllDayEvent { get { return Get<bool>(); } set { Set(value); } }
        public rdoBusyStatus BusyStatus { get { return Get<rdoBusyStatus>(); } set { Set(value); } }
        public bool ReminderSet { get { return Get<bool>(); } set { Set(value); } }
        public DateTime ReminderTime { get { return Get<DateTime>(); } set { Set(value); } }
        public int ReminderMinutesBeforeStart { get { return Get<int>(); } set { Set(value); } }
    }

    public class RDOTaskItem : RDOMail
    {
        public DateTime StartDate { get { return Get<DateTime>(); } set { Set(value); } }
        public DateTime DueDate { get { return Get<DateTime>(); } set { Set(value); } }
        public bool Complete { get { return Get<bool>(); } set { Set(value); } }
    }

    public class RDOJournalItem : RDOMail
    {
        public string Type { get { return Get<string>(); } set { Set(value); } }
    }

    public class RDONoteItem : RDOMail { }

    public class RDODistListItem : RDOMail
    {
        public string DLName { get { return Get<string>(); } set { Set(value); } }

        public void AddMemberEx(string Name, string Address, string AddressType)
        {
            Element.Add(new XElement("Member", new XAttribute("Name", Name ?? ""), new XAttribute("Address", Address ?? ""), new XAttribute("AddressType", AddressType)));
        }
    }

    public class RDOContactItem : RDOMail
    {
        public string Email1Address { get { return Get<string>(); } set { Set(value); } }
        public string Email2Address { get { return Get<string>(); } set { Set(value); } }
        public string Email3Address { get { return Get<string>(); } set { Set(value); } }
        public string FileAs { get { return Get<string>(); } set { Set(value); } }
        public string FirstName { get { return Get<string>(); } set { Set(value); } }
        public string MiddleName { get { return Get<string>(); } set { Set(value); } }
        public string LastName { get { return Get<string>(); } set { Set(value); } }
        public string Suffix { get { return Get<string>(); } set { Set(value); } }
        public string Initials { get { return Get<string>(); } set { Set(value); } }
        public string NickName { get { return Get<string>(); } set { Set(value); } }
        public string CompanyName { get { return Get<string>(); } set { Set(value); } }
        public string JobTitle { get { return Get<string>(); } set { Set(value); } }
        public string Department { get { return Get<string>(); } set { Set(value); } }
        public string OfficeLocation { get { return Get<string>(); } set { Set(value); } }
        public string Profession { get { return Get<string>(); } set { Set(value); } }
        public string ManagerName { get { return Get<string>(); } set { Set(value); } }
        public string AssistantName { get { return Get<string>(); } set { Set(value); } }
        public string AssistantTelephoneNumber { get { return Get<string>(); } set { Set(value); } }
        public string BusinessTelephoneNumber { get { return Get<string>(); } set { Set(value); } }
        public string HomeTelephoneNumber { get { return Get<string>(); } set { Set(value); } }
        public string OtherTelephoneNumber { get { return Get<string>(); } set { Set(value); } }
        public string MobileTelephoneNumber { get { return Get<string>(); } set { Set(value); } }
        public string CallbackTelephoneNumber { get { return Get<string>(); } set { Set(value); } }
        public string RadioTelephoneNumber { get { return Get<string>(); } set { Set(value); } }
        public string CarTelephoneNumber { get { return Get<string>(); } set { Set(value); } }
        public string CompanyMainTelephoneNumber { get { return Get<string>(); } set { Set(value); } }
        public string TTYTDDTelephoneNumber { get { return Get<string>(); } set { Set(value); } }
        public string PagerNumber { get { return Get<string>(); } set { Set(value); } }
        public string TelexNumber { get { return Get<string>(); } set { Set(value); } }
        public string ISDNNumber { get { return Get<string>(); } set { Set(value); } }
        public string BusinessFaxNumber { get { return Get<string>(); } set { Set(value); } }
        public string HomeFaxNumber { get { return Get<string>(); } set { Set(value); } }
        public string OtherFaxNumber { get { return Get<string>(); } set { Set(value); } }
        public string BusinessAddress { get { return Get<string>(); } set { Set(value); } }
        public string BusinessAddressCity { get { return Get<string>(); } set { Set(value); } }
        public string BusinessAddressState { get { return Get<string>(); } set { Set(value); } }
        public string BusinessAddressPostalCode { get { return Get<string>(); } set { Set(value); } }
        public string BusinessAddressCountry { get { return Get<string>(); } set { Set(value); } }
        public string HomeAddress { get { return Get<string>(); } set { Set(value); } }
        public string HomeAddressCity { get { return Get<string>(); } set { Set(value); } }
        public string HomeAddressState { get { return Get<string>(); } set { Set(value); } }
        public string HomeAddressPostalCode { get { return Get<string>(); } set { Set(value); } }
        public string HomeAddressCountry { get { return Get<string>(); } set { Set(value); } }
        public string OtherAddress { get { return Get<string>(); } set { Set(value); } }
        public string OtherAddressCity { get { return Get<string>(); } set { Set(value); } }
        public string OtherAddressState { get { return Get<string>(); } set { Set(value); } }
        public string OtherAddressPostalCode { get { return Get<string>(); } set { Set(value); } }
        public string OtherAddressCountry { get { return Get<string>(); } set { Set(value); } }
        public string MailingAddress { get { return Get<string>(); } set { Set(value); } }
        public string MailingAddressCity { get { return Get<string>(); } set { Set(value); } }
        public string MailingAddressState { get { return Get<string>(); } set { Set(value); } }
        public string MailingAddressPostalCode { get { return Get<string>(); } set { Set(value); } }
        public string MailingAddressCountry { get { return Get<string>(); } set { Set(value); } }
        public string PersonalHomePage { get { return Get<string>(); } set { Set(value); } }
        public string BusinessHomePage { get { return Get<string>(); } set { Set(value); } }
        public string FTPSite { get { return Get<string>(); } set { Set(value); } }
        public string IMAddress { get { return Get<string>(); } set { Set(value); } }
        public string InternetFreeBusyAddress { get { return Get<string>(); } set { Set(value); } }
        public string ComputerNetworkName { get { return Get<string>(); } set { Set(value); } }
        public string GovernmentIDNumber { get { return Get<string>(); } set { Set(value); } }
        public string OrganizationalIDNumber { get { return Get<string>(); } set { Set(value); } }
        public string CustomerID { get { return Get<string>(); } set { Set(value); } }
        public string Hobby { get { return Get<string>(); } set { Set(value); } }
        public string Mileage { get { return Get<string>(); } set { Set(value); } }
        public string User1 { get { return Get<string>(); } set { Set(value); } }
        public string User2 { get { return Get<string>(); } set { Set(value); } }
        public string User3 { get { return Get<string>(); } set { Set(value); } }
        public string User4 { get { return Get<string>(); } set { Set(value); } }
    }

    public class RDORecipients
    {
        private readonly XElement m_objItem;

        internal RDORecipients(XElement Item)
        {
            m_objItem = Item;
        }

        public void Add(object Name)
        {
            // Returns nothing and keeps only the name as given, where Redemption's Add returns the
            // new RDORecipient.
            m_objItem.Add(new XElement("Recipient", Name));
        }

        /// <summary>
        /// The recipients are kept as given, e-mail addresses, so all of them stand resolved
        /// </summary>
        public bool ResolveAll()
        {
            return true;
        }
    }

    public class RDOAttachments
    {
        private readonly XElement m_objItem;

        internal RDOAttachments(XElement Item)
        {
            m_objItem = Item;
        }

        /// <summary>
        /// Copies the file's content into the item at once
        /// </summary>
        public RDOAttachment Add(object Source, object Type, object Position, object DisplayName)
        {
            // Source is always read as a file path, while Redemption also takes an item such as an
            // RDOMail to embed. Type, Position and DisplayName are only kept as attributes and
            // change nothing else.
            string strPath = Source.ToString();
            XElement objAttachment = new XElement("Attachment", new XAttribute("FileName", Path.GetFileName(strPath)), new XAttribute("DisplayName", DisplayName ?? ""),
                new XAttribute("Type", Type), new XAttribute("Position", Position), new XElement("Content", Convert.ToBase64String(File.ReadAllBytes(strPath))));
            m_objItem.Add(objAttachment);
            return new RDOAttachment(objAttachment);
        }
    }

    public class RDOAttachment
    {
        private readonly XElement m_objAttachment;

        internal RDOAttachment(XElement Attachment)
        {
            m_objAttachment = Attachment;
        }

        /// <summary>
        /// Keeps the MAPI property of that tag on the attachment
        /// </summary>
        public void set_Fields(int PropTag, object Value)
        {
            // Each call appends another Field element, so setting one tag twice keeps both values,
            // while Redemption replaces the property's value.
            m_objAttachment.Add(new XElement("Field", new XAttribute("Tag", "0x" + PropTag.ToString("X8")), Value));
        }
    }
}
