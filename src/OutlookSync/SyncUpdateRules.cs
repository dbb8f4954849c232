/*
 * Three rules for existing contacts: update them, leave them, or confirm each update.
 */
namespace VALNEVIK.Huxley.MsOffice.Integration.OutlookSync
{
    public enum SyncUpdateRules
    {
        UpdateExistingContacts,
        DoNotUpdateExistingContacts,
        AskMeToConfirmUpdates
    }
}
