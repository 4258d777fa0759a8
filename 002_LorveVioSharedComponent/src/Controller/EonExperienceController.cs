/*
 * Drives an embedded 3D viewer control by sending it text commands of the form Name=value and
 * turning the Name=value out-events it sends back into .NET events in ProcessOutEvent. Opening a
 * scene with OpenPlan parses an .eos file into two prototype lists and XML nodes, checks the
 * scene's content version against this assembly's version, creates a content loader and sends
 * three Prepare events. The viewer's PreparedPlanforLoading reply starts TaskLoadAllObjects on a
 * new thread. LoadNextObject and LoadDownloadedObjects replies each run dowork, which loads one
 * object under a lock until the last one sends the stereo settings file back. Many commands are
 * dropped until the viewer has reported Loaded.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Forms;
using System.Xml;

using Alvavel.Libs.SceneFileManager;
using Alvavel.Libs.Utilities;

using AlvavelExperience.Control.ContentRepository.Models;
using LorveVio.Control.Modules.EonXController;
using LorveVio.SharedComponent.Model;
using LorveVio.SharedComponent.Model.Media;
using LorveVio.SharedComponent.View;
using System.Windows.Threading;

namespace LorveVio.SharedComponent.Controller
{
    /// <summary>
    /// Holds the state of one scene at a time: the prototype lists and XML nodes filled by
    /// OpenPlan, the content loader with its lock, and the plan and simulation flags that gate
    /// outgoing commands.
    /// </summary>
    public class EonExperienceController : EonController
    {
        #region Variables

        /// <summary>
        /// The three mode commands are sent after '#' in an ApplicationId event by the
        /// Send*ModeCommand methods.
        /// </summary>
        private const string TRIALMODECOMMAND = "Trial=1";
        private const string STANDARDMODECOMMAND = "Standard=1";
        private const string PROFESSIONALMODECOMMAND = "Professional=1";
        /// <summary>
        /// Constants ending in '=' get a value appended by their callers. The others are sent
        /// unchanged, including those already holding a value such as GotoStartupPosPrefix, or none
        /// such as HideRunModeButtonPrefix.
        /// </summary>
        private const string SetViewModePrefix = "ViewMode=";
        private const string GotoStartupPosPrefix = "GotoStartupPosition=1";
        private const string SwapEyePrefix = "SwapEye=";
        private const string ShowStereoOptimizerPrefix = "ShowStereoOptimizer=";
        private const string ShowFarClipSettingPrefix = "ShowFarClipSetting=";
        private const string EnableStereoPrefix = "EnableStereo=1";
        private const string SetZeroParallaxPrefix = "SetZeroParallax=1";
        private const string SetStereoOnOffPrefix = "SetStereoOnOff=1";
        private const string LockPlanPrefix = "LockPlan=";
        private const string HideRunModeButtonPrefix = "HideRunModeButton";
        private const string LoadCameraViewPrefix = "CameraViewLoad=";
        private const string HideEvaluationPrefix = "HideEvaluation";
        private const string ShowRunModePrefix = "ShowRunModeButton";
        private const string ShowEvaluationPrefix = "ShowEvaluation";
        private const string HideExpiredLicensePrefix = "HideExpiredLicenseMessage";
        private const string ShowExpiredLicensePrefix = "ShowExpiredLicenseMessage";
        private const string CancelQWikiRequestPrefix = "CancelQwikiRequest=";
        private const string OpenFilePrefix = "FileOpen=";

        //Holds prototype nodes that need to be created before loading screen
        private List<XmlNode> prototypesloadimmediately;

        //Holds prototype nodes that need to be created lazily
        private List<XmlNode> prototypesdelayedload;

        /// <summary>
        /// Filled through ref parameters by EoSFile.Load in OpenPlan. Of these four, only stereo is
        /// read later, by SendLoadSceneFinishedEvent.
        /// </summary>
        private XmlNode viewpointcollection;
        private XmlNode color;
        private XmlNode stereo;
        private XmlNode annotation;

        /// <summary>
        /// Created per scene in OpenPlan and then used from background threads in
        /// TaskLoadAllObjects and dowork.
        /// </summary>
        private AlvavelContentLoader eonloader;
        /// <summary>
        /// dowork takes this lock around each object load. OpenPlan replaces it with a new object
        /// for each scene.
        /// </summary>
        private object eonloaderlock = new object();

        //Flag if the Eon Simulation is loaded
        protected bool _IsSimulationLoaded = false;
        #endregion

        #region EonExperienceController Event

        /// <summary>
        /// Set to the .eos path when OpenPlan starts loading it, and set to empty by CleanUp.
        /// </summary>
        public string CurrentEnvironmentPath { get; set; }

        /// <summary>
        /// Numbered from 1, because SetViewMode sends the integer value itself to the viewer.
        /// </summary>
        public enum ViewMode
        {
            VIEW_MODE_2D = 1,
            VIEW_MODE_3D = 2,
            VIEW_MODE_WALK = 3
        }

        /// <summary>
        /// The NavigationMode out-event is passed on as a raw int through NavigationModeChanged,
        /// not as this enum.
        /// </summary>
        public enum NavMode
        {
            NAV_MODE_2D = 1,
            NAV_MODE_3D = 2,
            NAV_MODE_WALK = 3
        }
        /// <summary>
        /// Every event below is raised only from ProcessOutEvent, and each is checked for null
        /// first, so none needs a subscriber.
        /// </summary>
        public delegate void ViewModeSetHandler(int viewmode);
        public event ViewModeSetHandler ViewModeSet;

        public delegate void SimulationLoadedHandler();
        public event SimulationLoadedHandler SimulationLoaded;

        public delegate void PlanLoadedHandler();
        public event PlanLoadedHandler PlanLoaded;

        public delegate void LicenseStereoCheckHandler(bool bExist);
        public event LicenseStereoCheckHandler LicenseStereoCheck;

        public delegate void ViewMakerUserDataUpdatedHandler(string jsObject);
        public event ViewMakerUserDataUpdatedHandler ViewMakerUserDataUpdated;

        public delegate void ViewMakerUserDataCollectionUpdatedHandler(string jsArray);
        public event ViewMakerUserDataCollectionUpdatedHandler ViewMakerUserDataCollectionUpdated;
        
        public delegate void LoadReadOnlyHyperlinkHandler(EONHyperlink request);
        public event LoadReadOnlyHyperlinkHandler LoadReadOnlyHyperlink;

        public delegate void LoadReadOnlyYoutubeHandler(EONYoutube request);
        public event LoadReadOnlyYoutubeHandler LoadReadOnlyYoutube;

        public delegate void LoadReadOnlyWikiHandler(EONWiki request);
        public event LoadReadOnlyWikiHandler LoadReadOnlyWiki;

        public delegate void StopQWikiHandler();
        public event StopQWikiHandler StopQWiki;      

        public delegate void LoadReadOnlyQWikiHandler(EONQWiki request);
        public event LoadReadOnlyQWikiHandler LoadReadOnlyQWiki;

        /// <summary>
        /// ProcessOutEvent ignores the returned bool.
        /// </summary>
        public delegate bool GateTravelRequestHandler(string json);
        public event GateTravelRequestHandler GateTravelRequest;

        public delegate void ClippingChangerVisibleHandler(bool bVisible);
        public event ClippingChangerVisibleHandler ClippingChangerVisible;

        public delegate void SelectedObjectRequiredHandler();
        public event SelectedObjectRequiredHandler SelectedObjectRequired;

        public delegate void StereoOnHandler(bool isStereoModeOn);
        public event StereoOnHandler StereoOn;

        public delegate void StereoSwapEyesHandler(bool stereoSwapEyesValue);
        public event StereoSwapEyesHandler StereoSwapEyesChanged;

        public delegate void StereoOptimizerVisibleHandler(bool bVisible);
        public event StereoOptimizerVisibleHandler StereoOptimizerVisible;

        public delegate void StartQuizSessionHandler(bool value);
        public event StartQuizSessionHandler StartQuizSession;

        public delegate void NavigationmodeHandler(int mode);
        public event NavigationmodeHandler NavigationModeChanged;

        public delegate void ExplorerActiveHandler(bool bActivated);
        public event ExplorerActiveHandler ExplorerActiveChanged;
        #endregion

        #region EonExperienceController Properties

        /// <summary>
        /// Defaults to VIEW_MODE_WALK. Only SetViewMode changes it; ViewMode events from the viewer
        /// are passed on through ViewModeSet but do not update it.
        /// </summary>
        public ViewMode CurrentViewMode
        {
            get
            {
                return _CurrentViewMode;
            }
        }

        /// <summary>
        /// Does nothing until the viewer has reported Loaded, so a mode chosen earlier is neither
        /// stored nor sent.
        /// </summary>
        public void SetViewMode(ViewMode mode)
        {
            if (_IsSimulationLoaded)
            {
                _CurrentViewMode = mode;
                 // VIEW_MODE_3D becomes "ViewMode=2". The enum values are sent as numbers, so they
                 // must match the viewer's numbering.
                 string eventValue = string.Format("{0}{1}", SetViewModePrefix, (int)mode);
                SendEventToEon(eventValue);
            }
        }

        /// <summary>
        /// CleanUp replaces this instance at the start of each OpenPlan, and Load may replace it
        /// again, so callers should read the property again rather than keep an old instance.
        /// </summary>
        public EoSInformation EOSInformation
        {
            get
            {
                return _EOSInformation;
            }
        }

        /// <summary>
        /// Set to false by OpenPlan. It becomes true when the viewer's PlanLoaded out-event says
        /// so, or when dowork loads the last object.
        /// </summary>
        public bool IsPlanLoaded
        {
            get { return _IsPlanLoaded; }
        }

        #endregion

        #region EonExperienceController Helper Methods

        /// <summary>
        /// Appends a random file-style name under a Space folder in the temp directory, which
        /// GetTempPath returns with a trailing separator. The folder itself is not created here.
        /// </summary>
        private string GenerateNewCreatorWorkingDirectory()
        {

            string path = System.IO.Path.GetTempPath();
            string folderpath = path + "Space\\" + System.IO.Path.GetRandomFileName();
            return folderpath;
        }
        #endregion

        #region EonExperienceController Implementation

        private EoSInformation _EOSInformation;
        private bool _IsPlanLoaded;
        private ViewMode _CurrentViewMode = ViewMode.VIEW_MODE_WALK;
        /// <summary>
        /// Shared by all instances. Each read of NextWorkingDirectoryID returns the current count
        /// and then increments it, so the first two reads give 0 and then 1.
        /// </summary>
        private static UInt64 WorkingDirectoryID;
        private static UInt64 NextWorkingDirectoryID
        {
            get
            {
                return WorkingDirectoryID++;
            }
        }

        /// <summary>
        /// Hands the ActiveX control on to EonController and gives EOSInformation its own temp
        /// working-folder path from the start.
        /// </summary>
        public EonExperienceController(ref AxEONXLib2.AxControl2 eonx)
                : base(ref eonx)
        {
            _EOSInformation = new EoSInformation(GenerateNewCreatorWorkingDirectory());
            log.Debug("Start LorveVio Controller");
        }

        /// <summary>
        /// Drops the event without notice when there is no event sender.
        /// </summary>
        public void SendEventToEon(string eventValueStr)
        {
            
            if (this._EonEventSender != null)
            {
                this._EonEventSender.SendEventToEon(eventValueStr);
            }
        }

        /// <summary>
        /// Writes the stereo node to a random temp .xml file and sends its path as
        /// FinishedLoadingAllObjects=path. With no stereo node, or a failed write, the value after
        /// '=' is empty, because concatenating a null string adds nothing.
        /// </summary>
        private void SendLoadSceneFinishedEvent()
        {
            string stereoFile = null;
            if (stereo != null)
            {
                try
                {
                    String tempStereoFile = System.IO.Path.GetTempPath() + System.IO.Path.GetRandomFileName() + ".xml";
                    XmlWriter xmlw = XmlWriter.Create(tempStereoFile);
                    stereo.WriteTo(xmlw);
                    xmlw.Close();
                    stereoFile = tempStereoFile;
                }
                catch (Exception ex)
                {
                    log.Debug("Exception viewpointcollection xmlnode object to physical file " + ex);
                }
            }
            string eventValue = "FinishedLoadingAllObjects=" + stereoFile;
            SendEventToEon(eventValue);
        }

        /// <summary>
        /// Splits one out-event into a name and a value and dispatches on the name. Most names
        /// compare case-insensitively. ClippingChangerVisible, StereoOn, NoObjectSelectedException
        /// and StereoOptimizerVisible use exact-case Equals and match only when a handler is
        /// attached; with none, they fall through to the unrecognized-event log.
        /// </summary>
        public override void ProcessOutEvent(string _values)
        {
            // Rebuilds parts[1] from everything after the first '=', so values that themselves
            // contain '=' stay whole. For example, 'GateTravelRequest={"k":"a=b"}' gives parts[1]
            // = '{"k":"a=b"}'. Any later entries in parts are ignored.
            string[] parts = _values.Split('=');
            if (parts.Length > 1)
            {
                try
                {
                    parts[1] = _values.Substring(_values.IndexOf("=") + 1);
                }
                catch
                {
                    parts[1] = _values.Split('=')[1];
                }
            }
            // An event with no '=' leaves parts with one entry. Branches that read parts[1] then
            // throw IndexOutOfRangeException, so only names such as Loaded, StopQwiki,
            // NoObjectSelectedException and the loading triggers work without a value.
            if (0 == string.Compare(parts[0], "ViewMode", true))
            {
                // int.Parse throws on text that is not a number, and the exception leaves
                // ProcessOutEvent.
                int mode = int.Parse(parts[1]);
                if (ViewModeSet != null)
                {
                    ViewModeSet(mode);
                }
            }
            else if (0 == string.Compare(parts[0], "Loaded", true))
            {
                // Nothing in this class sets the flag back to false, so once Loaded arrives, the
                // gated commands stay enabled.
                _IsSimulationLoaded = true;
                log.Debug("EON Creator Simulation is loaded successfully");
                if (SimulationLoaded != null)
                {
                    SimulationLoaded();
                }
            }
           
            else if (0 == string.Compare(parts[0], "LicenseCheckStereoSuccess", true))
            {
                log.Debug("Valid stereo license found");
               
                if (LicenseStereoCheck != null)
                {
                    LicenseStereoCheck(true);
                }
            }
            else if (0 == string.Compare(parts[0], "IsFullscreen", true))
            {
                // SetFullSize adds its own checks that the control is undisposed and the
                // simulation is loaded before passing the number on.
                SetFullSize(int.Parse(parts[1]));
            }
            else if (0 == string.Compare(parts[0], "PlanLoaded", true))
            {
                // bool.Parse accepts only True or False, in any letter case, so a value such as 1
                // throws. PlanLoaded is raised only for true, but a false value still clears
                // IsPlanLoaded.
                this._IsPlanLoaded = bool.Parse(parts[1]);
                if (this._IsPlanLoaded && this.PlanLoaded != null)
                {
                    this.PlanLoaded();
                }
            }
            else if (parts[0].Equals("ClippingChangerVisible") && ClippingChangerVisible != null)
            {
                // Only 1 counts as visible. Zero or any other number hides it; StereoOn and
                // StereoOptimizerVisible below follow the same rule.
                var value = int.Parse(parts[1]);
                if (value == 1)
                    ClippingChangerVisible(true);
                else
                    ClippingChangerVisible(false);
            }
            else if (parts[0].Equals("StereoOn") && StereoOn != null)
            {
                var value = int.Parse(parts[1]);
                if (value == 1)
                    StereoOn(true);
                else
                    StereoOn(false);
            }
            else if (parts[0].Equals("NoObjectSelectedException") && SelectedObjectRequired != null)
            {
                SelectedObjectRequired();
            }
            else if (0 == string.Compare(parts[0], "StereoSwapEyes", true))
            {
                if (StereoSwapEyesChanged != null)
                {
                    // Convert.ToBoolean on a string also needs True or False, so numeric text
                    // throws FormatException. IsInQuizSessionMode and IsExplorerActive behave the
                    // same way.
                    StereoSwapEyesChanged(Convert.ToBoolean(parts[1]));
                }
            }
            else if (parts[0].Equals("StereoOptimizerVisible") && StereoOptimizerVisible != null)
            {
                var value = int.Parse(parts[1]);
                if (value == 1)
                    StereoOptimizerVisible(true);
                else
                    StereoOptimizerVisible(false);
            }
            else if (0 == string.Compare(parts[0], "ViewMakerUserDataUpdated", true))
            {
                if (ViewMakerUserDataUpdated != null)
                {
                    // The value is passed through unparsed as a string, whose handler parameter
                    // names it as a JS object or, in the next branch, a JS array.
                    ViewMakerUserDataUpdated(parts[1]);
                }
            }
            else if (0 == string.Compare(parts[0], "ViewMakerUserDataCollectionUpdated", true))
            {
                if (ViewMakerUserDataCollectionUpdated != null)
                {
                    ViewMakerUserDataCollectionUpdated(parts[1]);
                }
            }
            else if (0 == string.Compare(parts[0], "LoadReadOnlyWiki", true))
            {
                if (LoadReadOnlyWiki != null)
                {
                    // The whole text after the first '=' goes to the request type's constructor to
                    // parse; the Hyperlink, Youtube and Qwiki branches do the same.
                    LoadReadOnlyWiki(new EONWiki(parts[1]));
                }
            }
            else if (0 == string.Compare(parts[0], "LoadReadOnlyHyperlink", true))
            {
                if (LoadReadOnlyHyperlink != null)
                {
                    LoadReadOnlyHyperlink(new EONHyperlink(parts[1]));
                }
            }
            else if (0 == string.Compare(parts[0], "LoadReadOnlyYoutube", true))
            {
                if (LoadReadOnlyYoutube != null)
                {
                    LoadReadOnlyYoutube(new EONYoutube(parts[1]));
                }
            }
            else if (0 == string.Compare(parts[0], "LoadReadOnlyQwiki", true))
            {
                if (LoadReadOnlyQWiki != null)
                {
                    LoadReadOnlyQWiki(new EONQWiki(parts[1]));
                }
            }
            else if (0 == string.Compare(parts[0], "GateTravelRequest", true))
            {
                if (GateTravelRequest != null)
                {
                    GateTravelRequest(parts[1]);
                }
            }
            else if (0 == string.Compare(parts[0], "StopQwiki", true))
            {
                if (StopQWiki != null)
                {
                    StopQWiki();
                }
            }           
            else if (0 == string.Compare(parts[0], "PreparedPlanforLoading", true))
            {
                // Starts scene object loading on a new thread, so ProcessOutEvent returns at once.
                LoadAllObjects();
            }
            else if (0 == string.Compare(parts[0], "LoadNextObject", true))
            {
                // LoadNextObject and LoadDownloadedObjects both start one more dowork thread, and
                // each dowork call loads at most one object.
                LoadSingleObject();
            }
            else if (0 == string.Compare(parts[0], "LoadDownloadedObjects", true))
            {
                LoadSingleObject();
            }
            else if (0 == string.Compare(parts[0], "IsInQuizSessionMode", true))
            {
                if (StartQuizSession != null)
                {
                    StartQuizSession(Convert.ToBoolean(parts[1]));
                }
            }
            else if (0 == string.Compare(parts[0], "NavigationMode", true))
            {
                if (NavigationModeChanged != null)
                {
                    // Convert.ToInt32 throws on text that is not a number.
                    NavigationModeChanged(Convert.ToInt32(parts[1]));
                }
            }
            else if (0 == string.Compare(parts[0], "IsExplorerActive", true))
            {
                
                if (ExplorerActiveChanged != null)
                {
                    ExplorerActiveChanged(Convert.ToBoolean(parts[1]));
                }
            }
            else
            {
                log.Error("Unrecognized event: " + _values);
            }

        }

        /// <summary>
        /// Does nothing before Loaded or once the control is disposed. Errors from the control are
        /// logged and not rethrown. The int goes unchanged to SetFullsize.
        /// </summary>
        public void SetFullSize(int bEnable)
        {
            if (_EonXControl != null && !_EonXControl.IsDisposed && this._IsSimulationLoaded)
            {
                try
                {
                    _EonXControl.SetFullsize(bEnable);
                }
                catch (Exception ex)
                {
                    log.Error(ex.ToString());
                }
            }
        }

        /// <summary>
        /// Sends for example IsFullscreen=1. The viewer uses the same name in its own out-event,
        /// which ProcessOutEvent routes to SetFullSize.
        /// </summary>
        public void SendFullSizeValueToEon(int value)
        {
            if (_EonEventSender != null && this._IsSimulationLoaded)
            {
                string event_isfullsize = "IsFullscreen" + "=" + value;
                this._EonEventSender.SendEventToEon(event_isfullsize);
            }
        }

        /// <summary>
        /// The invariant culture keeps '.' as the decimal separator on every locale, so a width of
        /// 1920 is sent as PrimaryScreenWidth=1920.00. Width and height go as two events, width
        /// first, with no Loaded check.
        /// </summary>
        public void SendPrimaryScreenSize(double width, double height)
        {
            if (_EonEventSender != null)
            {
                string width_string = width.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
                string height_string = height.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
                string event_primaryscreenwidth = "PrimaryScreenWidth=" + width_string;
                string event_primaryscreenheight = "PrimaryScreenHeight=" + height_string;
                this._EonEventSender.SendEventToEon(event_primaryscreenwidth);
                this._EonEventSender.SendEventToEon(event_primaryscreenheight);
            }
        }

        /// <summary>
        /// The three Prepare senders all receive the scene source path from OpenPlan, and each
        /// sends nothing if that file does not exist.
        /// </summary>
        private void SendPrepareAnnotationConfigEvent(string xmlpath)
        {
            if (System.IO.File.Exists(xmlpath))
            {
                this.SendEventToEon("PrepareAnnotationConfig=" + xmlpath);
            }
        }

        private void SendPrepareBackgroundColorEvent(string xmlpath)
        {
            if (System.IO.File.Exists(xmlpath))
            {
                this.SendEventToEon("PrepareBackgroundColor=" + xmlpath);
            }
        }

        private void SendPrepareLoadSceneEvent(string xmlpath)
        {
            if (System.IO.File.Exists(xmlpath))
            {
                this.SendEventToEon("PrepareLoadScene=" + xmlpath);
            }
        }

        /// <summary>
        /// Each call starts a new thread. The lock in dowork makes these threads run one at a time,
        /// though not necessarily in the order they were started.
        /// </summary>
        private void LoadSingleObject()
        {
            System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(dowork));
            thread.Start();
        }

        private void dowork()
        {
            // Does nothing when no scene is loading or all objects are already in. Workers take
            // their turns, so each loads the next object and only one finishes the scene.
            lock (eonloaderlock)
            if ((eonloader != null) && (!eonloader.loadedallobjects))
            {
                eonloader.LoadNextObject();

                if (eonloader.loadedallobjects)
                {
                    if (eonloader.someobjectnotdownloaded)
                    {
                        // The message box is shown on this worker thread while eonloaderlock is
                        // held. Other workers for the scene wait until the user closes it, and the
                        // finish event is sent only afterwards.
                        System.Windows.MessageBox.Show("One or more contents could not be loaded into this computer.", "Content Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                    this.SendLoadSceneFinishedEvent();
                    // Marks the plan loaded without raising PlanLoaded, which comes only from the
                    // viewer's PlanLoaded out-event.
                    this._IsPlanLoaded = true;
                }
            }
        }

        /// <summary>
        /// Picks a path by the sizes of the two prototype lists. With no prototypes, the scene
        /// finishes at once. With only immediate ones, it validates and loads them with the source
        /// and count, so 3 immediate and 0 delayed passes count 3. With both kinds, it calls the
        /// parameterless LoadInitialObjects. With only delayed ones, it starts the one-by-one path
        /// through LoadSingleObject.
        /// </summary>
        private void TaskLoadAllObjects()
        {
            if (eonloader != null)
            {
                if ((prototypesloadimmediately.Count == 0) && (prototypesdelayedload.Count == 0))
                {
                    EoSFile.ValidateScene(_EOSInformation.SceneMetadata.Source);

                    this.SendLoadSceneFinishedEvent();
                }
                else if ((prototypesloadimmediately.Count != 0) && (prototypesdelayedload.Count == 0))
                {
                    EoSFile.ValidateScene(_EOSInformation.SceneMetadata.Source);

                    eonloader.LoadInitialObjects(_EOSInformation.SceneMetadata.Source, prototypesloadimmediately.Count);
                }
                else if (prototypesloadimmediately.Count != 0)
                {
                    eonloader.LoadInitialObjects();
                }
                else if (prototypesdelayedload.Count != 0)
                {
                    LoadSingleObject();
                }
            }
            else
            {
                log.Debug("eonloader object is NULL, should not happen!");
            }
        }

        private void LoadAllObjects()
        {
            System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(TaskLoadAllObjects));
            thread.Start();
        }


        /// <summary>
        /// Does nothing before Loaded. After that, CleanUp always runs, but only paths ending in a
        /// lowercase .eos load, since EndsWith is case-sensitive here and 'scene.EOS' is skipped.
        /// sender must be a PlanLoadingWindow, because status updates call window.UpdateStatus
        /// without a null check.
        /// </summary>
        public void OpenPlan(string path, object sender)
        {
            if (_IsSimulationLoaded)
            {
                var window = sender as PlanLoadingWindow;

                // Runs CleanUp synchronously on the UI dispatcher, so OpenPlan can be called from
                // another thread. It resets the path and EOSInformation before Load fills them
                // again.
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(this.CleanUp));

                if (path.EndsWith(".eos"))
                {
                    this.CurrentEnvironmentPath = path;
                    EoSFile eosfile = new EoSFile();
                    eosfile.StatusUpdated += (msg) =>
                    {
                        window.UpdateStatus(msg);
                    };
                    log.Debug("[Loading scene] - Start downloading resources");

                    // Reset so references from the previous scene are not passed into Load.
                    prototypesloadimmediately = null;
                    prototypesdelayedload = null;
                    viewpointcollection = null;
                    stereo = null;
                    annotation = null;

                    // _EOSInformation is passed by ref, so Load may replace the instance CleanUp
                    // has just made.
                    eosfile.Load(ref _EOSInformation, path,
                        ref prototypesloadimmediately,
                        ref prototypesdelayedload,
                        ref viewpointcollection,
                        ref stereo,
                        ref color,
                        ref annotation,
                        true);

                    // A scene with no ContentVersion, or one not above this assembly's version, is
                    // loaded; a newer one is refused.
                    if (EonContentVersion.ParseString(System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(), out EonContentVersion appversion))
                    {
                        if ((_EOSInformation.SceneMetadata.ContentVersion == null) || (_EOSInformation.SceneMetadata.ContentVersion <= appversion))
                        {
                            // The order matters. The loader must exist before the Prepare events
                            // go out, because the viewer's later PreparedPlanforLoading reply
                            // leads to TaskLoadAllObjects, which reads eonloader.
                            eonloader = new AlvavelContentLoader(this._EonEventSender, prototypesloadimmediately, prototypesdelayedload);
                            // Each scene's workers take their own turns, so a worker still waiting
                            // on the previous scene's loader does not hold up this one.
                            eonloaderlock = new object();
                            eonloader.StartDownloadContent();
                            this._IsPlanLoaded = false;
                            this.SendPrepareLoadSceneEvent(_EOSInformation.SceneMetadata.Source);
                            this.SendPrepareBackgroundColorEvent(_EOSInformation.SceneMetadata.Source);
                            this.SendPrepareAnnotationConfigEvent(_EOSInformation.SceneMetadata.Source);
                        }
                        else
                        {
                            if (System.Windows.MessageBox.Show("This 3D scene is created by a newer version of the software.\nYou are required to install the latest version before loading this scene.\nDo you want to download the latest version and update your software?", "Obsolete version detected", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Warning) == System.Windows.MessageBoxResult.Yes)
                            {
                                Process.Start("http://www.vendor.example/downloads/download-creator.aspx");
                            }
                            // Thrown after the dialog whatever the answer, so callers must handle
                            // ApplicationException. In that case eonloader still refers to the
                            // previous scene's loader.
                            throw new ApplicationException("Not supported version");
                        }
                    }
                    else
                    {
                        log.Error("Unable to identify the current version of the product");
                        // Also thrown when the assembly version string cannot be parsed, before
                        // any loader is created.
                        throw new ApplicationException("Unable to identify the current version of the product");
                    }
                }
            }
        }


        /// <summary>
        /// Called on the UI dispatcher from OpenPlan, so overrides run there too. The base resets
        /// the path and gives EOSInformation a new temp working-folder path.
        /// </summary>
        protected virtual void CleanUp()
        {
            CurrentEnvironmentPath = string.Empty;
            _EOSInformation = new EoSInformation(GenerateNewCreatorWorkingDirectory());
        }

        public void GotoStartupPos()
        {
            if (this._IsSimulationLoaded)
            {
                _EonEventSender.SendEventToEon(GotoStartupPosPrefix);
            }
        }

        /// <summary>
        /// Unlike SetFullSize, this calls the control directly, with no Loaded or disposed check.
        /// </summary>
        public void SetFullScreen(bool fullScreen)
        {
            if (fullScreen)
            {
                _EonXControl.SetFullsize(1);
            }
            else
            {
                _EonXControl.SetFullsize(0);
            }
        }

        /// <summary>
        /// Goes straight to the control, with no Loaded check.
        /// </summary>
        public void TakeScreenGrab(string vFilename)
        {
            _EonXControl.SaveSnapshot(vFilename);
        }

        public void ZoomExtents()
        {
            if (this._IsSimulationLoaded)
            {
                this.SendEventToEon("ZoomExtents");
            }
        }

        /// <summary>
        /// These show and hide commands are sent even before Loaded and need a non-null event
        /// sender, because they bypass SendEventToEon's null check.
        /// </summary>
        public void HideRunMode()
        {
            _EonEventSender.SendEventToEon(HideRunModeButtonPrefix);
        }

        public void ShowRunMode()
        {
            _EonEventSender.SendEventToEon(ShowRunModePrefix);
        }
       

        /// <summary>
        /// Sends the same command as HideRunMode.
        /// </summary>
        public void BelreRelMode()
        {
            _EonEventSender.SendEventToEon(HideRunModeButtonPrefix);
        }

        public void ShowEvaluation()
        {
            _EonEventSender.SendEventToEon(ShowEvaluationPrefix);
        }

        public void HideEvaluation()
        {
            _EonEventSender.SendEventToEon(HideEvaluationPrefix);
        }

        public void ShowExpired()
        {
            _EonEventSender.SendEventToEon(ShowExpiredLicensePrefix);
        }

        public void HideExpired()
        {
            _EonEventSender.SendEventToEon(HideExpiredLicensePrefix);
        }

        /// <summary>
        /// Opens the control's own settings dialog, with no Loaded check.
        /// </summary>
        public void OpenEonConfiguration()
        {
            _EonXControl.ShowSettingsDialog();
        }

        /// <summary>
        /// bool.ToString gives True or False, so this sends SwapEye=True or SwapEye=False. The
        /// stereo optimizer and far clip commands use the same capitalization.
        /// </summary>
        public void SwapEye(bool swap)
        {
            if (this._IsSimulationLoaded)
            {
               _EonEventSender.SendEventToEon(SwapEyePrefix + swap.ToString());
            }
        }

        public void OpenStereoOptimizer(bool show)
        {
            if (this._IsSimulationLoaded)
            {
                _EonEventSender.SendEventToEon(ShowStereoOptimizerPrefix + show.ToString());
            }
        }


        public void OpenFarClipConfiguration(bool show)
        {
            if (this._IsSimulationLoaded)
            {
                _EonEventSender.SendEventToEon(ShowFarClipSettingPrefix + show.ToString());
            }
        }

        public void EnableStereo(bool enable)
        {
            if (this._IsSimulationLoaded)
            {
                _EonEventSender.SendEventToEon(EnableStereoPrefix);
            }
        }

        public void SetZeroParallax()
        {
            if (this._IsSimulationLoaded)
            {
                _EonEventSender.SendEventToEon(SetZeroParallaxPrefix);
            }
        }

        /// <summary>
        /// Sends a fixed command with no on or off value.
        /// </summary>
        public void SetStereoOnOff()
        {
            if (this._IsSimulationLoaded)
            {
                _EonEventSender.SendEventToEon(SetStereoOnOffPrefix);
            }
        }

        /// <summary>
        /// LockPlan sends LockPlan=1 and UnlockPlan sends LockPlan=0, using one shared prefix.
        /// </summary>
        public void LockPlan()
        {
            if (this._IsSimulationLoaded)
            {
                _EonEventSender.SendEventToEon(LockPlanPrefix + "1");
            }
        }

        public void UnlockPlan()
        {
            if (this._IsSimulationLoaded)
            {
                _EonEventSender.SendEventToEon(LockPlanPrefix + "0");
            }
        }

        /// <summary>
        /// viewpoint must be non-null once loaded. Its JSON form follows ViewpointUpdate=.
        /// </summary>
        public void UpdateViewpoint(Viewpoint viewpoint)
        {
            if (this._IsSimulationLoaded)
            {
                _EonEventSender.SendEventToEon("ViewpointUpdate=" + viewpoint.ToJson());
            }
        }

        /// <summary>
        /// ViewNumber 3 is sent as CameraViewLoad=3.
        /// </summary>
        public void LoadCameraView(int ViewNumber)
        {
            if (this._IsSimulationLoaded)
            {
                _EonEventSender.SendEventToEon(LoadCameraViewPrefix + ViewNumber.ToString());
            }
        }

        /// <summary>
        /// request must be non-null once loaded. Its JSON string follows CancelQwikiRequest=.
        /// </summary>
        public void CancelLoadQWiki(EONQWiki request)
        {
            if (this._IsSimulationLoaded)
            {
                _EonEventSender.SendEventToEon(CancelQWikiRequestPrefix + request.ToJSONString());
            }
        }

        /// <summary>
        /// For appid 42 this builds ApplicationId=42#Trial=1. The standard and professional
        /// commands differ only in the part after '#'.
        /// </summary>
        public void SendTrialModeCommand(int appid)
        {
            if (this._IsSimulationLoaded)
            {
                string eventValue = "ApplicationId=" + appid + "#" + TRIALMODECOMMAND;
                this.SendEventToEon(eventValue);
            }
        }

        public void SendStandardModeCommand(int appid)
        {
            if (this._IsSimulationLoaded)
            {
                string eventValue = "ApplicationId=" + appid + "#" + STANDARDMODECOMMAND;
                this.SendEventToEon(eventValue);
            }
        }

        public void SendProfessionalModeCommand(int appid)
        {
            if (this._IsSimulationLoaded)
            {
                string eventValue = "ApplicationId=" + appid + "#" + PROFESSIONALMODECOMMAND;
                this.SendEventToEon(eventValue);
            }
        }

        #endregion
    }
}
