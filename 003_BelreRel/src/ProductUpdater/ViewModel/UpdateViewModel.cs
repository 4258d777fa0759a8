/*
 * Bindable state for the updater windows. Every setter stores its value and raises
 * OnPropertyChanged with the property's name, so bound controls refresh, even when the value is
 * unchanged.
 */
using LorveVio.SharedComponent.Model;

namespace EonExperience.ProductUpdater.ViewModel
{
    /// <summary>
    /// What an updater window shows: the message, the download's progress, which of download
    /// and install it offers, and the startup check setting.
    /// </summary>
    public class UpdateViewModel : ViewModelBase
    {
        private readonly AutomaticUpdater _updater;

        public UpdateViewModel(AutomaticUpdater updater)
        {
            _updater = updater;
        }

        /// <summary>
        /// The windows' buttons reach the updater through this property.
        /// </summary>
        public AutomaticUpdater Updater { get { return _updater; } }

        private string _Message;
        public string Message { get { return _Message; } set { _Message = value; OnPropertyChanged("Message"); } }

        private int _Progress;
        public int Progress { get { return _Progress; } set { _Progress = value; OnPropertyChanged("Progress"); } }

        private bool _CanDownload;
        public bool CanDownload { get { return _CanDownload; } set { _CanDownload = value; OnPropertyChanged("CanDownload"); } }

        private bool _CanInstall;
        public bool CanInstall { get { return _CanInstall; } set { _CanInstall = value; OnPropertyChanged("CanInstall"); } }

        /// <summary>
        /// This property has no field of its own: it reads the updater's flag and writes through
        /// SetCheckForUpdateStartUp, which also raises SaveAutomaticCheck before this change
        /// notice.
        /// </summary>
        public bool CheckForUpdateStartUp
        {
            get { return _updater.CheckForUpdateStartUp; }
            set { _updater.SetCheckForUpdateStartUp(value); OnPropertyChanged("CheckForUpdateStartUp"); }
        }
    }
}
