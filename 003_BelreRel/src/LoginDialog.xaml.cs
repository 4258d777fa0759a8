/*
 * Signs the user in, either with a user name and password or through a social network page in an
 * embedded browser. Password sign-in reads the form into a token and passes it to a reusable
 * BackgroundWorker, which calls the ExperiencePlayerUserProfile singleton off the UI thread. The
 * completion handler closes the dialog on success or shows a message. Social sign-in opens a
 * BrowserWindow and watches its URL for a final id. It then authenticates that id on a separate
 * worker that closes the dialog when the result is 1. On load, cached credentials from settings
 * are decrypted to pre-fill the form.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.ComponentModel;
using BelreRel.Model;
using System.Diagnostics;
using Alvavel.Libs.Utilities;
using System.Windows.Navigation;

using LorveVio.SharedComponent.View;
using LorveVio.SharedComponent.ViewModel;

using log4net;
using System.Reflection;
using ActiproSoftware.Windows.Controls.Ribbon.Controls;


namespace BelreRel
{
    /// <summary>
    /// Interaction logic for LoginDialog.xaml
    /// </summary>
    public partial class LoginDialog : Window
    {
        // for logging
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        // background worker for login process
        private BackgroundWorker loginworker;

        /// <summary>
        /// Carries the form values to the worker thread, which cannot read the controls itself.
        /// </summary>
        private class AuthenticationToken
        {
            public string UserName;
            public string Password;
            public bool IsRememberMe;
        }

        public LoginDialog()
        {
            InitializeComponent();

            this.Loaded += new RoutedEventHandler(LoginDialog_Loaded);
   
            // One worker is reused for every password attempt. LoginBt stays disabled while it
            // runs, so RunWorkerAsync is never called on a busy worker.
            loginworker = new BackgroundWorker();
            loginworker.DoWork += new DoWorkEventHandler(loginworker_DoWork);
            loginworker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(loginworker_RunWorkerCompleted);
            loginworker.WorkerSupportsCancellation = true;
        }

        private void LoginDialog_Loaded(object sender, RoutedEventArgs e)
        {
            // The form is pre-filled only when both a user name and a password were cached.
            if (!string.IsNullOrWhiteSpace(Properties.Settings.Default.CacheUserName) && !string.IsNullOrWhiteSpace(Properties.Settings.Default.CacheProtectedPassword))
            {
                UserNameTxt.Text = Properties.Settings.Default.CacheUserName;
                // Decryption only restores the password if the cached value was encrypted with
                // these same parameters.
                PasswordBoxTxt.Password = SymmetricEncryption.Decrypt(Properties.Settings.Default.CacheProtectedPassword, "PASSPHRASE_PLACEHOLDER", "SALT_PLACEHOLDER", "SHA1", 2, "IV-PLACEHOLDER16", 256);
                IsRememberMeChkBox.IsChecked = true;
            }
        }

        /// <summary>
        /// Runs on the UI thread. The button and loading sign are restored first so every outcome,
        /// including an error, resets them.
        /// </summary>
        private void loginworker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            LoginBt.IsEnabled = true;
            LoadingSign.Visibility = Visibility.Hidden;
            if (e.Error != null)
            {
                log.Error("Exception when logging in", e.Error);
                MessageBox.Show("Unable to log in. Please check your connection and try again.", "Authentication error", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // Result is read only after the error check, because BackgroundWorker rethrows the
            // error when Result is read after a failed run.
            bool authResult = (bool)e.Result;
            if (authResult)
            {
                Close();
            }
            else
            {
                // Skips a second message when the profile has already shown its own error.
                if (!ExperiencePlayerUserProfile.Instance.IsErrorMessageShown)
                {
                    MessageBox.Show("Invalid user name or password!", "Authentication error", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
            }
        }

        private void loginworker_DoWork(object sender, DoWorkEventArgs e)
        {
            AuthenticationToken token = e.Argument as AuthenticationToken;
            e.Result = ExperiencePlayerUserProfile.Instance.Authenticate(token.UserName, token.Password, token.IsRememberMe);
        }

        private void RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(e.Uri.AbsoluteUri);
        }

        private void LoginButton_Click(object sender, ExecuteRoutedEventArgs e)
        {
            LoginBt.IsEnabled = false;
            AuthenticationToken token = new AuthenticationToken();
            token.UserName = UserNameTxt.Text;
            token.Password = PasswordBoxTxt.Password;
            // IsChecked is nullable, and an indeterminate state counts as not remembered.
            token.IsRememberMe = IsRememberMeChkBox.IsChecked.HasValue ? IsRememberMeChkBox.IsChecked.Value : false;            
            loginworker.RunWorkerAsync(token);
            LoadingSign.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Each social button passes its provider's login page to SocialMediaLogin, which handles
        /// the rest.
        /// </summary>
        private void Facebookbt_Click(object sender, ExecuteRoutedEventArgs e)
        {
            string urlCall = "https://www.playerportal.example/Login/facebook-login.aspx?firstrequest=true";
            SocialMediaLogin(urlCall);
        }

        private void Googlebt_Click(object sender, ExecuteRoutedEventArgs e)
        {
            string urlCall = "https://www.playerportal.example/Login/google-login.aspx?firstrequest=true";
            SocialMediaLogin(urlCall);
        }

        private void Linkedinbt_Click(object sender, ExecuteRoutedEventArgs e)
        {
            string urlCall = "https://www.playerportal.example/Login/linkedin-login.aspx?firstrequest=true";
            SocialMediaLogin(urlCall);
        }

        private void Twitterbt_Click(object sender, ExecuteRoutedEventArgs e)
        {
            string urlCall = "https://www.playerportal.example/Login/twitter-login.aspx?firstrequest=true";
            SocialMediaLogin(urlCall);
        }

        private void SocialMediaLogin(string callbackUrl)
        {
            LoadingSign.Visibility = System.Windows.Visibility.Visible;

            // Captured by the handler below, so repeated property changes on the same final URL
            // start the sign-in only once.
            bool alreadyDoneID = false;

            BrowserWindow browserwindow = new BrowserWindow();
            BrowserWindowViewModel browserwindowvm = new BrowserWindowViewModel(browserwindow);

            browserwindowvm.URLString = callbackUrl;
            browserwindowvm.IsEditMode = false;

            browserwindow.Owner = this;

            // Every property change on the view model rechecks the current address for the id
            // marker.
            browserwindowvm.PropertyChanged += ((sender, e) =>
                {
                    string currentAddress = browserwindowvm.URLString;
                    var idIndex = currentAddress.IndexOf("?finalid=");
                    if (idIndex != -1 && !alreadyDoneID)
                    {
                        // The browser closes only after the next page load completes, not straight
                        // away.
                        browserwindowvm.BrowserControl.LoadCompleted += ((sender2, e2) =>
                            {
                                browserwindow.Close();
                            });

                        // Skips the 9 characters of "?finalid=" and keeps the text before the
                        // first '+'. For example, "...?finalid=abc+xyz" gives "abc".
                        var arrayid = currentAddress.Substring(idIndex + 9).Split('+');

                        alreadyDoneID = true;

                        SocialNetworkLogin(arrayid[0]);
                    }
                });

            // Lets the view model close its own window.
            browserwindowvm.RequestClose += (browserwindow.Close);

            browserwindow.DataContext = browserwindowvm;
            browserwindow.Show();
        }

        private void SocialNetworkLogin(string ID)
        {
            // A new worker is created for each social sign-in, separate from loginworker.
            BackgroundWorker ws = new BackgroundWorker();
            ws.DoWork += ((sender, e) =>
                {
                    string idToken = e.Argument as string;
                    e.Result = ExperiencePlayerUserProfile.Instance.AuthenticateSocialNetwork(idToken);
                });

            ws.RunWorkerCompleted += ((sender, e) =>
                {
                    LoadingSign.Visibility = Visibility.Hidden;
                    if (e.Error != null)
                    {
                        log.Error("Exception during authentication", e.Error);
                        MessageBox.Show("Unable to log in. Please check your connection and try again.", "Authentication error", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                    
                    // Only a result of 1 closes the dialog. Any other value hides the loading sign
                    // and leaves the dialog open with no message.
                    int result = (int)e.Result;

                    if (result == 1)
                        this.Close();
                });
            ws.WorkerSupportsCancellation = true;

            ws.RunWorkerAsync(ID);
        }
    }
}
