/*
 * Hosts an embedded 3D control (eonXControl) and uses it to play a scene inside a host simulation,
 * an installed application's own simulation, or a prototype inside a viewer simulation. Files
 * arrive through the open dialog, recent-document entries, a command-line argument, gate-travel
 * requests from the running scene and the experience journal; downloads and plan loading run on
 * BackgroundWorker threads, and scene files reach the controller's OpenPlan only through
 * OpenEnvironment. _CurrentRunningMode decides what the SimulationLoaded handler does, and
 * StartSimulation compares the requested file with the running one before restarting.
 * _cachedSceneFilePath with the self-detaching DelayedOpenEnvironment hands a scene to a host
 * simulation once it has loaded. PassingView and InitializeEonX must run before commands that open
 * dialogs or use the controller. The constructor also configures the product updater and loads the
 * installed-application list in the background.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Microsoft.Practices.Prism.Commands;
using log4net;
using ActiproSoftware.Windows.DocumentManagement;
using Microsoft.Win32;
using AxEONXLib2;
using Eon.Services.ExperienceServices;
using Eon.Services.ExperienceServices.CreatorServices;
using ApplicationRepository;
using LorveVio.SharedComponent;
using AlvavelExperience.Control.ContentRepository;
using LorveVio.SharedComponent.Controller;
using LoadProtocol = LorveVio.SharedComponent.Globals.LoadProtocol;
using NavMode = LorveVio.SharedComponent.Globals.NavMode;
using LorveVio.SharedComponent.Model;
using LorveVio.SharedComponent.View;
using LorveVio.SharedComponent.ViewModel;
using EonExperience.ProductUpdater;
using BelreRel.View;
using BelreRel.Model;
using Newtonsoft.Json.Linq;
using System.Windows.Forms.Integration;
using BelreRel.Controller;


namespace BelreRel.ViewModel
{
    internal class MainWindowViewModel : EonExperienceMainWindowViewModel
    {
        private const string _MainTitle = "BelreRel 4.6";
        private const string product_name = "BelreRel";
        /// <summary>
        /// Full paths of the host simulations that scenes are played in. The constructor fills them
        /// from the program base directory; CREATORSIMPATH is the mono host, and SwitchStereoMode
        /// chooses among the other three by stereo mode.
        /// </summary>
        private string CREATORSIMPATH;
        private string CREATORSTEREOSIMPATH;
        private string CREATORINTERLEAVEDSIMPATH;
        private string CREATORABOVEBELOWSIMPATH;

        /// <summary>
        /// SCENE while a scene host runs, APPLICATION while an installed application's simulation
        /// runs, NOT_DEFINE after a raw simulation or prototype is opened.
        /// _EonController_SimulationLoaded, StartOpeningScene, SwitchStereoMode and StopCurrentEonX
        /// branch on it.
        /// </summary>
        private RunningMode _CurrentRunningMode;
        /// <summary>
        /// The installed application whose simulation RunAppCommandExecute started. It is compared
        /// by reference to skip relaunching the same application, and OpenEnvironment sets it to
        /// null so that later SimulationLoaded events send no license information.
        /// </summary>
        private BelreRel.Model.EonApplication _currentapplication;
        /// <summary>
        /// Created on demand by ShowPlanLoadingWindow and set back to null by
        /// ClosePlanLoadingWindow, so each load after a close gets a new window.
        /// </summary>
        private PlanLoadingWindow planloadwindow;

        // Update related variables
        private string ProductUpdatesDirPath;
        /// <summary>
        /// Set from product_name in the constructor and handed to the updater together with the
        /// updates folder and the current version.
        /// </summary>
        private string ProductName;
        /// <summary>
        /// Configured once in the constructor; its events persist the startup-check choice, launch
        /// a downloaded installer and re-enable the check-for-update command.
        /// </summary>
        private AutomaticUpdater autoupdate;

        /// <summary>
        /// reference log variable
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// The setter raises a change notification on every assignment, even when the value is
        /// unchanged.
        /// </summary>
        public RunningMode CurrentRunningMode
        {
            get { return _CurrentRunningMode; }
            internal set { _CurrentRunningMode = value; OnPropertyChanged("CurrentRunningMode"); }
        }
        public string VersionString { get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); } }

        /// <summary>
        /// Starts as the product title; OpenEnvironment replaces it with the scene name, a dash and
        /// the product title, for example "Harbour - " followed by the title.
        /// </summary>
        private string _WindowTitle = _MainTitle;
        public string WindowTitle { get { return _WindowTitle; } set { _WindowTitle = value; OnPropertyChanged("WindowTitle"); } }

        /// <summary>
        /// Prototype path held from OpenFileFromFilename until eonXControl_OnStartComplete sends it
        /// to the viewer simulation; empty until the first prototype is opened.
        /// </summary>
        private string EOPFilename = "";

        /// <summary>
        /// Starts true; RunAppCommandExecute and a successful activation for the running
        /// application set it true again.
        /// </summary>
        private bool _WorkspaceSelected = true;
        public bool WorkspaceSelected { get { return _WorkspaceSelected; } set { _WorkspaceSelected = value; OnPropertyChanged("WorkspaceSelected"); } }

        /// <summary>
        /// NavigateStorePage after a failed login and DownloadandInstallEonApplication set it true.
        /// </summary>
        private bool _ApplicationSelected;
        public bool ApplicationSelected { get { return _ApplicationSelected; } set { _ApplicationSelected = value; OnPropertyChanged("ApplicationSelected"); } }


        /// <summary>
        /// Raises a change notification only when the value actually changes.
        /// </summary>
        private bool _IsObjectSelected;
        public bool IsObjectSelected
        {
            get { return _IsObjectSelected; }
            set { if (_IsObjectSelected != value) { _IsObjectSelected = value; OnPropertyChanged("IsObjectSelected"); } }
        }

        /// <summary>
        /// Created by InitializeEXPWebBrowser; OnlineStoreSelected and NavigateStorePage use it, so
        /// that method has to run before either is used.
        /// </summary>
        private EEPlayerWebController _webcontrol;
        
        private bool _OnlineStoreSelected;
        public bool OnlineStoreSelected
        {
            get { return _OnlineStoreSelected; }
            // Storing false just records the value with no notification. Storing true requires a
            // login: on success the home page is opened with the stored profile credentials and no
            // notification is raised; on failure the value is reset to false and a notification is
            // raised so bindings fall back.
            set
            {
                _OnlineStoreSelected = value;
                if (_OnlineStoreSelected)
                {
                    if (ForceLogin())
                    {
                        _webcontrol.NavigateHomePage(ExperiencePlayerUserProfile.Instance.Username, ExperiencePlayerUserProfile.Instance.Password);     
                        return;
                    }
                    else
                    {
                        _OnlineStoreSelected = false;
                        OnPropertyChanged("OnlineStoreSelected");
                    }
                }
            }
        }
        /// <summary>
        /// Unlike the OnlineStoreSelected setter, a failed login here switches the selection to the
        /// application list instead of resetting the store flag.
        /// </summary>
        public void NavigateStorePage()
        {
            if (ForceLogin())
            {
                _webcontrol.NavigateHomePage(ExperiencePlayerUserProfile.Instance.Username, ExperiencePlayerUserProfile.Instance.Password);
            }
            else
            {
                ApplicationSelected = true;
            }
        }

        /// <summary>
        /// Set by SwitchStereoMode, RunAppCommandExecute and CanRunEonAppinStereo;
        /// IsStereoSimulation raises a notification only when the value changes.
        /// </summary>
        private bool bSimulationStereoMode = false;
        public bool IsStereoSimulation
        {
            get { return bSimulationStereoMode; }
            set
            {
                if (bSimulationStereoMode != value)
                {
                    bSimulationStereoMode = value;
                    base.OnPropertyChanged("IsStereoSimulation");
                }
            }
        }

        /// <summary>
        /// Opened simulations and scenes are added to it through DocumentReferenceGenerator;
        /// FileOpenCommand_Execute receives its entries back as command parameters.
        /// </summary>
        public ActiproSoftware.Windows.DocumentManagement.RecentDocumentManager RecentDocuments { get; internal set; }

        /// <summary>
        /// Created empty in the constructor and filled later, on the UI thread, when the background
        /// load of installed applications completes.
        /// </summary>
        public EonApplicationCollection LocalApplicationList { get; internal set; }

        private ListCollectionView _LocalApplicationCollectionView;
        public ICollectionView LocalApplicationCollectionView
        {
            // The view is built on the first read over the LocalApplicationList instance present
            // at that moment and grouped by each item's TopCategory; later reads return the same
            // view.
            get
            {
                if (_LocalApplicationCollectionView == null)
                {
                    _LocalApplicationCollectionView = new ListCollectionView(LocalApplicationList);
                    PropertyGroupDescription groupby = new PropertyGroupDescription();
                    groupby.PropertyName = "TopCategory";
                    _LocalApplicationCollectionView.GroupDescriptions.Add(groupby);
                }

                return _LocalApplicationCollectionView;
            }
        }

        /// <summary>
        /// Application commands receive the selected EonApplication as their parameter and cast it
        /// with as.
        /// </summary>
        public ICommand RunAppCommand { get; internal set; }
        public ICommand ShowAppHelpCommand { get; internal set; }
        public ICommand ActivateLicenseCommand { get; internal set; }
        public ICommand ViewAppInfoCommand { get; internal set; }
        public ICommand DeleteAppCommand { get; internal set; }
        public ICommand UpdateAppCommand { get; internal set; }

        /// <summary>
        /// Navigation commands return without doing anything until InitializeEonX has created the
        /// controller.
        /// </summary>
        public ICommand OpenEnvironmentCommand { get; private set; }
        public ICommand CloseApplicationCommand { get; internal set; }
        public ICommand ThreeDWalkCommand { get; private set; }
        public ICommand ThreeDOrbitCommand { get; private set; }
        public ICommand TwoDModeCommand { get; private set; }
        public ICommand FullScreenCommand { get; private set; }
        public ICommand HomeCommand { get; private set; }
        public ICommand ScreenCaptureCommand { get; private set; }
        public ICommand ZoomExtentsCommand { get; private set; }
        public ICommand ShowApplicationSettingsCommand { get; internal set; }
        public ICommand ShowExperienceJournalCommand { get; internal set; }

        public ICommand SubmitBugReportCommand { get; private set; }
        public ICommand OpenEonConfigurationCommand { get; private set; }
        
        /// <summary>
        /// The stereo commands call the controller without a null check, so they need
        /// InitializeEonX to have run first.
        /// </summary>
        public ICommand SwapEyeCommand { get; private set; }
        public ICommand OpenStereoOptimizerCommand { get; private set; }
        public ICommand OpenFarClipConfigurationCommand { get; private set; }
        public ICommand SetZeroParallaxToSelectedObjCommand { get; private set; }

        //stereo related
        //Stereoscopic 3D
        public ICommand StereoOnOffCommand { get; private set; }

        /// <summary>
        /// Starts at WALK and is kept in step with the control by the navigation commands, by
        /// _EonController_ViewModeSet and by _EonController_NavigationModeChanged.
        /// </summary>
        private NavMode _CurrentNavMode = NavMode.WALK;
        public NavMode CurrentNavMode { get { return _CurrentNavMode; } set { _CurrentNavMode = value; OnPropertyChanged("CurrentNavMode"); } }

        //check update enabled
        private bool _IsCheckUpdateEnabled = true;
        /// <summary>
        /// False while a startup update check is pending; the updater's CheckUpdateFinished event
        /// sets it back to true.
        /// </summary>
        public bool IsCheckUpdateEnabled { get { return _IsCheckUpdateEnabled; } set { _IsCheckUpdateEnabled = value; base.OnPropertyChanged("IsCheckUpdateEnabled"); } }

        //load viewpoint
        public ICommand LoadViewpointCommand { get; private set; }
        //check app update command
        public ICommand CheckForProductUpdateCommand { get; internal set; }
        public ICommand ShowAboutUsCommand { get; internal set; }
        public ICommand ShowHelpCommand { get; private set; }
        public ICommand ShowLicenseToolCommand { get; internal set; }

        #region Status Bar Components

        /// <summary>
        /// Background loads and downloads set progress text here; _EonController_PlanLoaded resets
        /// it to "Ready".
        /// </summary>
        private string _StatusMessage = "Ready";
        public string StatusMessage
        {
            get { return _StatusMessage; }
            set { _StatusMessage = value; OnPropertyChanged("StatusMessage"); }
        }

        /// <summary>
        /// Toggled by OpenFarClipConfigurationCommandExecute before the new value is passed to the
        /// controller.
        /// </summary>
        private bool _IsClippingChangerDisplayed = false;
        public bool IsClippingChangerDisplayed
        {
            get { return _IsClippingChangerDisplayed; }
            set { _IsClippingChangerDisplayed = value; base.OnPropertyChanged("IsClippingChangerDisplayed"); }
        }
        /// <summary>
        /// Once SetZeroParallaxToSelectedObjCommandExecute sets it false, nothing in this class
        /// sets it back to true.
        /// </summary>
        private bool _IsStereoOptimizerEnabled = true;
        public bool IsStereoOptimizerEnabled
        {
            get { return _IsStereoOptimizerEnabled; }
            set { _IsStereoOptimizerEnabled = value; base.OnPropertyChanged("IsStereoOptimizerEnabled"); }
        }

        /// <summary>
        /// LoadViewpointCommandExecute sends the index of this item within ViewMakerUserData to the
        /// controller.
        /// </summary>
        private Viewpoint _SelectedViewpoint;
        public Viewpoint SelectedViewpoint
        {
            get
            {
                return _SelectedViewpoint;
            }
            set
            {
                _SelectedViewpoint = value;
                OnPropertyChanged("SelectedViewpoint");
            }
        }

        /// <summary>
        /// Rebuilt from JSON each time the controller reports that the user's camera views changed.
        /// </summary>
        public ObservableCollection<Viewpoint> ViewMakerUserData { get; internal set; }

        #endregion

        /// <summary>
        /// Builds paths, configures the updater, assigns commands and starts the background load of
        /// installed applications; the constructor does not touch the 3D control, which arrives
        /// later through InitializeEonX.
        /// </summary>
        public MainWindowViewModel() 
        {
            // Paths are based on the application base directory, not the working directory, so
            // they resolve the same way however the program was started.
            CREATORSIMPATH = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Resources\EONCreatorSim.edz");
            CREATORSTEREOSIMPATH = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Resources\EONCreatorSimStereo.edz");
            CREATORINTERLEAVEDSIMPATH = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Resources\EONCreatorSimInterleaved.edz");
            CREATORABOVEBELOWSIMPATH = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Resources\EONCreatorSimDefault.edz");

            // The chained assignment clears the eye-swap and optimizer display fields, which are
            // declared in the base class, together with the clipping flag.
            _IsEyeSwapped = _IsStereoOptimizerDisplayed = _IsClippingChangerDisplayed = false;
            _IsStereoOptimizerEnabled = true;

            // The application-data folder path has no trailing separator, so the literal supplies
            // the leading backslash of the updates subfolder.
            ProductUpdatesDirPath = String.Concat(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"\ObdaTec\BelreRel\Updates");
            ProductName = product_name;

            autoupdate = new AutomaticUpdater();


            // Directory.CreateDirectory creates any missing parent folders and does nothing when
            // the folder already exists, so the updater always gets an existing folder.
            Directory.CreateDirectory(ProductUpdatesDirPath);
            autoupdate.CheckForUpdateStartUp = BelreRel.Properties.Settings.Default.CheckForUpdateStartUp;
            autoupdate.ProductUpdatesDirPath = ProductUpdatesDirPath;
            autoupdate.ProductName = ProductName;
            autoupdate.CurrentVersionString = VersionString;
            autoupdate.ProductUpdateLink = BelreRel.Properties.Settings.Default.ProductUpdateLink;
            autoupdate.ProductUpdateChecksumURL = BelreRel.Properties.Settings.Default.UpdateChecksumURL;

            // Persists the user's choice about checking at startup as soon as the updater reports
            // it.
            autoupdate.SaveAutomaticCheck += new AutomaticUpdater.SaveAutomaticCheckHandler((bool autocheckatstartup) => { 
                BelreRel.Properties.Settings.Default.CheckForUpdateStartUp = autocheckatstartup;
                BelreRel.Properties.Settings.Default.Save(); });

            // Starts the downloaded installer and then shuts the program down so the installer is
            // not blocked by the running copy.
            autoupdate.StartUpdateInstaller += new AutomaticUpdater.StartUpdateInstallerHandler((String filepath) => {
                Process.Start(filepath);
                Application.Current.Shutdown();
            });

            autoupdate.CheckUpdateFinished += new AutomaticUpdater.CheckUpdateFinishedHandler(() => { 
                IsCheckUpdateEnabled = true; });

            ViewMakerUserData = new ObservableCollection<Viewpoint>();

            // With a startup check configured, the command stays disabled until
            // CheckUpdateFinished fires; the check itself begins only when StartAutoUpdateCheck is
            // called.
            if (BelreRel.Properties.Settings.Default.CheckForUpdateStartUp)
            {
                IsCheckUpdateEnabled = false;
                OnPropertyChanged("IsCheckUpdateEnabled");
            }

            #region Commands
            InitializeCommands();

            OpenEnvironmentCommand = new DelegateCommand<object>(OpenEnvironmentCommandExecute);
            CloseApplicationCommand = new DelegateCommand<object>(CloseApplicationCommandExecute);
            ThreeDWalkCommand = new DelegateCommand<object>(ThreeDWalkCommandExecute);
            ThreeDOrbitCommand = new DelegateCommand<object>(ThreeDOrbitCommandExecute);
            TwoDModeCommand = new DelegateCommand<object>(TwoDModeCommandExecute);
            FullScreenCommand = new DelegateCommand<object>(FullScreenCommandExecute);
            HomeCommand = new DelegateCommand<object>(HomeCommandExecute);
            ScreenCaptureCommand = new DelegateCommand<object>(ScreenCaptureCommandExecute);
            ShowHelpCommand = new DelegateCommand<object>(ShowHelpCommandExecute);
            ZoomExtentsCommand = new DelegateCommand<object>(ZoomExtentsCommandExecute);
            ShowLicenseToolCommand = new DelegateCommand<object>(ShowLicenseToolCommandExecute);
            ShowAboutUsCommand = new DelegateCommand<object>(ShowAboutUsCommandExecute);


            OpenEonConfigurationCommand = new DelegateCommand<object>(OpenEonConfigurationCommandExecute);

            //stereo command
            SwapEyeCommand = new DelegateCommand<object>(SwapEyeCommandExecute);
            OpenStereoOptimizerCommand = new DelegateCommand<object>(OpenStereoOptimizerCommandExecute);
            OpenFarClipConfigurationCommand = new DelegateCommand<object>(OpenFarClipConfigurationCommandExecute);
            SetZeroParallaxToSelectedObjCommand = new DelegateCommand<object>(SetZeroParallaxToSelectedObjCommandExecute);
            StereoOnOffCommand = new DelegateCommand<object>(StereoOnOffCommandExecute);

            LoadViewpointCommand = new DelegateCommand<object>(LoadViewpointCommandExecute);

            CheckForProductUpdateCommand = new DelegateCommand<object>(CheckForProductUpdateCommandExecute);
            #endregion

            #region Workspace Commands
            ShowApplicationSettingsCommand = new DelegateCommand<object>(ShowApplicationSettingsCommandExecute);
            ShowExperienceJournalCommand = new DelegateCommand<object>(ShowExperienceJournalCommandExecute);
            #endregion

            #region Application Store Management Commands
            RunAppCommand = new DelegateCommand<object>(RunAppCommandExecute);
            ViewAppInfoCommand = new DelegateCommand<object>(ViewAppInfoCommandExecute);
            DeleteAppCommand = new DelegateCommand<object>(DeleteAppCommandExecute);
            ActivateLicenseCommand = new DelegateCommand<object>(ActivateLicenseCommandExecute);
            UpdateAppCommand = new DelegateCommand<object>(UpdateAppCommandExecute);
            ShowAppHelpCommand = new DelegateCommand<object>(ShowAppHelpCommandExecute);
            #endregion

            SubmitBugReportCommand = new DelegateCommand<object>(SubmitBugCommandExecute);

            #region Application list initialize

            LocalApplicationList = new EonApplicationCollection();
            // License data is validated before the background load, which runs after the list
            // already exists for bindings to use.
            LocalApplicationList.ValidateLicenseCache();
            BackgroundWorker bw = new BackgroundWorker();
            // LoadApplications runs on a worker thread; its result comes back through e.Result.
            bw.DoWork += delegate(object sender, DoWorkEventArgs e) { e.Result = ApplicationRepositoryFactory.GetApplicationManager().LoadApplications(); };
            // On a load error the list stays empty and the error is logged. On success, update
            // checks start only after the collection is filled.
            bw.RunWorkerCompleted += delegate(object sender, RunWorkerCompletedEventArgs e)
            {
                if (e.Error == null)
                {
                    // as yields null when the result is not a List of LocalApplicationInfor.
                    List<LocalApplicationInfor> localapps = e.Result as List<LocalApplicationInfor>;
                    LocalApplicationList.InitializeEonApplicationCollection(localapps);
                    LocalApplicationList.GetEONApplicationUpdates();
                }
                else
                {
                    log.Error("Unable to load the installed applications", e.Error);
                }
            };

            bw.RunWorkerAsync();

            #endregion
        }

        /// <summary>
        /// The report window gets the Log folder under the application data folder and the cached
        /// user name; it has no owner set.
        /// </summary>
        private void SubmitBugCommandExecute(object obj)
        {
            BugReportWindow bugreport = new BugReportWindow(Path.Combine(App.GetCurrentApplicationData(), "Log"), BelreRel.Properties.Settings.Default.CacheUserName);
            bugreport.ShowDialog();
        }

        /// <summary>
        /// Shown modally and owned by the main window, so it stays in front of it.
        /// </summary>
        private void ShowApplicationSettingsCommandExecute(object obj)
        {
            UserSettings userdlg = new UserSettings();
            userdlg.Owner = base._MainView;
            userdlg.ShowDialog();
        }

        #region Navigation Command Handlers

        /// <summary>
        /// Returns false without doing anything when the control already runs exactly this file,
        /// compared as an ordinal string, so the same file under a different spelling restarts.
        /// Otherwise any running simulation is stopped first, the new file is set and started, and
        /// true is returned; callers attach SimulationLoaded work only on true. Example: with
        /// CREATORSIMPATH running, a call with CREATORSTEREOSIMPATH stops, switches and returns
        /// true.
        /// </summary>
        private bool StartSimulation(string SimPath)
        {
            if (_IsEonXRunning)
            {
                if (eonXControl.SimulationFile == SimPath) 
                    return false;
                eonXControl.Stop2(1);
                _IsEonXRunning = false;
            }

            eonXControl.SimulationFile = SimPath;
            eonXControl.Start2(0);
            _IsEonXRunning = true;
            return true;
        }

        /// <summary>
        /// Assigned in InitializeEonX; CloseApplicationCommandExecute and StopCurrentEonX set it
        /// back to null.
        /// </summary>
        AxControl2 eonXControl;
        bool _IsEonXRunning = false;
        /// <summary>
        /// Each handler delegate is kept in a field so ReleaseEonController can remove exactly the
        /// instance that was added.
        /// </summary>
        LorveVio.SharedComponent.Controller.EonExperienceController.StereoOnHandler stereoonhandler;
        LorveVio.SharedComponent.Controller.EonExperienceController.ViewModeSetHandler viewmodesethandler;
        LorveVio.SharedComponent.Controller.EonExperienceController.SimulationLoadedHandler simulationloadedhandler;
        LorveVio.SharedComponent.Controller.EonExperienceController.PlanLoadedHandler planloadedhandler;
        LorveVio.SharedComponent.Controller.EonExperienceController.ViewMakerUserDataCollectionUpdatedHandler viewmakerhandler;
        LorveVio.SharedComponent.Controller.EonExperienceController.LoadReadOnlyHyperlinkHandler loadhyperlinkhandler;
        LorveVio.SharedComponent.Controller.EonExperienceController.LoadReadOnlyWikiHandler loadreadonlywikihandler;
        LorveVio.SharedComponent.Controller.EonExperienceController.LoadReadOnlyQWikiHandler loadreadonlyqwikihandler;
        LorveVio.SharedComponent.Controller.EonExperienceController.StopQWikiHandler stopqwikihandler;
        LorveVio.SharedComponent.Controller.EonExperienceController.GateTravelRequestHandler gatetravelrequesthandler;
        LorveVio.SharedComponent.Controller.EonExperienceController.LoadReadOnlyYoutubeHandler loadreadonlyyoutubehandler;
        LorveVio.SharedComponent.Controller.EonExperienceController.StereoSwapEyesHandler stereoswaphandler;
        LorveVio.SharedComponent.Controller.EonExperienceController.NavigationmodeHandler navigationModeHandler;
        
        /// <summary>
        /// Must be called with the hosted control before any command that needs the controller. It
        /// points the control at the prototypes folder, wraps it in a new EonExperienceController,
        /// lets the base class initialize it, and subscribes thirteen handlers, some in this class
        /// and some in the base.
        /// </summary>
        public void InitializeEonX(AxEONXLib2.AxControl2 eonx)
        {
            eonXControl = eonx;
            eonXControl.PrototypebaseURL = AlvavelExperience.Control.ContentRepository.Configurations.PrototypesPath;

            // The controller receives the field by reference.
            _EonController = new EonExperienceController(ref eonXControl);

            InitializeController(_EonController);
            stereoonhandler = new EonExperienceController.StereoOnHandler(base._EonController_StereoOn);
            _EonController.StereoOn += stereoonhandler;
            viewmodesethandler = new EonExperienceController.ViewModeSetHandler(_EonController_ViewModeSet);
            _EonController.ViewModeSet += viewmodesethandler;
            simulationloadedhandler = new EonExperienceController.SimulationLoadedHandler(_EonController_SimulationLoaded);
            _EonController.SimulationLoaded += simulationloadedhandler;
            planloadedhandler = new EonExperienceController.PlanLoadedHandler(_EonController_PlanLoaded);
            _EonController.PlanLoaded += planloadedhandler;
            viewmakerhandler = new EonExperienceController.ViewMakerUserDataCollectionUpdatedHandler(_EonController_ViewMakerUserDataCollectionUpdated);
            _EonController.ViewMakerUserDataCollectionUpdated += viewmakerhandler;
            loadhyperlinkhandler = new EonExperienceController.LoadReadOnlyHyperlinkHandler(base._EonController_LoadReadOnlyHyperlink);
            _EonController.LoadReadOnlyHyperlink += loadhyperlinkhandler;
            loadreadonlywikihandler = new EonExperienceController.LoadReadOnlyWikiHandler(base._EonController_LoadReadOnlyWiki);
            _EonController.LoadReadOnlyWiki += loadreadonlywikihandler;
            loadreadonlyqwikihandler = new EonExperienceController.LoadReadOnlyQWikiHandler(base._EonController_LoadReadOnlyQWiki);
            _EonController.LoadReadOnlyQWiki += loadreadonlyqwikihandler;
            stopqwikihandler = new EonExperienceController.StopQWikiHandler(base._EonController_StopQWiki);
            _EonController.StopQWiki += stopqwikihandler;
            gatetravelrequesthandler = new EonExperienceController.GateTravelRequestHandler(_EonController_GateTravelRequest);
            _EonController.GateTravelRequest += gatetravelrequesthandler;
            loadreadonlyyoutubehandler = new EonExperienceController.LoadReadOnlyYoutubeHandler(base._EonController_LoadReadOnlyYoutube);
            _EonController.LoadReadOnlyYoutube += loadreadonlyyoutubehandler;
            stereoswaphandler = new EonExperienceController.StereoSwapEyesHandler(base._EonController_StereoSwapEyesChanged);
            _EonController.StereoSwapEyesChanged +=stereoswaphandler;
            navigationModeHandler = new EonExperienceController.NavigationmodeHandler(_EonController_NavigationModeChanged);
            _EonController.NavigationModeChanged += navigationModeHandler;
                
        }

        /// <summary>
        /// Undoes InitializeEonX: each stored handler is removed and cleared, the display-settings
        /// subscription is dropped, and the controller is disposed and set to null. Calling it
        /// again does nothing because of the null check.
        /// </summary>
        private void ReleaseEonController()
        {
            if (_EonController != null)
            {
                if (stereoonhandler != null)
                {
                    _EonController.StereoOn -= stereoonhandler;
                    stereoonhandler = null;
                }

                if (viewmodesethandler != null)
                {
                    _EonController.ViewModeSet -= viewmodesethandler;
                    viewmodesethandler = null;
                }

                if (simulationloadedhandler != null)
                {
                    _EonController.SimulationLoaded -= simulationloadedhandler;
                    simulationloadedhandler = null;
                }

                if (planloadedhandler != null)
                {
                    _EonController.PlanLoaded -= planloadedhandler;
                    planloadedhandler = null;
                }

                if (viewmakerhandler != null)
                {
                    _EonController.ViewMakerUserDataCollectionUpdated -= viewmakerhandler;
                    viewmakerhandler = null;
                }

                if (loadhyperlinkhandler != null)
                {
                    _EonController.LoadReadOnlyHyperlink -= loadhyperlinkhandler;
                    loadhyperlinkhandler = null;
                }

                if (loadreadonlywikihandler != null)
                {
                    _EonController.LoadReadOnlyWiki -= loadreadonlywikihandler;
                    loadreadonlywikihandler = null;
                }

                if (loadreadonlyqwikihandler != null)
                {
                    _EonController.LoadReadOnlyQWiki -= loadreadonlyqwikihandler;
                    loadreadonlyqwikihandler = null;
                }

                if (stopqwikihandler != null)
                {
                    _EonController.StopQWiki -= stopqwikihandler;
                    stopqwikihandler = null;
                }

                if (gatetravelrequesthandler != null)
                {
                    _EonController.GateTravelRequest -= gatetravelrequesthandler;
                    gatetravelrequesthandler = null;
                }
                if (loadreadonlyyoutubehandler != null)
                {
                    _EonController.LoadReadOnlyYoutube -= loadreadonlyyoutubehandler;
                    loadreadonlyyoutubehandler = null;
                }
                if(stereoswaphandler != null)
                {
                    _EonController.StereoSwapEyesChanged -= stereoswaphandler;
                    stereoswaphandler = null;
                }
                if (navigationModeHandler != null)
                {
                    _EonController.NavigationModeChanged -= navigationModeHandler;
                    navigationModeHandler = null;
                }
                // SystemEvents is static and keeps a reference to each subscriber; removing a
                // handler that was never added has no effect.
                Microsoft.Win32.SystemEvents.DisplaySettingsChanged -= SystemEvents_DisplaySettingsChanged;
                _EonController.Dispose();
                _EonController = null;     
            }
        }

        private void _EonController_ViewModeSet(int viewmode)
        {
            // Camera views do not work in 2D, so the user is offered a switch to walk mode;
            // answering No leaves the mode as it is.
            if (viewmode == (int)EonExperienceController.ViewMode.VIEW_MODE_2D)
            {
                MessageBoxResult answer = MessageBox.Show("Camera Views Supported only in 3D Mode \n Do you want to Switch to 3D Walk mode?", "No Support in 2D Mode", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                if (answer == MessageBoxResult.Yes)
                {
                    // The controller is checked again after the dialog closes, because the dialog
                    // can stay open for any length of time.
                    if (_EonController == null)
                        return;
                    log.Debug("Set Navigation Mode to Walk");
                    _EonController.SetViewMode(EonExperienceController.ViewMode.VIEW_MODE_WALK);
                    CurrentNavMode = NavMode.WALK;
                }
            }
        }

        private void _EonController_NavigationModeChanged(int mode)
        {
            // Maps the controller's mode number to the window's NavMode, for example NAV_MODE_3D
            // to ORBIT; any number not listed is treated as WALK.
            switch (mode)
            {
                case (int)EonExperienceController.NavMode.NAV_MODE_2D:
                    CurrentNavMode = NavMode.TWOD;
                    break;
                case (int)EonExperienceController.NavMode.NAV_MODE_3D:
                    CurrentNavMode = NavMode.ORBIT;
                    break;
                case (int)EonExperienceController.NavMode.NAV_MODE_WALK:
                default:
                    CurrentNavMode = NavMode.WALK;
                    break;
            }
        }

        private void ShowPlanLoadingWindow()
        {
            // The existing window is reused while open; a failure to show it is only logged at
            // debug level so the load continues without it.
            try
            {
                if (planloadwindow == null)
                {
                    planloadwindow = new PlanLoadingWindow();
                    planloadwindow.Owner = _MainView;
                }
                planloadwindow.Show();
            }
            catch (Exception ex)
            {
                log.Debug("Error loading plan window load notification " + ex);
            }

        }

        /// <summary>
        /// Doubled backslashes are collapsed, for example "C:\\a\\b.eos" becomes "C:\a\b.eos";
        /// a network path keeps the two that begin it.
        /// </summary>
        private static string CollapseDoubledBackslashes(string filename)
        {
            // Three or more leading backslashes are also reduced to exactly two, because all of
            // them are trimmed before the two are put back.
            return filename.StartsWith(@"\\") ? @"\\" + filename.TrimStart('\\').Replace(@"\\", @"\") : filename.Replace(@"\\", @"\");
        }

        public void OpenFileFromFilename(string filename)
        {
            // Dispatch by extension is case-sensitive, so a name ending in ".EOS" falls to the
            // unrecognized-type message.
            string fullpath = CollapseDoubledBackslashes(filename);
            // Simulation files run directly rather than as scenes; NOT_DEFINE makes the
            // SimulationLoaded handler do nothing for them.
            if (Path.GetExtension(fullpath) == ".eoz" || Path.GetExtension(fullpath) == ".edz")
            {
                ClosePlanLoadingWindow();
                StartSimulation(fullpath);
                CurrentRunningMode = RunningMode.NOT_DEFINE;
                DocumentReferenceGenerator.AddDocumentReference(RecentDocuments, Path.GetFileNameWithoutExtension(fullpath), "EON Simulation", fullpath, DocumentReferenceGenerator.DocumentType.SINGLE_FILE);
            }
            else if (Path.GetExtension(fullpath) == ".eos")
            {
                ShowPlanLoadingWindow();
                StartOpeningScene(fullpath);
            }
            else if (Path.GetExtension(fullpath) == ".eop")
            {
                #region Send to EonX control
                // A prototype is opened by running the prototype viewer simulation and sending it
                // the file name once it has started.
                ClosePlanLoadingWindow();
                EOPFilename = fullpath;
                if (_IsEonXRunning)
                {
                    eonXControl.Stop2(1);
                    _IsEonXRunning = false;
                }
                eonXControl.SimulationFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Resources\EonPrototypeViewer.edz");
                eonXControl.PrototypebaseURL = Path.Combine(AlvavelExperience.Control.ContentRepository.Configurations.PrototypesPath);
                // The handler is attached before Start2 so the start-complete event is not missed;
                // it detaches itself when it runs.
                eonXControl.OnStartComplete += eonXControl_OnStartComplete;
                eonXControl.Start2(0);
                _IsEonXRunning = true; 
                CurrentRunningMode = RunningMode.NOT_DEFINE;
                #endregion
            }
            else
                MessageBox.Show("File type not recognized!", "Error", MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        private void OpenEnvironmentCommandExecute(object obj)
        {
            // Nothing is offered until InitializeEonX has created the controller.
            if (_EonController == null)
                return;
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.FileName = "";
            dlg.DefaultExt = ".eos"; // Default file extension
            dlg.Filter = "All EON Formats|*.edz;*.eoz;*.eos;*.eop|EON Experience Scene (*.eos)|*.eos|EON Simulation Files (*.edz, *.eoz)|*.edz;*.eoz|EON Prototypes (*.eop)|*.eop"; // Filter files by extension
            // The relative folder is resolved against the working directory when the dialog opens.
            dlg.InitialDirectory = "Resources";
            dlg.Multiselect = false;

            // Show open file dialog box
            Nullable<bool> result = dlg.ShowDialog(_MainView);

            // Process open file dialog box results
            if (result == true)
            {
                OpenFileFromFilename(dlg.FileName);
            }
        }
         /// <summary>
         /// Runs once per prototype open: it detaches itself first, then sends the stored file name
         /// to the viewer, or shows an error when the file no longer exists.
         /// </summary>
         private void eonXControl_OnStartComplete(object sender, EventArgs e)
         {
             if (eonXControl != null)
                eonXControl.OnStartComplete -= eonXControl_OnStartComplete;
            if (File.Exists(EOPFilename))
            {
                object objectValue = EOPFilename;
                // SendEvent takes its value by reference as an object, hence the boxed local.
                eonXControl.SendEvent("PrototypeName", ref objectValue);
            }
            else
            {
                MessageBox.Show("Unable to locate " + EOPFilename, "File access denied", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Scene path waiting for a host simulation to finish loading; StartOpeningScene and
        /// SwitchStereoMode set it and DelayedOpenEnvironment reads it.
        /// </summary>
        protected string _cachedSceneFilePath;

        /// <summary>
        /// Attached to SimulationLoaded by StartOpeningScene and SwitchStereoMode. It detaches
        /// itself before opening, so a later SimulationLoaded does not reopen the scene, and it
        /// shows the loading window because the stereo switch path does not show one before
        /// restarting.
        /// </summary>
        private void DelayedOpenEnvironment()
        {
            log.Debug("Openning scene");
            ShowPlanLoadingWindow();
            _EonController.SimulationLoaded -= DelayedOpenEnvironment;
            OpenEnvironment(_cachedSceneFilePath);
        }

        protected override bool _EonController_GateTravelRequest(string json)
        {

            // The base class decides whether the request is handled; only then is the destination
            // downloaded and opened, and true is returned.
            if (base._EonController_GateTravelRequest(json))
            {
                JObject data = JObject.Parse(json);
                // destinationId arrives as a string and is converted, for example
                // {"destinationId":"42"} gives 42.
                int contentID = Convert.ToInt32((string)data["destinationId"]);
                log.Debug(string.Format("[Loading scene {0}] - receive load scene request", contentID));
                ShowPlanLoadingWindow();
                BackgroundWorker bw = new BackgroundWorker();
                bw.DoWork += delegate(object sender, DoWorkEventArgs e)
                {
                    // The content id is passed as the worker argument and unboxed here.
                    int _contentID = (int)e.Argument;
                    string _SceneFilename = string.Empty;
                    log.Debug(string.Format("[Loading scene {0}] - Access Exp Server for scene URL", contentID));
                    EonContent content = EEPortalServices.GetContent(_contentID, FileFormat.EOS);
                    log.Debug(string.Format("[Loading scene {0}] - Download scene file into local computer", contentID));

                    // Only content of the EONCOLISEUM type is downloaded; otherwise the result
                    // stays an empty string, which OpenEnvironment rejects because it does not end
                    // in .eos.
                    if (content != null && content.ColiseumType == ColiseumType.EONCOLISEUM)
                    {
                        LorveVio.SharedComponent.Utilities.SceneUtils.DownloadScene(content, out _SceneFilename);
                    }

                    e.Result = _SceneFilename;
                };
                bw.RunWorkerCompleted += delegate(object sender, RunWorkerCompletedEventArgs e)
                {
                    if (e.Error != null)
                    {
                        log.Error("Fail to download scene from EEP", e.Error);

                        MessageBox.Show("Unable to load into 3D Scene", "Download Fail", MessageBoxButton.OK, MessageBoxImage.Warning);
                        ClosePlanLoadingWindow();
                        // After a failed download the player reopens the scene popped from
                        // _SceneTravelHistory, returning to a scene in the travel history.
                        LoadSceneRequest(_SceneTravelHistory.Pop());
                        return;
                    }
                    string filepath = e.Result as string;
                    // An empty path is not null, so it still reaches OpenEnvironment and the
                    // download counter below.
                    if (filepath != null)
                    {
                        log.Debug(string.Format("[Loading scene {0}] - Opening scene file", contentID));
                        OpenEnvironment(filepath);
                        EEPortalServices.IncreaseContentDownloadCount(-1, contentID);
                    }
                };
                StatusMessage = "Downloading from Eon Experience Portal ...";
                bw.RunWorkerAsync(contentID);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Opens a scene taken from the travel history, showing the loading window first.
        /// </summary>
        private void LoadSceneRequest(ExpScene scene)
        {
            ShowPlanLoadingWindow();
            OpenEnvironment(scene.ScenePath);
        }

        /// <summary>
        /// Last path accepted by OpenEnvironment, so always a .eos path; SwitchStereoMode reloads
        /// it after a host restart. It is null until a scene has been opened.
        /// </summary>
        private string _recentOpeningScene = null;
       
        /// <summary>
        /// Rejects anything not ending in .eos with a message and closes the loading window.
        /// Otherwise it records the path and loads the plan on a worker thread; on completion it
        /// adds the scene to the recent documents and sets the window title from the scene
        /// metadata. The loading window closes later, in _EonController_PlanLoaded, or here on
        /// error.
        /// </summary>
        private void OpenEnvironment(string vFilename)
        {
            log.Debug("Trying to open file " + vFilename);
            if (!vFilename.EndsWith(".eos"))
            {
                log.Error("File extension is not .eos");
                MessageBox.Show("File is not a valid EON Experience scene file!", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                ClosePlanLoadingWindow();
                return;
            }

            _recentOpeningScene = vFilename;

            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += delegate(object sender, DoWorkEventArgs e)
            {
                // Clearing the application marks that the running simulation is no longer an
                // installed application, so SimulationLoaded sends no license data.
                _currentapplication = null; 
                log.Debug("Open existing plan file " + vFilename);

                StatusMessage = "Loading 3D Scene..";                    

                // The loading window is passed to OpenPlan along with the file name.
                _EonController.OpenPlan(vFilename, planloadwindow);
            };
            // RunWorkerCompleted is raised through the synchronization context captured at
            // RunWorkerAsync, so these steps run on the UI thread when the load was started there.
            bw.RunWorkerCompleted += delegate(object sender, RunWorkerCompletedEventArgs e)
            {
                if (e.Error != null)
                {
                    MessageBox.Show("File is not a valid EON Experience scene file!", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    ClosePlanLoadingWindow();
                    log.Error("Exception when opennning scene", e.Error);
                    return;
                }
                    
                DocumentReferenceGenerator.AddDocumentReference(RecentDocuments, _EonController.EOSInformation.SceneMetadata.Name, _EonController.EOSInformation.SceneMetadata.Description, vFilename, DocumentReferenceGenerator.DocumentType.SCENE);
                WindowTitle = _EonController.EOSInformation.SceneMetadata.Name + " - " + _MainTitle;
                planloadwindow.UpdateStatus("Loading resources...");
                
            };
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Set by the first close so a second close request returns at once instead of stopping an
        /// already released control.
        /// </summary>
        bool _isCloseTrigger = false;
        private void CloseApplicationCommandExecute(object obj)
        {
            if (_isCloseTrigger)
                return;
            _isCloseTrigger = true;
            // The control is stopped and shut down before the application exits.
            eonXControl.Stop2(0);
            eonXControl.Shutdown(0);
            eonXControl = null;
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Each navigation command sets the controller's view mode and then mirrors it in
        /// CurrentNavMode.
        /// </summary>
        private void ThreeDWalkCommandExecute(object obj)
        {
            if (_EonController == null)
                return;
            _EonController.SetViewMode(EonExperienceController.ViewMode.VIEW_MODE_WALK);
            CurrentNavMode = NavMode.WALK;
        }

        private void ThreeDOrbitCommandExecute(object obj)
        {
            if (_EonController == null)
                return;
            log.Debug("Set view mode to 3D Orbit View Mode");
            _EonController.SetViewMode(EonExperienceController.ViewMode.VIEW_MODE_3D);
            CurrentNavMode = NavMode.ORBIT;
        }

        private void TwoDModeCommandExecute(object obj)
        {
            if (_EonController == null)
                return;
            log.Debug("Set view mode to 2D View Mode");
            _EonController.SetViewMode(EonExperienceController.ViewMode.VIEW_MODE_2D);
            CurrentNavMode = NavMode.TWOD;
        }

        /// <summary>
        /// Does nothing until the controller exists; _EonController_PlanLoaded also calls it
        /// directly for above-below stereo.
        /// </summary>
        private void FullScreenCommandExecute(object obj)
        {
            if (_EonController != null)
                _EonController.SetFullSize(1);
        }

        private void HomeCommandExecute(object obj)
        {
            if (_EonController != null)
                _EonController.GotoStartupPos();
        }

        /// <summary>
        /// Numbers suggested screen-grab names; it increases each time the dialog opens, even when
        /// cancelled, giving "Creator Screen Grab1", then "Creator Screen Grab2".
        /// </summary>
        int _ScreenGrabNo = 1;
        private void ScreenCaptureCommandExecute(object obj)
        {
            if (_EonController == null)
                return;
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.FileName = "Creator Screen Grab" + _ScreenGrabNo++;
            dlg.DefaultExt = ".png"; // Default file extension
            dlg.Filter = "Images (*.png)|*.png"; // Filter files by extension
            dlg.InitialDirectory = "Images";

            // Show save file dialog box
            Nullable<bool> result = dlg.ShowDialog(_MainView);

            // Process save file dialog box results
            if (result == true)
            {
                // Save Document
                string fullpath = CollapseDoubledBackslashes(dlg.FileName);
                log.Debug("Save screen grab to " + fullpath);
                // The grab is taken only for names ending in .png; any other name is dropped
                // without a message.
                if (fullpath.EndsWith(@".png"))
                    _EonController.TakeScreenGrab(fullpath);
            }
        }

        #endregion

        /// <summary>
        /// Stores the window used as owner for the dialogs; it must be called before any command
        /// that opens one.
        /// </summary>
        internal void PassingView(BelreRelWindow EONCreatorWindow)
        {
            _MainView = EONCreatorWindow;
        }

        /// <summary>
        /// Does nothing when startup checks are off. Otherwise the check is queued on the
        /// dispatcher, so it runs after the work in progress, and true marks it as an automatic
        /// check, unlike the manual command which passes false.
        /// </summary>
        public void StartAutoUpdateCheck()
        {
            if (!BelreRel.Properties.Settings.Default.CheckForUpdateStartUp)
                return;
            Application.Current.Dispatcher.BeginInvoke(new Action<Boolean>(autoupdate.ShowCheckForUpdates), true);
        }


        /// <summary>
        /// Looks up the license for the application id: Trial sends the trial command, LimitedTime
        /// and Full send the standard command, and any other type sends nothing.
        /// </summary>
        private void SendLicenseInformation(BelreRel.Model.EonApplication app)
        {
            LicenseInfor licinfo = ApplicationRepositoryFactory.GetApplicationManager().GetLicenseInfo(app.ApplicationID); 
            switch (licinfo.LicenseType)
            {
                case LicenseType.Trial:
                    _EonController.SendTrialModeCommand(app.ApplicationID);
                    break;
                case LicenseType.LimitedTime:
                case LicenseType.Full:
                    _EonController.SendStandardModeCommand(app.ApplicationID);
                    break;                
                default:
                    break;
            }
        }

        public void OpenSceneCustomURL()
        {
            // Element 0 is the program path, so a second element means an argument was given.
            string[] commandline_args = Environment.GetCommandLineArgs();
            if (commandline_args.GetLength(0) > 1)
            {
                ShowPlanLoadingWindow();
                string customprotocolarg = commandline_args[1];
                // Only the custom protocol form is handled; any other argument is logged and
                // ignored.
                LoadProtocol customprotocol = Globals.CheckArgument(customprotocolarg);
                if (customprotocol == LoadProtocol.CUSTOM_PROTOCOL)
                {
                    int sceneid = Globals.extractidfromcustomprotocol(customprotocolarg);
                    // An id of -1 means no scene id could be read from the argument.
                    if (sceneid == -1)
                    {
                        MessageBox.Show("Error loading scene using custom protocol", "Load Scene", MessageBoxButton.OK, MessageBoxImage.Error);
                        ClosePlanLoadingWindow();
                        return;
                    }
                    retrievehttpurlfromsceneid(sceneid);
                }
                else
                {
                    log.Debug("Unknown parameter passed to creator, ignore command line " + customprotocolarg);
                }
            }
        }

        /// <summary>
        /// Setting the field to null matters because a closed window cannot be shown again, so
        /// ShowPlanLoadingWindow must build a new one.
        /// </summary>
        private void ClosePlanLoadingWindow()
        {
            if (planloadwindow != null)
            {
                planloadwindow.Close();
                planloadwindow = null;
            }
        }

        /// <summary>
        /// For a scene host it sends the primary screen size, keeps exactly one display-change
        /// subscription by removing before adding, sends whether the embedded browser is at least
        /// version 9, and locks the plan into player mode. Example: major version 11 sends
        /// "IsQwikiEnabled=True". For an installed application it sends license information
        /// instead; in NOT_DEFINE mode nothing happens.
        /// </summary>
        private void _EonController_SimulationLoaded()
        {
            if (_CurrentRunningMode == RunningMode.SCENE)
            {
                _EonController.SendPrimaryScreenSize(SystemParameters.PrimaryScreenWidth, SystemParameters.PrimaryScreenHeight);
                Microsoft.Win32.SystemEvents.DisplaySettingsChanged -= SystemEvents_DisplaySettingsChanged;
                Microsoft.Win32.SystemEvents.DisplaySettingsChanged += SystemEvents_DisplaySettingsChanged;
                _EonController.SendEventToEon("IsQwikiEnabled=" + (base.InternetExplorerVersion.Major >= 9).ToString());
                _EonController.LockPlan();
                _EonController.BelreRelMode();
            }
            else if ((_CurrentRunningMode == RunningMode.APPLICATION) && (_currentapplication != null))
            {
                SendLicenseInformation(_currentapplication);
            }
        }

        /// <summary>
        /// Downloads the scene with the given portal id on a worker thread and then opens it with
        /// StartOpeningScene; failures show a message and close the loading window.
        /// </summary>
        private void retrievehttpurlfromsceneid(int sceneid)
        {
            log.Debug("Open scene with scene id = " + sceneid);
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += delegate(object sender, DoWorkEventArgs e)
            {
                int _sceneid = (int)e.Argument;
                string _SceneFilename = string.Empty;
                EonContent content = EEPortalServices.GetContent(_sceneid, Eon.Services.ExperienceServices.CreatorServices.FileFormat.EOS);
                // Content that is missing or not of type EONCOLISEUM leaves the file name empty.
                if (content != null && content.ColiseumType == ColiseumType.EONCOLISEUM)
                {
                    LorveVio.SharedComponent.Utilities.SceneUtils.DownloadScene(content, out _SceneFilename);
                }
                e.Result = _SceneFilename;
            };
            bw.RunWorkerCompleted += delegate(object sender, RunWorkerCompletedEventArgs e)
            {
                if (e.Error != null)
                {
                    log.Error("Fail to download scene from EEP", e.Error);
                    MessageBox.Show("Unable to load into 3D Scene", "Download Fail", MessageBoxButton.OK, MessageBoxImage.Warning);
                    ClosePlanLoadingWindow();
                    return;
                }
                string filepath = e.Result as string;
                // The download count is increased before the scene opens. If the download produced
                // an empty path, StartOpeningScene still runs and the scene open then fails with
                // an error message.
                EEPortalServices.IncreaseContentDownloadCount(Eon.Services.ExperienceServices.Configurations.DefaultUserid, sceneid);
                StartOpeningScene(filepath);
            };
            StatusMessage = "Downloading from Eon Experience Portal ...";
            bw.RunWorkerAsync(sceneid);
        }

        /// <summary>
        /// When a scene host already runs, the scene opens at once. Otherwise the path is cached,
        /// DelayedOpenEnvironment is attached, the mode becomes SCENE and the mono host is started;
        /// the mode is set before the start so the SimulationLoaded handler treats the new
        /// simulation as a scene host.
        /// </summary>
        private void StartOpeningScene(string vFilename)
        {
            if (_CurrentRunningMode == RunningMode.SCENE)
            {
                OpenEnvironment(vFilename);
            }
            else
            {
                _EonController.SimulationLoaded += DelayedOpenEnvironment;
                _cachedSceneFilePath = vFilename;
                CurrentRunningMode = RunningMode.SCENE;
                StartSimulation(CREATORSIMPATH);
            }
        }
        
        /// <summary>
        /// Keeps the simulation informed of the primary screen size after display changes; it is
        /// subscribed only while a scene host is loaded.
        /// </summary>
        void SystemEvents_DisplaySettingsChanged(object sender, EventArgs args)
        {
            _EonController.SendPrimaryScreenSize(System.Windows.SystemParameters.PrimaryScreenWidth, System.Windows.SystemParameters.PrimaryScreenHeight);
        }

        /// <summary>
        /// Opens a recent-document entry from its local path. Simulation files run directly and
        /// close the loading window just shown; anything else goes to StartOpeningScene, where a
        /// non-.eos path is rejected by OpenEnvironment.
        /// </summary>
        public void FileOpenCommand_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Parameter != null && e.Parameter is ActiproSoftware.Windows.DocumentManagement.IDocumentReference)
            {
                string filepath = ((ActiproSoftware.Windows.DocumentManagement.IDocumentReference)e.Parameter).Location.LocalPath;
                ShowPlanLoadingWindow();
                if (Path.GetExtension(filepath) == ".eoz" || Path.GetExtension(filepath) == ".edz")
                {
                    ClosePlanLoadingWindow();
                    CurrentRunningMode = RunningMode.NOT_DEFINE;
                    StartSimulation(filepath);
                }
                else
                {
                    StartOpeningScene(filepath);
                }
            }
        }

        #region ShowHelpCommand executed
        /// <summary>
        /// Opens the support page in the default browser through Process.Start.
        /// </summary>
        private void ShowHelpCommandExecute(object obj)
        {
            Process.Start("http://www.vendor-portal.example/support/experience-faq.aspx");
        }
        #endregion

        #region Open Experience Journal
        private void ShowExperienceJournalCommandExecute(object obj)
        {
            // The base class returns null when no journal window was shown.
            ExpTravelJournal journalwindow = base.ShowExperienceJournal();
            if (journalwindow != null)
            {
                ExpTravelJournalViewModel journalmodel = journalwindow.DataContext as ExpTravelJournalViewModel;
                if (journalmodel != null)
                    journalwindow.Closed += delegate(object sender, EventArgs e)
                    {
                        // Closing the journal without choosing a scene changes nothing. With a
                        // choice, the history is cut back to that scene, the scene is loaded, the
                        // gate travel is confirmed to the simulation, and the journal command is
                        // enabled only while history remains.
                        if (journalmodel.SelectedScene != null)
                        {
                            LoadSceneRequest(_SceneTravelHistory.PopTo(journalmodel.SelectedScene.ID));
                            _EonController.SendEventToEon("GateTravelResponse=" + true.ToString());
                            base.ExpJournalEnabled = _SceneTravelHistory.Count > 0;
                        }
                    };
            }
        }
        #endregion

        /// <summary>
        /// Returns true at once for an authenticated profile; otherwise it shows the login dialog
        /// modally and answers from the profile's state afterwards, not from the dialog's result.
        /// </summary>
        private bool ForceLogin()
        {
            log.Debug("Forcelogin value of isauthenticated is " + ExperiencePlayerUserProfile.Instance.IsAuthenticated);
            if (ExperiencePlayerUserProfile.Instance.IsAuthenticated)
            {
                return true;   
            }

            LoginDialog logindialog = new LoginDialog();
            logindialog.Owner = base._MainView;
            logindialog.ShowDialog();

            if (!ExperiencePlayerUserProfile.Instance.IsAuthenticated)
            {
                return false;                
            }
            return true;            
        }
        
        //download application
        public void DownloadandInstallEonApplication(int applicationid, bool ShutdownPlayerIfNotAuthenticated)
        {
            // The application list is selected first so the user sees the outcome; an already
            // installed id only shows a notice and needs no login.
            ApplicationSelected = true;
            //check if installed
            if (LocalApplicationList.IsEonAppInstalled(applicationid))
            {
                MessageBox.Show(_MainView, "Eon application already installed!", "Application Found", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            if (!ForceLogin())
            {
                // Without a login nothing is downloaded. Only callers that pass true also end the
                // player. The web store passes false.
                if (ShutdownPlayerIfNotAuthenticated)
                {
                    Application.Current.Shutdown();
                }
                return;
            }

            // The download runs under the logged-in user's id; false from the collection shows a
            // retry message.
            if (!LocalApplicationList.DownloadandInstallEonApplication(ExperiencePlayerUserProfile.Instance.UserID, applicationid))
                MessageBox.Show("Unable to download the EON Application, please try again later!", "EON Application download error", MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        private void ActivateLicenseCommandExecute(object obj)
        {
            // The application is read before the login check, and the activation dialog receives
            // it even when the cast gave null.
            EonApplication selectedapplication = obj as EonApplication;
            if (!ForceLogin())
                return;
            ActivateLicense activationwindow = new ActivateLicense(selectedapplication);
            activationwindow.Owner = _MainView;
            activationwindow.ShowDialog();
           
            // When the activated application is the one running, the workspace is shown again and
            // the license is resent so the running simulation leaves trial mode.
            if (activationwindow.LicenseActivated)
            {
                MessageBox.Show("License key was successfully activated!", "Activation successful", MessageBoxButton.OK, MessageBoxImage.Information);
                if (selectedapplication == _currentapplication)
                {
                    WorkspaceSelected = true;
                    SendLicenseInformation(selectedapplication);
                }
            }
        }

        private void ViewAppInfoCommandExecute(object obj)
        {
            // Shows a modal information window for the application passed as the command
            // parameter.
            EonApplication selectedapp = obj as EonApplication;
            EonApplicationInfo infowindow = new EonApplicationInfo(selectedapp);
            infowindow.Owner = _MainView;
            infowindow.ShowDialog();
        }

        private void DeleteAppCommandExecute(object obj)
        {
            EonApplication selectedapp = obj as EonApplication;
            // The application is removed only after the user confirms with OK.
            if (MessageBox.Show("Are you sure you want to delete the EON Application?", "Delete EON Application", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
                LocalApplicationList.RemoveEonApplication(selectedapp);
        }

        private void ShowAppHelpCommandExecute(object obj)
        {
            EonApplication selectedapp = obj as EonApplication;
            // An empty help address opens nothing; any other value is handed to Process.Start.
            if (!selectedapp.ApplicationHelpUrl.Equals(string.Empty))
            {
                Process.Start(selectedapp.ApplicationHelpUrl);
            }
        }

        private void UpdateAppCommandExecute(object obj)
        {
            // The upgrade is started on the application object itself.
            EonApplication selectedapp = obj as EonApplication;
            selectedapp.StartAppUpgrade();
        }

        private void RunAppCommandExecute(object obj)
        {
            EonApplication selectedapp = obj as EonApplication;
            // An application without a valid license is never started and a purchase message is
            // shown.
            if (!selectedapp.HasValidLicense())
            {
                Globals.showCustomMessage(_MainView, "You don't have the license to run the EON Application, it may have expired.  http://www.vendor-portal.example/store.aspx", "Buy Now!", null);
                return;
            }
            // A different application is started only when its normal simulation file exists;
            // choosing the running application just returns to the workspace. The mode is set to
            // APPLICATION before the start so the SimulationLoaded handler sends its license, and
            // the stereo flag is cleared because the normal file is the mono one.
            if ((_currentapplication != selectedapp) && File.Exists(selectedapp.NormalSimulationFile))
            {
                IsStereoSimulation = false;
                CurrentRunningMode = RunningMode.APPLICATION;
                _currentapplication = selectedapp;
                StartSimulation(selectedapp.NormalSimulationFile);
            }
            WorkspaceSelected = true;
        }

        private void ZoomExtentsCommandExecute(object obj)
        {
            if (_EonController != null)
                _EonController.ZoomExtents();
        }

        /// <summary>
        /// Called once the controller reports the plan loaded. It switches the simulation into
        /// locked player mode, resets the status, closes the loading window, and goes full screen
        /// when above-below stereo is the current rendering mode.
        /// </summary>
        private void _EonController_PlanLoaded()
        {
            if (_EonController == null)
                return;

            #region Enter Player mode when the Plan is Loaded.
            _EonController.LockPlan();
            _EonController.BelreRelMode();

            log.Debug("[Loading scene] - Finish initializing resources");
            StatusMessage = "Ready";
            ClosePlanLoadingWindow(); 
            #endregion

            if (_CurrentRenderingMode == StereoMode.ABOVE_BELOW)
                FullScreenCommandExecute(null);
        }




        private void SwapEyeCommandExecute(object obj)
        {
            // Requests the opposite of the base class eye-swap state; the controller's
            // StereoSwapEyesChanged event is routed to the base class handler.
            _EonController.SwapEye(!(base.IsEyeSwapped));
        }

        private void OpenStereoOptimizerCommandExecute(object obj)
        {
            // Requests the opposite of the optimizer state tracked in the base class.
            _EonController.OpenStereoOptimizer(!base.IsStereoOptimizerDisplayed);
        }
        private void OpenFarClipConfigurationCommandExecute(object obj)
        {
            // The local flag is flipped first and the new value is passed on, so each call toggles
            // the panel.
            IsClippingChangerDisplayed = !IsClippingChangerDisplayed;
            _EonController.OpenFarClipConfiguration(IsClippingChangerDisplayed);
        }
        private void SetZeroParallaxToSelectedObjCommandExecute(object obj)
        {
            // The warning appears only while the optimizer is still enabled; after the first
            // confirmation later calls skip the prompt and set zero parallax directly.
            if (!IsStereoOptimizerEnabled || MessageBoxResult.Yes == System.Windows.MessageBox.Show("You will not be able to set parallax distance manually until BelreRel is restarted after this operation.\n\nDo you want to continue?", "Disable Stereo Optimizer", MessageBoxButton.YesNo, MessageBoxImage.Warning))
            {
                IsStereoOptimizerEnabled = false;
                _EonController.SetZeroParallax();
            }
        }
        private void StereoOnOffCommandExecute(object obj)
        {
            _EonController.SetStereoOnOff();
        }

        private bool EonAppStereoRunnable(BelreRel.Model.EonApplication app)
        {
            // Null-safe: with no running application the answer is false.
            return app != null && app.StereoEnabled();
        }

        /// <summary>
        /// On false it shows a purchase message and clears the stereo flag so the bound toggle
        /// returns to off.
        /// </summary>
        public bool CanRunEonAppinStereo()
        {
            if (!EonAppStereoRunnable(_currentapplication))
            {
                Globals.showCustomMessage(_MainView, "Stereoscopic 3D license missing. Please activate your license first. Or, please purchase stereoscopic 3D license for this application from  http://www.vendor-portal.example/store.aspx", "Buy Now!", null);
                IsStereoSimulation = false;
                return false;
            }
            return true;
        }

        public void SwitchStereoMode(StereoMode mode)
        {
            // For a scene host, any stereo mode needs a login and a stereo-enabled profile; a
            // failure returns early, leaving the rendering mode unchanged.
            if (_CurrentRunningMode == RunningMode.SCENE)
            {
                if (mode != StereoMode.MONO)
                {
                    if (!ForceLogin())
                    {
                        MessageBox.Show("You are required to login to view the scene in Stereoscopic mode!", "Authentication required", MessageBoxButton.OK, MessageBoxImage.Information);
                        IsStereoSimulation = false;
                        return;
                    }

                    if (!ExperiencePlayerUserProfile.Instance.StereoEnabled())
                    {
                        Globals.showCustomMessage(_MainView, "To be able to view the scene in Stereoscopic 3D, you need an EON Creator PRO license.  http://www.vendor-portal.example/store.aspx", "Buy Now!", null);
                        IsStereoSimulation = false;
                        return;
                    }

                    string stereosimpath;
                    // Each stereo mode has its own host simulation; an unlisted mode falls back to
                    // the quad-buffer host.
                    switch (mode)
                    {
                        case StereoMode.QUADBuffer:
                            stereosimpath = CREATORSTEREOSIMPATH;
                            break;
                        case StereoMode.INTERLEAVED:
                            stereosimpath = CREATORINTERLEAVEDSIMPATH;
                            break;
                        case StereoMode.ABOVE_BELOW:
                            stereosimpath = CREATORABOVEBELOWSIMPATH;
                            break;
                        default:
                            stereosimpath = CREATORSTEREOSIMPATH;
                            break;
                    }

                    // StartSimulation returns false when this simulation file is already running.
                    // In that case nothing is restarted and SimulationLoaded will not fire, so
                    // DelayedOpenEnvironment is attached only after a real restart.
                    // IsStereoSimulation is left as it was.
                    if (StartSimulation(stereosimpath))
                    {
                        // Once the restarted simulation reports loaded, DelayedOpenEnvironment
                        // reopens the last scene inside it. It detaches itself after running, so
                        // each restart reloads the scene only once.
                        _EonController.SimulationLoaded += DelayedOpenEnvironment;
                        // _recentOpeningScene is set by OpenEnvironment, so the scene reloaded
                        // here is the one most recently passed there.
                        _cachedSceneFilePath = _recentOpeningScene;
                        IsStereoSimulation = true;
                    }
                }
                else if(mode == StereoMode.MONO)
                {
                    if (StartSimulation(CREATORSIMPATH))
                    {
                        _EonController.SimulationLoaded += DelayedOpenEnvironment;
                        _cachedSceneFilePath = _recentOpeningScene;
                        IsStereoSimulation = false;
                    }
                }
            }
            else if (_CurrentRunningMode == RunningMode.APPLICATION)
            {
                // An installed application switches to its own simulation file for the mode; the
                // result of StartSimulation is not checked, so the stereo flag follows the
                // requested mode even when the file was already running.
                switch (mode)
                {
                    case StereoMode.MONO:
                        StartSimulation(_currentapplication.NormalSimulationFile);
                        IsStereoSimulation = false;
                        break;
                    case StereoMode.QUADBuffer:
                        StartSimulation(_currentapplication.QuadbufferStereoSimulationFilePath);
                        IsStereoSimulation = true;
                        break;
                    case StereoMode.INTERLEAVED:
                        StartSimulation(_currentapplication.InterleavedStereoSimulationFilePath);
                        IsStereoSimulation = true;
                        break;
                    case StereoMode.ABOVE_BELOW:
                        StartSimulation(_currentapplication.AboveBelowStereoSimulationFilePath);
                        IsStereoSimulation = true;
                        break;
                    default:
                        StartSimulation(_currentapplication.NormalSimulationFile);
                        IsStereoSimulation = false;
                        break;
                }
            }
            // Recorded for every branch that does not return early, including NOT_DEFINE mode
            // where nothing is restarted; _EonController_PlanLoaded reads it.
            base.CurrentRenderingMode = mode;
        }

        #region other tools license and about us
        private void ShowLicenseToolCommandExecute(object obj)
        {
            // Starts the separate license tool through Globals.
            Globals.ExecuteLicenseTool();
        }

        private void ShowAboutUsCommandExecute(object obj)
        {
            // The about box shares the updater and is shown modelessly; when it closes, a finished
            // download offers the installer, a requested download opens the download window, and
            // otherwise nothing happens.
            AboutBox aboutbox = new AboutBox(autoupdate);
            aboutbox.Owner = _MainView;
            aboutbox.DialogClose += new AboutBox.DialogCloseHandler(delegate(AboutBox aboutboxwindow) 
            { 
            if (aboutboxwindow.LaunchInstaller)
                    autoupdate.ShowDownloadCompleteNotification();
                else if (aboutboxwindow.ActivateDownload)
                    autoupdate.ShowDownloadUpdate();
            });
            aboutbox.Show();
        }
        #endregion

        public void LoadViewpointCommandExecute(object obj)
        {
            // With no selected item the index is -1, and that value is passed to the controller
            // unchanged.
            _EonController.LoadCameraView(ViewMakerUserData.IndexOf(SelectedViewpoint));
        }

        private void _EonController_ViewMakerUserDataCollectionUpdated(string jsArray)
        {
            // Each run replaces the whole collection. The loop walks sibling tokens from the first
            // element and stops at the first token that is not a JSON object.
            JArray jsobj = JArray.Parse(jsArray);
            if (jsobj != null)
            {
                ViewMakerUserData.Clear();
                for (JObject content = jsobj.First as JObject; content != null; content = content.Next as JObject)
                {
                    Viewpoint viewpoint = new Viewpoint();
                    viewpoint.FromJson(content);
                    // Only entries whose IsAvailable is false are added, each given the controller
                    // so it can act on its own.
                    if (!viewpoint.IsAvailable)
                    {
                        viewpoint.EonController = _EonController;
                        ViewMakerUserData.Add(viewpoint);
                    }
                }
            }
        }

        //check update 
        private void CheckForProductUpdateCommandExecute(object obj)
        {
            // A manual check brings an open update window to the front instead of starting a
            // second check; otherwise it starts one with false, marking it as manual.
            if (autoupdate.ActiveUpdateWindow != null)
            {
                autoupdate.ActiveUpdateWindow.Activate();
            }
            else
            {
                autoupdate.ShowCheckForUpdates(false);
            }
        }


        /// <summary>
        /// The player tab's hidden browser starts on a blank page, so the browser engine is loaded
        /// before the first web page the player shows.
        /// </summary>
        public void InitializeHiddenBrowser(WebBrowser web)
        {
            web.Navigate("about:blank");
        }

        /// <summary>
        /// Must run before the store is used. An expired session logs in again with the stored
        /// profile credentials, and a download request from a page installs the application,
        /// passing false so a failed login does not shut the player down.
        /// </summary>
        public void InitializeEXPWebBrowser(WebBrowser web)
        {
            _webcontrol = new EEPlayerWebController(web);
            _webcontrol.SessionExpired += new EEPlayerWebController.SessionExpiredHandler(delegate 
            { 
                log.Info("Session Expired. Auto logging in");
                _webcontrol.NavigateHomePage(ExperiencePlayerUserProfile.Instance.Username, ExperiencePlayerUserProfile.Instance.Password);
            });
            _webcontrol.DownloadApplicationRequested += new EEPlayerWebController.DownloadApplicationRequestedHandler(delegate(int ApplicationId) 
            {
                log.Info("Download Application Request is received");
                DownloadandInstallEonApplication(ApplicationId, false);
            });
        }

        /// <summary>
        /// Asks for a login when needed and then answers from the profile's stereo entitlement.
        /// </summary>
        public bool CanRunEonSceneStereo()
        {
            if (!ForceLogin())
            {
                return false;
            }

            return ExperiencePlayerUserProfile.Instance.StereoEnabled();
        }

        /// <summary>
        /// Only an application or scene host is stopped, the controller released and the control
        /// reference dropped; in NOT_DEFINE mode the control keeps running. Afterwards
        /// InitializeEonX has to run again before controller commands work.
        /// </summary>
        public void StopCurrentEonX()
        {
            if (eonXControl != null)
            {
                if (_CurrentRunningMode == RunningMode.APPLICATION || _CurrentRunningMode == RunningMode.SCENE)
                {
                    eonXControl.Stop2(0);
                    ReleaseEonController();
                    eonXControl = null;
                    _IsEonXRunning = false;
                }
            }
        }
    }
}
