/*
 * Base for view models: subclasses call OnPropertyChanged with a property name to notify
 * subscribers.
 */
using System.ComponentModel;

namespace LorveVio.SharedComponent.Model
{
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        #region property change notification
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            var args = new PropertyChangedEventArgs(propertyName);
            // The local copy keeps the null check and the call on one handler list, even if a
            // subscriber detaches in between.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, args);
            }
        }
        #endregion
    }
}
