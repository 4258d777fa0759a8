namespace iC3D_Client.Controller
{
    /// <summary>
    /// Tracks the session's two connections, to the multi-user server and to the VoIP server.
    /// </summary>
    public class ConnectionStateMachine
    {
        public enum EONServerStateEvent { EONServerConnected, EONServerDisconnected, EONServerReconnecting }

        public enum VoIPStateEvent { VoIPConnected, VoIPDisconnected, VoIPReconnecting }

        public delegate void StateChangedHandler(ConnectionStateMachine state);

        /// <summary>
        /// Raised on the thread of the change, whenever one of the two states changes.
        /// </summary>
        public event StateChangedHandler StateChanged;

        public ConnectionStateMachine()
        {
            EONServerState = EONServerStateEvent.EONServerDisconnected;
            VoIPState = VoIPStateEvent.VoIPDisconnected;
        }

        public EONServerStateEvent EONServerState { get; private set; }

        public VoIPStateEvent VoIPState { get; private set; }

        public void DoChangeState(EONServerStateEvent e)
        {
            if (EONServerState != e)
            {
                EONServerState = e;
                StateChanged?.Invoke(this);
            }
        }

        public void DoChangeState(VoIPStateEvent e)
        {
            if (VoIPState != e)
            {
                VoIPState = e;
                StateChanged?.Invoke(this);
            }
        }
    }
}
