/*
 * Dialog shown after a Meet Now meeting is scheduled. It displays the formatted meeting id and
 * lets the organizer copy the invitation link. Its Meet Now button returns DialogResult true,
 * which MeetNow takes as the signal to start the meeting.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using iC3D_Client.Util;
namespace iC3D_Client.View.Misc
{
    public partial class OrganizingMeetingSuccess : Window
    {
        private string hyperlink;
        public OrganizingMeetingSuccess(int _MeetingID,string meetingurl)
        {
            InitializeComponent();
            hyperlink = meetingurl;
            MeetingID.Text = StringUtil.FormatMeetingID(_MeetingID);
        }

        private void btn_meetnow_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a window opened with ShowDialog already closes it and ends
            // ShowDialog with that value.
            this.DialogResult = true;
            this.Close();
        }

        private void btn_link_Click(object sender, RoutedEventArgs e)
        {
            // The copy is tried up to eleven times, with each failure waiting 200 ms before
            // retrying, and the eleventh failure shows an error. A failure also stops quietly,
            // without the success message, when reading the clipboard shows it already holds the
            // link.
            int counter = 0;
            while (true)
            {
                try
                {
                    // The second argument keeps the text on the clipboard after the application
                    // exits.
                    Clipboard.SetDataObject(hyperlink, true);
                    MessageBox.Show("Meeting invitation link is copied into clipboard", "Copy to Clipboard", MessageBoxButton.OK, MessageBoxImage.Information);
                    break;
                }
                catch (Exception ex)
                {
                    // Reading the clipboard can fail for the same reason; that counts as not copied.
                    string copied = null;
                    try { copied = Clipboard.GetText(); } catch { }
                    if (counter == 10)
                    {
                        MessageBox.Show("Error copying to clipboard, it maybe full or some other application is using it.  Please try again.", "Unable to copy link", MessageBoxButton.OK, MessageBoxImage.Information);
                        break;

                    }
                    else if (string.Equals(hyperlink, copied))
                    {
                        break;
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(200);
                        counter++;
                    }
                }
            }
        }

    }
}
