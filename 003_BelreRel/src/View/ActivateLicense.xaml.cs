/*
 * The activate button disables itself and runs EonApplication.ActivateLicense with the user's ID
 * and the trimmed key on a background worker. The completion handler re-enables the button, then
 * closes the window on success or shows an error.
 */
using System.ComponentModel;
using System.Windows;
using BelreRel.Model;

namespace BelreRel.View
{
    /// <summary>
    /// Sends a licence key for the application to the licence server; LicenseActivated tells
    /// whether it was accepted.
    /// </summary>
    public partial class ActivateLicense : Window
    {
        private readonly EonApplication _application;

        public bool LicenseActivated { get; private set; }

        public ActivateLicense(EonApplication application)
        {
            InitializeComponent();
            _application = application;
            DataContext = application;
        }

        private void Activate_Click(object sender, RoutedEventArgs e)
        {
            ActivateBt.IsEnabled = false;
            ErrorText.Text = string.Empty;
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += delegate(object s, DoWorkEventArgs args) { args.Result = _application.ActivateLicense(ExperiencePlayerUserProfile.Instance.UserID, (string)args.Argument); };
            bw.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args)
            {
                ActivateBt.IsEnabled = true;
                // An exception in ActivateLicense arrives as args.Error, and reading Result then
                // would throw, so Error is tested first and a failure counts as not activated.
                LicenseActivated = args.Error == null && (bool)args.Result;
                if (LicenseActivated)
                    Close();
                else
                    ErrorText.Text = "The license key could not be activated.";
            };
            // The key is read here on the UI thread and handed over as the worker's Argument,
            // since DoWork runs off that thread and must not touch the text box.
            bw.RunWorkerAsync(LicenseKeyTxt.Text.Trim());
        }
    }
}
