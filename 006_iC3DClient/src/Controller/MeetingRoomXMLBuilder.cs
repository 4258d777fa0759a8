/*
 * Builds and reads an XML description of a meeting room kept in one XmlDocument whose root element
 * is Space. The Add methods attach Environment, Applications, Videos and Presentations sections,
 * each holding elements with a prototypeURI attribute. AddApplicationList and AddVideoList first
 * call their matching Remove method, so each call replaces the old list; AddSpace and
 * AddPresentation only append. The IsContain properties and Get methods query the same document
 * with XPath paths starting at /Space. ToXml and ToMeetingRoomObj hand the accumulated document
 * on.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;

using iC3D_Client.Data;
using log4net;
using System.Reflection;
namespace iC3D_Client.Controller
{
    class MeetingRoomXMLBuilder
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        //accumulate from successive calls to the method.
        private XmlDocument xmldoc;

        /// <summary>
        /// Stores the caller's document by reference, so later Add and Remove calls change that
        /// same object. The XPath reads below expect its root element to be Space and find nothing
        /// otherwise.
        /// </summary>
        public MeetingRoomXMLBuilder(XmlDocument doc)
        {
            xmldoc = doc;
        }
        public MeetingRoomXMLBuilder()
        {
            xmldoc = new XmlDocument();
            //add blank xml declaration
            XmlDeclaration xmldecl;
            // Passing null for encoding and standalone makes the declaration carry the version
            // only.
            xmldecl = xmldoc.CreateXmlDeclaration("1.0", null, null);
            xmldoc.AppendChild(xmldecl);

            //add child element
            XmlElement root = xmldoc.DocumentElement;
            // DocumentElement is still null at this point, so the new Space element becomes the
            // root. The declaration is appended first so that it comes before the root.
            root = xmldoc.CreateElement("Space");
            xmldoc.AppendChild(root);
        }
        
        public XmlDocument ToXml()
        {
            return xmldoc;
        }
        public MeetingRoomInformation ToMeetingRoomObj()
        {
            MeetingRoomInformation meetingInfo = new MeetingRoomInformation(xmldoc);
            return meetingInfo;
        }
        
        /// <summary>
        /// Only need to add url
        /// <?xml version="1.0" ?>
        ///  <Space>
        ///  <Environment prototypeURI = "..."/>
        ///  </Space>
        /// 
        /// </summary>
        /// <param name="spaceURL"></param>
        public void AddSpace(String spaceURL)
        {
            // An empty URL adds nothing, but a null URL throws here. Each non-empty call appends
            // another Environment, and GetSpace and RemoveSpace act only on the first one.
            if (spaceURL.Equals(string.Empty) == false)
            {
                // create child element
                XmlElement child = xmldoc.CreateElement("Environment");
                child.SetAttribute("prototypeURI", spaceURL);

                // add element to the document root
                XmlElement root = xmldoc.DocumentElement;
                root.AppendChild(child);
            }
            
        }

        public void RemoveSpace()
        {
            try
            {
                // Only the first Environment under Space is found and detached; any later ones
                // stay.
                XmlNode spaceNode = xmldoc.SelectSingleNode("/Space/Environment");
                if (spaceNode != null)
                {
                    XmlNode root = xmldoc.SelectSingleNode("/Space");
                    root.RemoveChild(spaceNode);//Remove the content of the node.
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so callers get no sign that removal failed.
                log.Error("Unable to clean the xml", ex);
            }
        }

        public void RemoveApplications()
        {
            try
            {
                // The query is repeated after each removal so that every Applications section
                // goes, not just the first. RemoveAll clears a section's children and attributes
                // before it is detached from Space.
                XmlNode rootNode = xmldoc.SelectSingleNode("/Space/Applications");
                while (rootNode != null)
                {
                    rootNode.RemoveAll();
                    XmlNode root = xmldoc.SelectSingleNode("/Space");
                    root.RemoveChild(rootNode);//Remove the content of the node.
                    rootNode = xmldoc.SelectSingleNode("/Space/Applications");
                }
            }
            catch
            {
                log.Error("Unable to clean the /Space/Applications");
            }
        }
        /// <summary>
        ///  Add applications into SharingSite
        ///  <Applications>
        ///  <Application prototypeURI = "..."/>
        ///  </Applications>
        /// </summary>
        public void AddApplicationList(List<string> applist)
        {
            //Remove old applist
            RemoveApplications();
            // The list is built off the tree and attached once at the end. An empty applist still
            // leaves an empty Applications element, for which IsContainApplication returns false
            // because it looks for an Application child.
            XmlElement listElement = xmldoc.CreateElement("Applications");
            for (int i = 0; i < applist.Count; i++)
            {
                XmlElement child = xmldoc.CreateElement("Application");
                child.SetAttribute("prototypeURI", applist[i]);
                listElement.AppendChild(child);
            }
            // add element to the document root
            XmlElement root = xmldoc.DocumentElement;
            root.AppendChild(listElement);

        }

        public void AddVideoList(List<MeetingContentItem>videolist)
        {
            RemoveVideos();
            XmlElement listElement = xmldoc.CreateElement("Videos");
            for (int i = 0; i < videolist.Count; i++)
            {
                XmlElement child = xmldoc.CreateElement("Video");
                // Both URIs are written for each item, but GetVideoList reads back only
                // prototypeURI.
                child.SetAttribute("prototypeURI", videolist[i].PrototypeURI);
                child.SetAttribute("thumbnailURI", videolist[i].ThumbnailURI);
                listElement.AppendChild(child);
            }
            // add element to the document root
            XmlElement root = xmldoc.DocumentElement;
            root.AppendChild(listElement);
        }

        public void RemoveVideos()
        {
            try
            {
                // Same repeat-until-gone loop as RemoveApplications, applied to Videos sections.
                XmlNode rootNode = xmldoc.SelectSingleNode("/Space/Videos");
                while (rootNode != null)
                {
                    rootNode.RemoveAll();
                    XmlNode root = xmldoc.SelectSingleNode("/Space");
                    root.RemoveChild(rootNode);//Remove the content of the node.
                    rootNode = xmldoc.SelectSingleNode("/Space/Videos");
                }
            }
            catch (Exception ex)
            {
                log.Error("Unable to clean the xml", ex);
            }
        }
        /// <summary>
        /// <Presentations>
        /// <Presentation prototypeURI = "..." />
        /// </Presentations>
        /// </summary>
        /// <param name="pptURL"></param>
        public void AddPresentation(String pptURL)
        {
            // Null and empty URLs are skipped. Each call adds a new Presentations section without
            // removing old ones, and GetPresentation returns the first Presentation in document
            // order. To replace the presentation, call RemovePresentation before this.
            if (pptURL != null && pptURL != string.Empty)
            {
                XmlElement listElement = xmldoc.CreateElement("Presentations");
                XmlElement child = xmldoc.CreateElement("Presentation");
                child.SetAttribute("prototypeURI", pptURL);
                listElement.AppendChild(child);
                xmldoc.DocumentElement.AppendChild(listElement);
            }
        }

      
        public void RemovePresentation()
        {
            try
            {
                // Removes every Presentations section, so a following AddPresentation leaves
                // exactly one.
                XmlNode rootNode = xmldoc.SelectSingleNode("/Space/Presentations");
                while (rootNode != null)
                {
                    rootNode.RemoveAll();
                    XmlNode root = xmldoc.SelectSingleNode("/Space");
                    root.RemoveChild(rootNode);//Remove the content of the node.
                    rootNode = xmldoc.SelectSingleNode("/Space/Presentations");
                }
            }
            catch (Exception ex)
            {
                log.Error("Unable to clean the xml", ex);
            }
        }

        /// <summary>
        /// True as soon as any Environment element exists, even one without a prototypeURI
        /// attribute.
        /// </summary>
        public bool IsContainSpace
        {
            get
            {
                XmlNode  spaceNode=xmldoc.SelectSingleNode("/Space/Environment");
                return (spaceNode == null) ? false : true;
            }
        }
        public bool IsContainApplication
        {
            get
            {
                // Checks for an Application child, not the Applications wrapper, so an empty list
                // counts as no applications.
                XmlNode spaceNode = xmldoc.SelectSingleNode("/Space/Applications/Application");
                return (spaceNode == null) ? false : true;
            }
        }

        public bool IsContainVideo
        {
            get{
                XmlNode spaceNode = xmldoc.SelectSingleNode("/Space/Videos/Video");
                return (spaceNode == null) ? false : true;
                
            }
        }
        public bool IsContainPresentation
        {
            get
            {
                XmlNode spaceNode = xmldoc.SelectSingleNode("/Space/Presentations/Presentation");
                return (spaceNode == null) ? false : true;
            }
        }
        public string GetSpace()
        {
            // The result stays empty when there is no Environment, the attribute is missing, or
            // the lookup throws. Errors are logged instead of being thrown.
            string ret=string.Empty;
            try
            {

                XmlNode spaceNode = xmldoc.SelectSingleNode("/Space/Environment");
                if (spaceNode != null)
                {

                    XmlAttribute pref = spaceNode.Attributes["prototypeURI"];
                    if (pref != null)
                    {
                        ret = pref.Value;
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("XMl Parsing error:"+ex);
            }
            return ret;
        }
        public List<string> GetApplicationList()
        {
            List<string> appList = new List<string>();
            // The Application elements are read in document order. If AddApplicationList ran twice
            // without clearing, they would all come from whichever Applications sections are
            // present.
            XmlNodeList nodes = xmldoc.SelectNodes("/Space/Applications/Application");

            if (nodes != null && nodes.Count != 0)
            {
                for (int i = 0; i < nodes.Count; i++)
                {
                    XmlNode node = nodes[i];
                    // Every Application element is expected to carry prototypeURI. If one lacks
                    // it, this line throws to the caller, because this method has no catch, unlike
                    // GetVideoList.
                    String app = node.Attributes["prototypeURI"].Value;
                    appList.Add(app);
                }
            }
            return appList;
        }
        public List<string> GetVideoList()
        {
            List<string> videoList = new List<string>();
            try
            {
                XmlNodeList nodes = xmldoc.SelectNodes("/Space/Videos/Video");
                if (nodes != null && nodes.Count != 0)
                {
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        XmlNode node = nodes[i];
                        // A Video without prototypeURI throws here and the loop stops. The catch
                        // logs the error and the list is returned with only the entries read
                        // before that element. For example, with three videos where the second
                        // lacks the attribute, one URL comes back.
                        String url = node.Attributes["prototypeURI"].Value;
                        videoList.Add(url);
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("XMl Parsing error:" + ex);
            }
            return videoList;
        }

        public string GetPresentation()
        {
            // Mirrors GetSpace: empty when there is no Presentation or attribute, and the first
            // match wins when several exist.
            string ret = string.Empty;
            try
            {
                XmlNode pptNode = xmldoc.SelectSingleNode("/Space/Presentations/Presentation");
                if (pptNode != null)
                {
                    XmlAttribute pref = pptNode.Attributes["prototypeURI"];
                    if (pref != null)
                    {
                        ret = pref.Value;
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("XMl Parsing error:" + ex);
            }
            return ret;
        }

        private void AddPresentationList(List<String> pptlist)
        {
            
        }

        private void AppendApplication(String appURL)
        {
        }
        private void AppendVideo(String videoURL)
        {
        }

        private void AppendPPT(String pptURL)
        {
           
        }


        
    }
}
