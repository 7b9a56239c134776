/*
 * View model for the wizard window. It drives the page sequence through Next, which each page view
 * model receives as its navigation delegate. Step 1 collects details, step 2 runs the transfer and
 * step 3 shows the connection result. An error opens an overlay over the current page instead of
 * replacing it. The window title depends on quick-session mode and the contact option type.
 */
using ContactTechnicalSupport.Controls;
using IXVEVO.SupportFramework.UI.Navigation;
using IXVEVO.SupportFramework.Utilities.Contact;
using System.Threading;
using System.Windows.Controls;
using Localization = IXVEVO.SupportFramework.Localization;

namespace ContactTechnicalSupport.ViewModel
{
    public class MainWindowVM : ContactWindowBaseVM
    {
        private WaitHandle _mainWindowHandle;
        private bool _quickSession;
        private ContactOption _option;
        private TransferVM _transferVM;
        private ViewModelBase _windowContent;

        public ViewModelBase WindowContent
        {
            get { return _windowContent; }
            set
            {
                if (_windowContent != value)
                {
                    _windowContent = value;
                    OnPropertyChanged("WindowContent");
                }
            }
        }

        public MainWindowVM(bool quickSession, ContactOption option)
            : base(option.Type)
        {
            _quickSession = quickSession;
            _option = option;

            bool createdNew;
            _mainWindowHandle = new EventWaitHandle(false, EventResetMode.AutoReset, "Global\\ContactMainWindowEvent", out createdNew);

            if (quickSession)
            {
                // Quick sessions use a fixed title rather than a translated one.
                Title = "HP75";
            }
            else
            {
                // Types other than text and voice keep whatever Title the base class set.
                if (option.Type == ContactOptionType.RATEXT)
                {
                    Title = Localization.Translations.Instance.GetTranslationFromKey("CON_Title_Chat");
                }
                else if (option.Type == ContactOptionType.RAVOICE)
                {
                    Title = Localization.Translations.Instance.GetTranslationFromKey("CON_Title_Call");
                }
            }

            Next(ContactPageID.STEP_1);
        }

        private void Next(ContactPageID nextPageID)
        {
            switch (nextPageID)
            {
                case ContactPageID.STEP_1:
                    {
                        _currentPageID = ContactPageID.STEP_1;
                        // Each visit builds a new InformVM, so returning here from the error
                        // overlay or Stop reloads the saved user info.
                        WindowContent = new InformVM(new ContactNavigateDelegate(Next), _quickSession);
                        break;
                    }
                case ContactPageID.STEP_2:
                    {
                        _currentPageID = ContactPageID.STEP_2;
                        // Kept so STEP_3 and EXCEPTION can read SessionID and ErrorMessage. Each
                        // new TransferVM starts its own worker thread.
                        _transferVM = new TransferVM(new ContactNavigateDelegate(Next));
                        WindowContent = _transferVM;
                        break;
                    }
                case ContactPageID.STEP_3:
                    {
                        _currentPageID = ContactPageID.STEP_3;
                        // Reached only from TransferVM after it has stored the session ID.
                        WindowContent = new ConnectVM(_option.Type, _transferVM.SessionID, _option.Phones);
                        break;
                    }
                case ContactPageID.EXCEPTION:
                    {
                        // Exception here is the error overlay control, since this file imports the
                        // Controls namespace and not System. _currentPageID and WindowContent stay
                        // unchanged, so the overlay covers the transfer page until ExceptionVM
                        // closes it.
                        UserControl control = new Exception();
                        control.DataContext = new ExceptionVM(new ContactNavigateDelegate(Next), _transferVM.ErrorMessage);

                        Navigator.SetOverlayContent(control);
                        Navigator.SetOverlayVisibility(true);
                        break;
                    }
            }
        }
    }
}
