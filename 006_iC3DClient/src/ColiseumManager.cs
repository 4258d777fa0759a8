/*
 * Drives the Meet Now flow against the meeting web service. MeetNow shows a loading window and
 * schedules a meeting on a BackgroundWorker. Back on the UI thread, it fetches the invitation link
 * and shows it in OrganizingMeetingSuccess. If the organizer confirms, StartMeeting asks for user
 * details, starts the server session, copies the returned server, VoIP and scene data into the
 * session from the user profile, and opens MainWindow in meeting mode. Each service call uses its
 * own MeetingServiceClient, which is closed on success and aborted on failure, and scheduling or
 * start failures end the application through Application.Current.Shutdown.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ZenteVex;
using iC3D_Client.Controller;
using Alvavel.Libs.EonXLib;
using iC3D_Client.Data;
using iC3D_Client.View.Main;
using iC3D_Client.View.Misc;
using iC3D_Client.View.Startup.Attendee;
using log4net;
using System.Reflection;
using Alvavel.Libs.Utilities;
using System.ComponentModel;
using iC3D_Client.Util;
using LorveVio.SharedComponent.View;
namespace iC3D_Client
{
  /// <summary>
  /// This class manages all of the operation related back-end server for coliseum
  /// </summary>
    public class ColiseumManager : IColiseum
    {
        #region Event delegate declaration
        public delegate void MeetingEndedHandler();
        /// <summary>
        /// Raised from window_Closed when the meeting window closes, and from StartMeeting's
        /// failure path after the session is uninitialized; both places check for null, so it may
        /// have no subscribers.
        /// </summary>
        public event MeetingEndedHandler MeetingEnded;
        #endregion
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #region Initilization of meeting
        /// <summary>
        /// Creates an immediate, non-recurring meeting for the given user and content and returns
        /// the id the service assigns; it runs on MeetNow's worker thread, so any exception it
        /// rethrows surfaces there as RunWorkerCompleted's Error.
        /// </summary>
        private int ScheduleMeetNow(int UserID, int contentID)
        {
            iC3D_Client.ColiseumServices.MeetingServiceClient svc = new iC3D_Client.ColiseumServices.MeetingServiceClient();
            // meetingid keeps -1 only until ScheduleMeeting returns; every failure is rethrown, so
            // the -1 itself never reaches the caller.
            int meetingid = -1;
            try
            {
                svc.ClientCredentials.UserName.UserName = "<service-username>";
                svc.ClientCredentials.UserName.Password = "<service-password>";
                iC3D_Client.ColiseumServices.ColiseumMeeting cmeeting = new iC3D_Client.ColiseumServices.ColiseumMeeting();
                cmeeting.ContentID = contentID;
                // Start and end are both taken from DateTime.Now a moment apart, so the meeting is
                // scheduled as starting now with an end time equal to its start.
                cmeeting.StartTime = DateTime.Now;
                cmeeting.IsRecurringMeeting = false;
                cmeeting.Subject = "Meet Now";
                cmeeting.UserID = UserID;
                cmeeting.EndTime = System.DateTime.Now;
                meetingid = svc.ScheduleMeeting(cmeeting);
                // Close is reached only after a successful call; the catch blocks use Abort
                // instead, since a WCF client whose call failed may not close cleanly.
                svc.Close();

            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                log.Error("Exception when schedule meeting", ex);
                svc.Abort();
                // Rethrowing hands the failure to MeetNow's RunWorkerCompleted handler, which
                // shows a warning and shuts the application down.
                throw;
            }
            catch (System.TimeoutException ex)
            {
                log.Error("Exception when schedule meeting", ex);
                svc.Abort();
                throw;
            }
            catch (System.Exception ex)
            {
                //log my exception here first
                log.Error("Exception when schedule meeting", ex);
                svc.Abort();
                throw;
            }
            return meetingid;
        }
        /// <summary>
        /// Retrieve the meeting url for invitation from the server
        /// </summary>
        /// <param name="MeetingID"></param>
        /// <returns></returns>
        private string RetrieveMeetingURL(int MeetingID)
        {
            iC3D_Client.ColiseumServices.MeetingServiceClient svc = new iC3D_Client.ColiseumServices.MeetingServiceClient();
            // Unlike the other service calls, failures here are not rethrown: a service fault logs
            // only its detail message, anything else logs the exception, and the method falls
            // through to return null.
            try
            {
                svc.ClientCredentials.UserName.UserName = "<service-username>";
                svc.ClientCredentials.UserName.Password = "<service-password>";
                string url =svc.GenerateJoinMeetingLink(MeetingID);
                svc.Close();
                return url;
            }
            catch (System.ServiceModel.FaultException<iC3D_Client.ColiseumServices.MeetingSessionException> ex)
            {
                log.Error(ex.Detail.ErrorMessage);
                svc.Abort();
            }
            catch (System.Exception ex)
            {
                //log my exception here first
                log.Error("Unknown exception when generating meeting url",ex);
                svc.Abort();
            }
            // MeetNow passes this null on to OrganizingMeetingSuccess as the invitation link.
            return null;
        }

        /// <summary>
        /// Start the meeting
        /// </summary>
        /// <param name="meetingID"></param>
        /// <param name="userID"></param>
        public void StartMeeting(int meetingID, int userID)
        {
            // info is handed to the StartMeeting dialog by reference and later stored as the
            // session's UserInformation, so whatever the dialog puts into it reaches the session.
            MeetingUserInformation info = new MeetingUserInformation();
            StartMeeting startwindow = new StartMeeting(ref info);
            startwindow.MeetingTopic ="MeetNow";
            startwindow.MeetingID = meetingID;
            startwindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            // Only a false result shuts the application down; true continues, and so does null,
            // since !null is null and null == true is false.
            bool? result=startwindow.ShowDialog();
            //if the result is false, then the attendee does not join
            if (!result == true && (result.HasValue))
            {
                Application.Current.Shutdown();
                return;
            }
            ColiseumServices.MeetingSession session = null;
            iC3D_Client.ColiseumServices.MeetingServiceClient svc = new iC3D_Client.ColiseumServices.MeetingServiceClient();
            try
            {
                svc.ClientCredentials.UserName.UserName = "<service-username>";
                svc.ClientCredentials.UserName.Password = "<service-password>";
                // On success the returned session carries the multiuser server, VoIP server and
                // content details used below; any failure is logged and rethrown, and MeetNow
                // turns it into a warning and shutdown.
                session = svc.StartMeeting(meetingID, userID, "");
                svc.Close();
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                svc.Abort();
                log.Error("Unable to start meeting", ex);
                throw;
            }
            catch (System.TimeoutException ex)
            {
                svc.Abort();
                log.Error("Unable to start meeting", ex);
                throw;
            }
            catch (System.Exception ex)
            {
                svc.Abort();
                log.Error("Unable to start meeting", ex);
                throw;
            }
            ColiseumUserProfile.GetUserProfile.UserID = userID;
            // The session fields are first copied into this LobbyInfo, and the
            // MeetingServerInformation below is filled from that object rather than from the
            // session.
            iC3D_Client.LobbyServices.LobbyInfo li = new iC3D_Client.LobbyServices.LobbyInfo();
            li.MultiUser_ServerIP = session.ColiseumServerInformation.ServerIPAddress;
            li.MultiUser_TCPPort = session.ColiseumServerInformation.TCPPort;
            li.SpaceURL = session.ContentURL;
            
            li.VoIP_ChannelName = session.VoipServerInformation.ChannelName;
            li.VoIP_ChannelOperatorPassword = session.VoipServerInformation.ChannelOperatorPassword;
            li.VoIP_ChannelPassword = session.VoipServerInformation.ChannelPassword;
            li.VoIP_ServerIP = session.VoipServerInformation.ServerIPAddress;
            li.VoIP_ServerPassword = session.VoipServerInformation.ServerPassword;
            li.VoIP_TCPPort = session.VoipServerInformation.TCPPort;
            li.VoIP_UDPPort = session.VoipServerInformation.UDPPort;
            //*****************************************
            //Initilized the session including UserInformation, SceneInformation and NetworkInformation
            //******************************************
            SessionManager sp = ColiseumUserProfile.GetUserProfile.InitilizeSession();
            // Everything after the server session has started is guarded here, so a failure in
            // setup or in opening MainWindow releases the meeting, clears the profile session and
            // ends the application instead of propagating to MeetNow.
            try
            {
                //unpack and set the information into our session
                sp.UserInformation = info;
                MeetingServerInformation msi = new MeetingServerInformation();
                // String values are trimmed before storage; a channel name of "Room1 " is stored
                // as "Room1".
                msi.MultiuserIP = li.MultiUser_ServerIP.Trim();
                msi.MultiUserPort = li.MultiUser_TCPPort;

                msi.VoIPChannelName= li.VoIP_ChannelName.Trim();
                msi.VoIPChannelPassword= li.VoIP_ChannelPassword.Trim();
                msi.VoipServerPassword = li.VoIP_ServerPassword.Trim();
                msi.VoIPServerIP= li.VoIP_ServerIP.Trim();
                msi.VoIPServerPort= li.VoIP_TCPPort;
                msi.VoipServerPortUDP = li.VoIP_UDPPort;
                msi.MeetingTopic = "Meet Now!";
                // The operator password is the only value checked for null; when it is null,
                // VoIPChannelOpPassword keeps its default of null.
                if(li.VoIP_ChannelOperatorPassword!=null)
                  msi.VoIPChannelOpPassword= li.VoIP_ChannelOperatorPassword.Trim();
                sp.ServerInformation = msi;
                sp.SceneInformation.SceneSourceURL = session.ContentURL;
                sp.SceneInformation.SceneID = session.ContentID;
                // Sessions started through this method always mark the local user as organizer.
                sp.IsOrganizer = true;
                //************************
                //Start the meeting
                //************************
                MainWindow mw = new MainWindow();
                // Subscribed before SwitchToMeetingMode, so closing the meeting window raises
                // MeetingEnded through window_Closed.
                mw.Closed += new EventHandler(window_Closed);
                //update the network connections
                
                mw.SwitchToMeetingMode();
                // The meeting window is up, so closing it now ends the program.
                Application.Current.ShutdownMode = ShutdownMode.OnLastWindowClose;
            }
            catch (Exception ex)
            {

                log.Error("Fail to start the session", ex);
                //cancel the meeting
                iC3D_Client.ColiseumServices.MeetingServiceClient svc2 = new iC3D_Client.ColiseumServices.MeetingServiceClient();
                try
                {
                    //Release the token so that other user can start the meeting
                    //This does not perform the end meeting operation
                    svc2.ClientCredentials.UserName.UserName = "<service-username>";
                    svc2.ClientCredentials.UserName.Password = "<service-password>";
                    // The release is only started asynchronously, and errors while starting it are
                    // aborted but not logged, so a failed release does not stop the cleanup that
                    // follows.
                    svc2.EndMeetingAsync(meetingID, userID, "");
                    svc2.Close();
                    
                }
                catch (System.ServiceModel.CommunicationException e)
                {
                    svc2.Abort();
                }
                catch (System.TimeoutException e)
                {
                    svc2.Abort();
                }
                catch (System.Exception e)
                {
                    svc2.Abort();
                }
                //kill that user profile
                ColiseumUserProfile.GetUserProfile.UninitilizeSession();
                //do not open scenario 
                if (MeetingEnded != null)
                    MeetingEnded();
                // MessageBox.Show blocks until the user dismisses it, so Shutdown runs only after
                // the message has been acknowledged.
                MessageBox.Show("Unable to start meeting. Please contact Fabrikam Support team");
                Application.Current.Shutdown();
            }


        }

        /// <summary>
        /// Forwards the MainWindow Closed event as MeetingEnded; sender and arguments are ignored.
        /// </summary>
        void window_Closed(object sender, EventArgs e)
        {
            if (MeetingEnded != null)
                this.MeetingEnded();
        }
        #endregion


        /// <summary>
        /// Launch the window to join meeting
        /// </summary>
        public void JoinMeeting()
        {
            // Show returns at once, so the join window runs modelessly and this method does not
            // wait for the attendee to join.
            JoinMeetingWindow jw = new JoinMeetingWindow();
            jw.Show();
        }
        /// <summary>
        /// Launch the window to join meeting
        /// </summary>
        /// <param name="meetingID"></param>
        public void JoinMeeting(int meetingID)
        {
            // Passes the meeting id to the window, which hands it to its JoinMeeting page; the
            // parameterless overload leaves it at the window's default of -1.
            JoinMeetingWindow jw = new JoinMeetingWindow(meetingID);
            jw.Show();
        }
        /// <summary>
        /// Entry point of the organizer flow; it returns as soon as the worker is started, and
        /// every later step runs in the RunWorkerCompleted handler.
        /// </summary>
        public void MeetNow(int UserID, int contentID)
        {
            // No window stays open between the dialogs of Meet Now, so the program ends only on an
            // explicit Shutdown until the meeting window is up.
            Application.Current.ShutdownMode = ShutdownMode.OnExplicitShutdown;
            PlanLoadingWindow loaderwindow = new PlanLoadingWindow();
            loaderwindow.Topmost = true;
            loaderwindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            loaderwindow.UpdateStatus("Schedule meeting ...");
            loaderwindow.Show();
            // Only the scheduling call runs on the worker thread; RunWorkerCompleted is raised
            // back on the UI thread that called RunWorkerAsync, which lets the handler open
            // windows and call the service again.
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += delegate(object sender, DoWorkEventArgs e)
            {
                e.Result = this.ScheduleMeetNow(UserID, contentID);
            };
            bw.RunWorkerCompleted += delegate(object sender, RunWorkerCompletedEventArgs e)
            {
                // An exception from ScheduleMeetNow arrives here as e.Error; e.Result must not be
                // read in that case, because BackgroundWorker throws when Result is read after an
                // error.
                if (e.Error != null)
                {
                    MessageBox.Show("Unable to schedule a meeting! Please try again later", "Schedule Meeting Fail", MessageBoxButton.OK, MessageBoxImage.Warning);
                    Application.Current.Shutdown();
                    return;
                }
                else
                {
                    loaderwindow.Close();
                }
                int meetingid = (int)e.Result;

                // Called on the UI thread; it may return null, and the success window is shown
                // either way.
                string url = RetrieveMeetingURL(meetingid);
                OrganizingMeetingSuccess new_meetingsucess =
                new OrganizingMeetingSuccess(meetingid, url);
                new_meetingsucess.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                new_meetingsucess.ShowDialog();

                // DialogResult true, set by the Meet Now button, starts the meeting; false or null
                // ends the application, since with OnExplicitShutdown nothing else would end it.
                if (new_meetingsucess.DialogResult != null)
                {
                    if (new_meetingsucess.DialogResult.Value)
                    {
                        try
                        {
                            // StartMeeting rethrows service failures, which are caught here;
                            // failures after the session has started are handled inside
                            // StartMeeting itself.
                            StartMeeting(meetingid, UserID);
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("Unable to start the meeting! Please try again later", "Start Meeting Fail", MessageBoxButton.OK, MessageBoxImage.Warning);
                            Application.Current.Shutdown();
                        }
                    }
                    else
                    {
                        Application.Current.Shutdown();
                    }
                }
                else
                {
                    Application.Current.Shutdown();
                }
            };
            bw.RunWorkerAsync();
        }


    }
}
