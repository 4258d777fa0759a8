/*
 * Tests the application repository against a content folder made in a fresh temporary directory.
 * The constructor points the portal services' ContentFolder setting at that folder and writes a
 * contents.xml listing two applications, _id and _id + 1, and each test publishes zip packages
 * there through Publish. EonApplicationCollection downloads and installs packages by id, while
 * ApplicationManager reads back the installed list and the licence state. Dispose removes both
 * applications, deletes licence files for _id to _id + 2 and deletes the folder.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using ApplicationRepository;
using BelreRel.Model;
using Eon.Services.ExperienceServices;
using Xunit;

namespace FrontEnd.Tests
{
    // P11: applications from the portal stand-in's content folder, installed in the repository,
    // listed, updated, licensed and deleted.
    public class ApplicationRepositoryTests : IDisposable
    {
        /// <summary>
        /// A random folder name for each test instance; xUnit makes a new instance for each test,
        /// so no two tests share a content folder.
        /// </summary>
        private readonly string _portal = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        /// <summary>
        /// The upper bound leaves room for _id + 2, the highest id used here, without int overflow.
        /// </summary>
        private readonly int _id = new Random().Next(100000000, int.MaxValue - 10);   // keeps this run's applications apart in the repository
        private readonly ApplicationManager _manager = ApplicationRepositoryFactory.GetApplicationManager();

        public ApplicationRepositoryTests()
        {
            Directory.CreateDirectory(_portal);
            // Runs before any test calls into EEPortalServices, so every download resolves
            // packages from this test's folder.
            Support.Setting(typeof(EEPortalServices), "Eon.Services.ExperienceServices.Properties.Settings", "ContentFolder", _portal);
            // Both entries start with downloads='0', and the first test expects one install to
            // turn it into downloads="1". Each file attribute names <id>.zip, the name Publish
            // writes.
            File.WriteAllText(Path.Combine(_portal, "contents.xml"), "<contents>" +
                "<content id='" + _id + "' format='APPLICATION' type='EONCOLISEUM' name='Tour' file='" + _id + ".zip' downloads='0'/>" +
                "<content id='" + (_id + 1) + "' format='APPLICATION' type='EONCOLISEUM' name='Plant' file='" + (_id + 1) + ".zip' downloads='0'/></contents>");
        }

        public void Dispose()
        {
            // Both ids are removed whatever the test actually installed.
            _manager.RemoveApplication(_id);
            _manager.RemoveApplication(_id + 1);
            // Three licence ids, because the licence-cache test writes files for _id, _id + 1 and
            // _id + 2.
            for (int i = 0; i < 3; i++)
                File.Delete(License(_id + i));
            Directory.Delete(_portal, true);
        }

        /// <summary>Publishes an application's package, with its MD5 beside it unless one is given.</summary>
        private void Publish(int id, string version, string md5 = null, int manifestid = 0)
        {
            // The package is built in a scratch "package" folder, zipped to <id>.zip, and the
            // folder is then deleted so the next Publish starts empty.
            string dir = Path.Combine(_portal, "package"), zip = Path.Combine(_portal, id + ".zip");
            Directory.CreateDirectory(dir);
            // A nonzero manifestid makes the manifest claim another application than the id the
            // package is filed under.
            File.WriteAllText(Path.Combine(dir, "application.xml"), "<application id='" + (manifestid == 0 ? id : manifestid) +
                "' name='Tour' category='Training' version='" + version + "' normal='tour.edz' quadbuffer='tour_quad.edz'/>");
            File.WriteAllText(Path.Combine(dir, "tour.edz"), "simulation " + version);
            // ZipFile.CreateFromDirectory throws if the zip already exists, so republishing
            // deletes the old package first.
            File.Delete(zip);
            ZipFile.CreateFromDirectory(dir, zip);
            Directory.Delete(dir, true);
            // The checksum is 32 hex digits with no dashes: BitConverter gives pairs such as
            // "A1-B2", and Replace removes the dashes. A given md5 is written instead, to publish
            // a package that fails its check.
            using (var hash = MD5.Create())
                File.WriteAllText(zip + ".md5", md5 ?? BitConverter.ToString(hash.ComputeHash(File.ReadAllBytes(zip))).Replace("-", ""));
        }

        private static string License(int id)
        {
            // One licence file per application id, <id>.xml, under the user's roaming application
            // data folder.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Northwind Immersive", "BelreRel", "Applications", "Licenses", id + ".xml");
        }

        [Fact]
        public void DownloadedApplicationIsInstalledListedByCategoryAndDeleted()
        {
            Publish(_id, "1.0");
            var apps = new EonApplicationCollection();
            Assert.False(apps.IsEonAppInstalled(_id));
            Assert.True(apps.DownloadandInstallEonApplication(1, _id));
            Assert.True(apps.IsEonAppInstalled(_id));
            Assert.Contains("downloads=\"1\"", File.ReadAllText(Path.Combine(_portal, "contents.xml")));

            var listed = new EonApplicationCollection();
            // Loading twice into the same collection checks that a second initialisation does not
            // list the application twice; Assert.Single fails on a duplicate.
            listed.InitializeEonApplicationCollection(_manager.LoadApplications());
            listed.InitializeEonApplicationCollection(_manager.LoadApplications());
            var app = Assert.Single(listed, a => a.ApplicationID == _id);
            Assert.Equal("Training", app.TopCategory);
            Assert.Equal("simulation 1.0", File.ReadAllText(app.NormalSimulationFile));
            Assert.EndsWith("tour_quad.edz", app.QuadbufferStereoSimulationFilePath);
            // The manifest names no interleaved file, and the interleaved path is expected to fall
            // back to the normal simulation file.
            Assert.Equal(app.NormalSimulationFile, app.InterleavedStereoSimulationFilePath);

            Assert.True(listed.RemoveEonApplication(app));
            Assert.DoesNotContain(listed, a => a.ApplicationID == _id);
            Assert.False(listed.IsEonAppInstalled(_id));
            Assert.DoesNotContain(_manager.LoadApplications(), a => a.ApplicationID == _id);
        }

        [Fact]
        public void PackageThatFailsItsChecksumOrIsAnotherApplicationIsNotInstalled()
        {
            var apps = new EonApplicationCollection();
            // The package is sound, but its checksum file does not match its hash, so the install
            // must be refused.
            Publish(_id, "1.0", "00000000000000000000000000000000");
            Assert.False(apps.DownloadandInstallEonApplication(1, _id));
            // The checksum is right this time, but the manifest claims _id + 1 while the package
            // is filed as _id.
            Publish(_id, "1.0", null, _id + 1);
            Assert.False(apps.DownloadandInstallEonApplication(1, _id));
            // _id + 2 has no entry in contents.xml.
            Assert.False(apps.DownloadandInstallEonApplication(1, _id + 2));
            Assert.False(apps.IsEonAppInstalled(_id));
            Assert.False(apps.IsEonAppInstalled(_id + 1));
            // Failed installs leave no entry in the collection.
            Assert.Empty(apps);
        }

        [Fact]
        public void ChangedPackageIsFoundAsAnUpdateAndUpgradeInstallsItOnlyWhenItIsSound()
        {
            Publish(_id, "1.0");
            Publish(_id + 1, "1.0");
            var apps = new EonApplicationCollection();
            Assert.True(apps.DownloadandInstallEonApplication(1, _id));
            Assert.True(apps.DownloadandInstallEonApplication(1, _id + 1));
            // Indexes follow install order: changed is _id and same is _id + 1.
            EonApplication changed = apps[0], same = apps[1];
            // Republishing _id as 2.0 changes its package and MD5. _id + 1 stays as it was
            // published.
            Publish(_id, "2.0");
            apps.GetEONApplicationUpdates();
            // The flag is awaited with Support.Until, since it may be set after
            // GetEONApplicationUpdates returns.
            Assert.True(Support.Until(() => changed.IsUpdateAvailable));
            Assert.False(same.IsUpdateAvailable);

            changed.StartAppUpgrade();
            Assert.True(Support.Until(() => !changed.IsUpdating));
            Assert.Equal("2.0", changed.Version);
            Assert.False(changed.IsUpdateAvailable);
            Assert.Equal("simulation 2.0", File.ReadAllText(changed.NormalSimulationFile));

            // A 3.0 package whose checksum does not match: the upgrade must end and keep the
            // installed 2.0 version and its files.
            Publish(_id, "3.0", "00000000000000000000000000000000");
            changed.StartAppUpgrade();
            Assert.True(Support.Until(() => !changed.IsUpdating));
            Assert.Equal("2.0", changed.Version);
            Assert.Equal("simulation 2.0", File.ReadAllText(changed.NormalSimulationFile));
        }

        [Fact]
        public void LicenceActivationIsRefusedAndLeavesTheApplicationUnlicensed()
        {
            var app = new EonApplication(new LocalApplicationInfor { ApplicationID = _id });
            // Activation with user 1 and a key is expected to be refused and to write no licence
            // file.
            Assert.False(app.ActivateLicense(1, "ABCD-EFGH-IJKL-MNOP"));
            Assert.False(File.Exists(License(_id)));
            Assert.Equal(LicenseType.None, _manager.GetLicenseInfo(_id).LicenseType);
            Assert.False(app.HasValidLicense());
            Assert.False(app.StereoEnabled());
        }

        [Fact]
        public void LicenceCacheDropsExpiredAndMisfiledLicences()
        {
            // The licence folder is created first, since no earlier step here writes to it.
            Directory.CreateDirectory(Path.GetDirectoryName(License(_id)));
            // Valid licence: LimitedTime, expiring 30 days from today, filed under its own id.
            File.WriteAllText(License(_id), "<license application='" + _id + "' type='LimitedTime' expires='" + DateTime.Today.AddDays(30).ToString("yyyy-MM-dd") + "'/>");
            // Expired licence: a Trial that ended yesterday.
            File.WriteAllText(License(_id + 1), "<license application='" + (_id + 1) + "' type='Trial' expires='" + DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd") + "'/>");
            // Misfiled licence: file _id + 2 holds a licence for _id. The manager already reports
            // it as None before the cache pass.
            File.WriteAllText(License(_id + 2), "<license application='" + _id + "' type='Full'/>");
            Assert.False(new EonApplication(new LocalApplicationInfor { ApplicationID = _id + 1 }).HasValidLicense());
            Assert.Equal(LicenseType.None, _manager.GetLicenseInfo(_id + 2).LicenseType);

            // The cache pass is expected to delete the expired and misfiled files and to keep the
            // valid one.
            new EonApplicationCollection().ValidateLicenseCache();
            Assert.Equal(LicenseType.LimitedTime, _manager.GetLicenseInfo(_id).LicenseType);
            Assert.False(File.Exists(License(_id + 1)));
            Assert.False(File.Exists(License(_id + 2)));
        }
    }
}
