/*
 * Single-instance entry point for the support app: a global named auto-reset event makes a second
 * launch signal the running copy and quit, while the first copy waits on that event on the thread
 * pool and brings its current main window to the front. The first command-line argument picks the
 * flow: validate saved sessions and exit, open the contact wizard (optionally as a quick session),
 * or open the chat window directly. ConnectVM calls CreateChatWindow to prepare a hidden chat
 * window that ShowChatWindow later swaps in for the wizard. On exit, a usage report with the
 * contact, problem text and elapsed time is sent.
 */
using ContactTechnicalSupport.ViewModel;
using IXVEVO.SupportFramework.Common.AppProperties;
using IXVEVO.SupportFramework.HPSFReporting;
using IXVEVO.SupportFramework.Localization;
using IXVEVO.SupportFramework.Logging;
using IXVEVO.SupportFramework.Utilities.Contact;
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace ContactTechnicalSupport
{
    public partial class App : Application
    {
        /// <summary>
        /// Named event shared by every instance; the first instance waits on it and later launches
        /// set it.
        /// </summary>
        private WaitHandle _activeHandle;
        /// <summary>
        /// Kept so the wait can be unregistered in App_Exit.
        /// </summary>
        private RegisteredWaitHandle _registeredActiveHandle;
        private ContactOption _option;
        private bool _quickSession = false;
        /// <summary>
        /// Set once the validate-only path is past; SendReport measures the report duration from
        /// it.
        /// </summary>
        private DateTime _appStartTime;
        /// <summary>
        /// 1 for /New and /QuickSession, 2 for /Active. It goes into the exit report and tells
        /// CreateChatWindow whether the chat follows a new request.
        /// </summary>
        private int _newRequest;
        /// <summary>
        /// Only written through ProblemDescription, which InformVM updates on every edit; null or
        /// empty is reported as "n/a".
        /// </summary>
        private string _problemDescription;
        private bool _appToExit = false;

        private MainWindow _mainWindow;
        private ChatWindow _chatWindow;

        public string ProblemDescription
        {
            set { _problemDescription = value; }
        }

        public bool AppToExit
        {
            get { return _appToExit; }
            set { _appToExit = value; }
        }

        public App()
        {
            bool createdNew;
            // The "Global\\" prefix puts the event in the global kernel namespace, so launches
            // from different sessions share it. createdNew is false when another instance already
            // owns it.
            _activeHandle = new EventWaitHandle(false, EventResetMode.AutoReset, "Global\\ContactTechnicalSupportEvent", out createdNew);
            // Setting the event wakes the running instance's ActiveCallback, and Environment.Exit
            // ends this process before any window is built.
            if (!createdNew)
            {
                ((EventWaitHandle)_activeHandle).Set();
                Environment.Exit(0);
            }

            // A timeout of -1 waits forever, and executeOnlyOnce false keeps the wait registered,
            // so every later launch fires the callback again.
            _registeredActiveHandle = ThreadPool.RegisterWaitForSingleObject(_activeHandle, ActiveCallback, null, -1, false);

            Startup += App_Startup;
            Exit += App_Exit;
        }

        private void App_Startup(object sender, StartupEventArgs e)
        {
            // With no argument there is no flow to run, so the process ends.
            if (e.Args.Length == 0)
            {
                Environment.Exit(0);
            }

            string argument = e.Args[0];

            // This path exits before translations load or any window exists.
            if (argument == "/ValidateSessions")
            {
                ActiveSessionManager sessionManager = new ActiveSessionManager();
                sessionManager.LoadActiveSessions();
                Environment.Exit(0);
            }

            _appStartTime = DateTime.Now;

            // Translations and the flow-direction style are set up before any window below is
            // built, so those windows can use them from the application resources.
            LoadTranslationFile();
            SetLanguageDirection();

            if (argument == "/New")
            {
                // Marks this run as a new request; the wizard window becomes MainWindow so the
                // activation callback targets it.
                _newRequest = 1;
                _option = new RAOptionSelected().OptionInfo;

                _mainWindow = new MainWindow();
                _mainWindow.DataContext = new MainWindowVM(false, _option);
                _mainWindow.Show();
                Application.Current.MainWindow = _mainWindow;
            }
            else if (argument == "/QuickSession")
            {
                // The quick session path ends the process if its selection cannot be saved.
                if (!QuickSession.SaveQuickSessionSelection())
                {
                    Environment.Exit(0);
                }

                _newRequest = 1;
                _quickSession = true;
                _option = new RAOptionSelected().OptionInfo;

                _mainWindow = new MainWindow();
                _mainWindow.DataContext = new MainWindowVM(true, _option);
                _mainWindow.Show();
                Application.Current.MainWindow = _mainWindow;
            }
            else if (argument == "/Active")
            {
                _newRequest = 2;
                _option = new RAOptionSelected().OptionInfo;

                // /Active skips the wizard and shows the chat window straight away, so _mainWindow
                // stays null in this flow.
                _chatWindow = new ChatWindow();
                _chatWindow.DataContext = new ChatWindowVM(false, false, _option);
                _chatWindow.Show();
                Application.Current.MainWindow = _chatWindow;
            }
            else
            {
                // Any other argument ends the process.
                Environment.Exit(0);
            }
        }

        private void App_Exit(object sender, ExitEventArgs e)
        {
            // The wait is unregistered first, so no activation callback runs during shutdown while
            // the report is being sent.
            _registeredActiveHandle.Unregister(null);
            SendReport();
        }

        private void ActiveCallback(object state, bool timeout)
        {
            try
            {
                // The callback runs on a thread-pool thread, so Invoke marshals the work to the UI
                // thread. Setting Topmost true and then false lifts the window above others
                // without leaving it pinned there. Exceptions are swallowed, for example when
                // MainWindow is null.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    Window window = Application.Current.MainWindow;
                    window.WindowState = WindowState.Normal;
                    window.Activate();
                    window.Topmost = true;
                    window.Topmost = false;
                    window.Focus();
                }));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Called from ConnectVM's constructor. The first argument is true only when launched with
        /// /New or /QuickSession. The window stays hidden until ShowChatWindow shows it.
        /// </summary>
        public void CreateChatWindow()
        {
            _chatWindow = new ChatWindow();
            _chatWindow.DataContext = new ChatWindowVM(_newRequest == 1, _quickSession, _option);
            _chatWindow.Hide();
        }

        public void ShowChatWindow()
        {
            // Does nothing until CreateChatWindow has run. It closes the wizard window, which must
            // already exist (only the /New and /QuickSession paths create it), and makes the chat
            // window MainWindow so later activations focus it.
            if (_chatWindow != null)
            {
                _mainWindow.Close();

                _chatWindow.Show();
                Application.Current.MainWindow = _chatWindow;
                _chatWindow.Activate();
                _chatWindow.Topmost = true;
                _chatWindow.Topmost = false;
                _chatWindow.Focus();
            }
        }

        private void LoadTranslationFile()
        {
            // The "HPSF_Trans" resource must be an XmlDataProvider. The XPath roots its bindings
            // at the LOCALIZATION element of the loaded document.
            XmlDataProvider provider = Application.Current.FindResource("HPSF_Trans") as XmlDataProvider;
            provider.Document = new Translations().TranslationsDoc;
            provider.XPath = "LOCALIZATION";
        }

        private void SetLanguageDirection()
        {
            // The style is keyed by the Grid type, so it applies implicitly to every Grid without
            // its own Style. Resources.Add throws on a duplicate key, so this may only run once.
            Style gridStyle = new Style(typeof(Grid));

            if (SupportAssistantCommon.IsBidirectionalLanguage)
            {
                gridStyle.Setters.Add(new Setter(FrameworkElement.FlowDirectionProperty, FlowDirection.RightToLeft));
            }
            else
            {
                gridStyle.Setters.Add(new Setter(FrameworkElement.FlowDirectionProperty, FlowDirection.LeftToRight));
            }

            Resources.Add(typeof(Grid), gridStyle);
        }

        /// <summary>
        /// Returns true only when sendReport returns 0. A send error code or any exception thrown
        /// while building the data is wrapped and reported, and none escapes to App_Exit.
        /// </summary>
        private bool SendReport()
        {
            try
            {
                Reporting reporting = new Reporting();
                string notAvailable = "n/a";

                GetAssistData data = new GetAssistData();
                data.Contact = string.IsNullOrEmpty(_option.ServiceName) ? notAvailable : _option.ServiceName;
                data.Problem = string.IsNullOrEmpty(_problemDescription) ? notAvailable : _problemDescription;
                data.NewRequest = _newRequest;
                data.Analysis = 0;

                TimeSpan duration = DateTime.Now - _appStartTime;
                data.Duration = string.Format("{0:D2}.{1:D2}.{2:D2}.{3:D2}", duration.Days, duration.Hours, duration.Minutes, duration.Seconds);

                int result = reporting.sendReport(data);
                if (result != 0)
                {
                    HPSFException sendException = new HPSFException((HPSFException.SeverityLevel)2, (HPSFException.ExceptionType)0, new Exception(reporting.getSendError()));
                    sendException.ReportExceptionData();
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                HPSFException reportException = new HPSFException((HPSFException.SeverityLevel)2, (HPSFException.ExceptionType)0, ex);
                reportException.ReportExceptionData();
                return false;
            }
        }
    }
}
