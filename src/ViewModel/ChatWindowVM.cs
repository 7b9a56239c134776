/*
 * Sets up the chat window. It picks the title, decides whether a phone number and a wait for case
 * assignment apply, creates the chat view model, and registers remote assist until the app exits.
 * A named system-wide event lets another process signal the main window to close. The chat pane's
 * ready signal opens the window only for new sessions.
 */
using IXVEVO.SupportFramework.Common.AppProperties;
using IXVEVO.SupportFramework.Localization;
using IXVEVO.SupportFramework.UI.Navigation;
using IXVEVO.SupportFramework.UI.Utilities;
using IXVEVO.SupportFramework.Utilities.Contact;
using IXVEVO.SupportFramework.Utilities.CustomerExperience;
using Microsoft.Win32;
using System;
using System.Threading;
using System.Windows;

namespace ContactTechnicalSupport.ViewModel
{
    public class ChatWindowVM : ContactWindowBaseVM
    {
        private bool _newSession;
        private ContactOption _option;
        private WaitHandle _chatWindowHandle;
        private ChatVM _windowContent;

        public ChatWindowVM(bool newSession, bool quickSession, ContactOption option):base(option.Type)
        {
            _newSession = newSession;
            _option = option;
            bool createNew;
            // The Global prefix puts the event in the global kernel namespace, shared across
            // sessions; AutoReset releases one wait per Set.
            _chatWindowHandle =
                new EventWaitHandle(false, EventResetMode.AutoReset, "Global\\ContactChatWindowEvent", out createNew);
            // An infinite timeout with executeOnlyOnce set to false keeps the wait registered, so
            // every signal invokes the callback.
            ThreadPool.RegisterWaitForSingleObject(_chatWindowHandle, CloseChatWindowCallback, null, -1, false);
            Application.Current.Exit += Current_Exit;

            
            // Paired with UnregisterRemoteAssist in Current_Exit.
            RAOptionClient.RegisterRemoteAssist();

            bool noticeIfCaseAssigned = false;
            string number = null;
            // Quick sessions get a fixed title, and only quick voice sessions wait for case
            // assignment and show the phone number.
            if (quickSession)
            {
                this.Title = "HP75";
                if (option.Type == ContactOptionType.RAVOICE)
                {
                    noticeIfCaseAssigned = true;
                    number = option.Phones;
                }
            }
            else
            {
                // Text chat never shows a number. Voice shows one and waits for case assignment
                // only for a new session. Any other option type leaves Title unset.
                if (option.Type == ContactOptionType.RATEXT)
                {
                    this.Title = Translations.Instance.GetTranslationFromKey("CON_Title_Chat");
                }
                else if (option.Type == ContactOptionType.RAVOICE)
                {
                    this.Title = Translations.Instance.GetTranslationFromKey("CON_Title_Call");
                    if (newSession)
                    {
                        noticeIfCaseAssigned = true;
                        number = option.Phones;
                    }
                }
            }

            _windowContent = new ChatVM(number, noticeIfCaseAssigned, ChatControlReady);
        }

         public ChatVM WindowContent
        {
            get
            {
                return _windowContent;
            }
        }

         private void ChatControlReady()
         {
             // The chat window is opened here only when the pane becomes ready for a new session.
             if (_newSession)
             {
                 App app = App.Current as App;
                 app.ShowChatWindow();
             }
         }

         //Called when the chat window event is signaled; closes the main window.
         private void CloseChatWindowCallback(object state, bool timeout)
         {
             // The wait callback runs on a thread-pool thread, so the close is marshalled to the
             // UI thread, and Invoke blocks until it has run.
             System.Windows.Application.Current.Dispatcher.Invoke(new System.Action(() => { System.Windows.Application.Current.MainWindow.Close(); }));
         }


         /// <summary>
         /// The browser is a separate top-level form drawn above WPF content, so it must be hidden
         /// while an overlay shows and shown again after; ShowAnimation being false means it was
         /// already shown.
         /// </summary>
         protected override void Navigator_OverlayVisibilityChanged(object sender, EventArgs e)
         {
             // The new visibility arrives as a boxed bool in sender; any other sender is ignored.
             if (sender is bool)
             {
                 if ((bool)sender)
                 {
                     this.IsOverlayVisible = Visibility.Visible;
                     if (!_windowContent.ShowAnimation)
                         _windowContent.HideWebBrowser();
                 }
                 else
                 {
                     this.IsOverlayVisible = Visibility.Collapsed;
                     if (!_windowContent.ShowAnimation)
                         _windowContent.ChatWebBrowser.Show();
                 }
             }
         }

         private void Current_Exit(object sender, ExitEventArgs e)
        {
            RAOptionClient.UnregisterRemoteAssist();
        }

    }

}
