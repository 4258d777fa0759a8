using System;

namespace Alvavel.Libs.SceneFileManager
{
    /// <summary>
    /// What EoSFile.Load read of a scene. The scene file is copied into the working directory and
    /// SceneMetadata.Source is that copy, the file the engine is given.
    /// </summary>
    public class EoSInformation
    {
        public EoSInformation(string workingdirectory)
        {
            WorkingDirectory = workingdirectory;
            SceneMetadata = new SceneMetadata();
        }

        public string WorkingDirectory { get; private set; }

        public SceneMetadata SceneMetadata { get; private set; }
    }

    public class SceneMetadata
    {
        public string Source { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// The version of the software that made the scene; null when the scene gives none.
        /// </summary>
        public EonContentVersion ContentVersion { get; set; }
    }

    /// <summary>
    /// A version number such as "4.6.0.0", compared part by part.
    /// </summary>
    public class EonContentVersion
    {
        private readonly Version _version;

        private EonContentVersion(Version version)
        {
            _version = version;
        }

        public static bool ParseString(string text, out EonContentVersion version)
        {
            Version parsed;
            version = Version.TryParse(text, out parsed) ? new EonContentVersion(parsed) : null;
            return version != null;
        }

        public static bool operator <=(EonContentVersion a, EonContentVersion b)
        {
            return a._version <= b._version;
        }

        public static bool operator >=(EonContentVersion a, EonContentVersion b)
        {
            return a._version >= b._version;
        }
    }
}
