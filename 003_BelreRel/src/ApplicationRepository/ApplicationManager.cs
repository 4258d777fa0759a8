using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Xml;
using Alvavel.Libs.Utilities;
using Eon.Services.ExperienceServices;
using log4net;

namespace ApplicationRepository
{
    public static class ApplicationRepositoryFactory
    {
        /// <summary>
        /// The repository lies in the program's application data folder (App.GetCurrentApplicationData).
        /// </summary>
        private static readonly ApplicationManager manager = new ApplicationManager(Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Northwind Immersive", "BelreRel", "Applications"));

        public static ApplicationManager GetApplicationManager()
        {
            return manager;
        }
    }

    /// <summary>
    /// Keeps the installed applications and their licences on disk. &lt;id&gt;/ holds an application:
    /// its manifest application.xml, package.md5 (the MD5 of the package it came from) and its
    /// files. Licenses/&lt;id&gt;.xml holds an application's licence, which outlives the application.
    /// Downloads/ holds the packages being installed.
    /// </summary>
    public class ApplicationManager
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private const string Manifest = "application.xml";
        private const string ChecksumFile = "package.md5";
        private readonly string root;

        internal ApplicationManager(string root)
        {
            this.root = root;
        }

        private string LicensesPath { get { return Path.Combine(root, "Licenses"); } }

        private string DownloadsPath { get { return Path.Combine(root, "Downloads"); } }

        private string ApplicationPath(int applicationid)
        {
            return Path.Combine(root, applicationid.ToString(CultureInfo.InvariantCulture));
        }

        private string LicensePath(int applicationid)
        {
            return Path.Combine(LicensesPath, applicationid.ToString(CultureInfo.InvariantCulture) + ".xml");
        }

        private static XmlElement Load(string path)
        {
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.Load(path);
            return document.DocumentElement;
        }

        public bool IsInstalled(int applicationid)
        {
            return File.Exists(Path.Combine(ApplicationPath(applicationid), Manifest));
        }

        /// <summary>
        /// Every installed application; one whose manifest cannot be read is left out.
        /// </summary>
        public List<LocalApplicationInfor> LoadApplications()
        {
            List<LocalApplicationInfor> applications = new List<LocalApplicationInfor>();
            if (!Directory.Exists(root))
                return applications;
            foreach (string dir in Directory.GetDirectories(root))
            {
                int applicationid;
                if (!int.TryParse(Path.GetFileName(dir), NumberStyles.None, CultureInfo.InvariantCulture, out applicationid) || !IsInstalled(applicationid))
                    continue;
                try
                {
                    applications.Add(ReadApplication(applicationid));
                }
                catch (Exception ex)
                {
                    log.Error("Unable to read the application in " + dir, ex);
                }
            }
            return applications;
        }

        /// <summary>
        /// Manifest attributes: id, name, category, version, description, helpurl, and the
        /// simulation files normal, quadbuffer, interleaved, abovebelow (a missing stereo one runs
        /// the normal one).
        /// </summary>
        private LocalApplicationInfor ReadApplication(int applicationid)
        {
            string dir = ApplicationPath(applicationid);
            XmlElement manifest = Load(Path.Combine(dir, Manifest));
            LocalApplicationInfor info = new LocalApplicationInfor();
            info.ApplicationID = applicationid;
            info.Name = manifest.GetAttribute("name");
            info.Category = manifest.GetAttribute("category");
            info.Version = manifest.GetAttribute("version");
            info.Description = manifest.GetAttribute("description");
            info.HelpUrl = manifest.GetAttribute("helpurl");
            info.InstallPath = dir;
            info.NormalSimulationFile = Path.Combine(dir, manifest.GetAttribute("normal"));
            Func<string, string> stereofile = name => manifest.GetAttribute(name) == "" ? info.NormalSimulationFile : Path.Combine(dir, manifest.GetAttribute(name));
            info.QuadbufferSimulationFile = stereofile("quadbuffer");
            info.InterleavedSimulationFile = stereofile("interleaved");
            info.AboveBelowSimulationFile = stereofile("abovebelow");
            string checksum = Path.Combine(dir, ChecksumFile);
            info.PackageChecksum = File.Exists(checksum) ? File.ReadAllText(checksum).Trim() : "";
            return info;
        }

        /// <summary>
        /// Downloads an application's package (a zip with application.xml at its top) and installs
        /// it in place of an older copy. Throws when the download fails, the package fails its
        /// published checksum or is not the application asked for; an older copy then stays.
        /// </summary>
        public LocalApplicationInfor DownloadApplication(int applicationid, string url)
        {
            Directory.CreateDirectory(DownloadsPath);
            string package = Path.Combine(DownloadsPath, applicationid.ToString(CultureInfo.InvariantCulture) + ".zip");
            string unpacked = Path.ChangeExtension(package, null);
            try
            {
                using (WebClient wc = new WebClient())
                {
                    wc.DownloadFile(url, package);
                }
                if (!DownloadValidator.ValidateChecksum(package, url))
                    throw new InvalidDataException("The package of application " + applicationid + " failed its checksum");
                if (Directory.Exists(unpacked))
                    Directory.Delete(unpacked, true);
                ZipFile.ExtractToDirectory(package, unpacked);
                if (Load(Path.Combine(unpacked, Manifest)).GetAttribute("id") != applicationid.ToString(CultureInfo.InvariantCulture))
                    throw new InvalidDataException("The package at " + url + " is not application " + applicationid);
                using (MD5 md5 = MD5.Create())
                using (FileStream fs = File.OpenRead(package))
                {
                    File.WriteAllText(Path.Combine(unpacked, ChecksumFile), BitConverter.ToString(md5.ComputeHash(fs)).Replace("-", ""));
                }
                RemoveApplication(applicationid);
                Directory.Move(unpacked, ApplicationPath(applicationid));
                log.Info("Installed application " + applicationid + " from " + url);
                return ReadApplication(applicationid);
            }
            finally
            {
                File.Delete(package);
                if (Directory.Exists(unpacked))
                    Directory.Delete(unpacked, true);
            }
        }

        /// <summary>
        /// Deletes the application's folder; its licence stays.
        /// </summary>
        public void RemoveApplication(int applicationid)
        {
            string dir = ApplicationPath(applicationid);
            if (Directory.Exists(dir))
                Directory.Delete(dir, true);
        }

        /// <summary>
        /// The licence in Licenses/&lt;id&gt;.xml: &lt;license application="id" type="Trial|LimitedTime|Full"
        /// expires="yyyy-MM-dd" stereo="true|false"/&gt;. A missing or unreadable licence, or one filed
        /// for another application, is None.
        /// </summary>
        public LicenseInfor GetLicenseInfo(int applicationid)
        {
            LicenseInfor license = new LicenseInfor();
            license.ApplicationID = applicationid;
            string path = LicensePath(applicationid);
            if (!File.Exists(path))
                return license;
            try
            {
                XmlElement cached = Load(path);
                if (cached.GetAttribute("application") == applicationid.ToString(CultureInfo.InvariantCulture))
                {
                    DateTime? expires = cached.HasAttribute("expires") ? DateTime.ParseExact(cached.GetAttribute("expires"), "yyyy-MM-dd", CultureInfo.InvariantCulture) : (DateTime?)null;
                    license.LicenseType = (LicenseType)Enum.Parse(typeof(LicenseType), cached.GetAttribute("type"));
                    license.ExpiryDate = expires;
                    license.StereoEnabled = cached.GetAttribute("stereo") == "true";
                }
            }
            catch (Exception ex)
            {
                log.Error("Unable to read the licence " + path, ex);
                license.LicenseType = LicenseType.None;
            }
            return license;
        }

        /// <summary>
        /// Drops every cached licence that is not valid (expired, unreadable, or filed for another
        /// application).
        /// </summary>
        public void ValidateLicenseCache()
        {
            if (!Directory.Exists(LicensesPath))
                return;
            foreach (string file in Directory.GetFiles(LicensesPath, "*.xml"))
            {
                int applicationid;
                if (int.TryParse(Path.GetFileNameWithoutExtension(file), NumberStyles.None, CultureInfo.InvariantCulture, out applicationid) && GetLicenseInfo(applicationid).IsValid)
                    continue;
                try
                {
                    File.Delete(file);
                    log.Info("Dropped the licence " + file);
                }
                catch (Exception ex)
                {
                    log.Error("Unable to drop the licence " + file, ex);
                }
            }
        }

        /// <summary>
        /// Sends the licence key to the licence server; a key it accepts gives the application a
        /// Full licence in the cache. Returns whether the key was accepted.
        /// </summary>
        public bool ActivateLicense(int applicationid, int userid, string licensekey)
        {
            if (!EEPortalServices.ActivateLicense(userid, applicationid, licensekey))
            {
                log.Info("The licence server refused the key for application " + applicationid);
                return false;
            }
            Directory.CreateDirectory(LicensesPath);
            XmlDocument document = new XmlDocument();
            XmlElement license = document.CreateElement("license");
            license.SetAttribute("application", applicationid.ToString(CultureInfo.InvariantCulture));
            license.SetAttribute("type", LicenseType.Full.ToString());
            document.AppendChild(license);
            document.Save(LicensePath(applicationid));
            return true;
        }

        /// <summary>
        /// Clears what unfinished installs left in Downloads.
        /// </summary>
        public void Release()
        {
            try
            {
                if (Directory.Exists(DownloadsPath))
                    Directory.Delete(DownloadsPath, true);
            }
            catch (Exception ex)
            {
                log.Warn("Unable to clear " + DownloadsPath, ex);
            }
        }
    }
}
