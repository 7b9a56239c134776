/*
 * Code-behind for the connect view that only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace ContactTechnicalSupport.Controls
{
    public partial class Connect : UserControl
    {
        public Connect()
        {
            InitializeComponent();
        }
    }
}
