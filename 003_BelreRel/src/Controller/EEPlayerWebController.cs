using System;
using System.Reflection;
using System.Text;
using System.Windows.Controls;
using System.Windows.Navigation;
using LorveVio.SharedComponent;
using log4net;

namespace BelreRel.Controller
{
    /// <summary>
    /// Drives the store page (setting EonExpWebUrl) in the player's web browser. The page speaks
    /// to the player through creator:// links, which the browser never loads:
    /// creator://...eonapplication_... (the form the command line takes) asks for an application's
    /// download, and creator://sessionexpired says the store's login session has ended.
    /// </summary>
    public class EEPlayerWebController
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public delegate void SessionExpiredHandler();
        public delegate void DownloadApplicationRequestedHandler(int applicationId);

        public event SessionExpiredHandler SessionExpired;
        public event DownloadApplicationRequestedHandler DownloadApplicationRequested;

        private readonly WebBrowser _browser;

        public EEPlayerWebController(WebBrowser browser)
        {
            _browser = browser;
            _browser.Navigating += browser_Navigating;
        }

        /// <summary>
        /// Opens the store page signed in: the user name and password are posted to it as the form
        /// fields username and password.
        /// </summary>
        public void NavigateHomePage(string username, string password)
        {
            byte[] form = Encoding.UTF8.GetBytes("username=" + Uri.EscapeDataString(username ?? "") + "&password=" + Uri.EscapeDataString(password ?? ""));
            _browser.Navigate(new Uri(BelreRel.Properties.Settings.Default.EonExpWebUrl), null, form, "Content-Type: application/x-www-form-urlencoded\r\n");
        }

        private void browser_Navigating(object sender, NavigatingCancelEventArgs e)
        {
            if (e.Uri == null || e.Uri.Scheme != "creator")
                return;
            e.Cancel = true;
            string link = e.Uri.OriginalString;
            int userid, applicationid;
            if (link.Contains("sessionexpired"))
            {
                if (SessionExpired != null)
                    SessionExpired();
            }
            else if (Globals.extractEonApplicationDownload(link, out userid, out applicationid))
            {
                if (DownloadApplicationRequested != null)
                    DownloadApplicationRequested(applicationid);
            }
            else
            {
                log.Warn("The store page asked for an unknown link " + link);
            }
        }
    }
}
