using System;
using System.Windows;

namespace LorveVio.SharedComponent.View
{
    /// <summary>
    /// Shows the progress of a scene load.
    /// </summary>
    public partial class PlanLoadingWindow : Window
    {
        public PlanLoadingWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// May be called from any thread; the text is set on the window's own thread.
        /// </summary>
        public void UpdateStatus(string status)
        {
            Dispatcher.BeginInvoke(new Action(() => StatusText.Text = status));
        }
    }
}
