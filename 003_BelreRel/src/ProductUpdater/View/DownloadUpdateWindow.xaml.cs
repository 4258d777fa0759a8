using System.Windows;

namespace EonExperience.ProductUpdater.View
{
    /// <summary>
    /// Shows the installer's download; closing the window cancels it.
    /// </summary>
    public partial class DownloadUpdateWindow : Window
    {
        public DownloadUpdateWindow()
        {
            InitializeComponent();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
