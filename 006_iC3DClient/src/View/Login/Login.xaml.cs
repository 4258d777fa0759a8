/*
 * Login dialog that supplies credentials for client forms authentication. GetCredentials shows it
 * modally and turns the entered user name, password and remember-me flag into a
 * ClientFormsAuthenticationCredentials object. On load it fills the fields from the cached user
 * name and the decrypted cached password when both are set, and otherwise clears them. A command
 * binding enables OK only when both fields hold non-blank text. OK or Cancel sets DialogResult,
 * which ends ShowDialog.
 */
using System;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Web.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Web.ClientServices.Providers;
using LorveVio.SharedComponent.Profile;
using iC3D_Client.Properties;
using log4net;
using Alvavel.Libs.Utilities;

namespace iC3D_Client.View.Login
{
    /// <summary>
    /// Interaction logic for Login.xaml
    /// </summary>
    public partial class Login : Window, IClientFormsAuthenticationCredentialsProvider
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        
        private  ClientFormsAuthenticationCredentials cred;

        public Login()
        {
            InitializeComponent();
            // Starts from empty credentials bound to the user name box; the values returned later
            // are read from the controls, not from this object.
            cred = new ClientFormsAuthenticationCredentials("", "", false);
            username.DataContext = cred;

            Loaded += new RoutedEventHandler(Login_Loaded);

            // new Uri throws during construction if either settings value is not an absolute URI.
            RegisterAccount.NavigateUri = new Uri(Settings.Default.SignUpLink);
            ForgotPassword.NavigateUri = new Uri(Settings.Default.ForgotPasswordLink);
            // Hides the text blocks holding both links, not just the register link.
            if (Settings.Default.DisableRegisterLink)
            {
                RegisterAccTxt.Visibility = System.Windows.Visibility.Collapsed;
                ForgotPwdTxt.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        void Login_Loaded(object sender, RoutedEventArgs e)
        {
           // Both cached values must be non-empty; a user name alone is not restored.
           if (Settings.Default.CacheUserName != string.Empty && Settings.Default.CacheProtectedPassword != string.Empty)
            {
                username.Text = Settings.Default.CacheUserName;
                // Decrypts the stored protected password with SymmetricEncryption and fixed
                // parameters; restoring it also ticks remember-me.
                password.Password = SymmetricEncryption.Decrypt(Settings.Default.CacheProtectedPassword,
                    "YOUR_PASSPHRASE", "YOUR_SALT", "SHA1", 2,
                    "YOUR_INIT_VECTOR", 256);
                rememberMeCheckBox.IsChecked = true;
            }
            else
            {
                username.Text = "";
                password.Password = "";
            }
            // Selecting and focusing the user name lets typing replace it directly.
            username.SelectAll();
            username.Focus();
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // On a window shown with ShowDialog, setting DialogResult closes it and makes
                // ShowDialog return this value.
                DialogResult = true;
            }catch(Exception ex){
                log.Error("Login OK button Click error", ex);
            }
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DialogResult = false;
            }catch(Exception ex){
                log.Error("Login Cancel button Click error", ex);
            }
        }




        #region IClientFormsAuthenticationCredentialsProvider Members

        private void CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Uses trimmed lengths, so fields holding only spaces keep the command disabled.
            e.CanExecute = (username.Text.Trim().Length != 0) && (password.Password.Trim().Length != 0);
        }

        private void CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            
        }

        public ClientFormsAuthenticationCredentials GetCredentials()
        {
            // ShowDialog returns bool?, so comparing with true treats both false and null as
            // cancellation.
            if (this.ShowDialog() == true)
            {
                return new ClientFormsAuthenticationCredentials(username.Text, password.Password, rememberMeCheckBox.IsChecked == true);
            }
            else
            {
                // Cancellation is reported by throwing rather than by returning null.
                throw new Exception("Cancel clicked");
            }
        }

      
        #endregion



        private void password_PasswordChanged(object sender, RoutedEventArgs e)
        {
        }

        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            try
            {
                // Opens the link through the shell; on failure the user sees a message and the
                // error is logged.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(e.Uri.AbsoluteUri));
                e.Handled = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Unable to execute your request.", "Internal exception",
                    MessageBoxButton.OK, MessageBoxImage.Hand);
                log.Error("Login Hyperlink button Click error", ex);
            }
        }

    }
}
