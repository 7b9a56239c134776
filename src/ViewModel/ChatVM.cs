/*
 * View model for the chat pane. It obtains the remote-assist session, formats the session ID for
 * display, and owns the browser that shows the session page. When the browser signals ready, this
 * class notifies the window view model, stops the loading animation and shows the browser.
 * ShowAnimation becoming false therefore also marks the browser as shown.
 */
using System.Windows;
using IXVEVO.SupportFramework.Utilities.Contact;
using IXVEVO.SupportFramework.UI.Utilities;
using IXVEVO.SupportFramework.UI.Navigation;
using Microsoft.Win32;
using System.Windows.Controls;
using IXVEVO.SupportFramework.Common.AppProperties;
using IXVEVO.SupportFramework.Common;
using IXVEVO.SupportFramework.Utilities.CustomerExperience;
using ContactTechnicalSupport.CommonHelp;
using System.Windows.Media.Animation;
using ContactTechnicalSupport.Controls;

namespace ContactTechnicalSupport.ViewModel
{
    public class ChatVM : ViewModelBase
    {
        private ChatControlReadyDelegate _chatControlReadyCallBack;
        private bool _showAnimation = true;
        private string _phoneNumber, _sessionID;
        private WebBrowserWF _chatWebBrowser;

        public ChatVM(string phone, bool noticeIfCaseAssigned, ChatControlReadyDelegate callBack)
        {
            _phoneNumber = phone;
            _chatControlReadyCallBack = callBack;
            RAOptionClient raClient = new RAOptionClient();
            // The raw ID goes through FormatSessionID, so SessionID shows space-separated groups
            // of three characters.
            _sessionID =  StringFormat.FormatSessionID(raClient.SessionID);
            _chatWebBrowser = new WebBrowserWF(raClient.GetSessionURL(), noticeIfCaseAssigned, WebBrowserReady);
        }

        private void WebBrowserReady()
        {
            App app = App.Current as App;
            // The close command sets this flag; once the app is exiting, the browser is never
            // shown.
            if (app.AppToExit)
            {
                return;
            }

            _chatControlReadyCallBack();
            ShowAnimation = false;
            _chatWebBrowser.Show();
        }
        public delegate void ChatControlReadyDelegate();

      
        public Visibility ShowPhoneNumber
        {
            get
            {
                // A null or empty phone hides the number. The window view model passes null except
                // for new or quick voice sessions.
                if(string.IsNullOrEmpty(_phoneNumber))
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
        }


        public string PhoneNumber
        {
            get
            {
                return _phoneNumber;
            }
        }

        public string SessionID
        {
            get
            {
                return _sessionID;
            }
        }

        public bool ShowAnimation
        {
            get
            {
                return _showAnimation;
            }
            set
            {
                // PropertyChanged is raised only when the value actually changes.
                if(_showAnimation != value)
                {
                    _showAnimation = value;
                    OnPropertyChanged("ShowAnimation"); 
                }
            }
        }
        public WebBrowserWF ChatWebBrowser
        {
            get
            {
                return _chatWebBrowser;
            }
        }

        /// <summary>
        /// This only hides the form, leaving it and its page in place; ChatWebBrowser.Show brings
        /// it back.
        /// </summary>
        public void HideWebBrowser()
        {
            _chatWebBrowser.Hide();
        }

    }
}
