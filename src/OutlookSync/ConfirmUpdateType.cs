/*
 * Choices for updating during synchronisation: cancel, skip, update this one, or update all.
 */
namespace VALNEVIK.Huxley.MsOffice.Integration.OutlookSync
{  
    public enum ConfirmUpdateType
    {
        Cancel,
        Skip,
        Update,
        UpdateAll
    }
}
