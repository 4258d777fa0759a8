using System.Windows;
using iC3D_Client.Preferences;

namespace iC3D_Client
{
    /// <summary>
    /// Interaction logic for AboutWindow.xaml
    /// </summary>
    public partial class AboutWindow : Window
    {

        public AboutWindow()
        {
            this.InitializeComponent();
        }

    }

}
