using System;
using System.Windows;
using log4net;
using System.Text.RegularExpressions;
using System.Windows.Documents;
using System.Diagnostics;

namespace iC3D_Client.View.Misc
{
    /// <summary>
    /// Interaction logic for CustomMessageBox.xaml
    /// </summary>
    public partial class CustomMessageBox : Window
    {
        /// <summary>
        /// Stays at its default, MessageBoxResult.None, if the window is closed other than through
        /// the two buttons.
        /// </summary>
        public System.Windows.MessageBoxResult result;

        public CustomMessageBox()
        {
            InitializeComponent();
        }

        private static void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(e.Uri.AbsoluteUri));
                e.Handled = true;
            }
            catch (Exception)
            {
                MessageBox.Show("Unable to execute your request.", "Internal exception",
                    MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }


        private static void DisplayHyperlinkInTextBlock(System.Windows.Controls.TextBlock textBlock, string text)
        {
            if (textBlock == null) return;

            // Null or whitespace text just empties the block.
            if (!string.IsNullOrWhiteSpace(text))
            {
                textBlock.Inlines.Clear();

                Regex reh = new Regex(@"http://([\w+?\.\w+])+([a-zA-Z0-9\~\!\@\#\$\%\^\&amp;\*\(\)_\-\=\+\\\/\?\.\:\;\'\,]*)?", RegexOptions.IgnoreCase);
                MatchCollection mh = reh.Matches(text);
                int iStringPost = 0;
                int findPos;
                Hyperlink hlink;

                foreach (Match mt in mh)
                {
                    //Merge text inline
                    findPos = text.IndexOf(mt.Value, iStringPost);
                    textBlock.Inlines.Add(text.Substring(iStringPost, findPos - iStringPost));
                    iStringPost = findPos + mt.Value.Length;

                    hlink = new Hyperlink() { NavigateUri = new Uri(mt.Value) };
                    hlink.Inlines.Add(mt.Value);
                    hlink.RequestNavigate += CustomMessageBox.Hyperlink_RequestNavigate;
                    textBlock.Inlines.Add(hlink);
                }
                // Adds whatever follows the last match, or the whole text when nothing matched.
                textBlock.Inlines.Add(text.Substring(iStringPost));
            }
            else
            {
                textBlock.Text = string.Empty;
            }
        }


        public static System.Windows.MessageBoxResult Show(string inputtext, System.Windows.MessageBoxButton shownbuttons)
        {
            CustomMessageBox messagebox = new CustomMessageBox();

            //Change button levels depend on value of displayed buttons
            switch (shownbuttons)
            {
                // Only OK changes the layout; other button sets show both buttons in their default
                // places.
                case System.Windows.MessageBoxButton.OK:
                    messagebox.buttoncancel.Visibility = System.Windows.Visibility.Hidden;
                    messagebox.buttonok.Margin = new Thickness(140, 88, 0, 0);
                    break;
            }

            DisplayHyperlinkInTextBlock(messagebox.textBlock1, inputtext);

            //Show window
            messagebox.ShowDialog();
            // Read after ShowDialog returns, that is, after a button handler has set it and closed
            // the window.
            return messagebox.result;
        }

        private void buttonok_Click(object sender, RoutedEventArgs e)
        {
            result = System.Windows.MessageBoxResult.OK;
            this.Close();
        }

        private void buttoncancel_Click(object sender, RoutedEventArgs e)
        {
            result = System.Windows.MessageBoxResult.Cancel;
            this.Close();
        }
    }
}
