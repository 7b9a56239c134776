/*
 * Base view model for contact windows. It holds the title, exposes close and feedback commands,
 * and mirrors the navigator's overlay content and visibility into bindable properties. Closing
 * marks the app as exiting, may prompt for feedback, and always ends in application shutdown.
 * Feedback launches the framework's feedback flow with a page index derived from the contact
 * option type and the current page ID.
 */
using IXVEVO.SupportFramework.Common.AppProperties;
using IXVEVO.SupportFramework.Utilities.Contact;
using System.Windows.Input;
using System;
using ContactTechnicalSupport.CommonHelp;
using System.Windows.Controls;
using System.Windows;
using IXVEVO.SupportFramework.UI.Navigation;
using IXVEVO.SupportFramework.Utilities.CustomerExperience;
using IXVEVO.SupportFramework.Localization;
using IXVEVO.SupportFramework.UI.Utilities;

namespace ContactTechnicalSupport.ViewModel
{
    public abstract class ContactWindowBaseVM : ViewModelBase
    {
        private string _contactOptionType;
        private string _title;
        private ICommand _closeCommand;
        private ICommand _feedbackCommand;
        protected ContactPageID _currentPageID;

        public ContactWindowBaseVM(string contactOptionType)
        {
            _contactOptionType = contactOptionType;

            // The handler bound here is virtual, so events reach the derived override, such as
            // ChatWindowVM's, which also hides or shows the browser.
            Navigator.OverlayVisibilityChanged += Navigator_OverlayVisibilityChanged;
            Navigator.OverlayContentChanged += Navigator_OverlayContentChanged;
        }

        public string Title
        {
            get
            {
                return _title;
            }
            // Title raises no change notification, so a binding shows only the value present when
            // it reads it.
            protected set
            {
                _title = value;
            }
        }
        public ICommand CloseCommand
        {
            get
            {
                // The command is created on first read and reused afterwards.
                if (_closeCommand == null)
                    _closeCommand = new RelayCommand(param => this.OnCloseCommand());
                return _closeCommand;
            }
        }

        public ICommand FeedbackCommand
        {
            get
            {
                if (_feedbackCommand == null)
                    _feedbackCommand = new RelayCommand(param => this.RunFeedback());
                return _feedbackCommand;
            }
        }

        private void OnCloseCommand()
        {
            App app = App.Current as App;
            // AppToExit is set first, so a browser-ready callback that arrives during the prompt
            // does not show the browser.
            app.AppToExit = true;
            try
            {
                IXVEVO.SupportFramework.Utilities.CustomerExperience.CustomerFeedback cf = new IXVEVO.SupportFramework.Utilities.CustomerExperience.CustomerFeedback();
                if (cf.ShowFeedbackPrompt("contact"))
                {
                    // Both callbacks end in ExitApp, so the app shuts down whichever one is
                    // chosen. The return skips the immediate exit below.
                    IXVEVO.SupportFramework.UI.Utilities.MessageBox.Show(Translations.Instance.GetTranslationFromKey("CON_Feedback"), Title, MessageBoxButton.OKCancel, MessageBoxImage.Information, (o) => { this.RunFeedbackBeforeExit(o); }, null, null, (o) => { this.ExitApp(o); }, Translations.Instance.GetTranslationFromKey("GLB_Acknowledgment"), "", "", Translations.Instance.GetTranslationFromKey("GLB_CancelButtonText"));
                    return;
                }
            }
            catch { }
            // This line is reached when no prompt is due or when the prompt code throws; the
            // exception is swallowed and the app exits directly.
            ExitApp(null);
        }

        private void RunFeedback()
        {
            // When no page index applies, -1 is what LaunchCustomerFeedback receives.
            int i = GetPageIndex(_contactOptionType, _currentPageID);
            IXVEVO.SupportFramework.UI.Utilities.CustomerFeedback cf = new IXVEVO.SupportFramework.UI.Utilities.CustomerFeedback();
            cf.LaunchCustomerFeedback(i);
        }
        /// <summary>
        /// Runs feedback before shutting down; the parameter from the message box is ignored.
        /// </summary>
        private void RunFeedbackBeforeExit(object param)
        {
            RunFeedback();
            ExitApp(null);
        }

        private void ExitApp(object param)
        {
            Application.Current.Shutdown();
        }

        public int GetPageIndex(string contactOptionType, ContactPageID contactPageID)
        {
            // CHAT maps to the chat index for every option type. Text and voice map steps 1 to 3,
            // and any other combination, such as RAVOICE with an unmapped page, returns -1.
            if (contactPageID == ContactPageID.CHAT)
                return Convert.ToInt32(SupportAssistantCommon.HPSAPageIndex.CONP_Chat);
            if (contactOptionType == ContactOptionType.RATEXT)
            {
                switch (contactPageID)
                {
                    case ContactPageID.STEP_1:
                        return Convert.ToInt32(SupportAssistantCommon.HPSAPageIndex.CONP_Text_Step1);
                    case ContactPageID.STEP_2:
                        return Convert.ToInt32(SupportAssistantCommon.HPSAPageIndex.CONP_Text_Step2);
                    case ContactPageID.STEP_3:
                        return Convert.ToInt32(SupportAssistantCommon.HPSAPageIndex.CONP_Text_Step3);
                    default:
                        break;
                }
            }
            else if (contactOptionType == ContactOptionType.RAVOICE)
            {

                switch (contactPageID)
                {
                    case ContactPageID.STEP_1:
                        return Convert.ToInt32(SupportAssistantCommon.HPSAPageIndex.CONP_Voice_Step1);
                    case ContactPageID.STEP_2:
                        return Convert.ToInt32(SupportAssistantCommon.HPSAPageIndex.CONP_Voice_Step2);
                    case ContactPageID.STEP_3:
                        return Convert.ToInt32(SupportAssistantCommon.HPSAPageIndex.CONP_Voice_Step3);
                    default:
                        break;
                }
            }
            return -1;
        }


        private UserControl _currentoverlaycontrol;
        public UserControl OverlayContent
        {
            get
            {
                return this._currentoverlaycontrol;
            }
            set
            {
                // Unlike ShowAnimation in ChatVM, this raises PropertyChanged even when the same
                // control is set again.
                this._currentoverlaycontrol = value;
                this.OnPropertyChanged("OverlayContent");
            }
        }

        private Visibility _overlayvisible;
        public Visibility IsOverlayVisible
        {
            get
            {
                return this._overlayvisible;
            }
            set
            {
                this._overlayvisible = value;
                this.OnPropertyChanged("IsOverlayVisible");
            }
        }

        /// <summary>
        /// The base behaviour only toggles the overlay: a boxed true shows it, false collapses it,
        /// and a sender that is not a bool is ignored.
        /// </summary>
        protected virtual void Navigator_OverlayVisibilityChanged(object sender, EventArgs e)
        {
            if (sender is bool)
            {
                if ((bool)sender)
                {
                    this.IsOverlayVisible = Visibility.Visible;
                }
                else
                {
                    this.IsOverlayVisible = Visibility.Collapsed;
                }
            }
        }

        private void Navigator_OverlayContentChanged(object sender, EventArgs e)
        {
            // A null sender, or one that is not a UserControl, leaves the current overlay content
            // unchanged.
            if (sender is UserControl)
            {
                this.OverlayContent = (UserControl)sender;
            }
        }
    }
}
