using System.Windows;
using LorveVio.SharedComponent.Utilities;

namespace LorveVio.SharedComponent.View
{
    /// <summary>
    /// The user's settings of the shared component: the folder that portal scenes download into.
    /// OK saves them; Cancel leaves them as they were.
    /// </summary>
    public partial class UserSettings : Window
    {
        public UserSettings()
        {
            InitializeComponent();
            SceneFolderTxt.Text = SceneUtils.SceneFolder;
        }

        private void Browse_Click(object sender, RoutedEventArgs e)
        {
            using (System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog())
            {
                dlg.SelectedPath = SceneFolderTxt.Text;
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    SceneFolderTxt.Text = dlg.SelectedPath;
                }
            }
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            Properties.Settings.Default.SceneFolder = SceneFolderTxt.Text.Trim();
            Properties.Settings.Default.Save();
            DialogResult = true;
        }
    }
}
