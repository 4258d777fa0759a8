/*
 * Attendee startup window that shows one of two prebuilt pages in its Container grid, the
 * JoinMeeting page or the JoinMeetingConfirmation page. Both pages are created once in the
 * constructor with a reference to this window, and the GoTo methods swap which page the grid holds
 * and set the title. The constructor also registers the window as the StartupWindow of the profile
 * from GetUserProfile.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using iC3D_Client.Data;
using iC3D_Client.View.Startup.Attendee;

namespace iC3D_Client
{
    /// <summary>
    /// Window hosting the pages used by an attendee to join a meeting
    /// </summary>
    public partial class JoinMeetingWindow : Window
    {
        /// <summary>
        /// Index 0 is the join page and index 1 the confirmation page; the GoTo methods depend on
        /// this order.
        /// </summary>
        private List<UIElement> _uipages;
        private ColiseumUserProfile _userProfile;
        private bool _IsAsking = true;

        internal ColiseumUserProfile UserProfile
        {
            get
            {
                return _userProfile;
            }
        }

        public Grid GetContainer()
        {
            return Container;
        }

        /// <summary>
        /// meetingid defaults to -1 and is passed unchanged to the JoinMeeting page.
        /// </summary>
        public JoinMeetingWindow(int meetingid = -1)
        {
            InitializeComponent();
            SizeToContent = SizeToContent.WidthAndHeight;
            _userProfile = ColiseumUserProfile.GetUserProfile;
            _userProfile.StartupWindow = this;
            _uipages = new List<UIElement>();
            _uipages.Add(new JoinMeeting(this, meetingid));
            _uipages.Add(new JoinMeetingConfirmation(this));
            Container.Children.Clear();
            Container.Children.Add(_uipages[0]);
        }

        public void GoToFirstPage()
        {
            // Clearing first keeps exactly one page in the grid and detaches the old one, because
            // a WPF element cannot be added while it is still a child of a panel.
            Container.Children.Clear();
            Container.Children.Add(_uipages[0]);
            // Shows the same page as GoToJoinMeeting; only the title differs.
            Title = "Fabrikam Coliseum Startup";
        }

        public void GoToJoinMeeting()
        {
            Container.Children.Clear();
            Container.Children.Add(_uipages[0]);
            Title = "Join a Meeting";
        }

        public void GoToJoinMeetingConfirmation()
        {
            Container.Children.Clear();
            Container.Children.Add(_uipages[1]);
            Title = "Connecting ...";
        }

        public bool IsAsking
        {
            get
            {
                return _IsAsking;
            }
            set
            {
                _IsAsking = value;
            }
        }

        private void StartupWindow_Unloaded(object sender, RoutedEventArgs e)
        {
        }

        private void StartupWindow_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void StartupWindow_Closing(object sender, CancelEventArgs e)
        {
        }
    }
}
