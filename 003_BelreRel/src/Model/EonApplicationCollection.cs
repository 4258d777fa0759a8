using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Reflection;
using ApplicationRepository;
using Eon.Services.ExperienceServices;
using Eon.Services.ExperienceServices.CreatorServices;
using log4net;

namespace BelreRel.Model
{
    /// <summary>
    /// The installed applications the player lists. Packages come from the portal's content as
    /// FileFormat.APPLICATION; the repository keeps them on disk.
    /// </summary>
    public class EonApplicationCollection : ObservableCollection<EonApplication>
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private static ApplicationManager Manager
        {
            get { return ApplicationRepositoryFactory.GetApplicationManager(); }
        }

        public void ValidateLicenseCache()
        {
            Manager.ValidateLicenseCache();
        }

        /// <summary>Adds the applications that are not listed yet.</summary>
        public void InitializeEonApplicationCollection(List<LocalApplicationInfor> localapps)
        {
            if (localapps == null)
                return;
            foreach (LocalApplicationInfor info in localapps)
            {
                if (!this.Any(app => app.ApplicationID == info.ApplicationID))
                    Add(new EonApplication(info));
            }
        }

        /// <summary>
        /// Marks, in the background, each application whose package on the portal differs from the
        /// one it was installed from. An application the portal cannot tell about stays unmarked.
        /// </summary>
        public void GetEONApplicationUpdates()
        {
            List<EonApplication> apps = this.ToList();
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += delegate(object sender, DoWorkEventArgs e)
            {
                List<EonApplication> updatable = new List<EonApplication>();
                foreach (EonApplication app in apps)
                {
                    try
                    {
                        EonContent content = EEPortalServices.GetContent(app.ApplicationID, FileFormat.APPLICATION);
                        if (content == null)
                            continue;
                        string published;
                        using (WebClient wc = new WebClient())
                        {
                            published = wc.DownloadString(content.ContentURL + ".md5").Trim().Split(' ', '\t')[0];
                        }
                        if (!string.Equals(published, app.Info.PackageChecksum, StringComparison.OrdinalIgnoreCase))
                            updatable.Add(app);
                    }
                    catch (Exception ex)
                    {
                        log.Warn("Unable to check application " + app.ApplicationID + " for updates", ex);
                    }
                }
                e.Result = updatable;
            };
            bw.RunWorkerCompleted += delegate(object sender, RunWorkerCompletedEventArgs e)
            {
                foreach (EonApplication app in (List<EonApplication>)e.Result)
                    app.IsUpdateAvailable = true;
            };
            bw.RunWorkerAsync();
        }

        public bool IsEonAppInstalled(int applicationid)
        {
            return Manager.IsInstalled(applicationid);
        }

        /// <summary>
        /// Downloads the application's package from the portal and installs it; the portal counts
        /// the download for the user.
        /// </summary>
        internal static LocalApplicationInfor Download(int applicationid, int userid)
        {
            EonContent content = EEPortalServices.GetContent(applicationid, FileFormat.APPLICATION);
            if (content == null)
                throw new ArgumentException("The portal has no application " + applicationid);
            LocalApplicationInfor info = Manager.DownloadApplication(applicationid, content.ContentURL);
            EEPortalServices.IncreaseContentDownloadCount(userid, applicationid);
            return info;
        }

        /// <summary>Installs the application and lists it; false when that fails.</summary>
        public bool DownloadandInstallEonApplication(int userid, int applicationid)
        {
            try
            {
                Add(new EonApplication(Download(applicationid, userid)));
                return true;
            }
            catch (Exception ex)
            {
                log.Error("Unable to download and install application " + applicationid, ex);
                return false;
            }
        }

        /// <summary>Deletes the application from disk and from the list; false when that fails.</summary>
        public bool RemoveEonApplication(EonApplication app)
        {
            try
            {
                Manager.RemoveApplication(app.ApplicationID);
                Remove(app);
                return true;
            }
            catch (Exception ex)
            {
                log.Error("Unable to delete application " + app.ApplicationID, ex);
                return false;
            }
        }
    }
}
