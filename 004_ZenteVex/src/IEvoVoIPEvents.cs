/*
 * Callback contract the VoIP engine invokes on each registered sink, followed by one delegate type
 * per callback with an identical parameter list, in the same order. The delegates let a single
 * callback's handler be stored and attached as an event. EvoVoIP exposes thirteen of them as
 * events, each feeding the matching delegate field of a sink helper.
 */
namespace ZenteVex
{
    /// <summary>
    /// The VoIP engine's callbacks. The engine calls them on every sink registered with it;
    /// ZenteVex.EvoVoIP registers an IEvoVoIPEvents_SinkHelper for each handler attached to its events.
    /// </summary>
    public interface IEvoVoIPEvents
    {
        /// <summary>
        /// OnRemoveFile, OnAddFile and the three OnFileTransfer methods all carry nDownloadID, so a
        /// listener can match notices about one file by it.
        /// </summary>
        void OnRemoveFile(int nDownloadID, int nReason);
        /// <summary>
        /// samples is an untyped System.Array passed by ref, with nValues and frequency beside it.
        /// Its element type is not fixed here, and an implementation may replace the array the
        /// caller holds.
        /// </summary>
        void OnUserAudioData(int nUserID, int frequency, ref System.Array samples, int nValues);
        void OnUserLoggedIn(int nUserID);
        void OnUserLoggedOut(int nUserID);
        void OnSoundDeviceError(int nDeviceID);
        /// <summary>
        /// Connection callbacks carry no arguments; OnAccepted is the one that delivers nMyUserID.
        /// </summary>
        void OnConnectSuccess();
        void OnConnectFailed();
        void OnConnectionLost();
        void OnAccepted(int nMyUserID);
        void OnKicked();
        /// <summary>
        /// OnAddUser and OnUpdateUser pass nUpdateFlags straight from the engine, and this contract
        /// does not define its bits. OnRemoveUser also names a channel.
        /// </summary>
        void OnAddUser(int nUserID, int nUpdateFlags);
        void OnUpdateUser(int nUserID, int nUpdateFlags);
        void OnRemoveUser(int nUserID, int nChannelID);
        void OnAddChannel(int nChannelID);
        void OnUpdateChannel(int nChannelID);
        void OnRemoveChannel(int nChannelID);
        void OnCommandError(int nErrorCode);
        void OnJoinedChannel(int nChannelID);
        /// <summary>
        /// Messages arrive as strings. Channel messages carry both channel and sender IDs, while
        /// user and broadcast messages carry only the sender.
        /// </summary>
        void OnChannelMessage(int nChannelID, int nUserID, string message);
        void OnUserMessage(int nUserID, string message);
        void OnUserTalking(int nUserID);
        void OnUserStoppedTalking(int nUserID);
        /// <summary>
        /// OnHotKeyToggle and OnTestKeyToggle share one shape: a key ID and whether that key is now
        /// active.
        /// </summary>
        void OnHotKeyToggle(int nHotKeyID, bool bActive);
        void OnServerUpdate();
        void OnTestKeyToggle(int nHotKeyID, bool bActive);
        void OnBroadcastMessage(int nUserID, string message);
        void OnLoggedOut();
        void OnLeftChannel(int nChannelID);
        void OnFileTransferBegin(int nDownloadID);
        void OnFileTransferCompleted(int nDownloadID);
        void OnFileTransferFailed(int nDownloadID, int nReason);
        void OnListCommandCompleted();
        void OnAddFile(int nDownloadID, int nSize);
    }

    /// <summary>
    /// Each delegate is named after the interface method it mirrors. For example, EvoVoIP's
    /// OnConnectSuccess event uses IEvoVoIPEvents_OnConnectSuccessEventHandler with that method's
    /// empty parameter list.
    /// </summary>
    public delegate void IEvoVoIPEvents_OnRemoveFileEventHandler(int nDownloadID, int nReason);
    /// <summary>
    /// The delegate keeps the ref on samples, so a handler of this type receives the array by
    /// reference, like the interface method.
    /// </summary>
    public delegate void IEvoVoIPEvents_OnUserAudioDataEventHandler(int nUserID, int frequency, ref System.Array samples, int nValues);
    public delegate void IEvoVoIPEvents_OnUserLoggedInEventHandler(int nUserID);
    public delegate void IEvoVoIPEvents_OnUserLoggedOutEventHandler(int nUserID);
    public delegate void IEvoVoIPEvents_OnSoundDeviceErrorEventHandler(int nDeviceID);
    public delegate void IEvoVoIPEvents_OnConnectSuccessEventHandler();
    public delegate void IEvoVoIPEvents_OnConnectFailedEventHandler();
    public delegate void IEvoVoIPEvents_OnConnectionLostEventHandler();
    public delegate void IEvoVoIPEvents_OnAcceptedEventHandler(int nMyUserID);
    public delegate void IEvoVoIPEvents_OnKickedEventHandler();
    public delegate void IEvoVoIPEvents_OnAddUserEventHandler(int nUserID, int nUpdateFlags);
    public delegate void IEvoVoIPEvents_OnUpdateUserEventHandler(int nUserID, int nUpdateFlags);
    public delegate void IEvoVoIPEvents_OnRemoveUserEventHandler(int nUserID, int nChannelID);
    public delegate void IEvoVoIPEvents_OnAddChannelEventHandler(int nChannelID);
    public delegate void IEvoVoIPEvents_OnUpdateChannelEventHandler(int nChannelID);
    public delegate void IEvoVoIPEvents_OnRemoveChannelEventHandler(int nChannelID);
    public delegate void IEvoVoIPEvents_OnCommandErrorEventHandler(int nErrorCode);
    public delegate void IEvoVoIPEvents_OnJoinedChannelEventHandler(int nChannelID);
    public delegate void IEvoVoIPEvents_OnChannelMessageEventHandler(int nChannelID, int nUserID, string message);
    public delegate void IEvoVoIPEvents_OnUserMessageEventHandler(int nUserID, string message);
    public delegate void IEvoVoIPEvents_OnUserTalkingEventHandler(int nUserID);
    public delegate void IEvoVoIPEvents_OnUserStoppedTalkingEventHandler(int nUserID);
    public delegate void IEvoVoIPEvents_OnHotKeyToggleEventHandler(int nHotKeyID, bool bActive);
    public delegate void IEvoVoIPEvents_OnServerUpdateEventHandler();
    public delegate void IEvoVoIPEvents_OnTestKeyToggleEventHandler(int nHotKeyID, bool bActive);
    public delegate void IEvoVoIPEvents_OnBroadcastMessageEventHandler(int nUserID, string message);
    public delegate void IEvoVoIPEvents_OnLoggedOutEventHandler();
    public delegate void IEvoVoIPEvents_OnLeftChannelEventHandler(int nChannelID);
    public delegate void IEvoVoIPEvents_OnFileTransferBeginEventHandler(int nDownloadID);
    public delegate void IEvoVoIPEvents_OnFileTransferCompletedEventHandler(int nDownloadID);
    public delegate void IEvoVoIPEvents_OnFileTransferFailedEventHandler(int nDownloadID, int nReason);
    public delegate void IEvoVoIPEvents_OnListCommandCompletedEventHandler();
    public delegate void IEvoVoIPEvents_OnAddFileEventHandler(int nDownloadID, int nSize);
}
