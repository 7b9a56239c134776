/*
 * Code-behind for the chat window. It runs the framework's full-screen repair after XAML
 * initialization, then adjusts the content margin and height each time the window's state changes
 * its size.
 */
using ContactTechnicalSupport.ViewModel;
using IXVEVO.SupportFramework.UI.UserControls.Windows;
using IXVEVO.SupportFramework.UI.Utilities;
using System.Windows;
using IXVEVO.SupportFramework.Utilities.Contact;
using IXVEVO.SupportFramework.Utilities.CustomerExperience;

namespace ContactTechnicalSupport
{
    public partial class ChatWindow : Window
    {
        public ChatWindow()
        {
            this.InitializeComponent();

            CommonHelp.FullScreenManager.RepairWpfWindowFullScreenBehavior(this);
            
        }

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (WindowState == WindowState.Maximized)
            {
                // When maximized, a margin of -1 pushes the content one pixel past every edge.
                this.ChatResourceWindow.Margin = new Thickness(-1);
            }
            else if (WindowState == WindowState.Normal)
            {
                this.ChatResourceWindow.Margin = new Thickness(0);
                // On return to Normal, the height is capped at 640 and reset to it, so a restored
                // window is never taller than that.
                this.MaxHeight = 640;
                this.Height = 640;
            }
        }

    }

}
