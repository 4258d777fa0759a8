/*
 * Defines two data holders for meeting setup. MeetingServerInformation is a plain property bag for
 * the multiuser and VoIP server addresses, ports, channel credentials and topic; StartMeeting
 * fills it with trimmed values from the meeting session and stores it on the session.
 * MeetingRoomInformation describes a meeting space as a space URL plus lists of application, video
 * and presentation URLs. It is built either by parsing a space description XML document or from
 * lists supplied by the caller. Its lists are never null, because each starts empty and is
 * replaced only by a non-empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace iC3D_Client.Data
{
    /// <summary>
    /// This class stores the Coliseum server information, such as the ports, hostname for VOIP and multiuser
    /// </summary>
    public class MeetingServerInformation
    {
        /// <summary>
        /// The properties below are plain get/set pairs with no validation; string fields stay null
        /// and port fields 0 until set.
        /// </summary>
        private string voipServerIP;
        private int voipServerPort;
        /// <summary>
        /// UDP port of the VoIP server, kept separately from the TCP port in voipServerPort.
        /// </summary>
        private int voipServerPortUDP;
        private string voipChannelName;
        private string voipChannelPassword;
        private string multiUserIP;
        private int multiUserPort;
        private string voipServerPassword;
        /// <summary>
        /// Stays null when the meeting session supplies no operator password, because StartMeeting
        /// assigns it only when that value is not null.
        /// </summary>
        private string voipchannelOpPassword;

        /// <summary>
        /// StartMeeting sets this to a fixed text for Meet Now sessions.
        /// </summary>
        private string meetingTopic;

        public string MeetingTopic
        {
            get { return meetingTopic; }
            set { meetingTopic = value; }
        }
        public string VoIPChannelOpPassword
        {
            get { return voipchannelOpPassword; }
            set { voipchannelOpPassword = value; }
        }
        public string VoipServerPassword
        {
            get { return voipServerPassword; }
            set { voipServerPassword = value; }
        }
        public string VoIPServerIP
        {
            get { return voipServerIP; }
            set { voipServerIP = value; }
        }
        public int VoIPServerPort
        {
            get { return voipServerPort; }
            set { voipServerPort = value; }
        }
        public int VoipServerPortUDP
        {
            get { return voipServerPortUDP; }
            set { voipServerPortUDP = value; }
        }
        public string VoIPChannelName
        {
            get { return voipChannelName; }
            set { voipChannelName = value; }
        }
        public string MultiuserIP
        {
            get { return multiUserIP; }
            set { multiUserIP = value; }
        }
        public int MultiUserPort
        {
            get { return multiUserPort; }
            set { multiUserPort = value; }
        }
        public string VoIPChannelPassword
        {
            get { return voipChannelPassword; }
            set { voipChannelPassword = value; }
        }
    }

    /// <summary>
    /// Information for the Raw meeting room descriptions
    /// This class does not carry any Scenario descriptions
    /// </summary>
    class MeetingRoomInformation
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Holds the document passed to the XML constructor; remains null for objects built from
        /// lists.
        /// </summary>
        private XmlDocument _innerdoc;
        /// <summary>
        /// Starts as string.Empty, so SpaceURL and ToString give a non-null value unless a caller
        /// sets it to null.
        /// </summary>
        private string _SpaceURL = string.Empty;
        private List<string> _ApplicationURLList = new List<string>();

        /// <summary>
        /// Videos carry a thumbnail URI along with their prototype URI, so they are stored as
        /// MeetingContentItem rather than plain strings.
        /// </summary>
        private List<MeetingContentItem> _VideoURLList = new List<MeetingContentItem>();
        private List<string> _PPTURLList = new List<string>();
        /// <summary>
        /// Initilized from a scene description XML
        /// This can be used in loading the scene
        /// </summary>
        /// <param name="doc"></param>
        public MeetingRoomInformation(XmlDocument doc)
        {
            // Parsing happens immediately; Load catches and logs its own errors, including a null
            // document, so this constructor does not throw for a malformed description.
            _innerdoc = doc;
            Load(doc);

        }
        /// <summary>
        /// Construct a meeting room information object from 
        /// its constituents later
        /// This constructor can be used to create a new scenario
        /// </summary>
        /// <param name="spaceURL"></param>
        /// <param name="ApplicationList"></param>
        /// <param name="VideoList"></param>
        /// <param name="PresentationList"></param>
        public MeetingRoomInformation(string spaceURL,List<string> ApplicationList,
            List<MeetingContentItem> VideoList, List<string> PresentationList)
        {
            // spaceURL is stored as given, including null.
            _SpaceURL =spaceURL;
            // A null or empty list leaves the field's own empty list in place; a non-empty list is
            // kept by reference, so later changes the caller makes to it show through the
            // properties.
            if (ApplicationList != null)
            {
                if (ApplicationList.Count > 0)
                {
                    _ApplicationURLList = ApplicationList;
                }
            }
            if (VideoList != null)
            {
                if (VideoList.Count > 0)
                {
                    _VideoURLList = VideoList;
                }
            }
            if (PresentationList != null)
            {
                if (PresentationList.Count > 0)
                {
                    _PPTURLList = PresentationList;
                }
            }
        }
        /// <summary>
        /// SpaceDescriptionXMLURL
        /// </summary>
        public string SpaceURL
        {
            get
            {
                return _SpaceURL;
            }
            set
            {
                _SpaceURL = value;
            }
        }
        /// <summary>
        /// The list properties return the stored lists themselves, so callers can add or remove
        /// items directly.
        /// </summary>
        public List<string> ApplicationURLList
        {
            get
            {
                return _ApplicationURLList;
            }
        }
        public List<MeetingContentItem> VideoURLList
        {
            get
            {
                return _VideoURLList;
            }
        }
        public List<string> PPTURLList
        {
            get
            {
                return _PPTURLList;
            }
        }
        /// <summary>
        /// Load the raw content from XMLdoc
        /// </summary>
        /// <param name="doc"></param>
        private void Load(XmlDocument doc)
        {
            // Uses absolute XPath paths, so the root element must be Space. A missing node or
            // attribute throws, which is caught and logged, and whatever was read before it
            // remains. If the second Video lacks thumbnailURI, the space URL, all applications and
            // the first video are kept, but no presentations.
            try
            {
                XmlNode node = doc.DocumentElement.SelectSingleNode("/Space/Environment");
                // The Environment node and its prototypeURI attribute must exist; otherwise
                // nothing at all is read.
                _SpaceURL = node.Attributes["prototypeURI"].Value;


                XmlNodeList nodelist = doc.DocumentElement.SelectNodes("/Space/Applications/Application");
                foreach (XmlNode node1 in nodelist)
                {
                    _ApplicationURLList.Add(node1.Attributes["prototypeURI"].Value);
                }
                nodelist = doc.DocumentElement.SelectNodes("/Space/Videos/Video");
                foreach (XmlNode node1 in nodelist)
                {
                    // Each Video element needs both prototypeURI and thumbnailURI attributes.
                    MeetingContentItem mci = new MeetingContentItem(
                        node1.Attributes["prototypeURI"].Value,
                        node1.Attributes["thumbnailURI"].Value);
                    _VideoURLList.Add(mci);
                }
                nodelist = doc.DocumentElement.SelectNodes("/Space/Presentations/Presentation");
                foreach (XmlNode node1 in nodelist)
                {
                    _PPTURLList.Add(node1.Attributes["prototypeURI"].Value);
                }
            }
            catch (Exception ex)
            {
                log.Error("Unable to parse the space description file.",ex);
            }
        }
        /// <summary>
        /// Text form of the object is its space URL.
        /// </summary>
        public override string ToString()
        {
            return this._SpaceURL;
        }
    }
}
