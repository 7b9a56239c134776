/*
 * Main window; its constructor only builds the layout from XAML.
 */
using System.Windows;

namespace ContactTechnicalSupport
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            this.InitializeComponent();
        }
    }
}
