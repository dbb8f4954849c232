// In-memory stand-in of the Outlook application, for running the library's contact
// synchronisation and window activation without Outlook: one application holds one default
// contacts folder, folders hold subfolders and items, and a contact is stored in its folder when
// it is saved. Mail items need the real Outlook through COM and are not made here.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Outlook
{
    public class ApplicationClass : Application, _NameSpace
    {
        private readonly MAPIFolder _contacts;
        private readonly ExplorerClass _window = new ExplorerClass();

        public ApplicationClass()
        {
            _contacts = new MAPIFolderClass("Contacts", this);
        }

        public _NameSpace GetNamespace(string Type)
        {
            // Type is ignored and the application itself is returned. Outlook's GetNamespace
            // accepts only "MAPI".
            return this;
        }

        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType)
        {
            // Every folder type gives the one contacts folder. Outlook returns the default folder
            // of the requested type.
            return _contacts;
        }

        public object CreateItem(OlItemType ItemType)
        {
            // Throws for every item type, whereas Outlook creates the requested item.
            throw new NotSupportedException("Mail items need Outlook itself.");
        }

        public Explorer ActiveWindow()
        {
            return _window;
        }
    }

    public class ExplorerClass : Explorer
    {
        public int ActivateCount { get; private set; }

        public void Activate()
        {
            ActivateCount++;
        }
    }

    internal class MAPIFolderClass : MAPIFolder
    {
        private readonly FoldersClass _folders;
        private readonly ItemsClass _items = new ItemsClass();

        public MAPIFolderClass(string name, Application application)
        {
            Name = name;
            Application = application;
            _folders = new FoldersClass(application);
        }

        public string Name { get; set; }
        public Application Application { get; private set; }
        public Items Items { get { return _items; } }
        public Folders Folders { get { return _folders; } }

        /// <summary>
        /// Does nothing in this stub, whereas Outlook opens the folder in a window.
        /// </summary>
        public void Display()
        {
        }
    }

    internal class FoldersClass : Folders
    {
        private readonly List<MAPIFolder> _folders = new List<MAPIFolder>();
        private readonly Application _application;

        public FoldersClass(Application application)
        {
            _application = application;
        }

        public MAPIFolder Add(string Name, object Type)
        {
            // The Type argument is ignored here.
            MAPIFolder folder = new MAPIFolderClass(Name, _application);
            _folders.Add(folder);
            return folder;
        }

        public IEnumerator GetEnumerator()
        {
            return _folders.GetEnumerator();
        }
    }

    internal class ItemsClass : Items
    {
        private readonly List<object> _items = new List<object>();

        public object Add(object Type)
        {
            // Any Type other than the boxed OlItemType.olContactItem throws in this stub.
            // Outlook's Items.Add also creates other kinds of items.
            if (!OlItemType.olContactItem.Equals(Type))
                throw new NotSupportedException("Only contact items are kept here.");
            return new ContactItemClass(this);
        }

        internal void Store(object item)
        {
            if (!_items.Contains(item))
                _items.Add(item);
        }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }

    internal class ContactItemClass : ContactItem
    {
        private readonly ItemsClass _folderItems;

        public ContactItemClass(ItemsClass folderItems)
        {
            _folderItems = folderItems;
        }

        public void Save()
        {
            _folderItems.Store(this);
        }

        public DateTime Anniversary { get; set; }
        public DateTime Birthday { get; set; }
        public OlGender Gender { get; set; }
        public bool Journal { get; set; }
        public string Body { get; set; }
        public string BusinessAddressStreet { get; set; }
        public string BusinessAddressCity { get; set; }
        public string BusinessAddressState { get; set; }
        public string BusinessAddressPostalCode { get; set; }
        public string BusinessAddressCountry { get; set; }
        public string BusinessTelephoneNumber { get; set; }
        public string Business2TelephoneNumber { get; set; }
        public string BusinessFaxNumber { get; set; }
        public string BusinessHomePage { get; set; }
        public string Categories { get; set; }
        public string CompanyMainTelephoneNumber { get; set; }
        public string CompanyName { get; set; }
        public string CustomerID { get; set; }
        public string Email1Address { get; set; }
        public string Email1DisplayName { get; set; }
        public string Email1AddressType { get; set; }
        public string Email2Address { get; set; }
        public string Email2DisplayName { get; set; }
        public string Email2AddressType { get; set; }
        public string Email3Address { get; set; }
        public string Email3DisplayName { get; set; }
        public string Email3AddressType { get; set; }
        public string FileAs { get; set; }
        public string FullName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string HomeAddressStreet { get; set; }
        public string HomeAddressCity { get; set; }
        public string HomeAddressState { get; set; }
        public string HomeAddressPostalCode { get; set; }
        public string HomeAddressCountry { get; set; }
        public string HomeTelephoneNumber { get; set; }
        public string Home2TelephoneNumber { get; set; }
        public string HomeFaxNumber { get; set; }
        public string Initials { get; set; }
        public string JobTitle { get; set; }
        public string MobileTelephoneNumber { get; set; }
        public string PrimaryTelephoneNumber { get; set; }
        public string OtherAddressStreet { get; set; }
        public string OtherAddressCity { get; set; }
        public string OtherAddressState { get; set; }
        public string OtherAddressPostalCode { get; set; }
        public string OtherAddressCountry { get; set; }
        public string OtherFaxNumber { get; set; }
        public string OtherTelephoneNumber { get; set; }
        public string Spouse { get; set; }
        public string Subject { get; set; }
        public string User1 { get; set; }
        public string User2 { get; set; }
        public string User3 { get; set; }
        public string WebPage { get; set; }
    }
}
