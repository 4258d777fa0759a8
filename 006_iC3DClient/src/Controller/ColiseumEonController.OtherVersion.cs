/*
 * Bridges the application and an EON 3D viewer, which communicate only through text events:
 * outgoing commands go through _EonEventSender as a prefix plus a value, and incoming events
 * arrive as "Name=value" strings that ProcessOutEvent splits and dispatches. Scene loading is a
 * handshake: SendPrepareLoadSceneEvent announces the object count and a plan file, the viewer
 * answers "PreparedPlanforLoading", and later "LoadNextObject" or "LoadDownloadedObjects" events.
 * Each answer loads work on a fresh thread until the content loader reports completion, which
 * triggers SendLoadSceneFinishedEvent. Connection handling shares _CurrentSession, _NoOfTries and
 * reset_timer: Connect stores the session, a "Connected=false" event starts the timer, each tick
 * retries through Reconnect with a longer interval, and "Connected=true" or reaching _MaxRetries
 * ends the cycle.
 */
using System;
using System.IO;
using System.Web;
using System.Xml;
using System.Windows;
using System.Diagnostics;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Collections.Generic;
using iC3D_Client.Data;
using iC3D_Client.Data.ColiseumUserProfile;
using iC3D_Client.Properties;
using LorveVio.SharedComponent;
using LorveVio.SharedComponent.View;
using EONColiseum.UI.SharedComponent.Controller;
using System.Net.NetworkInformation;
using System.Threading;
using iC3D_Client;
using System.Web.Script.Serialization;

namespace iC3D_Client.Controller
{
    public sealed class ColiseumEonController : EONColiseum.UI.SharedComponent.Controller.EonController, IEon, IDisposable
    {
        public delegate void ConnectedHandler(ColiseumEonController eonCtrl);
        public delegate void DisconnectedHandler(ColiseumEonController eonCtrl);
        public delegate void CameraSharingForcedHandler(ColiseumEonController eonCtrl, bool forceEveryOne);
        public delegate void PresenterChangedHandler(ColiseumEonController eonCtrl, string presenter);
        public delegate void TravelRequestedHandler(string IsTravel);
        /// <summary>
        /// Connected, Disconnected, CameraSharingForced and PresenterChanged are raised without a
        /// null check, so each needs a subscriber before its viewer event can arrive; only
        /// TravelRequested is checked first.
        /// </summary>
        public event ConnectedHandler Connected;
        public event DisconnectedHandler Disconnected;
        public event CameraSharingForcedHandler CameraSharingForced;
        public event PresenterChangedHandler PresenterChanged;
        public event TravelRequestedHandler TravelRequested;

        #region Eon Content Loader
        public void StartContentLoader()
        {
            // Hands the event sender to the current session's scene information, which starts the
            // content loading with it.
            GetUserProfile.GetCurrentSession().sceneInformation.StartLoadingContent(_EonEventSender);
        }
        #endregion

        #region Load Object into Scene
        /// <summary>
        /// A null object list counts as zero, so with 3 immediate and 5 downloadable objects the
        /// viewer first receives "TotalNumberObjects=8" and then the PrepareLoadScene event.
        /// </summary>
        public void SendPrepareLoadSceneEvent()
        {
            int totalobjects = 0;
            List<XmlNode> initialobjects = GetUserProfile.GetCurrentSession().sceneInformation.objectstoloadimmediately;
            List<XmlNode> otherobjects = GetUserProfile.GetCurrentSession().sceneInformation.objectstodownload;

            if (initialobjects != null)
            {
                totalobjects = totalobjects + initialobjects.Count;
            }

            if (otherobjects != null)
            {
                totalobjects = totalobjects + otherobjects.Count;
            }

            _EonEventSender.SendEventToEon("TotalNumberObjects=" + totalobjects.ToString());

            string planfile = null;
            XmlNode viewpointnode = GetUserProfile.GetCurrentSession().sceneInformation.viewpointcollection;
            if (viewpointnode != null)
            {
                try
                {
                    XmlNode viewpointxmlnode = viewpointnode;
                    // The viewpoint node is serialized to a new file named from the temp folder, a
                    // random name and ".xml", and that path becomes the value after
                    // "PrepareLoadScene=".
                    string tmpfilepath = System.IO.Path.GetTempPath() + System.IO.Path.GetRandomFileName() + ".xml";
                    XmlWriter writer = XmlWriter.Create(tmpfilepath);
                    viewpointxmlnode.WriteTo(writer);
                    writer.Close();

                    planfile = tmpfilepath;
                    _EonEventSender.SendEventToEon("PrepareLoadScene=" + planfile);

                }
                catch (Exception e)
                {
                    log.Debug("Exception viewpointcollection xmlnode object to physical file " + e);
                    // If writing the file fails, the viewer still gets PrepareLoadScene, only
                    // without a plan file, so the handshake continues.
                    _EonEventSender.SendEventToEon("PrepareLoadScene");
                }
            }
            else
            {
                _EonEventSender.SendEventToEon("PrepareLoadScene");
            }
        }
        #endregion

        #region reconnect timer
        /// <summary>
        /// Each tick counts one attempt. When _NoOfTries reaches _MaxRetries the timer stops and
        /// Disconnected is raised. Otherwise the interval becomes _NoOfTries seconds, so the waits
        /// grow 1 s, 2 s, 3 s and so on, before Reconnect resends the connect message.
        /// </summary>
        private void reset_timer_Tick(object sender, EventArgs e)
        {
            _NoOfTries++;
            if (_NoOfTries >= _MaxRetries)
            {
                log.Debug("Max retry reached! Give up reconnection");
                reset_timer.Stop();
                Disconnected(this);
                return;
            }

            // start the timer again with a different time interval
            reset_timer.Interval = TimeSpan.FromSeconds(_NoOfTries);
            // Stopping and restarting applies the new interval to the next countdown.
            reset_timer.Stop();
            reset_timer.Start();
            Reconnect();
        }


        /// <summary>
        /// Writes the session's stereo node to a temp XML file and reports its path with the
        /// finished event. When the node is null or writing fails, planfile stays null and string
        /// concatenation sends just "FinishedLoadingAllObjects=".
        /// </summary>
        void SendLoadSceneFinishedEvent()
        {
            string planfile = null;
            XmlNode viewpointnode = GetUserProfile.GetCurrentSession().sceneInformation.stereo;
            if(viewpointnode!=null)
            {
                try
                {
                    XmlNode viewpointxmlnode = viewpointnode;
                    string tmpfilepath = System.IO.Path.GetTempPath() + System.IO.Path.GetRandomFileName() + ".xml";
                    XmlWriter writer = XmlWriter.Create(tmpfilepath);
                    viewpointxmlnode.WriteTo(writer);
                    writer.Close();
                    planfile = tmpfilepath;
                    
                }
                catch(Exception e)
                {
                    log.Debug("Exception viewpointcollection xmlnode object to physical file " + e);
                }
            }

            _EonEventSender.SendEventToEon("FinishedLoadingAllObjects=" + planfile);
        }

        void LoadSingleObject()
        {
            // Runs the load on a new thread so ProcessOutEvent returns to the viewer without
            // waiting for it.
            Thread work = new Thread(new ThreadStart(dowork));
            work.Start();
        }
        /// <summary>
        /// Loads one object per call. The second loadedallobjects check catches the call whose
        /// LoadNextObject completes the set, so that call alone sends the finished event, and later
        /// calls find the flag set and do nothing.
        /// </summary>
        void dowork()
        {
            EonContentLoader eonloader = GetUserProfile.GetCurrentSession().sceneInformation.contentloader;
            if (eonloader != null)
            {
                if (!eonloader.loadedallobjects)
                {
                    eonloader.LoadNextObject();
                    if (eonloader.loadedallobjects)
                    {
                        if (eonloader.someobjectnotdownloaded)
                        {
                            // MessageBox.Show blocks this worker thread until the user closes it,
                            // so the finished event is sent only afterwards.
                            MessageBox.Show("One or more contents could not be loaded into this computer.", "Content Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                        }

                        SendLoadSceneFinishedEvent();
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the loading path from the two list sizes. When both are empty the scene is
        /// finished at once. With only immediate objects, the scene file's media is validated and
        /// then loaded with the count. With both kinds, LoadInitialObjects runs without arguments.
        /// With only downloadable objects, loading goes one object at a time.
        /// </summary>
        void TaskLoadAllObjects()
        {
            EonContentLoader eonloader = GetUserProfile.GetCurrentSession().sceneInformation.contentloader;
            List<XmlNode> initialobjects = GetUserProfile.GetCurrentSession().sceneInformation.objectstoloadimmediately;
            List<XmlNode> otherobjects = GetUserProfile.GetCurrentSession().sceneInformation.objectstodownload;
            // A missing list counts as empty, as it does for the total in SendPrepareLoadSceneEvent.
            initialobjects = initialobjects ?? new List<XmlNode>();
            otherobjects = otherobjects ?? new List<XmlNode>();

            if (eonloader != null)
            {
                if (initialobjects.Count == 0 && otherobjects.Count == 0)
                {
                    SendLoadSceneFinishedEvent();
                    return;
                }
                else if (initialobjects.Count != 0 && otherobjects.Count == 0)
                {
                    EoSFile.ValidateAttachedMedia(GetUserProfile.GetCurrentSession().sceneInformation.scenexmlfile);
                    eonloader.LoadInitialObjects(GetUserProfile.GetCurrentSession().sceneInformation.scenexmlfile, initialobjects.Count);
                    return;
                }
                else if (initialobjects.Count != 0)
                {
                    eonloader.LoadInitialObjects();
                    return;
                }
                else if (otherobjects.Count != 0)
                {
                    LoadSingleObject();
                    return;
                }
            }
            else
            {
                // With no loader, no finished event is sent.
                log.Debug("eonloader object is NULL, should not happen!");
            }
        }

        void LoadAllObjects()
        {
            // Keeps the loader work off the thread that delivered the viewer event.
            Thread work = new Thread(new ThreadStart(TaskLoadAllObjects));
            work.Start();
        }
        #endregion

        /// <summary>
        /// Splits the event into a name and a value at the first '='. For
        /// "LoadReadOnlyWiki=id+a=b", Split yields three parts, and the value is then replaced by
        /// everything after the first '=', "id+a=b". Names from the content loader match
        /// case-insensitively, and all other names match exactly.
        /// </summary>
        public override void ProcessOutEvent(string _values)
        {
            string[] eventandvalue = _values.Split('=');
            try
            {
                // An event with no '=' gives a one-element array, so this index throws and the
                // catch supplies the empty value.
                eventandvalue[1] = _values.Substring(_values.IndexOf("=") + 1);
            }
            catch
            {
                // Have to keep this here for compatibility with EON's Console: an event without
                // '=' gets an empty value.
                eventandvalue = new string[] { _values, string.Empty };
            }
           

            #region Account Management
            if (eventandvalue[0] == "Presenter")
            {
                string presenter = eventandvalue[1];
                PresenterChanged(this, presenter);
                return;
            }
            else if (eventandvalue[0] == "PresenterIsForcingCameraSharing")
            {
                // Only the exact lowercase "true" counts; "True" or "1" gives false.
                bool forcingcam = (eventandvalue[1] == "true")?true:false;
                CameraSharingForced(this, forcingcam);
                return;
            }
            #endregion
            #region Server Connection
            else if (eventandvalue[0] == "Connected")
            {
                bool isconnected = (eventandvalue[1]=="true")?true:false;
                if(!isconnected)
                {
                    log.Warn("MultiUser server: Connection Fail!!!");
                    // Retries keep being scheduled while _NoOfTries is at most _MaxRetries; past
                    // that the state becomes disconnected and Disconnected is raised.
                    if (_NoOfTries <= _MaxRetries)
                    {
                        // Update state
                        if (_CurrentSession != null)
                        {
                            _CurrentSession.CurrentConnectionState.DoChangeState(ConnectionStateMachine.EONServerStateEvent.EONServerReconnecting);

                            // start the timer & Reconnect
                            reset_timer.Interval = TimeSpan.FromSeconds(_NoOfTries == 0 ? 1 : _NoOfTries);
                            reset_timer.Start();
                        }
                    }
                    else
                    {
                        // Update state
                        _CurrentSession.CurrentConnectionState.DoChangeState(ConnectionStateMachine.EONServerStateEvent.EONServerDisconnected);

                        // send signal
                        Disconnected(this);
                    }
                }
                else // connection connected
                {
                    log.Debug("MultiUser server: Connected successfully!");            
                    // Resetting the count makes the next failure start again from the 1 s wait,
                    // and stopping the timer ends any pending retry.
                    _NoOfTries = 0;
                    reset_timer.Stop();

                    // Update state
                    _CurrentSession.CurrentConnectionState.DoChangeState(ConnectionStateMachine.EONServerStateEvent.EONServerConnected);

                    // send signal
                    Connected(this);
                }
            }
            #endregion
            #region Media
            else if (eventandvalue[0] == "LoadReadOnlyWiki")
            {
                // The value is "<guid>+<path>". new Guid throws FormatException for a malformed
                // id, and the path is only the text between the first and any second '+'.
                string[] _mediainfo = eventandvalue[1].Split('+');
                Guid _id = new Guid(_mediainfo[0]);
                this._EonController_LoadReadOnlyWiki(new LorveVio.SharedComponent.Model.Media.EONWiki(_id, _mediainfo[1]));
                return;
            }
            else if (eventandvalue[0] == "LoadReadOnlyHyperlink")
            {
                string[] _mediainfo = eventandvalue[1].Split('+');
                Guid _id = new Guid(_mediainfo[0]);
                this._EonController_LoadReadOnlyHyperlink(new LorveVio.SharedComponent.Model.Media.EONHyperlink(_id, _mediainfo[1]));
                return;
            }
            #endregion
            #region Space Gate Function
            else if(eventandvalue[0]=="GateTravelRequest")
            {
                if (TravelRequested != null)
                {
                    // The raw value string is forwarded as is, with no conversion to bool.
                    TravelRequested(eventandvalue[1]);
                }
            }
            #endregion
            #region Content Loader Event
            else if (string.Compare(eventandvalue[0], "PreparedPlanforLoading", true) == 0)
            {
                LoadAllObjects();
            }
            else if (string.Compare(eventandvalue[0], "LoadNextObject", true) == 0)
            {
                // Both this event and LoadDownloadedObjects advance the load by one object.
                LoadSingleObject();
            }
            else if (string.Compare(eventandvalue[0], "LoadDownloadedObjects", true) == 0)
            {
                LoadSingleObject();
            }
            #endregion

            else
            {
                // The whole raw event is logged, including its value.
                log.Error("Unrecognized event: " + _values);
            }
        }

        /// <summary>
        /// An empty or whitespace path only shows a warning. Otherwise the viewer is shrunk with
        /// SetFullSize(0), and any previous browser window is closed (errors from Close are
        /// ignored), so browserwindow tracks one window at a time. The new window is owned by
        /// _MainView and closes when its view model raises RequestClose.
        /// </summary>
        public void _EonController_LoadReadOnlyHyperlink(LorveVio.SharedComponent.Model.Media.EONHyperlink request)
        {
            if (string.IsNullOrWhiteSpace(request.Path) || string.IsNullOrEmpty(request.Path))
            {
                System.Windows.MessageBox.Show("Unable to find any reference for your content", "Error", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            if (_EonController != null) _EonController.SetFullSize(0);
            if (browserwindow != null)
            {
                try
                {
                    browserwindow.Close();
                }
                catch
                {
                }
            }
            browserwindow = new LorveVio.SharedComponent.View.BrowserWindow();
            browserwindowvm = new LorveVio.SharedComponent.BrowserWindowViewModel(browserwindow);
            browserwindowvm.URLString = request.Path;
            browserwindowvm.IsEditMode = false;
            browserwindow.Owner = _MainView;
            browserwindowvm.RequestClose += browserwindow.Close;
            browserwindow.DataContext = browserwindowvm;
            browserwindow.Show();
        }
        public void SendTravelResponse(bool IsTravel)
        {
            // bool.ToString gives "True" or "False" with a capital letter, unlike the lowercased
            // values FollowPresenter sends.
            _EonEventSender.SendEventToEon("GateTravelResponse=" + IsTravel.ToString());           
        }
        public void SendOfflineEvent()
        {
            _EonEventSender.SendEventToEon("OfflineMode");           
        }
        /// <summary>
        /// Follows the same steps as the hyperlink viewer, but any failure while building or
        /// showing the window ends in an error message instead of propagating.
        /// </summary>
        public void _EonController_LoadReadOnlyWiki(LorveVio.SharedComponent.Model.Media.EONWiki request)
        {
            if (string.IsNullOrWhiteSpace(request.Path) || string.IsNullOrEmpty(request.Path))
            {
                System.Windows.MessageBox.Show("Unable to find any reference for your content", "Error", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            try
            {
                if (_EonController != null) _EonController.SetFullSize(0);
                if (browserwindow != null)
                {
                    try
                    {
                        browserwindow.Close();
                    }
                    catch
                    {
                    }
                }
                browserwindow = new LorveVio.SharedComponent.View.BrowserWindow();
                browserwindowvm = new LorveVio.SharedComponent.BrowserWindowViewModel(browserwindow);
                browserwindow.Owner = _MainView;
                browserwindowvm.RequestClose += browserwindow.Close;
                browserwindow.DataContext = browserwindowvm;
                browserwindowvm.IsEditMode = false;
                browserwindowvm.URLString = request.Path;
                browserwindow.Show();

            }
            catch (Exception)
            {
                System.Windows.MessageBox.Show("Unable launch wiki browser", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        public void LoadSpace(string spaceURL)
        {
            _EonEventSender.SendEventToEon(LoadSpacePrefix + spaceURL);
        }

        /// <summary>
        /// Joins the URLs with ';', with no trailing separator: ["a","b","c"] sends the prefix
        /// followed by "a;b;c". An empty list sends nothing.
        /// </summary>
        public void LoadApplications(List<string> applicationURLList)
        {
            if (applicationURLList.Count > 0)
            {
                string urlevent = LoadApplicationsPrefix;
                for (int i = 0; i < applicationURLList.Count; i++)
                {
                    if (i < applicationURLList.Count - 1)
                    {
                        urlevent = urlevent + applicationURLList[i] + ";";
                    }
                    else
                    {
                        urlevent = urlevent + applicationURLList[i];
                    }

                }
                _EonEventSender.SendEventToEon(urlevent);
            }
        }

        // This is the video loader event
        internal void LoadVideos(List<MeetingContentItem> _videolist)
        {
            if (_videolist.Count > 0)
            {
                string urlevent = LoadVideosPrefix;
                for (int i = 0; i < _videolist.Count; i++)
                {
                    if (i < _videolist.Count - 1)
                    {
                        urlevent = urlevent + _videolist[i].PrototypeURI + "|" + _videolist[i].ThumbnailURI + ";";
                    }
                    else
                    {
                        urlevent = urlevent + _videolist[i].PrototypeURI + "|" + _videolist[i].ThumbnailURI;
                    }

                }
                _EonEventSender.SendEventToEon(urlevent);
            }
        }

        /// <summary>
        /// Only the first entry is sent; any further entries in the list are ignored.
        /// </summary>
        public void LoadPPTs(List<string> pptList)
        {
            if (pptList.Count > 0)
            {
                string pptevent = LoadPPTsPrefix;
                pptevent = pptevent + pptList[0];
                _EonEventSender.SendEventToEon(pptevent);
            }
        }

        public void SetAvatarType(int type)
        {
            // When the DisableAvatar setting is true, the avatar type is never sent and the call
            // is only logged.
            if (Settings.Default.DisableAvatar == false)
            {
                _EonEventSender.SendEventToEon(SetAvatarPrefix + type.ToString());
            }
            else
            {
                log.Debug("Avatar is disable by application configuration");
            }
        }

        public void ChangePresenterTo(string nickname)
        {
            _EonEventSender.SendEventToEon(ChangePresenterToPrefix + nickname);
        }

        public void FollowPresenter(bool isfollow)
        {
            // The value is lowercased to "true" or "false".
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

        /// <summary>
        /// Builds one '#'-separated set of key=value pairs for the viewer's network manager, for
        /// example
        /// "NetworkManager=set#RemoteHost=&lt;ip&gt;#RemotePort=&lt;port&gt;#UserName=&lt;nick&gt;#Connect=true".
        /// A null session throws before anything is sent.
        /// </summary>
        public void Connect(ref SessionManager sessioninfo)
        {
            if (sessioninfo == null)
            {
                throw new Exception("Invalid session is passed in to Connect function");
            }

            log.Debug("Connecting to MultiUser server ...");
            string connectmessage = "NetworkManager=set#RemoteHost=" + sessioninfo.ServerInformation.MultiuserIP + "#RemotePort=" + sessioninfo.ServerInformation.MultiUserPort + "#UserName=" + sessioninfo.UserInformation.Nickname + "#Connect=true";
            _EonEventSender.SendEventToEon(connectmessage);

            // keep track of session controller
            _CurrentSession = sessioninfo;
        }

        /// <summary>
        /// Sends the same message as Connect with Connect=false, then clears the session. A second
        /// call only logs, and any pending Reconnect tick finds no session and gives up.
        /// </summary>
        public void Disconnect()
        {
            if (_CurrentSession == null)
            {
                log.Debug("CurrentSession have been uninitilized. Maybe this function is called before.");
                return;
            }

            log.Debug("Disconnecting from Multi-User server...");
            string disconnectmsg = "NetworkManager=set#RemoteHost=" + _CurrentSession.ServerInformation.MultiuserIP + "#RemotePort=" + _CurrentSession.ServerInformation.MultiUserPort + "#UserName=" + _CurrentSession.UserInformation.Nickname + "#Connect=false";
            _EonEventSender.SendEventToEon(disconnectmsg);

            _CurrentSession = null;
        }

        /// <summary>
        /// Resends the Connect message from the stored session; it is driven only by reset_timer
        /// ticks.
        /// </summary>
        void Reconnect()
        {
            if (_CurrentSession == null)
            {
                log.Error("Unable to reconnect to the server. Maybe it has been signal disconnected before");
                return;
            }

            log.Debug("Reconnecting to MultiUser server ...");
            string connectmessage = "NetworkManager=set#RemoteHost=" + _CurrentSession.ServerInformation.MultiuserIP + "#RemotePort=" + _CurrentSession.ServerInformation.MultiUserPort + "#UserName=" + _CurrentSession.UserInformation.Nickname + "#Connect=true";
            _EonEventSender.SendEventToEon(connectmessage);
        }

        #region Unused
        internal void LoadSpacePlan(string planfile)
        {
            _EonEventSender.SendEventToEon(LoadSpacePlanPrefix + planfile);
        }
        #endregion

        #region IDisposable members
        /// <summary>
        /// Stops the viewer control with Stop2(1) before disposing it, and nulls it so that a
        /// repeated Dispose skips that step. Stopping the timer prevents further reconnect
        /// attempts.
        /// </summary>
        public void Dispose()
        {
            if (_EonXControl != null)
            {
                _EonXControl.Stop2(1);
                _EonXControl.Dispose();
                _EonXControl = null;
            }
            if (reset_timer != null)
                reset_timer.Stop();
        }

        #endregion
    }
}
