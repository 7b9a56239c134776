/*
 * View model for the last wizard page, shown once a remote session exists. It formats the session
 * ID, shows the agent phone numbers only for voice contacts, and lists product and OS details as
 * label/value rows that each carry an automation ID. Constructing it also makes App build the
 * hidden chat window, so the chat is ready while this page is shown. A clipboard command copies
 * whatever value the view passes in.
 */
using ContactTechnicalSupport.CommonHelp;
using IXVEVO.SupportFramework.Common.SystemInformation;
using IXVEVO.SupportFramework.Localization;
using IXVEVO.SupportFramework.Utilities.Contact;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace ContactTechnicalSupport.ViewModel
{
    public class ConnectVM : ViewModelBase
    {
        private string _title;
        private Visibility _showInfo;
        private string _ticketID;
        private string _callingNumber;
        private RelayCommand _clipCommand;

        public ConnectVM(string contactOptionType, string sessionID, string agentPhones)
        {
            _ticketID = sessionID;
            _callingNumber = agentPhones;

            // Voice contacts get the first title and a visible info block. Any other type gets the
            // second title, and its info block is Collapsed, so it takes no space.
            if (contactOptionType == ContactOptionType.RAVOICE)
            {
                _title = Translations.Instance.GetTranslationFromKey("CON_Success_title1");
                _showInfo = Visibility.Visible;
            }
            else
            {
                _title = Translations.Instance.GetTranslationFromKey("CON_Success_title2");
                _showInfo = Visibility.Collapsed;
            }

            App app = Application.Current as App;
            // This side effect runs each time a ConnectVM is built and replaces App's chat window.
            app.CreateChatWindow();
        }

        public string Title
        {
            get { return _title; }
        }

        public Visibility ShowInfo
        {
            get { return _showInfo; }
        }

        public string TicketID
        {
            // The raw ID is kept, and formatting is applied on every read.
            get { return StringFormat.FormatSessionID(_ticketID); }
        }

        public string CallingNumber
        {
            get { return _callingNumber; }
        }

        public List<MessagePair> ProductTable
        {
            get
            {
                // Each read queries a fresh system-information object and returns a new list.
                HPSystemInformation hpSystemInformation = new HPSystemInformation();

                // string.Format fills the {0} in each translated label with an empty string.
                return new List<MessagePair>
                {
                    new MessagePair(string.Format(Translations.Instance.GetTranslationFromKey("GLB_ProdName"), ""), hpSystemInformation.ProductName, "ProductTableItem1"),
                    new MessagePair(string.Format(Translations.Instance.GetTranslationFromKey("GLB_SerialNo"), ""), hpSystemInformation.SerialNumber, "ProductTableItem2"),
                    new MessagePair(string.Format(Translations.Instance.GetTranslationFromKey("GLB_ProductNo"), ""), hpSystemInformation.ProductNumber, "ProductTableItem3")
                };
            }
        }

        public List<MessagePair> OSTable
        {
            get
            {
                return new List<MessagePair>
                {
                    new MessagePair(Translations.Instance.GetTranslationFromKey("MPC_Spec_OS"), OSInformation.OSVersion, "OSTableItem1")
                };
            }
        }

        public ICommand ClipCommand
        {
            get
            {
                if (_clipCommand == null)
                {
                    _clipCommand = new RelayCommand(param => OnClipCommand(param));
                }

                return _clipCommand;
            }
        }

        private void OnClipCommand(object param)
        {
            // The second argument true keeps the text on the clipboard after the app exits. A null
            // parameter throws at ToString.
            Clipboard.SetDataObject(param.ToString(), true);
        }
    }

    /// <summary>
    /// Bindable row with a label, a value and an automation ID, used by the tables above.
    /// </summary>
    public class MessagePair
    {
        private string _label;
        private string _value;
        private string _automationID;

        public string Label
        {
            get { return _label; }
            set { _label = value; }
        }

        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public string AutomationID
        {
            get { return _automationID; }
            set { _automationID = value; }
        }

        public MessagePair()
        {
        }

        public MessagePair(string label, string value, string automationID)
        {
            _label = label;
            _value = value;
            _automationID = automationID;
        }
    }
}
