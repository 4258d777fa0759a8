using System;
using System.Windows;
using EonExperience.ProductUpdater.ViewModel;

namespace EonExperience.ProductUpdater
{
    /// <summary>
    /// The product's name and version, and the state of its updates. The choice made here
    /// (download, install) is read by the DialogClose handler once the box has closed.
    /// </summary>
    public partial class AboutBox : Window
    {
        public delegate void DialogCloseHandler(AboutBox aboutbox);
        public event DialogCloseHandler DialogClose;

        public bool LaunchInstaller { get; private set; }
        public bool ActivateDownload { get; private set; }

        public AboutBox(AutomaticUpdater updater)
        {
            InitializeComponent();
            UpdateViewModel vm = new UpdateViewModel(updater);
            DataContext = vm;
            Loaded += delegate { updater.Check(vm, null); };
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            if (DialogClose != null)
                DialogClose(this);
        }

        private void Download_Click(object sender, RoutedEventArgs e)
        {
            ActivateDownload = true;
            Close();
        }

        private void Install_Click(object sender, RoutedEventArgs e)
        {
            LaunchInstaller = true;
            Close();
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
