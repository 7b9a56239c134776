// Stand-in for the support framework's message box: a system message box, then the callback that
// matches the answer. The system box keeps its own button texts.
using System;
using System.Windows;

namespace IXVEVO.SupportFramework.UI.Utilities
{
    public static class MessageBox
    {
        public static void Show(string message, string title, MessageBoxButton buttons, MessageBoxImage image,
            Action<object> okCallback, Action<object> yesCallback, Action<object> noCallback, Action<object> cancelCallback,
            string okText, string yesText, string noText, string cancelText)
        {
            MessageBoxResult result = System.Windows.MessageBox.Show(message, title, buttons, image);
            Action<object> callback;
            switch (result)
            {
                case MessageBoxResult.OK:
                    callback = okCallback;
                    break;
                case MessageBoxResult.Yes:
                    callback = yesCallback;
                    break;
                case MessageBoxResult.No:
                    callback = noCallback;
                    break;
                default:
                    callback = cancelCallback;
                    break;
            }
            callback?.Invoke(result);
        }
    }
}
