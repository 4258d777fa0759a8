/*
 * Code-behind for the check-result window: each button closes it, then hands control to the
 * AutomaticUpdater held by its UpdateViewModel, which opens the download or install window next.
 */
using System.Windows;
using EonExperience.ProductUpdater.ViewModel;

namespace EonExperience.ProductUpdater.View
{
    /// <summary>
    /// Shows the result of an update check and offers the download or the installation.
    /// </summary>
    public partial class CheckUpdateWindow : Window
    {
        public CheckUpdateWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This works only after AutomaticUpdater.Open has set DataContext to an UpdateViewModel,
        /// and both action buttons depend on it.
        /// </summary>
        private AutomaticUpdater Updater { get { return ((UpdateViewModel)DataContext).Updater; } }

        private void Download_Click(object sender, RoutedEventArgs e)
        {
            Close();
            Updater.ShowDownloadUpdate();
        }

        private void Install_Click(object sender, RoutedEventArgs e)
        {
            Close();
            Updater.ShowDownloadCompleteNotification();
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
