/*
 * View model for the error overlay: it shows the transfer error text, and on close it hides the
 * overlay and sends the wizard back to its first page through the navigation delegate MainWindowVM
 * supplied.
 */
using ContactTechnicalSupport.CommonHelp;
using IXVEVO.SupportFramework.UI.Navigation;
using System.Windows.Input;

namespace ContactTechnicalSupport.ViewModel
{
    public class ExceptionVM : ViewModelBase
    {
        private ContactNavigateDelegate _pageNavigate;
        private string _error;
        private RelayCommand _closeCommand;

        public ExceptionVM(ContactNavigateDelegate pageNavigate, string errorMessage)
        {
            _pageNavigate = pageNavigate;
            _error = errorMessage;
        }

        public string Error
        {
            get { return _error; }
        }

        public ICommand CloseCommand
        {
            get
            {
                if (_closeCommand == null)
                {
                    _closeCommand = new RelayCommand(param => OnClose());
                }

                return _closeCommand;
            }
        }

        private void OnClose()
        {
            // The overlay is hidden here because the STEP_1 navigation only replaces the window
            // content and leaves the overlay as it is.
            Navigator.SetOverlayVisibility(false);
            _pageNavigate(ContactPageID.STEP_1);
        }
    }
}
