// Stand-in for Outlook's interop assembly: no package registry serves it, and Mono has no COM, so
// Outlook itself can't start here. It declares only the members that the library calls; StandIn.cs
// implements the ones that the library reaches without COM.
using System;
using System.Collections;

namespace Microsoft.Office.Interop.Outlook
{
    public interface _Application
    {
        _NameSpace GetNamespace(string Type);
        object CreateItem(OlItemType ItemType);
        /// <summary>
        /// Declared here as returning Explorer. Outlook's ActiveWindow returns object, which can be
        /// an Explorer or an Inspector.
        /// </summary>
        Explorer ActiveWindow();
    }

    public interface Application : _Application
    {
    }

    public interface Explorer
    {
        void Activate();
    }

    public interface _NameSpace
    {
        MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType);
    }

    public interface MAPIFolder
    {
        string Name { get; set; }
        Application Application { get; }
        Items Items { get; }
        Folders Folders { get; }
        void Display();
    }

    public interface Folders : IEnumerable
    {
        MAPIFolder Add(string Name, object Type);
    }

    public interface Items : IEnumerable
    {
        object Add(object Type);
    }

    public interface _ContactItem
    {
        DateTime Anniversary { get; set; }
        DateTime Birthday { get; set; }
        OlGender Gender { get; set; }
        bool Journal { get; set; }
        string Body { get; set; }
        string BusinessAddressStreet { get; set; }
        string BusinessAddressCity { get; set; }
        string BusinessAddressState { get; set; }
        string BusinessAddressPostalCode { get; set; }
        string BusinessAddressCountry { get; set; }
        string BusinessTelephoneNumber { get; set; }
        string Business2TelephoneNumber { get; set; }
        string BusinessFaxNumber { get; set; }
        string BusinessHomePage { get; set; }
        string Categories { get; set; }
        string CompanyMainTelephoneNumber { get; set; }
        string CompanyName { get; set; }
        string CustomerID { get; set; }
        string Email1Address { get; set; }
        string Email1DisplayName { get; set; }
        string Email1AddressType { get; set; }
        string Email2Address { get; set; }
        string Email2DisplayName { get; set; }
        string Email2AddressType { get; set; }
        string Email3Address { get; set; }
        string Email3DisplayName { get; set; }
        string Email3AddressType { get; set; }
        string FileAs { get; set; }
        string FullName { get; set; }
        string FirstName { get; set; }
        string LastName { get; set; }
        string HomeAddressStreet { get; set; }
        string HomeAddressCity { get; set; }
        string HomeAddressState { get; set; }
        string HomeAddressPostalCode { get; set; }
        string HomeAddressCountry { get; set; }
        string HomeTelephoneNumber { get; set; }
        string Home2TelephoneNumber { get; set; }
        string HomeFaxNumber { get; set; }
        string Initials { get; set; }
        string JobTitle { get; set; }
        string MobileTelephoneNumber { get; set; }
        string PrimaryTelephoneNumber { get; set; }
        string OtherAddressStreet { get; set; }
        string OtherAddressCity { get; set; }
        string OtherAddressState { get; set; }
        string OtherAddressPostalCode { get; set; }
        string OtherAddressCountry { get; set; }
        string OtherFaxNumber { get; set; }
        string OtherTelephoneNumber { get; set; }
        string Spouse { get; set; }
        string Subject { get; set; }
        string User1 { get; set; }
        string User2 { get; set; }
        string User3 { get; set; }
        string WebPage { get; set; }
        void Save();
    }

    public interface ContactItem : _ContactItem
    {
    }

    public interface MailItem
    {
        string To { get; set; }
        string Subject { get; set; }
        string HTMLBody { get; set; }
        OlBodyFormat BodyFormat { get; set; }
        OlImportance Importance { get; set; }
        Attachments Attachments { get; }
        void Display(object Modal);
        void Send();
    }

    public interface Attachments : IEnumerable
    {
        Attachment Add(object Source, object Type, object Position, object DisplayName);
    }

    public interface Attachment
    {
    }

    /// <summary>
    /// These enums list only the members the library uses, numbered from zero, so several values
    /// differ from Outlook's. There, olFolderContacts is 10, olContactItem is 2, olFormatHTML is 2,
    /// olImportanceNormal is 1 and olByValue is 1.
    /// </summary>
    public enum OlDefaultFolders { olFolderContacts }
    public enum OlItemType { olMailItem, olContactItem }
    public enum OlGender { olUnspecified, olFemale, olMale }
    public enum OlBodyFormat { olFormatHTML }
    public enum OlImportance { olImportanceNormal }
    public enum OlAttachmentType { olByValue }
}
