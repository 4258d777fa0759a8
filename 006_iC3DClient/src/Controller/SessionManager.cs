using System;
using iC3D_Client.Data;

namespace iC3D_Client.Controller
{
    /// <summary>
    /// One meeting session of the current user: who the user is, the servers of the meeting, its
    /// scene and room, and the state of its two connections.
    /// </summary>
    public class SessionManager : IDisposable
    {
        public SessionManager()
        {
            SceneInformation = new SceneInformation();
            CurrentConnectionState = new ConnectionStateMachine();
        }

        public MeetingUserInformation UserInformation { get; set; }

        public MeetingServerInformation ServerInformation { get; set; }

        public SceneInformation SceneInformation { get; private set; }

        internal MeetingRoomInformation RoomInformation { get; set; }

        public bool IsOrganizer { get; set; }

        /// <summary>
        /// Set by the meeting window, which creates, connects and disposes it.
        /// </summary>
        public VoIPController VoipController { get; set; }

        public ConnectionStateMachine CurrentConnectionState { get; private set; }

        /// <summary>
        /// Ends the session: its scene's downloaded files are removed.
        /// </summary>
        public void Dispose()
        {
            SceneInformation.Dispose();
            VoipController = null;
        }
    }
}
