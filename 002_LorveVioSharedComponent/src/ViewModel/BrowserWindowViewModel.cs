using System;
using System.Windows.Controls;
using LorveVio.SharedComponent.Model;
using LorveVio.SharedComponent.View;

namespace LorveVio.SharedComponent.ViewModel
{
    /// <summary>
    /// Drives a BrowserWindow's browser. Setting URLString navigates to it; URLString then follows
    /// every page the browser reaches (redirects included), raising PropertyChanged each time.
    /// </summary>
    public class BrowserWindowViewModel : ViewModelBase
    {
        private string _URLString;
        private bool _IsEditMode;

        public BrowserWindowViewModel(BrowserWindow window)
        {
            BrowserControl = window.Browser;
            // An address set before the browser is in its window is visited once it is loaded.
            BrowserControl.Loaded += (sender, e) =>
            {
                if (!string.IsNullOrEmpty(_URLString))
                {
                    BrowserControl.Navigate(_URLString);
                }
            };
            BrowserControl.Navigated += (sender, e) =>
            {
                if (e.Uri != null)
                {
                    _URLString = e.Uri.ToString();
                    OnPropertyChanged("URLString");
                }
            };
        }

        /// <summary>
        /// Raised when the user asks to close the window.
        /// </summary>
        public event Action RequestClose;

        public WebBrowser BrowserControl { get; private set; }

        public string URLString
        {
            get { return _URLString; }
            set
            {
                _URLString = value;
                OnPropertyChanged("URLString");
                if (BrowserControl.IsLoaded)
                {
                    BrowserControl.Navigate(value);
                }
            }
        }

        /// <summary>
        /// False shows a read-only page: its address cannot be edited.
        /// </summary>
        public bool IsEditMode
        {
            get { return _IsEditMode; }
            set { _IsEditMode = value; OnPropertyChanged("IsEditMode"); }
        }

        public void Close()
        {
            if (RequestClose != null)
            {
                RequestClose();
            }
        }
    }
}
