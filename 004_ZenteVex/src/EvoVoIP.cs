/*
 * Abstract client surface of the VoIP engine: sound-system and device control, server connection,
 * login, channel and messaging commands, and thirteen events. The events keep no delegate fields
 * of their own. Each attached handler becomes an advised sink, listed in m_aEventSinkHelpers with
 * its cookie, and removal searches that list to unadvise it. Subclasses supply every command and
 * the Advise and Unadvise pair, and the event accessors work only through that pair.
 */
using System;
using System.Collections.Generic;

namespace ZenteVex
{
    /// <summary>
    /// The VoIP engine as the client sees it. The engine itself is the class behind this one
    /// (EvoVoIPClass, in the EvoVoIP assembly). Each handler attached to an On* event goes into
    /// its own IEvoVoIPEvents_SinkHelper, which is registered with the engine as an
    /// IEvoVoIPEvents sink (Advise); detaching the handler unregisters it (Unadvise).
    /// </summary>
    public abstract class EvoVoIP
    {
        /// <summary>
        /// Every sink that is currently advised, in attach order, each holding the cookie Advise
        /// gave it. The list also serves as the lock object, and AddSink and RemoveSink touch it
        /// only inside that lock.
        /// </summary>
        private readonly List<IEvoVoIPEvents_SinkHelper> m_aEventSinkHelpers = new List<IEvoVoIPEvents_SinkHelper>();

        /// <summary>Registers a sink for every callback and returns its cookie.</summary>
        protected abstract int Advise(IEvoVoIPEvents pUnkSink);
        /// <summary>
        /// Takes a cookie that Advise returned; RemoveSink passes the cookie stored in the sink it
        /// has just taken off the list.
        /// </summary>
        protected abstract void Unadvise(int dwCookie);

        /// <summary>
        /// Every command below is abstract, so its behaviour and the meaning of its bool or int
        /// result rest with the concrete subclass.
        /// </summary>
        public abstract bool InitSoundSystem(int nSoundSystem, int nInputDeviceID, int nOutputDeviceID);
        public abstract bool RestartSoundSystem(int nSoundSystem, int nInputDeviceID, int nOutputDeviceID);
        public abstract bool ShutdownSoundSystem();
        public abstract bool IsSoundSystemInitialized();
        public abstract int GetInputDeviceCount(int nSoundSystem);
        public abstract int GetInputDeviceID(int nSoundSystem, int nIndex);
        public abstract string GetInputDeviceName(int nSoundSystem, int nIndex);
        public abstract int GetOutputDeviceCount(int nSoundSystem);
        public abstract int GetOutputDeviceID(int nSoundSystem, int nIndex);
        public abstract string GetOutputDeviceName(int nSoundSystem, int nIndex);
        public abstract int GetCurrentInputLevel();
        public abstract void SetMasterVolume(int nVolume);
        public abstract void SetVoiceActivated(bool bEnable);
        public abstract void SetVoiceActivationLevel(int nLevel);
        public abstract void SetDenoising(bool bEnable);
        public abstract void EnableAGC(bool bEnable);
        /// <summary>
        /// agc is passed by ref, so the implementation works on the caller's variable and may
        /// change it.
        /// </summary>
        public abstract void SetAGCSettings(ref AGC agc);

        public abstract bool Connect(string szHostAddress, int nTcpPort, int nUdpPort, int nLocalTcpPort, int nLocalUdpPort);
        public abstract bool IsConnected();
        public abstract bool Disconnect();
        public abstract bool DoLogin(string szNickName, string szServerPassword);
        public abstract bool DoLogout();
        public abstract bool DoJoinChannel(string szChannelName, string szPassword, string szTopic, string szOpPassword);
        public abstract bool DoChannelMessage(string szMessage);
        public abstract bool DoUserMessage(int nUserID, string szMessage);
        public abstract bool DoChangeStatus(int nStatusMode, string szStatusMessage);
        public abstract User GetUser(int nUserID);
        public abstract int GetMyUserID();
        public abstract int GetMyChannelID();
        public abstract void CloseVoIP();

        /// <summary>
        /// Add hands AddSink a setter that fills only this callback's delegate field in a fresh
        /// helper. Remove hands RemoveSink a getter for that same field, so a handler attached both
        /// here and to OnConnectFailed is detached only from the event named. Attaching one handler
        /// twice advises two sinks, and each remove unadvises one of them.
        /// </summary>
        public event IEvoVoIPEvents_OnConnectSuccessEventHandler OnConnectSuccess
        {
            add { AddSink(h => h.m_OnConnectSuccessDelegate = value, value); }
            remove { RemoveSink(h => h.m_OnConnectSuccessDelegate, value); }
        }

        public event IEvoVoIPEvents_OnConnectFailedEventHandler OnConnectFailed
        {
            add { AddSink(h => h.m_OnConnectFailedDelegate = value, value); }
            remove { RemoveSink(h => h.m_OnConnectFailedDelegate, value); }
        }

        public event IEvoVoIPEvents_OnConnectionLostEventHandler OnConnectionLost
        {
            add { AddSink(h => h.m_OnConnectionLostDelegate = value, value); }
            remove { RemoveSink(h => h.m_OnConnectionLostDelegate, value); }
        }

        public event IEvoVoIPEvents_OnAcceptedEventHandler OnAccepted
        {
            add { AddSink(h => h.m_OnAcceptedDelegate = value, value); }
            remove { RemoveSink(h => h.m_OnAcceptedDelegate, value); }
        }

        public event IEvoVoIPEvents_OnLoggedOutEventHandler OnLoggedOut
        {
            add { AddSink(h => h.m_OnLoggedOutDelegate = value, value); }
            remove { RemoveSink(h => h.m_OnLoggedOutDelegate, value); }
        }

        public event IEvoVoIPEvents_OnAddUserEventHandler OnAddUser
        {
            add { AddSink(h => h.m_OnAddUserDelegate = value, value); }
            remove { RemoveSink(h => h.m_OnAddUserDelegate, value); }
        }

        public event IEvoVoIPEvents_OnUpdateUserEventHandler OnUpdateUser
        {
            add { AddSink(h => h.m_OnUpdateUserDelegate = value, value); }
            remove { RemoveSink(h => h.m_OnUpdateUserDelegate, value); }
        }

        public event IEvoVoIPEvents_OnRemoveUserEventHandler OnRemoveUser
        {
            add { AddSink(h => h.m_OnRemoveUserDelegate = value, value); }
            remove { RemoveSink(h => h.m_OnRemoveUserDelegate, value); }
        }

        public event IEvoVoIPEvents_OnJoinedChannelEventHandler OnJoinedChannel
        {
            add { AddSink(h => h.m_OnJoinedChannelDelegate = value, value); }
            remove { RemoveSink(h => h.m_OnJoinedChannelDelegate, value); }
        }

        public event IEvoVoIPEvents_OnChannelMessageEventHandler OnChannelMessage
        {
            add { AddSink(h => h.m_OnChannelMessageDelegate = value, value); }
            remove { RemoveSink(h => h.m_OnChannelMessageDelegate, value); }
        }

        public event IEvoVoIPEvents_OnUserMessageEventHandler OnUserMessage
        {
            add { AddSink(h => h.m_OnUserMessageDelegate = value, value); }
            remove { RemoveSink(h => h.m_OnUserMessageDelegate, value); }
        }

        public event IEvoVoIPEvents_OnUserTalkingEventHandler OnUserTalking
        {
            add { AddSink(h => h.m_OnUserTalkingDelegate = value, value); }
            remove { RemoveSink(h => h.m_OnUserTalkingDelegate, value); }
        }

        public event IEvoVoIPEvents_OnUserStoppedTalkingEventHandler OnUserStoppedTalking
        {
            add { AddSink(h => h.m_OnUserStoppedTalkingDelegate = value, value); }
            remove { RemoveSink(h => h.m_OnUserStoppedTalkingDelegate, value); }
        }

        private void AddSink(Action<IEvoVoIPEvents_SinkHelper> set, Delegate handler)
        {
            // A null handler advises nothing, so attaching null is a no-op.
            if (handler == null)
            {
                return;
            }
            // One helper per handler gives each attachment its own cookie, so it can be unadvised
            // without touching other handlers.
            IEvoVoIPEvents_SinkHelper helper = new IEvoVoIPEvents_SinkHelper();
            set(helper);
            lock (m_aEventSinkHelpers)
            {
                // Advise and the list insert share the lock, so a concurrent RemoveSink never
                // finds an advised sink missing from the list. If Advise throws, the helper is not
                // listed.
                helper.m_dwCookie = Advise(helper);
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>Unregisters the first sink that holds this handler for that callback.</summary>
        private void RemoveSink(Func<IEvoVoIPEvents_SinkHelper, Delegate> get, Delegate handler)
        {
            lock (m_aEventSinkHelpers)
            {
                // Delegate.Equals matches target and method, and Find returns the earliest match.
                // So after attaching h twice, one remove unadvises the first sink and the second
                // stays advised. A null handler matches nothing because of the handler != null
                // test.
                IEvoVoIPEvents_SinkHelper helper = m_aEventSinkHelpers.Find(h => handler != null && handler.Equals(get(h)));
                // No match, for example a handler that was never attached, leaves both the list
                // and the engine untouched.
                if (helper != null)
                {
                    // List removal and Unadvise run under one lock, so no concurrent add or remove
                    // sees the sink listed but already unadvised.
                    m_aEventSinkHelpers.Remove(helper);
                    Unadvise(helper.m_dwCookie);
                }
            }
        }
    }
}
