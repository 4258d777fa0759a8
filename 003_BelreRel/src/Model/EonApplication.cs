/*
 * Wraps an installed application's manifest data and serves it as bindable properties that read
 * through one LocalApplicationInfor. The licence is never stored here: each query asks the
 * repository, which reads the licence file anew. An upgrade downloads on a background worker, then
 * swaps in the new info and tells bindings that every property changed, while IsUpdating and
 * IsUpdateAvailable report its progress.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using ApplicationRepository;
using LorveVio.SharedComponent.Model;
using log4net;

namespace BelreRel.Model
{
    /// <summary>
    /// An installed application as the player lists, runs, updates and licenses it.
    /// </summary>
    public class EonApplication : ViewModelBase
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Replaced only after a successful upgrade; every info-backed property reads through it,
        /// so they all switch to the new install together.
        /// </summary>
        private LocalApplicationInfor _info;

        public EonApplication(LocalApplicationInfor info)
        {
            _info = info;
        }

        internal LocalApplicationInfor Info { get { return _info; } }

        public int ApplicationID { get { return _info.ApplicationID; } }
        public string Name { get { return _info.Name; } }
        public string TopCategory { get { return _info.Category; } }
        public string Version { get { return _info.Version; } }
        public string Description { get { return _info.Description; } }
        /// <summary>
        /// Bindings get an empty string rather than null when the manifest gives no help address.
        /// </summary>
        public string ApplicationHelpUrl { get { return _info.HelpUrl ?? string.Empty; } }
        public string InstallPath { get { return _info.InstallPath; } }
        public string NormalSimulationFile { get { return _info.NormalSimulationFile; } }
        public string QuadbufferStereoSimulationFilePath { get { return _info.QuadbufferSimulationFile; } }
        public string InterleavedStereoSimulationFilePath { get { return _info.InterleavedSimulationFile; } }
        public string AboveBelowStereoSimulationFilePath { get { return _info.AboveBelowSimulationFile; } }

        /// <summary>The licence as the repository holds it now.</summary>
        public LicenseInfor License
        {
            // No caching: each read loads Licenses/<id>.xml again, so an activation or a dropped
            // licence shows on the next read.
            get { return ApplicationRepositoryFactory.GetApplicationManager().GetLicenseInfo(ApplicationID); }
        }

        private bool _IsUpdateAvailable;
        public bool IsUpdateAvailable
        {
            get { return _IsUpdateAvailable; }
            set { _IsUpdateAvailable = value; OnPropertyChanged("IsUpdateAvailable"); }
        }

        private bool _IsUpdating;
        public bool IsUpdating
        {
            get { return _IsUpdating; }
            private set { _IsUpdating = value; OnPropertyChanged("IsUpdating"); }
        }

        public bool HasValidLicense()
        {
            return License.IsValid;
        }

        /// <summary>Stereo needs a valid licence that includes it.</summary>
        public bool StereoEnabled()
        {
            // Read once so that IsValid and StereoEnabled come from the same load of the file.
            LicenseInfor license = License;
            return license.IsValid && license.StereoEnabled;
        }

        public bool ActivateLicense(int userid, string licensekey)
        {
            bool activated = ApplicationRepositoryFactory.GetApplicationManager().ActivateLicense(ApplicationID, userid, licensekey);
            // The repository has just written a Full licence; bindings to License re-read it.
            if (activated)
                OnPropertyChanged("License");
            return activated;
        }

        /// <summary>
        /// Downloads the portal's current package of the application in the background and
        /// installs it over this one. A failed upgrade leaves the installed copy as it was.
        /// </summary>
        public void StartAppUpgrade()
        {
            // Blocks a second upgrade while one runs; the flag is set before the worker starts.
            if (IsUpdating)
                return;
            IsUpdating = true;
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += delegate(object sender, DoWorkEventArgs e)
            {
                // Runs off the UI thread; an exception here arrives as e.Error in the completed
                // handler.
                e.Result = EonApplicationCollection.Download(ApplicationID, Eon.Services.ExperienceServices.Configurations.DefaultUserid);
            };
            bw.RunWorkerCompleted += delegate(object sender, RunWorkerCompletedEventArgs e)
            {
                if (e.Error != null)
                {
                    log.Error("Unable to upgrade application " + ApplicationID, e.Error);
                }
                else
                {
                    _info = (LocalApplicationInfor)e.Result;
                    IsUpdateAvailable = false;
                    // An empty name tells bindings that all properties changed, since each getter
                    // now reads the new _info.
                    OnPropertyChanged(string.Empty);
                }
                // Cleared after success or failure, so a later upgrade can start.
                IsUpdating = false;
            };
            bw.RunWorkerAsync();
        }
    }
}
