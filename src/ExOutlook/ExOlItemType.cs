/*
 * Item kinds ExItems.Add accepts; its single member creates an Outlook contact.
 */
namespace VALNEVIK.Huxley.MsOffice.Integration.ExOutlook
{
    public enum ExOlItemType
    {
        olContactItem
    }
}
