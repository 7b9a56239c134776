/*
 * Code-behind for the error overlay view that only loads its XAML.
 */
using System;
using System.Windows.Controls;

namespace ContactTechnicalSupport.Controls
{
    public partial class Exception : UserControl
    {
        public Exception()
        {
            InitializeComponent();
        }
    }
}
