/*
 * Dialog where a user confirms a meeting and chooses a nickname and, unless avatars are disabled
 * in settings, an avatar. It writes its choices into the MeetingUserInformation passed to the
 * constructor. The meeting ID is stored when the MeetingID property is set, and the avatar number
 * and nickname when the confirm button passes validation. The avatar choices are a fixed list of
 * five entries, and each entry's AvatarTypeNumber serves as the selected value. The caller reads
 * DialogResult to tell confirmation from cancel.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using iC3D_Client.Data;
using iC3D_Client.Util;
using System.Text.RegularExpressions;
using iC3D_Client.Properties;
using System.Collections.Generic;
using iC3D_Client.Controller;


namespace iC3D_Client
{
    /// <summary>
    /// Interaction logic for StartMeeting.xaml
    /// </summary>
    public partial class StartMeeting : Window
    {
        /// <summary>
        /// Null when avatars are disabled, since InitializeData then never runs.
        /// </summary>
        private List<AvatarInformation> _AvatarList;

        /// <summary>
        /// info is passed by ref but only read; the dialog keeps that same object and writes into
        /// it.
        /// </summary>
        public StartMeeting(ref MeetingUserInformation info)
        {

            // Checked before InitializeComponent, so a null argument throws before any UI is
            // built.
            if (info == null)
            {
                throw new Exception("MeetingUserInformation must be construct and initilized before passing to this dialog");
            }
            _userinfo = info;


            this.InitializeComponent();

            // With avatars disabled, the avatar grid is collapsed and the remaining grids are
            // moved by fixed margins to fill the space.
            if (Settings.Default.DisableAvatar)
            {
                AvatarSelectionGrid.Visibility = System.Windows.Visibility.Collapsed;
                MeetingInforGrid.Margin = new System.Windows.Thickness(87.991, 116.999, 82.702, 0);
                ButtonGrid.Margin = new System.Windows.Thickness(171.579, 0, 171.579, 122.333);
            }
            else
            {
                InitializeData();
                // With SelectedValuePath set to AvatarTypeNumber, SelectedValue returns the chosen
                // entry's number rather than the entry itself.
                AvatarList.ItemsSource = _AvatarList;

                // Specify the custom class' property name for the SelectedValue. 
                AvatarList.SelectedValuePath = "AvatarTypeNumber";

                //Set Bob as the DEFAULT OPTION
                AvatarList.SelectedIndex = 0;
            }

            // Seeds the nickname box from the passed information and selects its text so typing
            // replaces it.
            Nickname = _userinfo.Nickname;
            NickNameText.SelectAll();
            NickNameText.Focus();
        }

        private void InitializeData()
        {
            // Each thumbnail path is built from the application base directory. Numbers run 1 to 5
            // in list order, so index 0 holds number 1.
            _AvatarList = new List<AvatarInformation>();
            AvatarInformation info = new AvatarInformation();
            info.Name = "Bob";
            info.AvatarTypeNumber = 1;
            info.ThumbnailURL = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Resources\Avatar\Images\Bob.png");
            _AvatarList.Add(info);

            info = new AvatarInformation();
            info.Name = "Candy";
            info.AvatarTypeNumber = 2;
            info.ThumbnailURL = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Resources\Avatar\Images\Candy.png");
            _AvatarList.Add(info);

            info = new AvatarInformation();
            info.Name = "Harry";
            info.AvatarTypeNumber = 3;
            info.ThumbnailURL = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Resources\Avatar\Images\Harry.png");
            _AvatarList.Add(info);


            info = new AvatarInformation();
            info.Name = "Mary";
            info.AvatarTypeNumber = 4;
            info.ThumbnailURL = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Resources\Avatar\Images\Mary.png");
            _AvatarList.Add(info);

            info = new AvatarInformation();
            info.Name = "Shawn";
            info.AvatarTypeNumber = 5;
            info.ThumbnailURL = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Resources\Avatar\Images\Shawn.png");
            _AvatarList.Add(info);
        }      

        #region public properties

        public string DialogTitle { set { this.Title = value; } }
        public string MeetingTopic { set { this.MeetingTopicBox.Content = value; } }
        /// <summary>
        /// Write-only: shows the ID formatted by StringUtil.FormatMeetingID and stores the raw
        /// value in the shared information.
        /// </summary>
        public int MeetingID { set
        {
            this.MeetingIDText.Text = StringUtil.FormatMeetingID(value);
            _userinfo.MeetingID = value;

        } }
        public string Nickname { get { return this.NickNameText.Text; } set { this.NickNameText.Text = value; } }   

        /// <summary>
        /// Get selected avatar. if not selected return default.
        /// </summary>
        /// <returns></returns>
        private int getSelection()
        {
            // With avatars disabled nothing is ever selected, so the default 1 is used; otherwise
            // SelectedValue is the chosen AvatarTypeNumber.
            if (this.AvatarList.SelectedIndex != -1)
            {
                return (int)this.AvatarList.SelectedValue;
            }
            else
            {
                return 1; //default
            }
        }

        #endregion

        #region handler

        private MeetingUserInformation _userinfo = null;

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The avatar is stored before validation, so it stays in the shared information even
            // if the nickname is rejected.
            _userinfo.AvatarType = getSelection();

            Regex alphanumeric = new Regex(@"^[a-zA-Z0-9\s]*$");
            Regex blank = new Regex(@"^[\s]*$");
            // Example: "Ann 2" passes; "Ann!" fails the alphanumeric pattern; "   " or an empty
            // box matches the blank pattern and is rejected.
            if (!alphanumeric.IsMatch(NickNameText.Text) || blank.IsMatch(NickNameText.Text))
            {
                MessageBox.Show("You have provided an invalid nickname. Nickname should contain only alphanumeric characters", "Invalid nickname");
                return;
            }

            else
            {
                if (!NickNameText.Text.Equals(string.Empty))
                {
                    // Stored exactly as typed, including any spaces.
                    _userinfo.Nickname = NickNameText.Text;
                }
                else
                {
                    MessageBox.Show("You are required to provide a nickname to join a meeting");
                    return;
                }
            }

            // Confirmation is signalled through DialogResult true; cancel closes without setting
            // it, so the caller's ShowDialog does not return true.
            this.DialogResult = true;
            this.Close();
        }

        private void CancelBt_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void CopyToClipBoardBt_Click(object sender, RoutedEventArgs e)
        {
            // Copies the formatted ID as shown, not the raw number, and does nothing when no ID is
            // displayed.
            if (MeetingIDText.Text != string.Empty)
            {
                Clipboard.Clear();
                Clipboard.SetDataObject(MeetingIDText.Text);
            }
        }

        #endregion

    }
}
