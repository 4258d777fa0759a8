using System.Collections.Generic;
using System.Xml;

namespace AlvavelExperience.Control.ContentRepository.Models
{
    /// <summary>
    /// The kinds of content a scene's prototype can name: its 3D model (.eop), thumbnail, audio,
    /// video and presentation package.
    /// </summary>
    public enum ContentType
    {
        ThreeD,
        Thumbnail,
        Audio,
        Video,
        Presentation
    }

    /// <summary>
    /// One file to download into the content repository, with the scene nodes that wait for it.
    /// ContentID is the portal's id of the content, or -1 when the scene gives none.
    /// </summary>
    public class ContentDownloadRequest
    {
        public ContentDownloadRequest()
        {
            Requesters = new List<XmlNode>();
            ContentID = -1;
        }

        public string SourceURLPath { get; set; }

        public string DestinationPath { get; set; }

        public List<XmlNode> Requesters { get; private set; }

        public bool IsDownloaded { get; set; }

        public ContentType Type { get; set; }

        public int ContentID { get; set; }
    }
}
