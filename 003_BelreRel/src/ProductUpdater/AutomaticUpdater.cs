using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Reflection;
using System.Windows;
using System.Xml;
using Alvavel.Libs.Utilities;
using EonExperience.ProductUpdater.View;
using EonExperience.ProductUpdater.ViewModel;
using log4net;

namespace EonExperience.ProductUpdater
{
    /// <summary>
    /// Checks the update feed at ProductUpdateLink, an XML file whose root names the newest
    /// version and its installer: &lt;update version="4.7.0.0" url="BelreRelSetup.exe"/&gt; (url may be
    /// relative to the feed). A newer version is offered for download into ProductUpdatesDirPath;
    /// the installer must match the MD5 that DownloadValidator reads for ProductUpdateChecksumURL
    /// (at that address with ".md5" appended) before it is offered for installation.
    /// </summary>
    public class AutomaticUpdater
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public delegate void SaveAutomaticCheckHandler(bool autocheckatstartup);
        public delegate void StartUpdateInstallerHandler(string filepath);
        public delegate void CheckUpdateFinishedHandler();

        public event SaveAutomaticCheckHandler SaveAutomaticCheck;
        public event StartUpdateInstallerHandler StartUpdateInstaller;
        public event CheckUpdateFinishedHandler CheckUpdateFinished;

        public bool CheckForUpdateStartUp { get; set; }
        public string ProductUpdatesDirPath { get; set; }
        public string ProductName { get; set; }
        public string CurrentVersionString { get; set; }
        public string ProductUpdateLink { get; set; }
        public string ProductUpdateChecksumURL { get; set; }

        /// <summary>The newer version the last check found, and its installer's address.</summary>
        public string NewVersionString { get; private set; }
        public string InstallerURL { get; private set; }

        /// <summary>The open check, download or install window, if any.</summary>
        public Window ActiveUpdateWindow { get; private set; }

        public string InstallerPath
        {
            get { return Path.Combine(ProductUpdatesDirPath, ProductName + "_" + NewVersionString + Path.GetExtension(new Uri(InstallerURL).LocalPath)); }
        }

        public bool IsUpdateDownloaded
        {
            get { return InstallerURL != null && File.Exists(InstallerPath); }
        }

        /// <summary>
        /// Reads the feed; true when it names a version newer than the running one. Throws when
        /// the feed cannot be read.
        /// </summary>
        public bool CheckForUpdate()
        {
            XmlDocument feed = new XmlDocument();
            feed.XmlResolver = null;
            using (WebClient wc = new WebClient())
            {
                feed.LoadXml(wc.DownloadString(ProductUpdateLink));
            }
            Version newest = new Version(feed.DocumentElement.GetAttribute("version"));
            if (newest <= new Version(CurrentVersionString))
                return false;
            NewVersionString = newest.ToString();
            InstallerURL = new Uri(new Uri(ProductUpdateLink), feed.DocumentElement.GetAttribute("url")).AbsoluteUri;
            return true;
        }

        /// <summary>
        /// Checks in the background and reports the result in the view model; found runs when
        /// there is a newer version.
        /// </summary>
        internal void Check(UpdateViewModel vm, Action found)
        {
            vm.Message = "Checking for updates...";
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += delegate(object sender, DoWorkEventArgs e) { e.Result = CheckForUpdate(); };
            bw.RunWorkerCompleted += delegate(object sender, RunWorkerCompletedEventArgs e)
            {
                if (e.Error != null)
                {
                    log.Error("Unable to check for product updates", e.Error);
                    vm.Message = "Unable to check for updates, please try again later.";
                }
                else if ((bool)e.Result)
                {
                    vm.CanInstall = IsUpdateDownloaded;
                    vm.CanDownload = !vm.CanInstall;
                    vm.Message = ProductName + " " + NewVersionString + (vm.CanInstall ? " is downloaded and ready to install." : " is available.");
                    if (found != null)
                        found();
                }
                else
                {
                    vm.Message = ProductName + " is up to date.";
                }
                if (CheckUpdateFinished != null)
                    CheckUpdateFinished();
            };
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// The manual check shows its window at once; the startup check shows one only when there
        /// is a newer version.
        /// </summary>
        public void ShowCheckForUpdates(bool atstartup)
        {
            UpdateViewModel vm = new UpdateViewModel(this);
            if (!atstartup)
                Open(new CheckUpdateWindow(), vm);
            Check(vm, delegate
            {
                if (!atstartup || ActiveUpdateWindow != null)
                    return;
                if (vm.CanInstall)
                    ShowDownloadCompleteNotification();
                else
                    Open(new CheckUpdateWindow(), vm);
            });
        }

        internal void SetCheckForUpdateStartUp(bool value)
        {
            CheckForUpdateStartUp = value;
            if (SaveAutomaticCheck != null)
                SaveAutomaticCheck(value);
        }

        /// <summary>
        /// Downloads the installer of the version found; a verified one goes on to the install
        /// window. Without a version found yet, it checks first.
        /// </summary>
        public void ShowDownloadUpdate()
        {
            if (InstallerURL == null)
            {
                ShowCheckForUpdates(false);
                return;
            }
            UpdateViewModel vm = new UpdateViewModel(this);
            vm.Message = "Downloading " + ProductName + " " + NewVersionString + "...";
            DownloadUpdateWindow window = new DownloadUpdateWindow();
            string installer = InstallerPath;
            string part = installer + ".part";
            Directory.CreateDirectory(ProductUpdatesDirPath);
            WebClient wc = new WebClient();
            wc.DownloadProgressChanged += delegate(object sender, DownloadProgressChangedEventArgs e) { vm.Progress = e.ProgressPercentage; };
            wc.DownloadFileCompleted += delegate(object sender, AsyncCompletedEventArgs e)
            {
                if (e.Error == null && !e.Cancelled && DownloadValidator.ValidateChecksum(part, ProductUpdateChecksumURL))
                {
                    File.Delete(installer);
                    File.Move(part, installer);
                    window.Close();
                    ShowDownloadCompleteNotification();
                    return;
                }
                log.Error("The update download failed", e.Error);
                File.Delete(part);
                vm.Message = "The download failed, please try again later.";
            };
            window.Closed += delegate { wc.CancelAsync(); };
            Open(window, vm);
            wc.DownloadFileAsync(new Uri(InstallerURL), part);
        }

        /// <summary>
        /// Offers to install the downloaded installer; installing hands it to StartUpdateInstaller.
        /// </summary>
        public void ShowDownloadCompleteNotification()
        {
            if (!IsUpdateDownloaded)
            {
                ShowDownloadUpdate();
                return;
            }
            UpdateViewModel vm = new UpdateViewModel(this);
            vm.Message = ProductName + " " + NewVersionString + " is ready to install. " + ProductName + " closes while the installer runs.";
            Open(new InstallUpdateWindow(), vm);
        }

        internal void Install()
        {
            if (StartUpdateInstaller != null)
                StartUpdateInstaller(InstallerPath);
        }

        private void Open(Window window, UpdateViewModel vm)
        {
            window.DataContext = vm;
            window.Owner = Application.Current.MainWindow;
            window.Closed += delegate
            {
                if (ActiveUpdateWindow == window)
                    ActiveUpdateWindow = null;
            };
            ActiveUpdateWindow = window;
            window.Show();
        }
    }
}
