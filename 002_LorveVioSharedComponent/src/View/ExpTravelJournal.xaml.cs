using System.Windows;
using LorveVio.SharedComponent.Model;
using LorveVio.SharedComponent.ViewModel;

namespace LorveVio.SharedComponent.View
{
    /// <summary>
    /// Lists the travel history (an ExpTravelJournalViewModel); closing it after "Go back" leaves the
    /// chosen scene in SelectedScene.
    /// </summary>
    public partial class ExpTravelJournal : Window
    {
        public ExpTravelJournal()
        {
            InitializeComponent();
        }

        private void GoBack_Click(object sender, RoutedEventArgs e)
        {
            ExpScene scene = SceneList.SelectedItem as ExpScene;
            if (scene != null)
            {
                ((ExpTravelJournalViewModel)DataContext).SelectedScene = scene;
                Close();
            }
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
