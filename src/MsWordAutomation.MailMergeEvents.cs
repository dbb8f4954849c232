/*
 * Subscribes the Word application's three mail-merge handlers as one group and unsubscribes them
 * the same way. The shared _handlerAttached flag tracks the state.
 */
namespace VALNEVIK.Huxley.MsOffice.Integration
{
    public partial class MsWordAutomation
    {
        /// <summary>
        /// Hooks Word's mail merge events to this object's handlers, once.
        /// </summary>
        private void AttachMailMergeAppEvents()
        {
            // Without this guard, a second call would subscribe again, and every handler would
            // then run twice for each event.
            if (_handlerAttached)
                return;

            _wordApp.MailMergeBeforeMerge += oWordApp_MailMergeBeforeMerge;
            _wordApp.MailMergeAfterRecordMerge += oWordApp_MailMergeAfterRecordMerge;
            _wordApp.MailMergeAfterMerge += oWordApp_MailMergeAfterMerge;
            // Set only after all three subscriptions.
            _handlerAttached = true;
        }

        private void DetachMailMergeAppEvents()
        {
            // Makes detaching a no-op when nothing is attached, so calls can repeat safely in
            // either order.
            if (!_handlerAttached)
                return;

            _wordApp.MailMergeBeforeMerge -= oWordApp_MailMergeBeforeMerge;
            _wordApp.MailMergeAfterRecordMerge -= oWordApp_MailMergeAfterRecordMerge;
            _wordApp.MailMergeAfterMerge -= oWordApp_MailMergeAfterMerge;
            _handlerAttached = false;
        }
    }
}
