/*
 * Relays callbacks made through the IEvoVoIPEvents interface to .NET delegates. Every interface
 * method reads its matching public delegate field and, when that field is non-null, invokes it
 * with the same arguments in the same order; when the field is null the callback is silently
 * dropped. The delegate fields and one integer are the only state, and all are public, so any code
 * holding the object can attach or detach a handler at any moment by assigning a field. The
 * internal constructor starts every handler as null and the integer at 0, so no callback reaches
 * any handler until a delegate has been stored.
 */
namespace ZenteVex
{
    using System.Runtime.InteropServices;
    
    
    
    /// <summary>
    /// FHidden marks the class as hidden in an exported type library, and ClassInterfaceType.None
    /// stops COM from receiving an automatic class interface, so COM callers reach this object only
    /// through the interfaces it implements, IEvoVoIPEvents among them.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class IEvoVoIPEvents_SinkHelper : IEvoVoIPEvents
    {
        /// <summary>
        /// Each m_On...Delegate field pairs with the interface method of the same event name;
        /// storing a delegate enables forwarding for that one event, and storing null disables it
        /// again. Because delegates are multicast, a field built by combining several handlers
        /// calls each of them in turn on every callback.
        /// </summary>
        public IEvoVoIPEvents_OnRemoveFileEventHandler m_OnRemoveFileDelegate;
        
        public IEvoVoIPEvents_OnUserAudioDataEventHandler m_OnUserAudioDataDelegate;
        
        public IEvoVoIPEvents_OnUserLoggedInEventHandler m_OnUserLoggedInDelegate;
        
        public IEvoVoIPEvents_OnUserLoggedOutEventHandler m_OnUserLoggedOutDelegate;
        
        public IEvoVoIPEvents_OnSoundDeviceErrorEventHandler m_OnSoundDeviceErrorDelegate;
        
        public IEvoVoIPEvents_OnConnectSuccessEventHandler m_OnConnectSuccessDelegate;
        
        public IEvoVoIPEvents_OnConnectFailedEventHandler m_OnConnectFailedDelegate;
        
        public IEvoVoIPEvents_OnConnectionLostEventHandler m_OnConnectionLostDelegate;
        
        public IEvoVoIPEvents_OnAcceptedEventHandler m_OnAcceptedDelegate;
        
        public IEvoVoIPEvents_OnKickedEventHandler m_OnKickedDelegate;
        
        public IEvoVoIPEvents_OnAddUserEventHandler m_OnAddUserDelegate;
        
        public IEvoVoIPEvents_OnUpdateUserEventHandler m_OnUpdateUserDelegate;
        
        public IEvoVoIPEvents_OnRemoveUserEventHandler m_OnRemoveUserDelegate;
        
        public IEvoVoIPEvents_OnAddChannelEventHandler m_OnAddChannelDelegate;
        
        public IEvoVoIPEvents_OnUpdateChannelEventHandler m_OnUpdateChannelDelegate;
        
        public IEvoVoIPEvents_OnRemoveChannelEventHandler m_OnRemoveChannelDelegate;
        
        public IEvoVoIPEvents_OnCommandErrorEventHandler m_OnCommandErrorDelegate;
        
        public IEvoVoIPEvents_OnJoinedChannelEventHandler m_OnJoinedChannelDelegate;
        
        public IEvoVoIPEvents_OnChannelMessageEventHandler m_OnChannelMessageDelegate;
        
        public IEvoVoIPEvents_OnUserMessageEventHandler m_OnUserMessageDelegate;
        
        public IEvoVoIPEvents_OnUserTalkingEventHandler m_OnUserTalkingDelegate;
        
        public IEvoVoIPEvents_OnUserStoppedTalkingEventHandler m_OnUserStoppedTalkingDelegate;
        
        public IEvoVoIPEvents_OnHotKeyToggleEventHandler m_OnHotKeyToggleDelegate;
        
        public IEvoVoIPEvents_OnServerUpdateEventHandler m_OnServerUpdateDelegate;
        
        public IEvoVoIPEvents_OnTestKeyToggleEventHandler m_OnTestKeyToggleDelegate;
        
        public IEvoVoIPEvents_OnBroadcastMessageEventHandler m_OnBroadcastMessageDelegate;
        
        public IEvoVoIPEvents_OnLoggedOutEventHandler m_OnLoggedOutDelegate;
        
        public IEvoVoIPEvents_OnLeftChannelEventHandler m_OnLeftChannelDelegate;
        
        public IEvoVoIPEvents_OnFileTransferBeginEventHandler m_OnFileTransferBeginDelegate;
        
        public IEvoVoIPEvents_OnFileTransferCompletedEventHandler m_OnFileTransferCompletedDelegate;
        
        public IEvoVoIPEvents_OnFileTransferFailedEventHandler m_OnFileTransferFailedDelegate;
        
        public IEvoVoIPEvents_OnListCommandCompletedEventHandler m_OnListCommandCompletedDelegate;
        
        public IEvoVoIPEvents_OnAddFileEventHandler m_OnAddFileDelegate;
        
        /// <summary>
        /// Starts at 0 in the constructor and is neither read nor changed by any method of this
        /// class, so its value is whatever outside code assigns to it.
        /// </summary>
        public int m_dwCookie;
        
        /// <summary>
        /// Forwards both integers unchanged. With no handler stored the call returns having done
        /// nothing, and any exception a handler throws is not caught here, so it travels back to
        /// whoever raised the callback.
        /// </summary>
        public void OnRemoveFile(int nDownloadID, int nReason)
        {
            if ((this.m_OnRemoveFileDelegate != null))
            {
                this.m_OnRemoveFileDelegate(nDownloadID, nReason);
                return;
            }
        }
        
        /// <summary>
        /// samples is passed by reference through to the handler, so if the handler assigns a
        /// different array to it, the caller of OnUserAudioData sees that new array once the call
        /// returns; a null samples is forwarded without any check, as is any nValues.
        /// </summary>
        public void OnUserAudioData(int nUserID, int frequency, ref System.Array samples, int nValues)
        {
            if ((this.m_OnUserAudioDataDelegate != null))
            {
                this.m_OnUserAudioDataDelegate(nUserID, frequency, ref samples, nValues);
                return;
            }
        }
        
        /// <summary>
        /// The user ID is not validated or range-checked before it reaches the handler.
        /// </summary>
        public void OnUserLoggedIn(int nUserID)
        {
            if ((this.m_OnUserLoggedInDelegate != null))
            {
                this.m_OnUserLoggedInDelegate(nUserID);
                return;
            }
        }
        
        /// <summary>
        /// Linked to OnUserLoggedIn only by name; this class keeps no record of which users are
        /// logged in, so repeated or unmatched calls all reach the handler.
        /// </summary>
        public void OnUserLoggedOut(int nUserID)
        {
            if ((this.m_OnUserLoggedOutDelegate != null))
            {
                this.m_OnUserLoggedOutDelegate(nUserID);
                return;
            }
        }
        
        public void OnSoundDeviceError(int nDeviceID)
        {
            if ((this.m_OnSoundDeviceErrorDelegate != null))
            {
                this.m_OnSoundDeviceErrorDelegate(nDeviceID);
                return;
            }
        }
        
        /// <summary>
        /// Parameterless events like this one carry no data, so a handler learns only that the
        /// event occurred.
        /// </summary>
        public void OnConnectSuccess()
        {
            if ((this.m_OnConnectSuccessDelegate != null))
            {
                this.m_OnConnectSuccessDelegate();
                return;
            }
        }
        
        /// <summary>
        /// The class tracks no connection state, so nothing here stops both this and
        /// OnConnectSuccess, or neither, from being reported for one attempt.
        /// </summary>
        public void OnConnectFailed()
        {
            if ((this.m_OnConnectFailedDelegate != null))
            {
                this.m_OnConnectFailedDelegate();
                return;
            }
        }
        
        /// <summary>
        /// Nothing is cleared when this fires; attached delegates stay in place and keep receiving
        /// any later events.
        /// </summary>
        public void OnConnectionLost()
        {
            if ((this.m_OnConnectionLostDelegate != null))
            {
                this.m_OnConnectionLostDelegate();
                return;
            }
        }
        
        /// <summary>
        /// The ID is forwarded but not stored, so the object holds no copy of it afterwards.
        /// </summary>
        public void OnAccepted(int nMyUserID)
        {
            if ((this.m_OnAcceptedDelegate != null))
            {
                this.m_OnAcceptedDelegate(nMyUserID);
                return;
            }
        }
        
        public void OnKicked()
        {
            if ((this.m_OnKickedDelegate != null))
            {
                this.m_OnKickedDelegate();
                return;
            }
        }
        
        /// <summary>
        /// nUpdateFlags is passed through without interpretation; any meaning of its bits is left
        /// to the handler.
        /// </summary>
        public void OnAddUser(int nUserID, int nUpdateFlags)
        {
            if ((this.m_OnAddUserDelegate != null))
            {
                this.m_OnAddUserDelegate(nUserID, nUpdateFlags);
                return;
            }
        }
        
        /// <summary>
        /// Same argument shape as OnAddUser but its own field, so the two events can be routed to
        /// different handlers or one left unhandled.
        /// </summary>
        public void OnUpdateUser(int nUserID, int nUpdateFlags)
        {
            if ((this.m_OnUpdateUserDelegate != null))
            {
                this.m_OnUpdateUserDelegate(nUserID, nUpdateFlags);
                return;
            }
        }
        
        /// <summary>
        /// Both IDs are forwarded in the order received: user first, channel second.
        /// </summary>
        public void OnRemoveUser(int nUserID, int nChannelID)
        {
            if ((this.m_OnRemoveUserDelegate != null))
            {
                this.m_OnRemoveUserDelegate(nUserID, nChannelID);
                return;
            }
        }
        
        public void OnAddChannel(int nChannelID)
        {
            if ((this.m_OnAddChannelDelegate != null))
            {
                this.m_OnAddChannelDelegate(nChannelID);
                return;
            }
        }
        
        public void OnUpdateChannel(int nChannelID)
        {
            if ((this.m_OnUpdateChannelDelegate != null))
            {
                this.m_OnUpdateChannelDelegate(nChannelID);
                return;
            }
        }
        
        /// <summary>
        /// Channel add, update and remove each use a separate field; the helper does not check that
        /// a removed channel was ever added.
        /// </summary>
        public void OnRemoveChannel(int nChannelID)
        {
            if ((this.m_OnRemoveChannelDelegate != null))
            {
                this.m_OnRemoveChannelDelegate(nChannelID);
                return;
            }
        }
        
        /// <summary>
        /// The error code is handed on without mapping; with no handler stored, the error is
        /// discarded silently.
        /// </summary>
        public void OnCommandError(int nErrorCode)
        {
            if ((this.m_OnCommandErrorDelegate != null))
            {
                this.m_OnCommandErrorDelegate(nErrorCode);
                return;
            }
        }
        
        public void OnJoinedChannel(int nChannelID)
        {
            if ((this.m_OnJoinedChannelDelegate != null))
            {
                this.m_OnJoinedChannelDelegate(nChannelID);
                return;
            }
        }
        
        /// <summary>
        /// Argument order is channel, user, message; a null or empty message is forwarded as given.
        /// </summary>
        public void OnChannelMessage(int nChannelID, int nUserID, string message)
        {
            if ((this.m_OnChannelMessageDelegate != null))
            {
                this.m_OnChannelMessageDelegate(nChannelID, nUserID, message);
                return;
            }
        }
        
        public void OnUserMessage(int nUserID, string message)
        {
            if ((this.m_OnUserMessageDelegate != null))
            {
                this.m_OnUserMessageDelegate(nUserID, message);
                return;
            }
        }
        
        public void OnUserTalking(int nUserID)
        {
            if ((this.m_OnUserTalkingDelegate != null))
            {
                this.m_OnUserTalkingDelegate(nUserID);
                return;
            }
        }
        
        public void OnUserStoppedTalking(int nUserID)
        {
            if ((this.m_OnUserStoppedTalkingDelegate != null))
            {
                this.m_OnUserStoppedTalkingDelegate(nUserID);
                return;
            }
        }
        
        /// <summary>
        /// bActive is forwarded unchanged on every call, so a handler that cares about state
        /// changes must ignore repeated values itself.
        /// </summary>
        public void OnHotKeyToggle(int nHotKeyID, bool bActive)
        {
            if ((this.m_OnHotKeyToggleDelegate != null))
            {
                this.m_OnHotKeyToggleDelegate(nHotKeyID, bActive);
                return;
            }
        }
        
        public void OnServerUpdate()
        {
            if ((this.m_OnServerUpdateDelegate != null))
            {
                this.m_OnServerUpdateDelegate();
                return;
            }
        }
        
        /// <summary>
        /// Separate field from OnHotKeyToggle although the parameters match, so assigning a handler
        /// to one does not hook the other.
        /// </summary>
        public void OnTestKeyToggle(int nHotKeyID, bool bActive)
        {
            if ((this.m_OnTestKeyToggleDelegate != null))
            {
                this.m_OnTestKeyToggleDelegate(nHotKeyID, bActive);
                return;
            }
        }
        
        public void OnBroadcastMessage(int nUserID, string message)
        {
            if ((this.m_OnBroadcastMessageDelegate != null))
            {
                this.m_OnBroadcastMessageDelegate(nUserID, message);
                return;
            }
        }
        
        public void OnLoggedOut()
        {
            if ((this.m_OnLoggedOutDelegate != null))
            {
                this.m_OnLoggedOutDelegate();
                return;
            }
        }
        
        public void OnLeftChannel(int nChannelID)
        {
            if ((this.m_OnLeftChannelDelegate != null))
            {
                this.m_OnLeftChannelDelegate(nChannelID);
                return;
            }
        }
        
        /// <summary>
        /// Begin, Completed and Failed are independent callbacks; no ordering between them is
        /// enforced here, and the download ID is not tracked across them.
        /// </summary>
        public void OnFileTransferBegin(int nDownloadID)
        {
            if ((this.m_OnFileTransferBeginDelegate != null))
            {
                this.m_OnFileTransferBeginDelegate(nDownloadID);
                return;
            }
        }
        
        public void OnFileTransferCompleted(int nDownloadID)
        {
            if ((this.m_OnFileTransferCompletedDelegate != null))
            {
                this.m_OnFileTransferCompletedDelegate(nDownloadID);
                return;
            }
        }
        
        /// <summary>
        /// nReason is passed through as the raw integer received.
        /// </summary>
        public void OnFileTransferFailed(int nDownloadID, int nReason)
        {
            if ((this.m_OnFileTransferFailedDelegate != null))
            {
                this.m_OnFileTransferFailedDelegate(nDownloadID, nReason);
                return;
            }
        }
        
        public void OnListCommandCompleted()
        {
            if ((this.m_OnListCommandCompletedDelegate != null))
            {
                this.m_OnListCommandCompletedDelegate();
                return;
            }
        }
        
        /// <summary>
        /// nSize is forwarded as the signed int received, with no check for negative values.
        /// </summary>
        public void OnAddFile(int nDownloadID, int nSize)
        {
            if ((this.m_OnAddFileDelegate != null))
            {
                this.m_OnAddFileDelegate(nDownloadID, nSize);
                return;
            }
        }
        
        /// <summary>
        /// Internal, so only code in the same assembly can create the helper. Each assignment
        /// repeats the default the runtime already gives these fields (null and 0), making the
        /// starting state explicit: no handlers attached and every callback ignored.
        /// </summary>
        internal IEvoVoIPEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_OnRemoveFileDelegate = null;
            this.m_OnUserAudioDataDelegate = null;
            this.m_OnUserLoggedInDelegate = null;
            this.m_OnUserLoggedOutDelegate = null;
            this.m_OnSoundDeviceErrorDelegate = null;
            this.m_OnConnectSuccessDelegate = null;
            this.m_OnConnectFailedDelegate = null;
            this.m_OnConnectionLostDelegate = null;
            this.m_OnAcceptedDelegate = null;
            this.m_OnKickedDelegate = null;
            this.m_OnAddUserDelegate = null;
            this.m_OnUpdateUserDelegate = null;
            this.m_OnRemoveUserDelegate = null;
            this.m_OnAddChannelDelegate = null;
            this.m_OnUpdateChannelDelegate = null;
            this.m_OnRemoveChannelDelegate = null;
            this.m_OnCommandErrorDelegate = null;
            this.m_OnJoinedChannelDelegate = null;
            this.m_OnChannelMessageDelegate = null;
            this.m_OnUserMessageDelegate = null;
            this.m_OnUserTalkingDelegate = null;
            this.m_OnUserStoppedTalkingDelegate = null;
            this.m_OnHotKeyToggleDelegate = null;
            this.m_OnServerUpdateDelegate = null;
            this.m_OnTestKeyToggleDelegate = null;
            this.m_OnBroadcastMessageDelegate = null;
            this.m_OnLoggedOutDelegate = null;
            this.m_OnLeftChannelDelegate = null;
            this.m_OnFileTransferBeginDelegate = null;
            this.m_OnFileTransferCompletedDelegate = null;
            this.m_OnFileTransferFailedDelegate = null;
            this.m_OnListCommandCompletedDelegate = null;
            this.m_OnAddFileDelegate = null;
        }
    }
}
