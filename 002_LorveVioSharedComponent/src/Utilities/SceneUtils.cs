using System;
using System.IO;
using System.Net;
using Alvavel.Libs.Utilities;
using Eon.Services.ExperienceServices.CreatorServices;

namespace LorveVio.SharedComponent.Utilities
{
    /// <summary>
    /// Scenes opened from the portal (links, gates) are downloaded into a local folder first.
    /// </summary>
    public static class SceneUtils
    {
        /// <summary>
        /// The SceneFolder setting, or by default Northwind Immersive/Scenes in the application data folder.
        /// </summary>
        public static string SceneFolder
        {
            get
            {
                string folder = Properties.Settings.Default.SceneFolder;
                return string.IsNullOrEmpty(folder) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Northwind Immersive", "Scenes") : folder;
            }
        }

        /// <summary>
        /// Downloads a portal scene into SceneFolder as &lt;content id&gt;.eos and checks it against the
        /// checksum published beside it. A failed download throws; a file that fails the check is
        /// deleted and an InvalidDataException thrown.
        /// </summary>
        public static void DownloadScene(EonContent content, out string filename)
        {
            Directory.CreateDirectory(SceneFolder);
            filename = Path.Combine(SceneFolder, content.ContentID + ".eos");
            using (WebClient http = new WebClient())
            {
                http.DownloadFile(content.ContentURL, filename);
            }
            if (!DownloadValidator.ValidateChecksum(filename, content.ContentURL))
            {
                File.Delete(filename);
                throw new InvalidDataException("The scene " + content.Name + " failed its checksum");
            }
        }
    }
}
