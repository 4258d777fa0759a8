using System;
using System.IO;

namespace AlvavelExperience.Control.ContentRepository
{
    /// <summary>
    /// The local folders of the content repository, under the application data folder. A
    /// prototype's files (model, thumbnail, audio, video) go to PrototypesPath, which the engine
    /// control is given as its prototype base; presentations are unpacked into PresentationsPath.
    /// </summary>
    public static class Configurations
    {
        private static string RepositoryPath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Northwind Immersive", "ContentRepository"); }
        }

        public static string PrototypesPath
        {
            get { return Path.Combine(RepositoryPath, "Prototypes"); }
        }

        public static string PresentationsPath
        {
            get { return Path.Combine(RepositoryPath, "Presentations"); }
        }
    }

    public static class Utility
    {
        /// <summary>
        /// Creates the repository's folders when they are missing.
        /// </summary>
        public static void CreateRepository()
        {
            Directory.CreateDirectory(Configurations.PrototypesPath);
            Directory.CreateDirectory(Configurations.PresentationsPath);
        }
    }
}
