// Stand-in for the support framework's navigator: tells the windows what the overlay shows and
// whether it is visible, with the value as the sender.
using System;
using System.Windows.Controls;

namespace IXVEVO.SupportFramework.UI.Navigation
{
    public static class Navigator
    {
        public static event EventHandler OverlayVisibilityChanged;
        public static event EventHandler OverlayContentChanged;

        public static void SetOverlayVisibility(bool visible)
        {
            OverlayVisibilityChanged?.Invoke(visible, EventArgs.Empty);
        }

        public static void SetOverlayContent(UserControl content)
        {
            OverlayContentChanged?.Invoke(content, EventArgs.Empty);
        }
    }
}
