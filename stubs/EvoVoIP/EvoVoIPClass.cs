// STAND-IN for the VoIP engine (the class behind ZenteVex.EvoVoIP) and its VoIP server, in one
// process. It plays and records no sound and opens no socket. Its sound system has one default
// input and one default output device (ID 0; -1 also picks it). The "server" is shared by every
// EvoVoIPClass object of the process: users who join the same channel name meet there, and the
// server and channel passwords are not checked. Every callback goes to the IEvoVoIPEvents sinks
// that ZenteVex.EvoVoIP registers, on the thread of the call that causes it.
using System.Collections.Generic;
using System.Linq;

namespace ZenteVex
{
    public class EvoVoIPClass : EvoVoIP
    {
        private const int DefaultDeviceID = 0;

        private class Channel
        {
            public int ID;
            public string Name;
            public readonly List<EvoVoIPClass> Members = new List<EvoVoIPClass>();
        }

        // The server: its logged-in users and its channels by name.
        private static readonly object server = new object();
        private static readonly List<EvoVoIPClass> users = new List<EvoVoIPClass>();
        private static readonly Dictionary<string, Channel> channels = new Dictionary<string, Channel>();
        private static int lastUserID, lastChannelID;

        private readonly SortedDictionary<int, IEvoVoIPEvents> sinks = new SortedDictionary<int, IEvoVoIPEvents>();
        private int lastCookie;
        private bool soundSystem, connected;
        private User user;
        private Channel channel;

        protected override int Advise(IEvoVoIPEvents pUnkSink)
        {
            lock (sinks)
            {
                sinks.Add(++lastCookie, pUnkSink);
                return lastCookie;
            }
        }

        protected override void Unadvise(int dwCookie)
        {
            lock (sinks)
            {
                sinks.Remove(dwCookie);
            }
        }

        private void Raise(System.Action<IEvoVoIPEvents> callback)
        {
            IEvoVoIPEvents[] targets;
            lock (sinks)
            {
                targets = sinks.Values.ToArray();
            }
            foreach (IEvoVoIPEvents sink in targets)
            {
                callback(sink);
            }
        }

        #region Sound system

        private static bool IsDevice(int nDeviceID)
        {
            return nDeviceID == DefaultDeviceID || nDeviceID == -1;
        }

        public override bool InitSoundSystem(int nSoundSystem, int nInputDeviceID, int nOutputDeviceID)
        {
            if (soundSystem || nSoundSystem != (int)SoundSystem.SOUND_3D_VECTORSOUND
                || !IsDevice(nInputDeviceID) || !IsDevice(nOutputDeviceID))
            {
                return false;
            }
            return soundSystem = true;
        }

        public override bool RestartSoundSystem(int nSoundSystem, int nInputDeviceID, int nOutputDeviceID)
        {
            ShutdownSoundSystem();
            return InitSoundSystem(nSoundSystem, nInputDeviceID, nOutputDeviceID);
        }

        public override bool ShutdownSoundSystem()
        {
            bool was = soundSystem;
            soundSystem = false;
            return was;
        }

        public override bool IsSoundSystemInitialized()
        {
            return soundSystem;
        }

        public override int GetInputDeviceCount(int nSoundSystem)
        {
            return nSoundSystem == (int)SoundSystem.SOUND_3D_VECTORSOUND ? 1 : 0;
        }

        public override int GetInputDeviceID(int nSoundSystem, int nIndex)
        {
            return DefaultDeviceID;
        }

        public override string GetInputDeviceName(int nSoundSystem, int nIndex)
        {
            return "Default input device";
        }

        public override int GetOutputDeviceCount(int nSoundSystem)
        {
            return GetInputDeviceCount(nSoundSystem);
        }

        public override int GetOutputDeviceID(int nSoundSystem, int nIndex)
        {
            return DefaultDeviceID;
        }

        public override string GetOutputDeviceName(int nSoundSystem, int nIndex)
        {
            return "Default output device";
        }

        /// <summary>Nothing is recorded, so the input is silent.</summary>
        public override int GetCurrentInputLevel()
        {
            return 0;
        }

        // No sound is played or recorded, so volume, voice activation, denoising and gain
        // control have nothing to act on.
        public override void SetMasterVolume(int nVolume) { }
        public override void SetVoiceActivated(bool bEnable) { }
        public override void SetVoiceActivationLevel(int nLevel) { }
        public override void SetDenoising(bool bEnable) { }
        public override void EnableAGC(bool bEnable) { }
        public override void SetAGCSettings(ref AGC agc) { }

        #endregion

        #region Server

        /// <summary>Fails (OnConnectFailed) without a host or a valid TCP port.</summary>
        public override bool Connect(string szHostAddress, int nTcpPort, int nUdpPort, int nLocalTcpPort, int nLocalUdpPort)
        {
            if (connected)
            {
                return false;
            }
            if (string.IsNullOrEmpty(szHostAddress) || nTcpPort <= 0 || nTcpPort > 65535)
            {
                Raise(s => s.OnConnectFailed());
                return true;
            }
            connected = true;
            Raise(s => s.OnConnectSuccess());
            return true;
        }

        public override bool IsConnected()
        {
            return connected;
        }

        public override bool DoLogin(string szNickName, string szServerPassword)
        {
            int id;
            lock (server)
            {
                if (!connected || user.nUserID != 0)
                {
                    return false;
                }
                user = new User { nUserID = ++lastUserID, szNickName = szNickName, szStatusMsg = string.Empty };
                users.Add(this);
                id = user.nUserID;
            }
            Raise(s => s.OnAccepted(id));
            return true;
        }

        /// <summary>
        /// The joiner learns of everyone in the channel, itself included, then that it has joined;
        /// the others learn of the joiner. OnAddUser carries the channel ID as its second value.
        /// </summary>
        public override bool DoJoinChannel(string szChannelName, string szPassword, string szTopic, string szOpPassword)
        {
            List<EvoVoIPClass> others;
            int[] present;
            int me, id;
            lock (server)
            {
                if (user.nUserID == 0 || channel != null)
                {
                    return false;
                }
                if (!channels.TryGetValue(szChannelName, out channel))
                {
                    channels[szChannelName] = channel = new Channel { ID = ++lastChannelID, Name = szChannelName };
                }
                others = channel.Members.ToList();
                channel.Members.Add(this);
                user.nChannelID = id = channel.ID;
                me = user.nUserID;
                present = channel.Members.Select(m => m.user.nUserID).ToArray();
            }
            foreach (int u in present)
            {
                Raise(s => s.OnAddUser(u, id));
            }
            Raise(s => s.OnJoinedChannel(id));
            foreach (EvoVoIPClass m in others)
            {
                m.Raise(s => s.OnAddUser(me, id));
            }
            return true;
        }

        private List<EvoVoIPClass> ChannelMembers()
        {
            lock (server)
            {
                return channel == null ? new List<EvoVoIPClass>() : channel.Members.ToList();
            }
        }

        /// <summary>Goes to everyone in the sender's channel, the sender included.</summary>
        public override bool DoChannelMessage(string szMessage)
        {
            int me = user.nUserID, id = user.nChannelID;
            List<EvoVoIPClass> members = ChannelMembers();
            foreach (EvoVoIPClass m in members)
            {
                m.Raise(s => s.OnChannelMessage(id, me, szMessage));
            }
            return members.Count > 0;
        }

        public override bool DoUserMessage(int nUserID, string szMessage)
        {
            EvoVoIPClass to;
            int me;
            lock (server)
            {
                me = user.nUserID;
                to = me == 0 ? null : users.Find(u => u.user.nUserID == nUserID);
            }
            if (to == null)
            {
                return false;
            }
            to.Raise(s => s.OnUserMessage(me, szMessage));
            return true;
        }

        /// <summary>Everyone in the user's channel (or the user alone) gets OnUpdateUser.</summary>
        public override bool DoChangeStatus(int nStatusMode, string szStatusMessage)
        {
            int me, id;
            lock (server)
            {
                if (user.nUserID == 0)
                {
                    return false;
                }
                user.szStatusMsg = szStatusMessage;
                me = user.nUserID;
                id = user.nChannelID;
            }
            List<EvoVoIPClass> members = ChannelMembers();
            foreach (EvoVoIPClass m in members.Count > 0 ? members : new List<EvoVoIPClass> { this })
            {
                m.Raise(s => s.OnUpdateUser(me, id));
            }
            return true;
        }

        public override User GetUser(int nUserID)
        {
            lock (server)
            {
                EvoVoIPClass u = users.Find(x => x.user.nUserID == nUserID);
                return u == null ? new User() : u.user;
            }
        }

        public override int GetMyUserID()
        {
            return user.nUserID;
        }

        public override int GetMyChannelID()
        {
            return user.nChannelID;
        }

        /// <summary>Takes the user off the server; the others in its channel get OnRemoveUser.</summary>
        private bool Leave()
        {
            List<EvoVoIPClass> others = new List<EvoVoIPClass>();
            int me, id;
            lock (server)
            {
                if (user.nUserID == 0)
                {
                    return false;
                }
                if (channel != null)
                {
                    channel.Members.Remove(this);
                    if (channel.Members.Count == 0)
                    {
                        channels.Remove(channel.Name);
                    }
                    others = channel.Members.ToList();
                }
                users.Remove(this);
                me = user.nUserID;
                id = user.nChannelID;
                user = new User();
                channel = null;
            }
            foreach (EvoVoIPClass m in others)
            {
                m.Raise(s => s.OnRemoveUser(me, id));
            }
            return true;
        }

        public override bool DoLogout()
        {
            if (!Leave())
            {
                return false;
            }
            Raise(s => s.OnLoggedOut());
            return true;
        }

        public override bool Disconnect()
        {
            Leave();
            bool was = connected;
            connected = false;
            return was;
        }

        public override void CloseVoIP()
        {
            Disconnect();
            ShutdownSoundSystem();
        }

        #endregion
    }
}
