/*
 * Choices for adding during synchronisation: cancel, skip the item, or add it.
 */
namespace VALNEVIK.Huxley.MsOffice.Integration.OutlookSync
{   
    public enum ConfirmAddType
    {
        Cancel,
        Skip,
        Add
    }
}
