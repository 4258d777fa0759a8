using System;
using System.Windows;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using LorveVio.SharedComponent.Controller;
using LorveVio.SharedComponent.Model;
using LorveVio.SharedComponent.Model.Media;
using LorveVio.SharedComponent.View;

namespace LorveVio.SharedComponent.ViewModel
{
    /// <summary>
    /// Base of the player's main window view model: the engine controller and the main window, the
    /// stereo state the engine reports, the read-only media windows, and gate travel with its journal.
    /// </summary>
    public class EonExperienceMainWindowViewModel : ViewModelBase
    {
        protected Window _MainView;
        protected EonExperienceController _EonController;

        /// <summary>
        /// The scenes left through gates; the journal lists them.
        /// </summary>
        protected ExpTravelHistory _SceneTravelHistory;

        protected StereoMode _CurrentRenderingMode = StereoMode.MONO;
        protected bool _IsEyeSwapped;
        protected bool _IsStereoOptimizerDisplayed;
        private bool _IsStereoOn;
        private bool _ExpJournalEnabled;

        private BrowserWindow browserwindow;

        /// <summary>
        /// The QWiki request shown in browserwindow, while it is shown.
        /// </summary>
        private EONQWiki qwikirequest;

        public StereoMode CurrentRenderingMode
        {
            get { return _CurrentRenderingMode; }
            set { _CurrentRenderingMode = value; OnPropertyChanged("CurrentRenderingMode"); }
        }

        public bool IsEyeSwapped
        {
            get { return _IsEyeSwapped; }
            set { _IsEyeSwapped = value; OnPropertyChanged("IsEyeSwapped"); }
        }

        public bool IsStereoOptimizerDisplayed
        {
            get { return _IsStereoOptimizerDisplayed; }
            set { _IsStereoOptimizerDisplayed = value; OnPropertyChanged("IsStereoOptimizerDisplayed"); }
        }

        /// <summary>
        /// Whether the engine reports its stereo output on.
        /// </summary>
        public bool IsStereoOn
        {
            get { return _IsStereoOn; }
            set { _IsStereoOn = value; OnPropertyChanged("IsStereoOn"); }
        }

        /// <summary>
        /// True while there is a scene to go back to.
        /// </summary>
        public bool ExpJournalEnabled
        {
            get { return _ExpJournalEnabled; }
            set { _ExpJournalEnabled = value; OnPropertyChanged("ExpJournalEnabled"); }
        }

        /// <summary>
        /// The version of Internet Explorer, which the web browser control renders with; 0.0 when none
        /// is installed. Versions from 10 on give their real number in svcVersion.
        /// </summary>
        public Version InternetExplorerVersion
        {
            get
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Internet Explorer"))
                {
                    string text = key == null ? null : (string)(key.GetValue("svcVersion") ?? key.GetValue("Version"));
                    Version version;
                    return Version.TryParse(text, out version) ? version : new Version(0, 0);
                }
            }
        }

        /// <summary>
        /// Readies what the travel and journal commands work on: an empty travel history, the journal off.
        /// </summary>
        protected void InitializeCommands()
        {
            _SceneTravelHistory = new ExpTravelHistory();
            ExpJournalEnabled = false;
        }

        /// <summary>
        /// A new controller runs a new engine, which starts with its eyes unswapped and no stereo
        /// optimizer shown; the optimizer's visibility then follows the engine.
        /// </summary>
        protected void InitializeController(EonExperienceController controller)
        {
            IsEyeSwapped = false;
            IsStereoOptimizerDisplayed = false;
            controller.StereoOptimizerVisible += (bVisible) => IsStereoOptimizerDisplayed = bVisible;
        }

        protected void OpenEonConfigurationCommandExecute(object obj)
        {
            if (_EonController != null)
            {
                _EonController.OpenEonConfiguration();
            }
        }

        protected void _EonController_StereoOn(bool isStereoModeOn)
        {
            IsStereoOn = isStereoModeOn;
        }

        protected void _EonController_StereoSwapEyesChanged(bool stereoSwapEyesValue)
        {
            IsEyeSwapped = stereoSwapEyesValue;
        }

        protected void _EonController_LoadReadOnlyHyperlink(EONHyperlink request)
        {
            ShowBrowser(request.Path);
        }

        protected void _EonController_LoadReadOnlyWiki(EONWiki request)
        {
            ShowBrowser(request.Path);
        }

        protected void _EonController_LoadReadOnlyYoutube(EONYoutube request)
        {
            ShowBrowser(request.Path);
        }

        /// <summary>
        /// A QWiki closed by the user, or by another page taking its window, is cancelled in the engine.
        /// </summary>
        protected void _EonController_LoadReadOnlyQWiki(EONQWiki request)
        {
            BrowserWindow window = ShowBrowser(request.Path);
            if (window != null)
            {
                qwikirequest = request;
                window.Closed += delegate
                {
                    if (qwikirequest == request)
                    {
                        qwikirequest = null;
                        if (_EonController != null)
                        {
                            _EonController.CancelLoadQWiki(request);
                        }
                    }
                };
            }
        }

        /// <summary>
        /// The engine ended the QWiki itself: its window closes without a cancel.
        /// </summary>
        protected void _EonController_StopQWiki()
        {
            if (qwikirequest != null)
            {
                qwikirequest = null;
                browserwindow.Close();
            }
        }

        /// <summary>
        /// Shows the page in the one browser window, replacing any page shown before. The engine's
        /// view leaves full screen so that the window is seen. Null when the page has no address.
        /// </summary>
        private BrowserWindow ShowBrowser(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                MessageBox.Show("Unable to find any reference for your content", "Error", MessageBoxButton.OK, MessageBoxImage.Warning);
                return null;
            }
            if (_EonController != null)
            {
                _EonController.SetFullSize(0);
            }
            if (browserwindow != null)
            {
                browserwindow.Close();
            }
            BrowserWindow window = new BrowserWindow();
            BrowserWindowViewModel browserwindowvm = new BrowserWindowViewModel(window);
            browserwindowvm.URLString = path;
            browserwindowvm.IsEditMode = false;
            window.Owner = _MainView;
            browserwindowvm.RequestClose += new Action(window.Close);
            window.Closed += delegate
            {
                if (browserwindow == window)
                {
                    browserwindow = null;
                }
            };
            window.DataContext = browserwindowvm;
            browserwindow = window;
            window.Show();
            return window;
        }

        /// <summary>
        /// The engine asks to travel through a gate, with {"destinationId":"&lt;content id&gt;"} (other
        /// properties are ignored). While a scene is open the request is accepted: that scene goes onto
        /// the travel history and the journal opens up. The engine is answered GateTravelResponse=True
        /// or False; a derived view model opens the destination when this returns true.
        /// </summary>
        protected virtual bool _EonController_GateTravelRequest(string json)
        {
            JObject data = JObject.Parse(json);
            bool accepted = !string.IsNullOrEmpty((string)data["destinationId"]) && !string.IsNullOrEmpty(_EonController.CurrentEnvironmentPath);
            if (accepted)
            {
                _SceneTravelHistory.Push(new ExpScene(_EonController.EOSInformation.SceneMetadata.Name, _EonController.CurrentEnvironmentPath));
                ExpJournalEnabled = true;
            }
            _EonController.SendEventToEon("GateTravelResponse=" + accepted.ToString());
            return accepted;
        }

        /// <summary>
        /// Shows the journal of the travel history, modeless; null when there is no scene to go back to.
        /// The chosen scene is in its ExpTravelJournalViewModel's SelectedScene once it has closed.
        /// </summary>
        protected ExpTravelJournal ShowExperienceJournal()
        {
            if (_SceneTravelHistory.Count == 0)
            {
                return null;
            }
            ExpTravelJournal journal = new ExpTravelJournal();
            journal.DataContext = new ExpTravelJournalViewModel(_SceneTravelHistory);
            journal.Owner = _MainView;
            journal.Show();
            return journal;
        }
    }
}
