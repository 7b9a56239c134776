/*
 * View model for the transfer page. It loads the remote assistance session on a worker thread and
 * then, on the UI thread, navigates to step 3 with the session ID or to the error overlay with the
 * error text. A Stop command or application exit sets a stop event and aborts the worker. The
 * event is checked both on the worker and inside the dispatched callback, so no navigation follows
 * a stop.
 */
using ContactTechnicalSupport.CommonHelp;
using IXVEVO.SupportFramework.Utilities.Contact;
using System;
using System.Threading;
using System.Windows;
using System.Windows.Input;

namespace ContactTechnicalSupport.ViewModel
{
    public class TransferVM : ViewModelBase
    {
        private ContactNavigateDelegate _pageNavigate;
        /// <summary>
        /// Auto-reset: a successful WaitOne(0) clears the signal, but every check returns when it
        /// succeeds, so one hit is enough.
        /// </summary>
        private AutoResetEvent _stopEvent = new AutoResetEvent(false);
        private Thread _transferThread;
        private string _sessionID;
        private string _errorMessage;
        private RelayCommand _stopCommand;

        public string SessionID
        {
            get { return _sessionID; }
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
        }

        public ICommand StopCommand
        {
            get
            {
                if (_stopCommand == null)
                {
                    _stopCommand = new RelayCommand(param => OnStopCommand());
                }

                return _stopCommand;
            }
        }

        public TransferVM(ContactNavigateDelegate pageNavigate)
        {
            _pageNavigate = pageNavigate;
            // The exit subscription stops the worker when the application shuts down; it is
            // dropped once the page navigates away.
            Application.Current.Exit += Current_Exit;

            // The worker starts as soon as the page is created. Thread.Start without an argument
            // passes null as nextHandler.
            _transferThread = new Thread(TransferThreadProc);
            _transferThread.Start();
        }

        private void Current_Exit(object sender, ExitEventArgs e)
        {
            StopTransferThread();
        }

        public void TransferThreadProc(object nextHandler)
        {
            RAOptionClient RAClient = new RAOptionClient();
            // This call blocks the worker until it completes; a stop during the call is ended by
            // the Abort in StopTransferThread.
            bool result = RAClient.LoadRemoteAssistance();

            if (_stopEvent.WaitOne(0))
            {
                return;
            }

            // Invoke waits until the callback has run on the UI thread.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                // Checked again here, as Stop may run while this navigation waits in the queue.
                if (_stopEvent.WaitOne(0))
                {
                    return;
                }

                Application.Current.Exit -= Current_Exit;
                if (!result)
                {
                    // The result is stored before navigating because MainWindowVM reads
                    // ErrorMessage or SessionID during the navigation call.
                    _errorMessage = RAClient.TransferErrorMessage;
                    _pageNavigate(ContactPageID.EXCEPTION);
                }
                else
                {
                    _sessionID = RAClient.SessionID;
                    _pageNavigate(ContactPageID.STEP_3);
                }
            }));
        }

        private void OnStopCommand()
        {
            StopTransferThread();
            // The exit subscription is no longer needed once the worker is stopped, and STEP_1
            // builds a fresh InformVM.
            Application.Current.Exit -= Current_Exit;
            _pageNavigate(ContactPageID.STEP_1);
        }

        private void StopTransferThread()
        {
            // The event is set before Abort, so a worker already past its load sees the stop in
            // either check.
            _stopEvent.Set();
            _transferThread.Abort();
        }
    }
}
