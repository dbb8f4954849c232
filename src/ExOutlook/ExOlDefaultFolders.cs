/*
 * Folder kinds ExFolders.Add accepts; its one member maps to olFolderContacts.
 */
namespace VALNEVIK.Huxley.MsOffice.Integration.ExOutlook
{
    public enum ExOlDefaultFolders
    {
        exOlFolderContacts
    }
}
