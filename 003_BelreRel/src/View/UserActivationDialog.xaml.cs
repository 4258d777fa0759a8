using System.Windows;

namespace BelreRel.View
{
    /// <summary>
    /// Tells a user whose account is not activated yet how to activate it.
    /// </summary>
    public partial class UserActivationDialog : Window
    {
        public string userEmail;

        public UserActivationDialog()
        {
            InitializeComponent();
            Loaded += delegate
            {
                MessageText.Text = "The account " + userEmail + " is not activated yet. Please open the activation link in the e-mail sent to this address, then log in again.";
            };
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
