/*
 * Declares the controller layer's contracts: a device descriptor, internal interfaces for a
 * session, scene loading with presenter following, and VoIP setup, messaging and device choice,
 * plus an organizer request enum. VoIP device listing hands back DeviceInfo entries.
 */
using System.Collections.Generic;
using iC3D_Client.Data;

namespace iC3D_Client.Controller
{
    /// <summary>
    /// Only devicename is shown to the user; deviceid is what is stored and matched when a device
    /// is chosen.
    /// </summary>
    public struct DeviceInfo
    {
        public string devicename;
        public int deviceid;
    }

    internal interface ISession
    {
        bool Connect();
        bool Disconnect();
    }

    internal interface IEon
    {
        void LoadSpace(string spaceURL);
        void LoadApplications(List<string> applicationURLList);
        void LoadPPTs(List<string> pptList);
        void SetAvatarType(int type);
        void ChangePresenterTo(string nickname);
        void FollowPresenter(bool isfollow);
        void ForceFollowingMe(bool isfollow);
    }

    internal interface IVoIP
    {
        bool Initialize();
        /// <summary>
        /// SessionManager goes by ref, so an implementation may replace the caller's instance.
        /// </summary>
        bool InitializeAndConnect(ref SessionManager info);
        bool Uninitialize();
        bool Connect(ref SessionManager info);
        bool Disconnect();
        void SendMessageToAll(string message);
        void SendMessageToUser(string message, int UID);
        List<DeviceInfo> ListInputDevices();
        List<DeviceInfo> ListOutputDevices();
        bool ValidateInputDeviceID(int id);
        bool ValidateOutputDeviceID(int id);
    }

    public enum OrganizerRequestState
    {
        MUTEALL, RELEASEALL
    }
}
