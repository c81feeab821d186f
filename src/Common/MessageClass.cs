namespace PrinoVex.NovellToExchangeAPI.Common
{
    /// <summary>
    /// Holds a single name, matched exactly and case-sensitively.
    /// </summary>
    public static class MessageClass
    {
        /// <summary>
        /// GroupWise folders that are not copied as PST folders; the Trash goes to Deleted Items
        /// </summary>
        public const string ExcludeFolderList = "Trash";
    }
}
