/*
 * View model for the first wizard page, which collects name, email (entered twice), phone and a
 * problem description. Every setter trims its input, raises change notification and re-runs the
 * check that colors the matching tip red, and each check then recomputes whether Next is enabled.
 * Values saved by the remote assistance client prefill the fields, and Next saves them back before
 * moving to the transfer page. A quick session needs only the terms accepted.
 */
using ContactTechnicalSupport.CommonHelp;
using IXVEVO.SupportFramework.Utilities.Contact;
using System;
using System.Windows.Input;

namespace ContactTechnicalSupport.ViewModel
{
    public class InformVM : ViewModelBase
    {
        private bool _quickSession;
        private ContactNavigateDelegate _pageNavigate;
        /// <summary>
        /// Client used both to read the saved user info at construction and to store it again on
        /// Next.
        /// </summary>
        RAOptionClient _RAClient = new RAOptionClient();
        private string _lastName;
        private string _firstName;
        private string _eMail;
        private string _confirmEMail;
        private string _phoneNumber;
        private string _shortDescription;
        private bool _acceptTerms;

        /// <summary>
        /// Derived state, recomputed by the Set*TipColor and SetNextButtonStatus methods rather
        /// than set by the view.
        /// </summary>
        private bool _enableNextButton;
        private bool _redInformationTip;
        private bool _redDescriptionTip;

        private RelayCommand _termsLinkCommand;
        private RelayCommand _collectedDataLinkCommand;
        private RelayCommand _nextCommand;

        public InformVM(ContactNavigateDelegate pageNavigate, bool quickSession)
        {
            _pageNavigate = pageNavigate;
            _quickSession = quickSession;

            InitEditControls();
        }

        public string LastName
        {
            get { return _lastName; }
            set
            {
                // Validation works on the trimmed value, not the raw text.
                _lastName = StringFormat.SafeTrim(value);
                OnPropertyChanged("LastName");
                SetInformationTipColor();
            }
        }

        public string FirstName
        {
            get { return _firstName; }
            set
            {
                _firstName = StringFormat.SafeTrim(value);
                OnPropertyChanged("FirstName");
                SetInformationTipColor();
            }
        }

        public string EMail
        {
            get { return _eMail; }
            set
            {
                _eMail = StringFormat.SafeTrim(value);
                OnPropertyChanged("EMail");
                SetInformationTipColor();
            }
        }

        public string ConfirmEMail
        {
            get { return _confirmEMail; }
            set
            {
                _confirmEMail = StringFormat.SafeTrim(value);
                OnPropertyChanged("ConfirmEMail");
                SetInformationTipColor();
            }
        }

        public string PhoneNumber
        {
            get { return _phoneNumber; }
            set
            {
                _phoneNumber = StringFormat.SafeTrim(value);
                OnPropertyChanged("PhoneNumber");
                SetInformationTipColor();
            }
        }

        public string ShortDescription
        {
            get { return _shortDescription; }
            set
            {
                _shortDescription = StringFormat.SafeTrim(value);
                OnPropertyChanged("ShortDescription");

                // The description goes to App on every edit, so the exit report has the latest
                // text even if Next is never pressed.
                App app = App.Current as App;
                app.ProblemDescription = _shortDescription;

                SetDescriptionTipColor();
            }
        }

        public bool AcceptTerms
        {
            get { return _acceptTerms; }
            set
            {
                _acceptTerms = value;
                OnPropertyChanged("AcceptTerms");
                // Accepting the terms re-evaluates only the Next button, not the tips.
                SetNextButtonStatus();
            }
        }

        public bool EnableNextButton
        {
            get { return _enableNextButton; }
            set
            {
                _enableNextButton = value;
                OnPropertyChanged("EnableNextButton");
            }
        }

        public bool RedInformationTip
        {
            get { return _redInformationTip; }
            set
            {
                // Notification is raised only on an actual change.
                if (_redInformationTip != value)
                {
                    _redInformationTip = value;
                    OnPropertyChanged("RedInformationTip");
                }
            }
        }

        public bool RedDescriptionTip
        {
            get { return _redDescriptionTip; }
            set
            {
                if (_redDescriptionTip != value)
                {
                    _redDescriptionTip = value;
                    OnPropertyChanged("RedDescriptionTip");
                }
            }
        }

        public ICommand TermsLinkCommand
        {
            get
            {
                if (_termsLinkCommand == null)
                {
                    _termsLinkCommand = new RelayCommand(param => OnTermsLinkCommand());
                }

                return _termsLinkCommand;
            }
        }

        public ICommand CollectedDataLinkCommand
        {
            get
            {
                if (_collectedDataLinkCommand == null)
                {
                    _collectedDataLinkCommand = new RelayCommand(param => OnCollectedDataLinkCommand());
                }

                return _collectedDataLinkCommand;
            }
        }

        public ICommand NextCommand
        {
            get
            {
                if (_nextCommand == null)
                {
                    _nextCommand = new RelayCommand(param => OnNextCommand());
                }

                return _nextCommand;
            }
        }

        private void InitEditControls()
        {
            // Saved values are written straight into the fields, skipping the setters. The
            // confirmation is set to the saved email, so stored info passes the match check.
            RAOptionClient.UserInformation userInfo = _RAClient.UserInfo;
            if (userInfo != null)
            {
                _lastName = userInfo.LastName;
                _firstName = userInfo.FirstName;
                _eMail = userInfo.Email;
                _confirmEMail = userInfo.Email;
                _phoneNumber = userInfo.Phone;
            }

            SetInformationTipColor();
            // AcceptTerms starts false, so Next starts disabled whatever the tips show.
            SetDescriptionTipColor();
        }

        private void SaveEditControls()
        {
            RAOptionClient.UserInformation userInfo = new RAOptionClient.UserInformation();
            userInfo.LastName = _lastName;
            userInfo.FirstName = _firstName;
            userInfo.Email = _eMail;
            userInfo.Phone = _phoneNumber;
            // The confirmation email is not stored; only one address is saved.
            userInfo.ProblemDescription = _shortDescription;

            _RAClient.UserInfo = userInfo;
        }

        private void SetInformationTipColor()
        {
            // Any empty required field or a failed email check turns the information tip red. The
            // description has its own tip.
            if (string.IsNullOrEmpty(_lastName) || string.IsNullOrEmpty(_firstName) || string.IsNullOrEmpty(_eMail) || string.IsNullOrEmpty(_phoneNumber) || !IsValidEmailAddress())
            {
                RedInformationTip = true;
            }
            else
            {
                RedInformationTip = false;
            }

            SetNextButtonStatus();
        }

        private void SetDescriptionTipColor()
        {
            if (string.IsNullOrEmpty(_shortDescription))
            {
                RedDescriptionTip = true;
            }
            else
            {
                RedDescriptionTip = false;
            }

            SetNextButtonStatus();
        }

        private void SetNextButtonStatus()
        {
            // A quick session ignores both tips and depends only on the terms.
            if (_quickSession)
            {
                if (AcceptTerms)
                {
                    EnableNextButton = true;
                }
                else
                {
                    EnableNextButton = false;
                }
            }
            else
            {
                // A full request needs both tips clear and the terms accepted.
                if (!RedInformationTip && !RedDescriptionTip && AcceptTerms)
                {
                    EnableNextButton = true;
                }
                else
                {
                    EnableNextButton = false;
                }
            }
        }

        private bool IsValidEmailAddress()
        {
            if (string.IsNullOrEmpty(_eMail) || string.IsNullOrEmpty(_confirmEMail))
            {
                return false;
            }

            // The == comparison is exact: "a@b" in both fields passes, "a@b" against "A@b" fails,
            // and "ab" in both fails because only the presence of '@' is checked.
            if (_eMail == _confirmEMail && _eMail.Contains("@"))
            {
                return true;
            }

            return false;
        }

        private void OnNextCommand()
        {
            // The info is saved before navigating, so it is stored before the transfer page starts
            // its work.
            SaveEditControls();
            _pageNavigate(ContactPageID.STEP_2);
        }

        private void OnTermsLinkCommand()
        {
            RAOptionClient.ShowDisclaimer();
        }

        private void OnCollectedDataLinkCommand()
        {
            // The current field values are passed as they stand, including empty or null ones.
            RAOptionClient.ShowCollectedSystemData(_lastName, _firstName, _eMail, _phoneNumber, _shortDescription);
        }
    }
}
