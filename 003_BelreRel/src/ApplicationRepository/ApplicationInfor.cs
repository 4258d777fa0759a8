using System;

namespace ApplicationRepository
{
    /// <summary>
    /// An installed application, as its manifest (application.xml in its folder) describes it.
    /// The simulation files are full paths into the application's folder.
    /// </summary>
    public class LocalApplicationInfor
    {
        public int ApplicationID { get; set; }
        public string Name { get; set; }
        public string Category { get; set; }
        public string Version { get; set; }
        public string Description { get; set; }
        public string HelpUrl { get; set; }
        public string InstallPath { get; set; }
        public string NormalSimulationFile { get; set; }
        public string QuadbufferSimulationFile { get; set; }
        public string InterleavedSimulationFile { get; set; }
        public string AboveBelowSimulationFile { get; set; }

        /// <summary>
        /// The MD5 of the package the application was installed from; the portal publishes the one
        /// of its current package, so a difference means an update.
        /// </summary>
        public string PackageChecksum { get; set; }
    }

    public enum LicenseType
    {
        None,
        Trial,
        LimitedTime,
        Full
    }

    /// <summary>
    /// An application's licence as the licence server granted it. An application without one has
    /// the type None.
    /// </summary>
    public class LicenseInfor
    {
        public int ApplicationID { get; set; }
        public LicenseType LicenseType { get; set; }

        /// <summary>The last day a Trial or LimitedTime licence runs.</summary>
        public DateTime? ExpiryDate { get; set; }

        public bool StereoEnabled { get; set; }

        /// <summary>
        /// A Full licence is valid; a Trial or LimitedTime one until its expiry day has passed.
        /// </summary>
        public bool IsValid
        {
            get
            {
                return LicenseType == LicenseType.Full
                    || ((LicenseType == LicenseType.Trial || LicenseType == LicenseType.LimitedTime) && ExpiryDate.HasValue && DateTime.Today <= ExpiryDate.Value.Date);
            }
        }
    }
}
