using System.Windows;

namespace iC3D_Client
{
    /// <summary>
    /// Interaction logic for AboutWindow.xaml
    /// </summary>
    public partial class AboutWindow : Window
    {

        /// <summary>
        /// InitializeComponent loads AboutWindow.xaml. This window has no other logic.
        /// </summary>
        public AboutWindow()
        {
            this.InitializeComponent();
        }

    }

}
