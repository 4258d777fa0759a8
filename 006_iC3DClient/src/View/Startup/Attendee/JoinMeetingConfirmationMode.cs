/*
 * Two-value enum that chooses whether a meeting is joined as an attendee or as the organizer.
 */
using System.Windows;
using System.Windows.Controls;
using iC3D_Client.Data;
using iC3D_Client.Util;
using iC3D_Client.LobbyServices;
using log4net;

namespace iC3D_Client.View.Startup.Attendee
{
    enum JoinMeetingConfirmationMode { JoinAsAttendee, JoinAsOrganizer}
}
