using System;
using System.Threading;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace VALNEVIK.Huxley.MsOffice.Integration.ExOutlook
{
    /// <summary>
    /// A helper class to activate Outlook window.
    /// This class is used to bring the Email Dialog box to front after User's current Outlook window loses focus.
    /// </summary>
    /// <remarks>
    /// After the Email Dialog box is displayed, when the User presses the keyboard or mouse, the focus will be lost.
    /// There is a bug in Outlook which prevents Window position being restored when a new Outlook instance is created after the original instance is closed.
    /// http://social.msdn.microsoft.com/Forums/en-US/outlookdev/thread/c2ca169e-af2e-4164-8645-1eed28e3183e/#UpdForState
    /// This class is designed to monitor whether Outlook window has focus. Once the focus is lost for some amount of time,
    /// the Email Dialog is brought to the front.
    /// </remarks>
    public class OutlookWindowActivator : IDisposable
    {
        /// <summary>
        /// Milliseconds before the first activation attempt.
        /// </summary>
        private const int DefaultDueTime = 5000;
        private readonly Outlook.Application _outlookApplication;
        private Timer _timer;


        /// <summary>
        /// Initializes a new instance of the <see cref="OutlookWindowActivator"/> class.
        /// </summary>
        /// <param name="outlookApplication">The <see cref="Outlook.Application"/> instance which Email Dialog (<see cref="Outlook.Application"/>)is attached to</param>
        /// <param name="dueTime">The time to wait before the Activate method is called.</param>
        /// <param name="repeatInterval">The wait interval between method calls.</param>
        /// <remarks>
        /// The Outlook Email Dialog is instantiated after sending and email message, and since the <see cref="Outlook.Application.ActiveWindow"/> is no
        /// longer associate with Huxley, the email dialog will not be able to be brought to the front.
        /// To fix this the <see cref="Outlook.Application"/> instance created by Huxley is kept and a timer associated with it is created.
        /// The callback <see cref="Activate"/> method of that timer will activate the Email Dialog.
        /// </remarks>
        public OutlookWindowActivator(Outlook.Application outlookApplication, int dueTime = DefaultDueTime, int repeatInterval = Timeout.Infinite)
        {
            _outlookApplication = outlookApplication;
            // The TimerCallback delegate is specified when the timer is constructed, and cannot be changed.
            // The timer does not start running until the System.Threading.Timer.
            // Two no-value means the timer will only be executed once.
            TimerCallback timerCallback = Activate;
            // A repeat interval of -1 (Timeout.Infinite) fires the callback once; the timer must
            // stay referenced here so it is not collected before firing.
            _timer = new Timer(timerCallback, null, dueTime, repeatInterval);
        }

        public void Dispose()
        {
            Cancel();
        }

        /// <summary>
        /// Cancels the activation of the Email Dialog.
        /// </summary>
        public void Cancel()
        {
            if (_timer != null)
            {
                // Cancel is safe to call repeatedly; after the first call the timer is null.
                _timer.Dispose();
                _timer = null;
            }
        }

        private void Activate(object stateInfo)
        {
            try
            {
                // Runs on a thread-pool thread, so the COM call and any exception happen off the
                // caller's thread.
                var window = _outlookApplication.ActiveWindow();
                if (window != null)
                    window.Activate();
            }
            catch
            {
                // ignored
                // This can be different errors while calling the COM object.
                // Window has been disposed,
                // Email Dialog has been brought to the front and available to be used by the User
                // or it is possible that User is using the Email Dialog and the ActiveWindow can't be activated.
            }
        }

    }
}
