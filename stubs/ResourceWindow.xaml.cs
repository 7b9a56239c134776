// Stand-in for the support framework's window body: see ResourceWindow.xaml.
using System.Windows.Controls;

namespace IXVEVO.SupportFramework.UI.UserControls.Windows
{
    public partial class ResourceWindow : UserControl
    {
        public ResourceWindow()
        {
            InitializeComponent();
        }
    }
}
