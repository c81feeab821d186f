/*****************************************************************
 * Stand-in for the Novell GroupWise Object API (GroupwareTypeLibrary),
 * which can't be had here: the constants that NovellMailbox and
 * CreateExchangeMaibox use.
 *****************************************************************/
namespace GroupwareTypeLibrary
{
    public enum LoginConstants
    {
        egwPromptIfNeeded
    }

    public enum FolderTypeConstants
    {
        egwFolderMail,
        egwFolderAppointment,
        egwFolderTask,
        egwFolderJournal,
        egwFolderDocReferences,
        egwFolderToDo,
        egwFolderTeam,
        egwFolderSystem,
        egwFolderArchivedBackup,
        egwFolderPersonalAddressList,
        egwContactFolder,
        egwDocumentFolder,
        egwMailFolder,
        egwSentItemsFolder
    }

    public enum AddressBookTypeConstants
    {
        egwPersonalAddressBook,
        egwGroupAddressBook
    }

    public enum AddressBookSubtypeConstants
    {
        egwOther,
        egwContacts,
        egwFrequentContact,
        egwUserContacts
    }

    public enum AddressTypeConstants
    {
        egwUserAddressType,
        egwListAddressType,
        egwNickAddressType,
        egwExternalUserAddressType,
        egwGenericAddressType
    }

    public enum FieldTypeConstants
    {
        egwString
    }

    public enum AddressTargetTypeConstants
    {
        egwTo,
        egwCc,
        egwBc
    }

    public enum MessageBoxTypeConstants
    {
        egwIncoming,
        egwOutgoing,
        egwDraft
    }

    public enum MessagePriorityConstants
    {
        egwPriorityLow,
        egwPriorityStandard,
        egwPriorityHigh
    }

    public enum TimeBlockConstants
    {
        egwBusy,
        egwFree,
        egwOutOfOffice,
        egwTentative
    }
}
