/*
 * Code-behind for the chat view: once the control has loaded, it hands its placeholder element to
 * the ChatVM's browser so the browser is hosted inside it, and it ignores any other data context.
 */
using ContactTechnicalSupport.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace ContactTechnicalSupport.Controls
{
    public partial class Chat : UserControl
    {
        public Chat()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            ChatVM vm = this.DataContext as ChatVM;
            if (vm != null)
            {
                vm.ChatWebBrowser.AddToWPFControl(_webBrowserPlacementTarget);
            }
        }
    }
}
