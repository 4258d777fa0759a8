/*
 * Hosts an AxControl2 rendering control in eonhostwindow and forwards most user actions to a
 * MainWindowViewModel that arrives through the DataContext. When the DataContext changes, the
 * window restores the recent-document list and the quick access toolbar from files in the
 * application data folder, and it writes both back when it closes. On load it creates the
 * rendering control, initializes the view model with it and the two browsers, and then picks one
 * startup action: download an app by id, open a scene by custom URL, or open a file named on the
 * command line. Each stereo switch checks the license for the current running mode, adjusts the
 * above-below setting and replaces the rendering control with a new one.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;
using ActiproSoftware.Windows;
using ActiproSoftware.Windows.Controls.Ribbon.Controls;
using LorveVio.SharedComponent.Utilities;
using LorveVio.SharedComponent.View;
using LorveVio.SharedComponent.ViewModel;
using BelreRel.ViewModel;
using System.Diagnostics;
using log4net;
using System.Reflection;
using AxEONXLib2;
using EonExperience.ProductUpdater.View;

using ActiproSoftware.Windows.Controls.Ribbon;
using EonExperience.ProductUpdater.ViewModel;
using ActiproSoftware.Windows.DocumentManagement;
using System.IO;
using System.Xml;
using Application = System.Windows.Application;
using Button = System.Windows.Controls.Button;

namespace BelreRel.View
{
    /// <summary>
    /// Interaction logic for mainwindow.xaml
    /// </summary>
    public partial class BelreRelWindow : RibbonWindow
    {
        /// <summary>
        /// Both file names are joined with App.GetCurrentApplicationData(); this one holds the
        /// serialized quick access toolbar items, and the next one holds the recent-document list.
        /// </summary>
        const string eepqat = "belrerelqat.xml";
        const string eeprecentdoc = "recentdocument_expplayer.xml";

         // Get a logger 

         private static readonly ILog log = LogManager.GetLogger
                                         (MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Set only by the DataContextChanged handler, and null if the DataContext is not a
        /// MainWindowViewModel; every handler below dereferences it, so the DataContext must be
        /// assigned before Loaded or any command fires.
        /// </summary>
        private MainWindowViewModel _MainWindowViewModel;

        /// <summary>
        /// Sets whether the player is launched to open scene from portal or eon subscriber or application launcher
        /// </summary>
        public bool portalopenscenemode=false;
        /// <summary>
        /// Set by EnableAboveBelowSetting, and DisableAboveBelowSetting calls the engine only while
        /// it is true.
        /// </summary>
        private bool _IsAboveBelowEnabled = false;
        //Contains the latest application id of content to be downloaded from eon subscriber
        public int eondownloadappid=-1;
        
        /// <summary>
        /// If InitializeComponent throws, the exception is logged and swallowed, and the
        /// DataContextChanged subscription on the next line is skipped.
        /// </summary>
        public BelreRelWindow()
        {
            try
            {
                InitializeComponent();
                DataContextChanged += EONExperienceWindow_DataContextChanged;
            }
            catch (Exception ex)
            {
                log.Error("ERROR",ex);
            }
        }

        /// <summary>
        /// Only the first dropped path is opened; any further paths in the drop are ignored.
        /// </summary>
        private void Ribbon_FileDropped(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] DroppedList = (string[])e.Data.GetData(DataFormats.FileDrop);

                _MainWindowViewModel.OpenFileFromFilename(DroppedList[0]);
            }
        }

        void EONExperienceWindow_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            _MainWindowViewModel = e.NewValue as MainWindowViewModel;

            // Loaded first so that the view model receives the restored entries on the next line.
            LoadRecentDocument();

            _MainWindowViewModel.RecentDocuments = recentDocManager;

            // Routes ApplicationCommands.Open to FileOpenCommand_Execute, which hands it straight
            // to the view model.
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Open, FileOpenCommand_Execute));

            _MainWindowViewModel.PassingView(this);
            // Load Quick Access Toolbar State
            LoadQuickAccessToolbar();
        }
        
        /// <summary>
        /// Loads the current state of the quick access tool bar.
        /// </summary>
        private void LoadQuickAccessToolbar()
        {
            // A missing file leaves the toolbar at its XAML defaults, and read or deserialize
            // errors are logged at debug level only.
            try
            {
                string fn = Path.Combine(App.GetCurrentApplicationData(), eepqat);
                if (File.Exists(fn))
                {
                    StreamReader file = new StreamReader(fn);
                    string itemData = file.ReadToEnd();
                    file.Close(); ribbon.DeserializeQuickAccessToolBarItems(itemData);
                }

            }
            catch (Exception ex)
            {
                log.Debug("Exception when loading quick access toolbar state", ex);

            }
        }

        /// <summary>
        /// Saves the quick access toolbar current state to a file.
        /// </summary>
        private void SaveQuickAccessToolbar()
        {
            try
            {
                // Any existing file is overwritten, and WriteLine adds a newline after the
                // serialized text.
                string itemData = ribbon.SerializeQuickAccessToolBarItems();
                string fileName = Path.Combine(App.GetCurrentApplicationData(), eepqat);

                StreamWriter writer = new StreamWriter(fileName);
                writer.WriteLine(itemData);
                writer.Close();
            }
            catch (Exception ex)
            {
                // Failures are only logged, so closing carries on.
                log.Debug("Exception occurred when saving qat layout", ex);
            }
        }
        private void LoadRecentDocument()
        {
            string recentDocumentPath = Path.Combine(App.GetCurrentApplicationData(), eeprecentdoc);
            
            if (File.Exists(recentDocumentPath))
            {
                XmlDocument document = new XmlDocument();
                // With no resolver, external references in the file are not fetched while it
                // loads.
                document.XmlResolver = null;
                try
                {
                    document.Load(recentDocumentPath);
                    recentDocManager.Deserialize(document.OuterXml);
                }
                catch (XmlException ex)
                {
                    // A damaged list is left out; the next save replaces it.
                    log.Debug("Exception occurred when loading the recent documents", ex);
                }
            }
        }

        /// <summary>
        /// The serialized text is parsed with LoadXml before saving; exceptions are not caught
        /// here, so they leave RibbonWindow_Closed before the toolbar is saved.
        /// </summary>
        private void SaveRecentDocument()
        {
            string recentDocumentPath = Path.Combine(App.GetCurrentApplicationData(), eeprecentdoc);

            XmlDocument document = new XmlDocument();
            string xmlContent = recentDocManager.Serialize();

            document.LoadXml(xmlContent);
            document.Save(recentDocumentPath);
        }
        
        private void RibbonWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // A new control is placed in the host before the view model initializes it;
            // SwitchToMode repeats the same steps when it replaces the control.
            AxControl2 eonXControl = new AxControl2();
            eonhostwindow.Child = eonXControl;
           
            _MainWindowViewModel.PassingView(this);
            _MainWindowViewModel.InitializeEonX(eonXControl);
            _MainWindowViewModel.InitializeHiddenBrowser(hiddenbrowser);
            _MainWindowViewModel.InitializeEXPWebBrowser(storebrowser);

            // The checks run in a fixed order: an id such as 42 downloads that app even when
            // portalopenscenemode is true, and only with an id of -1 and portal mode off is the
            // command line read.
            if (eondownloadappid != -1)
            {
                _MainWindowViewModel.DownloadandInstallEonApplication(eondownloadappid, true);
            }
            else
            {
                if (portalopenscenemode)
                {
                    _MainWindowViewModel.OpenSceneCustomURL();
                }
                else
                {
                    string[] args = System.Environment.GetCommandLineArgs();

                    // args[0] is the executable path, so args[1] is the first user argument, and
                    // an empty argument opens nothing.
                    if (args.Length > 1 && args[1] != "")
                    {
                        _MainWindowViewModel.OpenFileFromFilename(args[1]);
                    }
                }
            }
            
            // Runs after every startup branch.
            _MainWindowViewModel.StartAutoUpdateCheck();
        }

        /// <summary>
        /// SwitchToMode attaches this handler to each new control, and it is detached on its first
        /// call, so it runs once per control.
        /// </summary>
        void eonXControl_OnStereoStartComplete(object sender, EventArgs e)
        {
            
            AxControl2 eonX = sender as AxControl2;
            if (eonX != null)
            {
                eonX.OnStartComplete -= eonXControl_OnStereoStartComplete;
            }

            log.Debug("Refresh the UI to fix the Black screen problem");
            this.InvalidateVisual();
            // Switching to another state and back forces a re-layout; from Normal or Maximized the
            // window ends where it began, but from Minimized it takes the else branch and ends
            // Maximized.
            if (WindowState == WindowState.Normal)
            {
                WindowState = WindowState.Maximized;
                WindowState = WindowState.Normal;
            }
            else
            {
                WindowState = WindowState.Normal;
                WindowState = WindowState.Maximized;
            }
        }

        /// <summary>
        /// Handle the Open command event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void FileOpenCommand_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            _MainWindowViewModel.FileOpenCommand_Execute(sender, e);
        }

        private void RibbonWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            
        }

        /// <summary>
        /// The recent documents are saved first, then the toolbar, and the above-below setting is
        /// turned off last.
        /// </summary>
        private void RibbonWindow_Closed(object sender, EventArgs e)
        {
            SaveRecentDocument();
            SaveQuickAccessToolbar();
            DisableAboveBelowSetting();
        }

        private void LoadViewPoint(object sender, ObjectItemRoutedEventArgs e)
        {
           // The clicked gallery item becomes the selected viewpoint, which the command loads.
           _MainWindowViewModel.SelectedViewpoint = e.Item as LorveVio.SharedComponent.Model.Viewpoint;
           // The command gets a null argument and uses the SelectedViewpoint set just above, which
           // is null when the item is not a Viewpoint.
           _MainWindowViewModel.LoadViewpointCommandExecute(null);
        }

        /// <summary>
        /// This handler and the five like it set each button's command when the button loads, so
        /// the view model must already be assigned at that point.
        /// </summary>
        private void ApplicationHelpButton_Loaded(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            button.Command = _MainWindowViewModel.ShowAppHelpCommand;
        }

        private void ActivateLicenseButton_Loaded(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            button.Command = _MainWindowViewModel.ActivateLicenseCommand;
        }

        private void AppInfoButton_Loaded(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            button.Command = _MainWindowViewModel.ViewAppInfoCommand;
        }

        private void DeleteAppButton_Loaded(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            button.Command = _MainWindowViewModel.DeleteAppCommand;
        }

        private void RunAppButton_Loaded(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            button.Command = _MainWindowViewModel.RunAppCommand;
        }

        private void UpdateAppButton_Loaded(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            button.Command = _MainWindowViewModel.UpdateAppCommand;
        }


        /// <summary>
        /// GotFocus is a routed event, so focus moving to any element inside the tab also asks the
        /// view model to navigate the store page.
        /// </summary>
        private void TabItem_GotFocus(object sender, RoutedEventArgs e)
        {
            _MainWindowViewModel.NavigateStorePage();
        }

        private void RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Passes the link's absolute URI to Process.Start instead of navigating inside the
            // window.
            Process.Start(e.Uri.AbsoluteUri);
        }

        private void QuadbufferModeSimulationSwitch(object sender, ExecuteRoutedEventArgs e)
        {
            // The above-below setting is turned off before leaving for quad-buffer mode.
            if (LicenseChecked())
            {
                DisableAboveBelowSetting();
                SwitchToMode(StereoMode.QUADBuffer);
            }
        }

        private void EnableAboveBelowSetting()
        {
            EonEngineUtils.EnableQuadbufferSettings();
            _IsAboveBelowEnabled = true;
        }

        private void DisableAboveBelowSetting()
        {
            // Skips the engine call unless EnableAboveBelowSetting ran earlier.
            if (_IsAboveBelowEnabled == false)
            {
                return;
            }
            EonEngineUtils.DisableQuadbufferSettings();
        }

        private void SwitchToMode(StereoMode mode)
        {
            // Asking for the mode that is already active does nothing, so the current control is
            // not restarted.
            if (_MainWindowViewModel.CurrentRenderingMode == mode)
            {
                return;
            }
            // The running control is stopped before a fresh one takes its place in the host; the
            // start-complete handler is attached before the view model receives the new control.
            _MainWindowViewModel.StopCurrentEonX();
            AxControl2 eonXControl = new AxControl2();
            eonhostwindow.Child = eonXControl;
            eonXControl.OnStartComplete += eonXControl_OnStereoStartComplete;
            _MainWindowViewModel.InitializeEonX(eonXControl);
            _MainWindowViewModel.SwitchStereoMode(mode);
        }

        /// <summary>
        /// Only APPLICATION and SCENE modes are checked, and any other running mode passes without
        /// a check.
        /// </summary>
        private bool LicenseChecked()
        {
            if (_MainWindowViewModel.CurrentRunningMode == RunningMode.APPLICATION)
            {
                if (_MainWindowViewModel.CanRunEonAppinStereo() == false)
                {
                    return false;
                }
            }
            else if (_MainWindowViewModel.CurrentRunningMode == RunningMode.SCENE)
            {
                if (_MainWindowViewModel.CanRunEonSceneStereo() == false)
                {
                    return false;
                }
            }
            return true;
        }

        private void InterleaveModeSimulationSwitch(object sender, ExecuteRoutedEventArgs e)
        {
            if (LicenseChecked())
            {
                DisableAboveBelowSetting();
                SwitchToMode(StereoMode.INTERLEAVED);
            }
        }

        private void AboveBelowModeSimulationSwitch(object sender, ExecuteRoutedEventArgs e)
        {
            if (LicenseChecked())
            {
                // The setting is enabled before the switch, even when SwitchToMode returns early
                // because above-below is already active.
                EnableAboveBelowSetting();
                SwitchToMode(StereoMode.ABOVE_BELOW);
            }
        }

        private void NoStereoModeSimulationSwitch(object sender, ExecuteRoutedEventArgs e)
        {
            // Mono needs no license check, so this switch always goes through.
            DisableAboveBelowSetting();
            SwitchToMode(StereoMode.MONO);
        }

       
    }
}
