using System.Windows;
using LorveVio.SharedComponent.ViewModel;

namespace LorveVio.SharedComponent.View
{
    /// <summary>
    /// A web browser driven by its BrowserWindowViewModel: the address bar shows where it is and
    /// takes a new address only in edit mode.
    /// </summary>
    public partial class BrowserWindow : Window
    {
        public BrowserWindow()
        {
            InitializeComponent();
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            BrowserWindowViewModel viewmodel = DataContext as BrowserWindowViewModel;
            if (viewmodel != null)
            {
                viewmodel.Close();
            }
            else
            {
                Close();
            }
        }
    }
}
