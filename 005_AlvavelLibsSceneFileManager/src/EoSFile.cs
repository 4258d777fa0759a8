using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Xml;
using AlvavelExperience.Control.ContentRepository;
using AlvavelExperience.Control.ContentRepository.Models;
using log4net;

namespace Alvavel.Libs.SceneFileManager
{
    /// <summary>
    /// Reads an .eos scene: an XML file whose root element carries the scene's name, description
    /// and version as attributes and holds its prototype nodes and its viewpointcollection, stereo,
    /// color and annotation nodes. A prototype names its content with the url attribute of its
    /// eop, thumbnail, audio, video and presentation children; the content is kept in the content
    /// repository under the url's file name. A prototype with type="gate" has no content.
    /// </summary>
    public class EoSFile
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public delegate void StatusUpdatedHandler(string message);
        public event StatusUpdatedHandler StatusUpdated;

        /// <summary>
        /// Fills information and splits the prototypes: gates, prototypes without content and
        /// those whose content is all in the repository load at once (with uselocalcontent false,
        /// content on disk is downloaded again); the others wait for their downloads.
        /// </summary>
        public void Load(ref EoSInformation information, string path, ref List<XmlNode> objectstoloadimmediately, ref List<XmlNode> objectstodownload,
            ref XmlNode viewpointcollection, ref XmlNode stereo, ref XmlNode color, ref XmlNode annotation, bool uselocalcontent)
        {
            UpdateStatus("Reading scene " + Path.GetFileName(path));
            Directory.CreateDirectory(information.WorkingDirectory);
            string source = Path.Combine(information.WorkingDirectory, Path.GetFileName(path));
            File.Copy(path, source, true);

            XmlDocument doc = new XmlDocument();
            doc.Load(source);
            XmlElement root = doc.DocumentElement;
            EonContentVersion version;
            information.SceneMetadata.Source = source;
            information.SceneMetadata.Name = root.GetAttribute("name");
            information.SceneMetadata.Description = root.GetAttribute("description");
            information.SceneMetadata.ContentVersion = EonContentVersion.ParseString(root.GetAttribute("version"), out version) ? version : null;

            objectstoloadimmediately = new List<XmlNode>();
            objectstodownload = new List<XmlNode>();
            foreach (XmlNode node in root.ChildNodes)
            {
                switch (node.Name)
                {
                    case "prototype":
                        if (IsGatePrototype(node) || IsContentOnDisk(node, uselocalcontent))
                            objectstoloadimmediately.Add(node);
                        else
                            objectstodownload.Add(node);
                        break;
                    case "viewpointcollection":
                        viewpointcollection = node;
                        break;
                    case "stereo":
                        stereo = node;
                        break;
                    case "color":
                        color = node;
                        break;
                    case "annotation":
                        annotation = node;
                        break;
                }
            }
            UpdateStatus(string.Format("{0} objects ready, {1} to download", objectstoloadimmediately.Count, objectstodownload.Count));
        }

        private void UpdateStatus(string message)
        {
            if (StatusUpdated != null)
            {
                StatusUpdated(message);
            }
        }

        public static bool IsGatePrototype(XmlNode node)
        {
            XmlElement element = node as XmlElement;
            return element != null && element.GetAttribute("type") == "gate";
        }

        private static bool IsContentOnDisk(XmlNode node, bool uselocalcontent)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                string folder = ContentFolder(child.Name);
                if (folder != null && (!uselocalcontent || !Exists(LocalPath(child, folder))))
                {
                    return false;
                }
            }
            return true;
        }

        private static string ContentFolder(string element)
        {
            switch (element)
            {
                case "eop":
                case "thumbnail":
                case "audio":
                case "video":
                    return Configurations.PrototypesPath;
                case "presentation":
                    return Configurations.PresentationsPath;
            }
            return null;
        }

        /// <summary>
        /// The repository copy of a content node: the url's file name in its folder; for a
        /// presentation, the folder its package is unpacked into.
        /// </summary>
        private static string LocalPath(XmlNode content, string folder)
        {
            string file = FileName(((XmlElement)content).GetAttribute("url"));
            return Path.Combine(folder, content.Name == "presentation" ? Path.GetFileNameWithoutExtension(file) : file);
        }

        private static string FileName(string url)
        {
            return Path.GetFileName(new Uri(url).LocalPath);
        }

        private static bool Exists(string path)
        {
            return File.Exists(path) || Directory.Exists(path);
        }

        public static void CheckEoPAndAddToQueue(XmlNode node, Queue<ContentDownloadRequest> queue)
        {
            CheckAndAddToQueue(node, "eop", ContentType.ThreeD, queue);
        }

        public static void CheckThumbnailAndAddToQueue(XmlNode node, Queue<ContentDownloadRequest> queue)
        {
            CheckAndAddToQueue(node, "thumbnail", ContentType.Thumbnail, queue);
        }

        public static void CheckAudioAndAddToQueue(XmlNode node, Queue<ContentDownloadRequest> queue)
        {
            CheckAndAddToQueue(node, "audio", ContentType.Audio, queue);
        }

        public static void CheckVideoAndAddToQueue(XmlNode node, Queue<ContentDownloadRequest> queue)
        {
            CheckAndAddToQueue(node, "video", ContentType.Video, queue);
        }

        public static void CheckPresentationAndAddToQueue(XmlNode node, Queue<ContentDownloadRequest> queue)
        {
            CheckAndAddToQueue(node, "presentation", ContentType.Presentation, queue);
        }

        /// <summary>
        /// Queues a download of the node's content of that kind, or adds the node to the requesters
        /// of a request already queued for the same url.
        /// </summary>
        private static void CheckAndAddToQueue(XmlNode node, string element, ContentType type, Queue<ContentDownloadRequest> queue)
        {
            XmlElement content = node[element];
            if (content == null)
            {
                return;
            }
            string url = content.GetAttribute("url");
            foreach (ContentDownloadRequest queued in queue)
            {
                if (queued.SourceURLPath == url)
                {
                    if (!queued.Requesters.Contains(node))
                        queued.Requesters.Add(node);
                    return;
                }
            }
            ContentDownloadRequest request = new ContentDownloadRequest();
            request.SourceURLPath = url;
            request.DestinationPath = Path.Combine(ContentFolder(element), FileName(url));
            request.Type = type;
            int contentid;
            if (int.TryParse(content.GetAttribute("contentid"), out contentid))
                request.ContentID = contentid;
            request.Requesters.Add(node);
            queue.Enqueue(request);
        }

        /// <summary>
        /// Rewrites the scene file with its prototypes validated, when that changes them.
        /// </summary>
        public static void ValidateScene(string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            bool changed = false;
            foreach (XmlNode node in doc.DocumentElement.SelectNodes("prototype"))
            {
                ValidateAudio(node, ref changed);
                ValidateVideo(node, ref changed);
                ValidatePresentation(node, ref changed);
            }
            if (changed)
            {
                doc.Save(path);
            }
        }

        /// <summary>
        /// The Validate methods give the node's media its local path (attribute path), or drop the
        /// media when it is not in the repository. changed is set when the node changes.
        /// </summary>
        public static void ValidateAudio(XmlNode node, ref bool changed)
        {
            Validate(node, "audio", ref changed);
        }

        public static void ValidateVideo(XmlNode node, ref bool changed)
        {
            Validate(node, "video", ref changed);
        }

        public static void ValidatePresentation(XmlNode node, ref bool changed)
        {
            Validate(node, "presentation", ref changed);
        }

        private static void Validate(XmlNode node, string element, ref bool changed)
        {
            XmlElement content = node[element];
            if (content == null)
            {
                return;
            }
            string local = LocalPath(content, ContentFolder(element));
            if (!Exists(local))
            {
                node.RemoveChild(content);
                changed = true;
            }
            else if (content.GetAttribute("path") != local)
            {
                content.SetAttribute("path", local);
                changed = true;
            }
        }

        /// <summary>
        /// Unpacks a presentation package (a zip file) into folder, replacing what was there.
        /// Errors are logged; the presentation is then dropped when its node is validated.
        /// </summary>
        public static void UnpackagePresentation(string package, string folder)
        {
            try
            {
                if (Directory.Exists(folder))
                {
                    Directory.Delete(folder, true);
                }
                ZipFile.ExtractToDirectory(package, folder);
            }
            catch (Exception ex)
            {
                log.Error("Unable to unpack the presentation " + package, ex);
            }
        }
    }
}
