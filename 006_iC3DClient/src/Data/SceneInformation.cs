using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using Alvavel.Libs.EonXLib;
using Alvavel.Libs.SceneFileManager;
using iC3D_Client.Util;
using log4net;

namespace iC3D_Client.Data
{
    /// <summary>
    /// The meeting's scene: where it comes from, its objects as read from its .eos file, and the
    /// loader that brings them into the engine.
    /// </summary>
    public class SceneInformation : IDisposable
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly string _folder = Path.Combine(Path.GetTempPath(), "Meeting", Path.GetRandomFileName());

        public string SceneSourceURL { get; set; }

        public int SceneID { get; set; }

        /// <summary>
        /// The scene file the engine is given, once it has been read.
        /// </summary>
        public string scenexmlfile;

        public List<XmlNode> objectstoloadimmediately;
        public List<XmlNode> objectstodownload;
        public XmlNode viewpointcollection;
        public XmlNode stereo;
        public AlvavelContentLoader contentloader;

        /// <summary>
        /// Downloads the scene, reads it and starts downloading the objects it lacks. On failure
        /// the scene stays empty and no loader is made.
        /// </summary>
        public void StartLoadingContent(EONEventStateMachine eventsender)
        {
            Directory.CreateDirectory(_folder);
            string download = Path.Combine(_folder, Path.GetFileName(new Uri(SceneSourceURL).LocalPath));
            if (!Utility.DownloadContent(SceneSourceURL, download))
            {
                log.Error("Unable to download the meeting scene " + SceneSourceURL);
                return;
            }

            EoSInformation information = new EoSInformation(Path.Combine(_folder, "Scene"));
            XmlNode color = null;
            XmlNode annotation = null;
            new EoSFile().Load(ref information, download, ref objectstoloadimmediately, ref objectstodownload,
                ref viewpointcollection, ref stereo, ref color, ref annotation, true);
            scenexmlfile = information.SceneMetadata.Source;

            contentloader = new AlvavelContentLoader(eventsender, objectstoloadimmediately, objectstodownload);
            contentloader.StartDownloadContent();
        }

        public void Dispose()
        {
            try
            {
                if (Directory.Exists(_folder))
                {
                    Directory.Delete(_folder, true);
                }
            }
            catch (Exception ex)
            {
                log.Warn("Unable to remove the meeting scene's files", ex);
            }
        }
    }
}
