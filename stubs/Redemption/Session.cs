/*****************************************************************
 * Stand-in for Outlook Redemption (RDO over MAPI), which can't be
 * had here: the session, the PST store and its folders. The store
 * keeps what the code puts into it and writes itself to its .pst
 * path as plain XML; that file is not Outlook's PST format:
 *
 * <PstStore Name="">
 *   <Folder Name="" EntryID="" DefaultItemType="">     the IPM root
 *     <Folder Name="Deleted Items" DefaultFolder="olFolderDeletedItems" ...>
 *     <Folder ...> <Item MessageClass="" EntryID=""> ... </Item> </Folder>
 *   </Folder>
 * </PstStore>
 *****************************************************************/
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Redemption
{
    public enum rdoDefaultFolders
    {
        olFolderDeletedItems = 3
    }

    public enum rdoCategoryColor
    {
        olCategoryColorNone = -1
    }

    public enum rdoCategoryShortcutKey
    {
        olCategoryShortcutKeyNone
    }

    public class RDOSession
    {
        private readonly List<RDOPstStore> m_lstStores = new List<RDOPstStore>();

        public RDOCategories Categories { get; } = new RDOCategories();

        /// <summary>
        /// Opens the store at the path, or creates its file at once when there is none
        /// </summary>
        public RDOPstStore LogonPstStore(string Path, object Format, object DisplayName, object Password, object Encryption)
        {
            // Format, Password and Encryption are not read, and the store's name comes from
            // DisplayName even when an existing file carries another Name; Redemption uses these
            // arguments to create or open the PST.
            RDOPstStore objStore = new RDOPstStore(Path, (string)DisplayName);
            m_lstStores.Add(objStore);
            return objStore;
        }

        /// <summary>
        /// Returns the folder at a FolderPath, such as \\store name\folder\subfolder
        /// </summary>
        public RDOFolder GetFolderFromPath(string Path)
        {
            string[] arrNames = Path.Split('\\', StringSplitOptions.RemoveEmptyEntries);
            RDOPstStore objStore = m_lstStores.First(s => s.Name == arrNames[0]);
            XElement objFolder = objStore.Document.Root.Element("Folder");
            foreach (string strName in arrNames.Skip(1))
            {
                objFolder = objFolder.Elements("Folder").First(f => (string)f.Attribute("Name") == strName);
            }
            return new RDOFolder2(objStore, objFolder);
        }

        public void Logoff()
        {
            // Drops the stores without writing them, so anything added since the last
            // RDOPstStore.Save is lost, while items Redemption has saved already sit in the PST.
            m_lstStores.Clear();
        }
    }

    public class RDOCategories
    {
        private readonly List<string> m_lstNames = new List<string>();

        public void Add(string Name, rdoCategoryColor Color, rdoCategoryShortcutKey ShortcutKey)
        {
            // Only the name is kept, in memory; color and shortcut key are not read, unlike
            // Redemption, which stores the category with both.
            m_lstNames.Add(Name);
        }
    }

    public class RDOPstStore
    {
        internal readonly XDocument Document;
        internal readonly string Name;
        private readonly string m_strPath;

        internal RDOPstStore(string Path, string DisplayName)
        {
            m_strPath = Path;
            Name = DisplayName;
            if (File.Exists(Path))
            {
                Document = XDocument.Load(Path);
            }
            else
            {
                XElement objIPMRoot = NewFolder("Top of Personal Folders", 0);
                XElement objDeletedItems = NewFolder("Deleted Items", 0);
                objDeletedItems.SetAttributeValue("DefaultFolder", rdoDefaultFolders.olFolderDeletedItems);
                objIPMRoot.Add(objDeletedItems);
                Document = new XDocument(new XElement("PstStore", new XAttribute("Name", DisplayName), objIPMRoot));
                Save();
            }
        }

        internal static XElement NewFolder(string Name, int DefaultItemType)
        {
            return new XElement("Folder", new XAttribute("Name", Name), new XAttribute("EntryID", Guid.NewGuid().ToString("N")), new XAttribute("DefaultItemType", DefaultItemType));
        }

        public RDOFolder IPMRootFolder
        {
            get { return new RDOFolder2(this, Document.Root.Element("Folder")); }
        }

        public RDOFolder GetDefaultFolder(rdoDefaultFolders FolderType)
        {
            return new RDOFolder2(this, Document.Descendants("Folder").First(f => (string)f.Attribute("DefaultFolder") == FolderType.ToString()));
        }

        /// <summary>
        /// Writes the whole store to its file
        /// </summary>
        public void Save()
        {
            Document.Save(m_strPath);
        }
    }

    public class RDOFolder
    {
        internal readonly RDOPstStore Store;
        internal readonly XElement Element;

        internal RDOFolder(RDOPstStore Store, XElement Element)
        {
            this.Store = Store;
            this.Element = Element;
        }

        public string Name
        {
            get { return (string)Element.Attribute("Name"); }
        }

        public string EntryID
        {
            get { return (string)Element.Attribute("EntryID"); }
        }

        public int DefaultItemType
        {
            get { return (int)Element.Attribute("DefaultItemType"); }
        }

        public string FolderPath
        {
            get { return "\\\\" + Store.Name + string.Concat(Element.AncestorsAndSelf("Folder").Reverse().Skip(1).Select(f => "\\" + (string)f.Attribute("Name"))); }
        }

        public RDOFolders Folders
        {
            get { return new RDOFolders(this); }
        }

        public RDOItems Items
        {
            get { return new RDOItems(this); }
        }

        public void Delete()
        {
            Element.Remove();
        }
    }

    public class RDOFolder2 : RDOFolder
    {
        internal RDOFolder2(RDOPstStore Store, XElement Element) : base(Store, Element) { }
    }

    public class RDOFolders : IEnumerable
    {
        private readonly RDOFolder m_objParent;

        internal RDOFolders(RDOFolder Parent)
        {
            m_objParent = Parent;
        }

        /// <summary>
        /// Adds a subfolder whose item type follows the Outlook default folder number
        /// </summary>
        public RDOFolder Add(string Name, object Type)
        {
            int iItemType;
            switch ((int)Type)
            {
                case 9: iItemType = 1; break;
                case 10: iItemType = 2; break;
                case 11: iItemType = 4; break;
                case 12: iItemType = 5; break;
                case 13: iItemType = 3; break;
                default: iItemType = 0; break;
            }
            XElement objFolder = RDOPstStore.NewFolder(Name, iItemType);
            m_objParent.Element.Add(objFolder);
            return new RDOFolder2(m_objParent.Store, objFolder);
        }

        public IEnumerator GetEnumerator()
        {
            return m_objParent.Element.Elements("Folder").ToList().Select(f => new RDOFolder2(m_objParent.Store, f)).GetEnumerator();
        }
    }
}
