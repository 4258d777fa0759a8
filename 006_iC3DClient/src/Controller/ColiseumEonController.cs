/*
 * Drives an embedded 3D engine purely through "Key=value" strings: commands go out through
 * _EonEventSender, and replies come back into ProcessOutEvent, which dispatches on the key and
 * passes unknown keys to the base controller. Scene loading is a handshake.
 * SendPrepareLoadSceneEvent announces the object count and a viewpoint file, the engine answers
 * PreparedPlanforLoading, and LoadAllObjects starts loading on a worker thread. Each later
 * LoadNextObject or LoadDownloadedObjects reply loads one more object until the finished event
 * carries the stereo file. For the multi-user link, Connect stores _CurrentSession, which
 * Reconnect and the state changes reuse. A "Connected=false" reply starts reset_timer retries, and
 * Disconnect clears the session so later replies are ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using System.Windows.Interop;
using System.Windows.Controls;
using System.Windows;
using System.Threading;
using LorveVio.SharedComponent.Model.Media;
using LorveVio.SharedComponent.Controller;
using LorveVio.SharedComponent.ViewModel;
using LorveVio.SharedComponent.View;
using iC3D_Client.Data;
using iC3D_Client.Controller;
using System.Xml;
using System.IO;
using System.Diagnostics;
using Alvavel.Libs.SceneFileManager;
using System.Web;




namespace iC3D_Client.Controller
{
    public sealed partial class ColiseumEonController : EonExperienceController, IEon, IDisposable
    {
        #region events

        /// <summary>
        /// Raised from ProcessOutEvent when the engine reports the matching keys, so handlers run
        /// on whatever thread delivers the engine event.
        /// </summary>
        public event ConnectedHandler Connected;
        public event DisconnectedHandler Disconnected;
        public event CameraSharingForcedHandler CameraSharingForced;
        public event PresenterChangedHandler PresenterChanged;

        /// <summary>
        /// Launch EON-SCE Content Loader
        /// </summary>
        public void StartContentLoader()
        {
            // The event sender is handed to the scene information, which starts content loading
            // from there.
            var session = ColiseumUserProfile.GetUserProfile.GetCurrentSession();
            session.SceneInformation.StartLoadingContent(_EonEventSender);
        }

        /// <summary>
        /// Opens the loading handshake: sends the object count, then "PrepareLoadScene" with or
        /// without a viewpoint file path; the engine's later PreparedPlanforLoading reply triggers
        /// LoadAllObjects.
        /// </summary>
        public void SendPrepareLoadSceneEvent()
        {
            // Example: 2 immediate objects and 3 to download send "TotalNumberObjects=5"; a null
            // list counts as 0.
            int totalnumberobj = 0;
            //We just need total number.
            // The first one will be immediate loaded, then it follow with next objecttodownload
            var immediateobjects = ColiseumUserProfile.GetUserProfile.GetCurrentSession().SceneInformation.objectstoloadimmediately;
            var downloadobjects = ColiseumUserProfile.GetUserProfile.GetCurrentSession().SceneInformation.objectstodownload;
            if (immediateobjects != null)
            {
                totalnumberobj += immediateobjects.Count;
            }
            if (downloadobjects != null)
            {
                totalnumberobj += downloadobjects.Count;
            }

            _EonEventSender.SendEventToEon("TotalNumberObjects=" + totalnumberobj);


            // When there is no viewpoint collection, or writing it fails, the bare
            // "PrepareLoadScene" at the end is sent instead.
            var viewpointxml = ColiseumUserProfile.GetUserProfile.GetCurrentSession().SceneInformation.viewpointcollection;
            if (viewpointxml != null)
            {
                try
                {
                    // A fresh random file name in the temp folder gives each call its own file, so
                    // a path already sent to the engine is never overwritten.
                    string path = Path.GetTempPath() + Path.GetRandomFileName() + ".xml";
                    // Disposing flushes and closes the writer, also when writing fails; the
                    // engine reads the file only after this, by path.
                    using (XmlWriter wrt = XmlWriter.Create(path))
                    {
                        viewpointxml.WriteTo(wrt);
                    }
                    _EonEventSender.SendEventToEon("PrepareLoadScene=" + path);
                    // Returning here keeps the bare "PrepareLoadScene" below from being sent a
                    // second time.
                    return;
                }
                catch (Exception ex)
                {
                    log.Debug("Exception viewpointcollection xmlnode object to physical file " + ex);
                }


            }
            _EonEventSender.SendEventToEon("PrepareLoadScene");
        }

        /// <summary>
        /// Retry budget shared by the tick handler and the "Connected" branch of ProcessOutEvent;
        /// _NoOfTries is reset by Connect and by a successful connect.
        /// </summary>
        int _MaxRetries = 5;
        int _NoOfTries = 0;

        /// <summary>
        /// This timer is used to do a reconnecting after the connection has been dropped down unexpected.
        /// Only in case reaching max retry. the reconnecting proccess will stop and call disconnected handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void reset_timer_Tick(object sender, EventArgs e)
        {
            // Counts ticks; on the fifth tick (when the count reaches _MaxRetries) retrying stops
            // without another reconnect, so at most four reconnects are sent from this timer.
            _NoOfTries++;
            if (_NoOfTries >= _MaxRetries)
            {
                log.Debug("Max retry reached! Give up reconnection");
                reset_timer.Stop();

                Disconnected?.Invoke(this);
                return;

            }
            // The wait grows with the count, so the reconnects go out about 1, 2, 3 and 4 seconds
            // apart after the first failure.
            reset_timer.Interval = TimeSpan.FromSeconds(_NoOfTries);
            // Stopping before starting makes the new interval count from now.
            reset_timer.Stop();
            reset_timer.Start();
            Reconnect();
        }

        /// <summary>
        /// Ends the loading handshake; the stereo settings, if present, travel as the path of a
        /// temp XML file written the same way as the viewpoint file.
        /// </summary>
        private void SendLoadSceneFinishedEvent()
        {
            string stereofilepath = null;
            var stereoxml = ColiseumUserProfile.GetUserProfile.GetCurrentSession().SceneInformation.stereo;
            if (stereoxml != null)
            {
                try
                {
                    string path = Path.GetTempPath() + Path.GetRandomFileName() + ".xml";
                    using (XmlWriter wrt = XmlWriter.Create(path))
                    {
                        stereoxml.WriteTo(wrt);
                    }
                    // On failure stereofilepath stays null and the event is sent as
                    // "FinishedLoadingAllObjects=" with an empty value.
                    stereofilepath = path;
                }
                catch (Exception ex)
                {
                    log.Debug("Exception viewpointcollection xmlnode object to physical file " + ex);
                }


            }
            _EonEventSender.SendEventToEon("FinishedLoadingAllObjects=" + stereofilepath);


        }
        /// <summary>
        /// Each request gets its own thread, so several loads can be queued at once;
        /// _ContentLoaderLock makes them run one at a time.
        /// </summary>
        private void LoadSingleObject()
        {
            Thread t = new Thread(dowork);

            t.Start();

        }
        /// <summary>
        /// Held by dowork for the whole check-load-check sequence so two workers cannot both see
        /// the last object finish.
        /// </summary>
        private readonly object _ContentLoaderLock = new object();
        void dowork()
        {
            // Runs on a worker thread started by LoadSingleObject; with no loader, or with all
            // objects already loaded, the call does nothing.
            AlvavelContentLoader contentloader = ColiseumUserProfile.GetUserProfile.GetCurrentSession().SceneInformation.contentloader;

            // Each call loads one object. Workers take their turns, so the finished event is sent
            // only on the call where the loader first reports that all objects are loaded.
            lock (_ContentLoaderLock)
            if(contentloader!=null)
            if (contentloader.loadedallobjects != true)
            {
                contentloader.LoadNextObject();
                if (contentloader.loadedallobjects == true)
                {

                    // The warning is shown only once, together with the finished event, when at
                    // least one object failed to download.
                    if (contentloader.someobjectnotdownloaded)
                        System.Windows.MessageBox.Show("One or more contents could not be loaded into this computer.", "Content Warning", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);

                    SendLoadSceneFinishedEvent();
                }

            }
          
        }

        /// <summary>
        /// Loading all objects
        /// </summary>
        private void TaskLoadAllObjects()
        {
            // Runs on the thread started by LoadAllObjects and chooses how loading begins from the
            // two list sizes.
            AlvavelContentLoader contentloader = ColiseumUserProfile.GetUserProfile.GetCurrentSession().SceneInformation.contentloader;
            List<XmlNode> immediateobjects = ColiseumUserProfile.GetUserProfile.GetCurrentSession().SceneInformation.objectstoloadimmediately;
            List<XmlNode> downloadobjects = ColiseumUserProfile.GetUserProfile.GetCurrentSession().SceneInformation.objectstodownload;

            if (contentloader != null)
            {
                // Nothing to load: the engine is told straight away that loading is finished.
                if (immediateobjects.Count == 0 && downloadobjects.Count == 0)
                {
                    SendLoadSceneFinishedEvent();
                    return;
                }

                // Example: 3 immediate and 0 download objects validate the scene file, then load
                // the initial objects from it with a count of 3.
                if (immediateobjects.Count != 0 && downloadobjects.Count == 0)
                {
                    EoSFile.ValidateScene(ColiseumUserProfile.GetUserProfile.GetCurrentSession().SceneInformation.scenexmlfile);
                    contentloader.LoadInitialObjects(ColiseumUserProfile.GetUserProfile.GetCurrentSession().SceneInformation.scenexmlfile, immediateobjects.Count);
                    return;
                }

                // Reached only when both lists have items; the initial objects are loaded through
                // the parameterless overload.
                if (immediateobjects.Count != 0)
                {
                    contentloader.LoadInitialObjects();
                    return;
                }
                // Reached only when just download objects exist; they are loaded one per engine
                // request, starting with this one.
                if (downloadobjects.Count != 0)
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
            Thread t = new Thread(TaskLoadAllObjects);
            t.Start();
        }
        /// <summary>
        /// Example: "GateTravelRequest=a=b" splits into three parts, and parts[1] is then rebuilt
        /// as "a=b".
        /// </summary>
        public override void ProcessOutEvent(string _values)
        {

            if (string.IsNullOrWhiteSpace(_values)) return;
            string[] parts = _values.Split('=');
            if (parts.Length > 1)
            {
                // Re-joins everything after the first '=' so a value that itself holds '=' stays
                // whole. Keys that arrive without '=' go on to their branches below.
                parts[1] = _values.Substring(_values.IndexOf('=') + 1);
            }

            
            //_values arrive with key & value
            if (parts[0] == "Presenter")
            {
                // The value is passed on unchanged as the presenter's nickname.
                string nickname = parts[1];

                PresenterChanged?.Invoke(this, nickname);
                return;
            }
            else if (parts[0] == "PresenterIsForcingCameraSharing")
            {
                // Only the exact lowercase "true" counts as true; any other value, "True"
                // included, gives false.
                bool isforce = (parts[1] == "true") ? true : false;
                CameraSharingForced?.Invoke(this, isforce);
                return;
            }
            else if (parts[0] == "Connected")
            {
                // Same strict match as above: anything but "true" is handled as a failed
                // connection.
                bool isconnected = (parts[1] == "true") ? true : false;
                if (!isconnected)
                {
                    log.Warn("MultiUser server: Connection Fail!!!");
                    // _NoOfTries is reset to 0 by Connect and on a successful connect, and the tick handler
                    // stops the timer once the count reaches _MaxRetries, so this branch is
                    // normally taken while the count is between 0 and _MaxRetries.
                    if (_NoOfTries <= _MaxRetries)
                    {
                        if (_CurrentSession == null) return;
                        _CurrentSession.CurrentConnectionState.DoChangeState(ConnectionStateMachine.EONServerStateEvent.EONServerReconnecting);
                        // The first failure waits 1 second; later failures reuse the current count
                        // as the number of seconds.
                        reset_timer.Interval = TimeSpan.FromSeconds((_NoOfTries == 0) ? 1 : _NoOfTries);
                        reset_timer.Start();
                        return;
                    }
                    else
                    {

                        if (_CurrentSession == null) return;
                        // Reached when the count is already past _MaxRetries; the state machine is
                        // moved to disconnected and listeners are told.
                        _CurrentSession.CurrentConnectionState.DoChangeState(ConnectionStateMachine.EONServerStateEvent.EONServerDisconnected);

                        Disconnected(this);
                        return;
                    }

                }
                else
                {
                    log.Debug("MultiUser server: Connected successfully!");

                    // Clearing the count gives the next dropped connection a full new round of
                    // retries.
                    _NoOfTries = 0;
                    reset_timer.Stop();

                    // A "Connected=true" after Disconnect has cleared the session changes nothing.
                    if (_CurrentSession == null) return;
                    _CurrentSession.CurrentConnectionState.DoChangeState(ConnectionStateMachine.EONServerStateEvent.EONServerConnected);

                    Connected(this);
                    return;

                }

            }

            // The three loading keys are matched ignoring case, unlike the keys above and below
            // them.
            if (string.Compare(parts[0], "PreparedPlanforLoading", true) == 0)
            {
                LoadAllObjects();
                return;
            }
            if (string.Compare(parts[0], "LoadNextObject", true) == 0)
            {
                LoadSingleObject();

                return;
            }
            if (string.Compare(parts[0], "LoadDownloadedObjects", true) == 0)
            {
                LoadSingleObject();

                return;
            }
            if (parts[0] == "LoadReadOnlyWiki")
            {

                //value="5a6e29bf-3976-49c7-af03-72110e94f75b+https://en.wikipedia.org/wiki/Kyoto_%E2%80%93_Imperial_palace"
                string[] mediainfo = parts[1].Split(new char[] { '+' });
                // The text before the first '+' must be a valid GUID, or the Guid constructor
                // throws.
                Guid id = new Guid(mediainfo[0]);
                _EonController_LoadReadOnlyWiki(new EONWiki(id, mediainfo[1]));
                return;
            }
            if (parts[0] == "LoadReadOnlyHyperlink")
            {

                //value="5a6e29bf-3976-49c7-af03-72110e94f75b+https://en.wikipedia.org/wiki/Kyoto_%E2%80%93_Imperial_palace"
                string[] mediainfo = parts[1].Split(new char[] { '+' });
                Guid id = new Guid(mediainfo[0]);
                _EonController_LoadReadOnlyHyperlink( new EONHyperlink(id, mediainfo[1]));
                return;
            }
            // The requested value is passed to TravelRequested; the answer goes back later through
            // SendTravelResponse.
            if (parts[0] == "GateTravelRequest")
            {
                if (TravelRequested!=null)
                {
                    TravelRequested.Invoke(parts[1]);
                }
                return;
            }
            // Any key not matched above is left to the base controller.
            base.ProcessOutEvent(_values);

        }

        #endregion

        #region implement Interface

        /// <summary>
        /// Opens the link read-only in a new browser window owned by the main view, closing any
        /// window these fields still hold, so only one such window is tracked at a time.
        /// </summary>
        public void _EonController_LoadReadOnlyHyperlink(EONHyperlink request)
        {
            // An empty or whitespace path shows an error dialog and opens nothing.
            if (string.IsNullOrWhiteSpace(request.Path) || string.IsNullOrEmpty(request.Path))
            {
                MessageBox.Show("Unable to find any reference for your content", "Error",
                    System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Exclamation);
                return;
            }



            SetFullSize(0);

            if (browserwindow != null)
            {
                try
                {
                    // Errors while closing the old window are ignored so that a new one still
                    // opens.
                    browserwindow.Close();
                }
                catch { }
            }
            browserwindow = new BrowserWindow();
            browserwindowvm = new BrowserWindowViewModel(browserwindow);
            browserwindowvm.URLString = request.Path;
            browserwindowvm.IsEditMode = false;
            browserwindow.Owner = _MainView;

            // Lets the view model close its own window.
            browserwindowvm.RequestClose += new Action(browserwindow.Close);
            browserwindow.DataContext = browserwindowvm;

            browserwindow.Show();
        }

        public void SendTravelResponse(bool IsTravel){

            // bool.ToString() sends "True" or "False", capitalized, unlike the lowercase values
            // built by FollowPresenter and ForceFollowingMe.
            _EonEventSender.SendEventToEon("GateTravelResponse=" + IsTravel.ToString());

        }

        public void SendOfflineEvent()
        {
            _EonEventSender.SendEventToEon("OfflineMode");
 
        }

        /// <summary>
        /// Same flow as the hyperlink method, but any failure while building or showing the window
        /// ends in an error dialog instead of escaping to the caller.
        /// </summary>
        public void _EonController_LoadReadOnlyWiki(EONWiki request)
        {
            if (string.IsNullOrWhiteSpace(request.Path) || string.IsNullOrEmpty(request.Path))
            {
                MessageBox.Show("Unable to find any reference for your content", "Error",
                    System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Exclamation);
                return;
            }
            try
            {
                SetFullSize(0);

                if (browserwindow != null)
                {
                    try
                    {
                        browserwindow.Close();
                    }
                    catch { }
                }
                browserwindow = new BrowserWindow();
                browserwindowvm = new BrowserWindowViewModel(browserwindow);
                browserwindow.Owner = _MainView;
                browserwindowvm.RequestClose += new Action(browserwindow.Close);
                browserwindow.DataContext = browserwindowvm;

                browserwindowvm.IsEditMode = false;
                browserwindowvm.URLString = request.Path;
                browserwindow.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Unable launch wiki browser", "Error",
                    System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Hand);
            }           
        }

        #endregion

        #region Multiuser interact

        /// <summary>
        /// Each constant is the key part of an outgoing command; the methods below append the value
        /// to it.
        /// </summary>
        public const string LoadSpacePrefix = "LoadSpace=";
        public const string LoadApplicationsPrefix = "LoadApps=";
        public const string LoadVideosPrefix = "LoadVideos=";
        public const string LoadPPTsPrefix = "LoadPPTs=";
        public const string HyperlinkPrefix = "Hyperlink=";
		public const string HyperlinkClosePrefix = "Hyperlink_Close=";
        public const string SetAvatarPrefix = "SetAvatar=";
        public const string ChangePresenterToPrefix = "ChangePresenterTo=";
        public const string FollowPresenterPrefix = "FollowPresenter=";
        public const string ForceFollowingMePrefix = "ForceFollowingMe=";

        /// <summary>
        /// These two already contain their value and are sent as they are.
        /// </summary>
        public const string DisableAvatarPrefix = "DisableAvatar=true";

        public const string EnableUniSIMToolboxPrefix = "EnableUniSIMToolbox=true";
        public const string LoadSpacePlanPrefix = "PlanLoadSpaceFile=";

        public const string PlayMeetingPrefix = "PlayMeeting=";
        public const string StopMeetingPrefix = "StopMeeting=";
        public const string ClearMeetingPrefix = "ClearMeeting=";

        public void LoadSpace(string spaceURL)
        {
            _EonEventSender.SendEventToEon(LoadSpacePrefix + spaceURL);
        }
        /// <summary>
        /// Joins the URLs with ';' between items, for example ["a","b"] becomes "LoadApps=a;b"; an
        /// empty list sends nothing.
        /// </summary>
        public void LoadApplications(List<string> applicationURLList)
        {
            if (applicationURLList.Count > 0)
            {
                string finalAppURL = LoadApplicationsPrefix;
                for (int i = 0; i < applicationURLList.Count; i++)
                {
                    if (i < applicationURLList.Count - 1)
                        finalAppURL = finalAppURL + applicationURLList[i] + ";";
                    else
                        finalAppURL = finalAppURL + applicationURLList[i];
                }
                _EonEventSender.SendEventToEon(finalAppURL);
            }
        }
        /// <summary>
        /// Each item becomes "prototype|thumbnail" and items are joined by ';', for example
        /// "LoadVideos=p1|t1;p2|t2"; an empty list sends nothing.
        /// </summary>
        internal void LoadVideos(List<MeetingContentItem> _videolist)
        {
            if (_videolist.Count > 0)
            {
                string finalVideoURL = LoadVideosPrefix;
                for (int i = 0; i < _videolist.Count; i++)
                {
                    if (i < _videolist.Count - 1)
                        finalVideoURL = finalVideoURL + _videolist[i].PrototypeURI + "|" + _videolist[i].ThumbnailURI + ";";
                    else
                        finalVideoURL = finalVideoURL + _videolist[i].PrototypeURI + "|" + _videolist[i].ThumbnailURI;
                }
                _EonEventSender.SendEventToEon(finalVideoURL);
            }
        }

        /// <summary>
        /// Only the first entry of the list is sent, even when the list holds more.
        /// </summary>
        public void LoadPPTs(List<string> pptList)
        {
            if (pptList.Count > 0)
            {
                string finalUrl = LoadPPTsPrefix;
                finalUrl = finalUrl + pptList[0];
                _EonEventSender.SendEventToEon(finalUrl);
            }
        }

        public void SetAvatarType(int type)
        {
            // When the DisableAvatar application setting is on, nothing is sent and the call is
            // only logged.
            if (!Properties.Settings.Default.DisableAvatar)
            {
                _EonEventSender.SendEventToEon(SetAvatarPrefix + type.ToString());
            }
            else log.Debug("Avatar is disable by application configuration");
        }

        public void ChangePresenterTo(string nickname)
        {
            _EonEventSender.SendEventToEon(ChangePresenterToPrefix + nickname);
        }

        public void FollowPresenter(bool isfollow)
        {
            // ToString().ToLower() yields "true" or "false".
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

        #endregion

        #region Connect/Disconnect

        /// <summary>
        /// Sends the connect command and then stores the session so Reconnect, Disconnect and the
        /// replies in ProcessOutEvent can use it. The parameter is not reassigned here, and a null
        /// session throws.
        /// </summary>
        public void Connect(ref SessionManager sessioninfo)
        {
            if (sessioninfo == null)
            {
                throw new Exception("Invalid session is passed in to Connect function");
            }
            log.Debug("Connecting to MultiUser server ...");
            // A new Connect starts a new round of tries.
            _NoOfTries = 0;

            // Fields are separated by '#', for example
            // "NetworkManager=set#RemoteHost=<ip>#RemotePort=<port>#UserName=<nick>#Connect=true".
            string connectcmd = "NetworkManager=set"
+ "#RemoteHost=" + sessioninfo.ServerInformation.MultiuserIP
+ "#RemotePort=" + sessioninfo.ServerInformation.MultiUserPort
+ "#UserName=" + sessioninfo.UserInformation.Nickname
+ "#Connect=true";

            _EonEventSender.SendEventToEon(connectcmd);

            _CurrentSession = sessioninfo;
        }

        /// <summary>
        /// Calling this twice is harmless: the second call finds no session, logs it and returns.
        /// </summary>
        public void Disconnect()
        {
            if (_CurrentSession == null)
            {
                log.Debug("CurrentSession have been uninitilized. Maybe this function is called before.");
                return;
            }
            log.Debug("Disconnecting from Multi-User server...");
            string disconnectcmd = "NetworkManager=set"
+ "#RemoteHost=" + _CurrentSession.ServerInformation.MultiuserIP
+ "#RemotePort=" + _CurrentSession.ServerInformation.MultiUserPort
+ "#UserName=" + _CurrentSession.UserInformation.Nickname
+ "#Connect=false";

            _EonEventSender.SendEventToEon(disconnectcmd);

            // With the session cleared, later Reconnect calls and "Connected" replies return early
            // instead of changing state.
            _CurrentSession = null;
        }
        /// <summary>
        /// Called only from the retry timer; it resends the connect command with the stored session
        /// and leaves the try count to the tick handler.
        /// </summary>
        private void Reconnect()
        {
            if (_CurrentSession == null)
            {
                log.Error("Unable to reconnect to the server. Maybe it has been signal disconnected before");
                return;
            }
            log.Debug("Reconnecting to MultiUser server ...");
            string connectcmd = "NetworkManager=set"
+ "#RemoteHost=" + _CurrentSession.ServerInformation.MultiuserIP
+ "#RemotePort=" + _CurrentSession.ServerInformation.MultiUserPort
+ "#UserName=" + _CurrentSession.UserInformation.Nickname
+ "#Connect=true";

            _EonEventSender.SendEventToEon(connectcmd);
        }
        #endregion

        internal void LoadSpacePlan(string planfile)
        {
            _EonEventSender.SendEventToEon(LoadSpacePlanPrefix + planfile);
        }

        /// <summary>
        /// Shuts down the engine control and stops the retry timer; clearing _EonXControl lets a
        /// second Dispose skip the shutdown.
        /// </summary>
        public void Dispose()
        {
            if (_EonXControl != null)
            {
                _EonXControl.Stop2(1);
                _EonXControl.Shutdown(1);
                _EonXControl = null;
            }          

            if (reset_timer != null)
            {
                reset_timer.Stop();
            }
        }
    }

}
