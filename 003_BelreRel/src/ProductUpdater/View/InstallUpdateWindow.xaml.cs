/*
 * The Install button closes the window, then has the view model's AutomaticUpdater raise
 * StartUpdateInstaller with the installer path. Later only closes, so the downloaded file stays
 * available for a later offer.
 */
using System.Windows;
using EonExperience.ProductUpdater.ViewModel;

namespace EonExperience.ProductUpdater.View
{
    /// <summary>
    /// Offers to run the downloaded installer now.
    /// </summary>
    public partial class InstallUpdateWindow : Window
    {
        public InstallUpdateWindow()
        {
            InitializeComponent();
        }

        private void Install_Click(object sender, RoutedEventArgs e)
        {
            Close();
            ((UpdateViewModel)DataContext).Updater.Install();
        }

        private void Later_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
