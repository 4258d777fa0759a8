using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Windows;
using System.Net.NetworkInformation;
using System.Threading;
using AxEONXLib2;
using LorveVio.SharedComponent.Controller;
using Alvavel.Libs.SceneFileManager;
using LorveVio.SharedComponent.ViewModel;
using LorveVio.SharedComponent.View;
using LorveVio.SharedComponent.Model.Media;
using iC3D_Client.Data;
using System.Windows.Threading;

namespace iC3D_Client.Controller
{
    /// <summary>
    /// This class sends text commands of the form "Name=value" to the embedded viewer. It turns the
    /// viewer's out events into .NET events and retries the multi-user connection with growing
    /// waits.
    /// </summary>
    public sealed class ColiseumEonController : EonController, IEon, IDisposable
    {
        public delegate void ConnectedHandler(object sender);
        public delegate void DisconnectedHandler(object sender);
        public delegate void CameraSharingForcedHandler(object sender,bool value);
        public delegate void PresenterChangedHandler(object sender,string presentername);
        public delegate void TravelRequestedHandler(string json);

        const string LoadSpacePrefix = "LoadEnvironment=";
        const string LoadSpacePlanPrefix = "FileOpen=";
        const string LoadApplicationsPrefix = "Load3DObjects=";
        const string LoadVideosPrefix = "LoadVideo=";
        const string LoadPPTsPrefix = "LoadSlides=";
        const string ConnectPrefix = "NetworkManager=set#";
        const string SetAvatarPrefix = "AvatarType=";
        const string ChangePresenterToPrefix = "ChangePresenterTo=";
        const string FollowPresenterPrefix = "FollowPresenter=";
        const string ForceFollowingMePrefix = "ForceCameraSharing=";
        const string DisableAvatarPrefix = "DisableAvatar=true";
        const string EnableUniSIMToolboxPrefix = "EnableUniSIMTool=true";

        protected EonExperienceController _EonController;

        protected BrowserWindow browserwindow;
        protected BrowserWindowViewModel browserwindowvm;
        protected System.Windows.Window _MainView;
        private DispatcherTimer reset_timer = new DispatcherTimer();

        private int _NoOfTries = 0;
        private int _MaxRetries = 0;

        private SessionManager _CurrentSession;

        public event ConnectedHandler Connected;
        public event DisconnectedHandler Disconnected;
        public event CameraSharingForcedHandler CameraSharingForced;
        public event PresenterChangedHandler PresenterChanged;
        public event TravelRequestedHandler TravelRequested;


        #region CONSTRUCTORS
        public ColiseumEonController(ref AxControl2 eonx):base(ref eonx)
        {
            reset_timer.Tick += reset_timer_Tick;
            // The timer stays off until the first "Connected=false" out event starts it.
            reset_timer.IsEnabled = false;//don't start yet, wait until new disconnected event is raissed
            // The try limit comes from application settings and is read once here.
            _MaxRetries = Properties.Settings.Default.MaxRetryConnection;
        }

        #endregion

        #region PUBLIC METHOD
        public void StartContentLoader()
        {
            ColiseumUserProfile.GetUserProfile.GetCurrentSession().sceneInformation.StartLoadingContent(this._EonEventSender);
        }
        public void SendPrepareLoadSceneEvent()
        {
            // A null list counts as zero. For example, 3 immediate and 2 downloaded objects send
            // "TotalNumberObjects=5".
            int _TotalNoItems = 0;
            List<XmlNode> _TmpList = ColiseumUserProfile.GetUserProfile.GetCurrentSession().sceneInformation.objectstoloadimmediately;
            List<XmlNode> _TmpList2 = ColiseumUserProfile.GetUserProfile.GetCurrentSession().sceneInformation.objectstodownload;

            if (_TmpList != null)
                _TotalNoItems += _TmpList.Count;
            if (_TmpList2!=null)
                _TotalNoItems += _TmpList2.Count;
            _EonEventSender.SendEventToEon("TotalNumberObjects=" + _TotalNoItems.ToString());

            string _ViewpointCollectionFilePath = null;
            XmlNode _pNode = ColiseumUserProfile.GetUserProfile.GetCurrentSession().sceneInformation.viewpointcollection;
            if (_pNode != null)
            {
                try
                {
                    XmlNode _xmlNode = _pNode;
                    // The viewpoint node is written to a new randomly named .xml file in the temp
                    // folder, and the viewer gets that path.
                    string _randomneFileName = System.IO.Path.GetTempPath() + System.IO.Path.GetRandomFileName() + ".xml";
                    XmlWriter _xWrite = XmlWriter.Create(_randomneFileName);
                    _xmlNode.WriteTo(_xWrite);
                    _xWrite.Close();
                    _ViewpointCollectionFilePath = _randomneFileName;
                    _EonEventSender.SendEventToEon("PrepareLoadScene=" + _ViewpointCollectionFilePath);
                }
                catch (Exception ex)
                {
                    log.Debug("Exception viewpointcollection xmlnode object to physical file " + ex);
                    // On a write failure the viewer is still told to prepare, only without a
                    // viewpoint file.
                    _EonEventSender.SendEventToEon("PrepareLoadScene");
                }
            }
            else
                _EonEventSender.SendEventToEon("PrepareLoadScene");
        }
        #endregion

        #region PRIVATE METHOD

        //every time, there is a disconnect, reconnect after a bit  times out, retry again
        private void reset_timer_Tick(object sender, EventArgs e)
        {
            // Each tick counts one more try, and the next wait is that many seconds, so waits grow
            // 1, 1, 2, 3... seconds. With MaxRetries 3, the third tick gives up instead of
            // reconnecting.
            _NoOfTries++;//broken sessions always auto reconnecting
            if (_NoOfTries == _MaxRetries)
            {
                //if retry time out, then fire disconnect event to kill the client
                log.Debug("Max retry reached! Give up reconnection");
                reset_timer.Stop();
                Disconnected.Invoke(this);
            }
            else
            {
                // The timer is stopped and started again so the new interval counts from this
                // tick. Only a "Connected=true" out event stops it before the try limit.
                reset_timer.Interval = TimeSpan.FromSeconds(_NoOfTries);
                reset_timer.Stop();
                reset_timer.Start();
                Reconnect();
            }
        }

        private void SendLoadSceneFinishedEvent()
        {
            string _ViewpointCollectionFilePath = null;
            XmlNode _pNode = ColiseumUserProfile.GetUserProfile.GetCurrentSession().sceneInformation.stereo;
            if (_pNode != null)
            {
                try
                {

                    XmlNode _xmlNode = _pNode;
                    string _randomneFileName = System.IO.Path.GetTempPath() + System.IO.Path.GetRandomFileName() + ".xml";
                    XmlWriter _xWrite = XmlWriter.Create(_randomneFileName);
                    _xmlNode.WriteTo(_xWrite);
                    _xWrite.Close();
                    _ViewpointCollectionFilePath = _randomneFileName;


                }
                catch (Exception ex)
                {
                    log.Debug("Exception viewpointcollection xmlnode object to physical file " + ex);
                }
            }
            // If there is no stereo node, or writing it failed, the path is null and the event
            // goes out with an empty value after the '='.
            _EonEventSender.SendEventToEon("FinishedLoadingAllObjects=" + _ViewpointCollectionFilePath);
        }
        private void LoadSingleObject()
        {
            // Each request runs on its own new thread.
            Thread mythread = new Thread(new ThreadStart(dowork));

            mythread.Start();

        }

        private void dowork()
        {
            EonContentLoader _ContentLoader = ColiseumUserProfile.GetUserProfile.GetCurrentSession().sceneInformation.contentloader;

            // Each call loads one object. The finished event is sent only on the call where the
            // loader first reports that all objects are loaded.
            if(_ContentLoader!=null)
            if (_ContentLoader.loadedallobjects != true)
            {
                _ContentLoader.LoadNextObject();
                if (_ContentLoader.loadedallobjects == true)
                {

                    // The warning is shown once, after the last object, and the finished event is
                    // still sent.
                    if (_ContentLoader.someobjectnotdownloaded)
                        System.Windows.MessageBox.Show("One or more contents could not be loaded into this computer.", "Content Warning", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);

                    SendLoadSceneFinishedEvent();
                }

            }
          
        }
        private void TaskLoadAllObjects()
        {
            EonContentLoader _ContentLoader = ColiseumUserProfile.GetUserProfile.GetCurrentSession().sceneInformation.contentloader;
            List<XmlNode> _TmpList = ColiseumUserProfile.GetUserProfile.GetCurrentSession().sceneInformation.objectstoloadimmediately;
            List<XmlNode> _TmpList2 = ColiseumUserProfile.GetUserProfile.GetCurrentSession().sceneInformation.objectstodownload;

            if (_ContentLoader != null)
            {
                // The branch order matters. Both lists empty finishes at once. Only immediate
                // objects validates the scene and loads that many. Both non-empty uses the
                // parameterless initial load. Only downloads starts the one-by-one loader.
                if ((_TmpList.Count == 0 && _TmpList2.Count == 0))
                {
                    SendLoadSceneFinishedEvent();
                    return;
                }

                if (_TmpList.Count != 0 && _TmpList2.Count == 0)
                {
                    EoSFile.ValidateScene(ColiseumUserProfile.GetUserProfile.GetCurrentSession().sceneInformation.scenexmlfile);
                    _ContentLoader.LoadInitialObjects(ColiseumUserProfile.GetUserProfile.GetCurrentSession().sceneInformation.scenexmlfile, _TmpList.Count);
                    return;
                }

                if (_TmpList.Count != 0)
                {
                    _ContentLoader.LoadInitialObjects();
                    return;
                }
                if (_TmpList2.Count != 0)
                {
                    LoadSingleObject();
                    return;
                }
            }
            else
                log.Debug("eonloader object is NULL, should not happen!");
            
        }
        private void LoadAllObjects()
        {
            // Loading starts on its own thread, so this out event returns without waiting.
            Thread mythread = new Thread(new ThreadStart(TaskLoadAllObjects));

            mythread.Start();
            
        }

        #endregion

        #region IEON Implementation

        public override void ProcessOutEvent(string _values)
        {
            
            string[] _OutEvents = _values.Split(new char[] { '=' });
          
            try
            {
                _OutEvents[1] = _values.Substring((_values.IndexOf("=") + 1));
            }
            catch
            {
                _OutEvents[1] = _values.Split(new char[] { '=' })[1];
            }

            if (_OutEvents[0] == "Presenter")
            {
               
                string _presenterName = _OutEvents[1];
                PresenterChanged.Invoke(this, _presenterName);
                return;
            }
            else if (_OutEvents[0] == "PresenterIsForcingCameraSharing")
            {

               
                // Only the exact lowercase "true" counts as true. Any other text means false.
                bool _forcing = _OutEvents[1] == "true" ? true : false;
                CameraSharingForced.Invoke(this, _forcing);
                return;
            }
            else if (_OutEvents[0] == "Connected")
            {
                bool _connected = _OutEvents[1] == "true" ? true : false;
                
                if (!_connected)
                {//connection failied for any reason, but still have retry circles
                    log.Warn("MultiUser server: Connection Fail!!!");
                    if (_NoOfTries <= _MaxRetries)
                    {
                        if (_CurrentSession != null)
                        {
                            _CurrentSession.CurrentConnectionState.DoChangeState(ConnectionStateMachine.EONServerStateEvent.EONServerReconnecting);
                            //waiting for a bit then retry
                            reset_timer.Interval = TimeSpan.FromSeconds(_NoOfTries == 0 ? 1 : _NoOfTries); // if this is the 1st tick, we should wait a bit because something may wrong with EON-X
                            reset_timer.Start();
                        }
                            
                    }
                    else//no retry left, final disconnect
                    {
                        _CurrentSession.CurrentConnectionState.DoChangeState(ConnectionStateMachine.EONServerStateEvent.EONServerDisconnected);
                        Disconnected.Invoke(this);
                    }
                }
                else
                {
                    log.Debug("MultiUser server: Connected successfully!");
                    // A successful connect resets the retry count and stops the timer, so a later
                    // drop starts again from a 1 second wait.
                    _NoOfTries = 0;
                    reset_timer.Stop();
                    _CurrentSession.CurrentConnectionState.DoChangeState(ConnectionStateMachine.EONServerStateEvent.EONServerConnected);
                    Connected.Invoke(this);
                }
                return;
            }
            else  if (_OutEvents[0] == "LoadReadOnlyWiki")
            {

                //value="5a6e29bf-3976-49c7-af03-72110e94f75b+https://en.wikipedia.org/wiki/Kyoto_%E2%80%93_Imperial_palace"
                string[] _values2 = _OutEvents[1].Split(new char[] { '+' });
                // The value is "guid+path". new Guid throws FormatException if the first part is
                // not a GUID.
                Guid _guid = new Guid(_values2[0]);
                _EonController_LoadReadOnlyWiki(new EONWiki(_guid, _values2[1]));
                return;
            }
            else if (_OutEvents[0] == "LoadReadOnlyHyperlink")
            {

                //value="5a6e29bf-3976-49c7-af03-72110e94f75b+https://en.wikipedia.org/wiki/Kyoto_%E2%80%93_Imperial_palace"
                string[] _values2 = _OutEvents[1].Split(new char[] { '+' });
                Guid _guid = new Guid(_values2[0]);
                _EonController_LoadReadOnlyHyperlink( new EONHyperlink(_guid, _values2[1]));
                return;
            }
            else if (_OutEvents[0] == "GateTravelRequest")
            {
                if (TravelRequested!=null)
                {
                    TravelRequested.Invoke(_OutEvents[1]);
                }

            }
            else if (String.Compare(_OutEvents[0],"PreparedPlanforLoading",true)==0)
            {
                LoadAllObjects();
            }
            else if (String.Compare(_OutEvents[0], "LoadNextObject",true)==0)
            {
                LoadSingleObject();
            }
            else if (String.Compare(_OutEvents[0], "LoadDownloadedObjects",true)==0)
            {
                LoadSingleObject();
            }
            else
            {
                log.Error("Unrecognized event: " + _values);
               
            }
        }

        #endregion

        public void _EonController_LoadReadOnlyHyperlink(EONHyperlink request)
        {
                if (string.IsNullOrWhiteSpace(request.Path) || string.IsNullOrEmpty(request.Path))
                {
                    MessageBox.Show("Unable to find any reference for your content", "Error",MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }

                // The viewer size is reset before the browser opens.
                if (_EonController != null)
                    _EonController.SetFullSize(0);
                if (browserwindow != null)
                {
                    // Any earlier browser is closed first. Errors from closing it are ignored, so
                    // a new window still opens.
                    try
                    {
                        browserwindow.Close();
                    }
                    catch
                    { }

                }
                browserwindow = new BrowserWindow();
                browserwindowvm = new BrowserWindowViewModel(browserwindow);
                browserwindowvm.URLString = request.Path;
                browserwindowvm.IsEditMode = false;
                // The browser window is owned by the main view. RequestClose from the view model
                // closes this window instance.
                browserwindow.Owner = _MainView;
                browserwindowvm.RequestClose += new System.Action(browserwindow.Close);
                browserwindow.DataContext = browserwindowvm;
                browserwindow.Show();
        }

        public void SendTravelResponse(bool IsTravel)
        {
            _EonEventSender.SendEventToEon("GateTravelResponse=" + IsTravel.ToString());
        }

        public void SendOfflineEvent()
        {
            _EonEventSender.SendEventToEon("OfflineMode");
        }

        public void _EonController_LoadReadOnlyWiki(EONWiki request)
        {     
            if (string.IsNullOrWhiteSpace(request.Path) || string.IsNullOrEmpty(request.Path))
            {
                MessageBox.Show("Unable to find any reference for your content", "Error", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            try
            {
                if (_EonController != null)
                    _EonController.SetFullSize(0);
                if (browserwindow != null)
                {
                    try
                    {
                        browserwindow.Close();
                    }
                    catch
                    { }

                }
                browserwindow = new BrowserWindow();
                browserwindowvm = new BrowserWindowViewModel(browserwindow);
                browserwindow.Owner = _MainView;
                browserwindowvm.RequestClose += new System.Action(browserwindow.Close);
                browserwindow.DataContext = browserwindowvm;

                browserwindowvm.IsEditMode = false;
                browserwindowvm.URLString = request.Path;
                browserwindow.Show();
            }
            catch (Exception)
            {
                MessageBox.Show("Unable launch wiki browser", "Error",MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        #region PUBLIC METHODS
        public void LoadSpace(string spaceURL)
        {
            _EonEventSender.SendEventToEon(LoadSpacePrefix + spaceURL);
        }
        public void LoadApplications(List<string> applicationURLList)
        {
            if(applicationURLList.Count!=0)
            {
                string _eventvalue = LoadApplicationsPrefix;
                // Items are joined with ';' and no trailing separator. For example, ["a","b"]
                // gives "Load3DObjects=a;b". An empty list sends nothing.
                for (int i = 0; i < applicationURLList.Count; i++)
                {
                    if (i < applicationURLList.Count - 1)
                    {
                        _eventvalue = _eventvalue + applicationURLList[i] + ";";
                    }
                    else
                    {
                        _eventvalue += applicationURLList[i];
                    }

                }
                _EonEventSender.SendEventToEon(_eventvalue);
            }
        }
        internal void LoadVideos(List<MeetingContentItem> _videolist)
        {
            if (_videolist.Count > 0)
            {
                string _eventvalue = LoadVideosPrefix;
                for (int i = 0; i < _videolist.Count; i++)
                {
                    if (i < _videolist.Count - 1)
                    {
                        // Each video is sent as "PrototypeURI|ThumbnailURI", and videos are
                        // separated by ';'.
                        _eventvalue = _eventvalue + _videolist[i].PrototypeURI + "|" + _videolist[i].ThumbnailURI + ";";
                    }
                    else
                    {
                        _eventvalue = _eventvalue + _videolist[i].PrototypeURI + "|" + _videolist[i].ThumbnailURI;
                    }

                }
                _EonEventSender.SendEventToEon(_eventvalue);
            }
        }
        public void LoadPPTs(List<string> pptList)
        {
            if (pptList.Count != 0)
            {
                string _eventvalue = LoadPPTsPrefix;
                // Only the first entry of the list is sent.
                _eventvalue += pptList[0];
                _EonEventSender.SendEventToEon(_eventvalue);
            }
        }
        public void SetAvatarType(int type)
        {
            if (!Properties.Settings.Default.DisableAvatar)
            {
                // The "d" format sends the number as plain decimal digits.
                _EonEventSender.SendEventToEon(SetAvatarPrefix + type.ToString("d"));
            }
            else log.Debug("Avatar is disable by application configuration");
        }
        public void ChangePresenterTo(string nickname)
        {
            _EonEventSender.SendEventToEon(ChangePresenterToPrefix + nickname);
        }
        public void FollowPresenter(bool isfollow)
        {
            // bool.ToString gives "True" or "False", so it is lowercased to send "true" or
            // "false".
            _EonEventSender.SendEventToEon(FollowPresenterPrefix + isfollow.ToString().ToLower());
        }
        public void ForceFollowingMe(bool isfollow)
        {
            _EonEventSender.SendEventToEon(ForceFollowingMePrefix + isfollow.ToString().ToLower());
        }
        public void DisableAvatar()
        {
            _EonEventSender.SendEventToEon(DisableAvatarPrefix);
        }
        public void EnableUniSIMToolbox()
        {
            _EonEventSender.SendEventToEon(EnableUniSIMToolboxPrefix);
        }
        public void Connect(ref SessionManager sessioninfo)
        {
            if (sessioninfo == null)
                throw new Exception("Invalid session is passed in to Connect function");
            log.Debug("Connecting to MultiUser server ...");
            // The format is
            // "NetworkManager=set#RemoteHost=h#RemotePort=p#UserName=n#Connect=true".
            string _eventvalue = ConnectPrefix +
                        "RemoteHost=" + sessioninfo.ServerInformation.MultiuserIP +
                        "#RemotePort=" + sessioninfo.ServerInformation.MultiUserPort +
                        "#UserName=" + sessioninfo.UserInformation.Nickname +
                        "#Connect=true";
            _EonEventSender.SendEventToEon(_eventvalue);
            // The session is stored after the connect event is sent. Reconnect and Disconnect use
            // it later, and the retry handler needs it to start the timer.
            _CurrentSession = sessioninfo;
        }
        public void Disconnect()
        {
            if (_CurrentSession == null)
            {
                log.Debug("CurrentSession have been uninitilized. Maybe this function is called before.");
                return;
            }
            log.Debug("Disconnecting from Multi-User server...");
            string _eventvalue = ConnectPrefix +
                       "RemoteHost=" + _CurrentSession.ServerInformation.MultiuserIP +
                       "#RemotePort=" + _CurrentSession.ServerInformation.MultiUserPort +
                       "#UserName=" + _CurrentSession.UserInformation.Nickname +
                       "#Connect=false";
            _EonEventSender.SendEventToEon(_eventvalue);
            // Clearing the session makes a second Disconnect, and any later Reconnect tick, only
            // log and return.
            _CurrentSession = null;
        }
        private void Reconnect()
        {
            if (_CurrentSession == null)
            {
                log.Error("Unable to reconnect to the server. Maybe it has been signal disconnected before");
                return;
            }
            log.Debug("Reconnecting to MultiUser server ...");
            string _eventvalue = ConnectPrefix +
                       "RemoteHost=" + _CurrentSession.ServerInformation.MultiuserIP +
                       "#RemotePort=" + _CurrentSession.ServerInformation.MultiUserPort +
                       "#UserName=" + _CurrentSession.UserInformation.Nickname +
                       "#Connect=true";
            _EonEventSender.SendEventToEon(_eventvalue);
        }
        internal void LoadSpacePlan(string planfile)
        {
            _EonEventSender.SendEventToEon(LoadSpacePlanPrefix + planfile);
        }
        #endregion

        public void Dispose()
        {
            if (_EonXControl != null)
            {
                // The viewer is stopped before it is disposed. The field is set to null so a
                // second Dispose skips it.
                _EonXControl.Stop2(1);
                _EonXControl.Dispose();
                _EonXControl = null;
            }
            // Stopping the timer keeps a pending retry tick from reconnecting after disposal.
            if (reset_timer != null)
                reset_timer.Stop();

        }
    }
}
