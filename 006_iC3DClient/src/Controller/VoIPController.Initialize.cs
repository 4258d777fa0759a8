/*
 * Prepares the VoIP client for use. The sound system starts with the input and output devices
 * chosen in the user profile, and the default voice settings are applied. The client's connection,
 * channel, user, message and talking events are then routed to this controller's handlers.
 * InitializedSuccessed is raised only after all of that succeeds; when the sound system fails,
 * nothing is attached and false is returned.
 */
using ZenteVex;

namespace iC3D_Client.Controller {
    public partial class VoIPController {
        /// <summary>
        /// Starts the sound system with the profile's devices, applies the default voice settings
        /// and attaches the VoIP callbacks. Returns false when the sound system does not start.
        /// </summary>
        public bool Initialize() {
            if (!voipclient.InitSoundSystem(_UserProfile.SelectedSoundSystem,
                    _UserProfile.SelectedInputDeviceID, _UserProfile.SelectedOutputDeviceID)) {
                log.Error("Unable to initialize the sound system");
                return false;
            }
            // Reached only once the sound system has started, since a failed start returns early.
            SetDefaultVoiceSetting();

            // Each successful call adds these handlers again, because += appends to an event
            // rather than replacing an earlier subscription.
            voipclient.OnConnectSuccess += voipclient_OnConnectSuccess;
            voipclient.OnConnectFailed += voipclient_OnConnectFailed;
            voipclient.OnConnectionLost += voipclient_OnConnectionLost;
            voipclient.OnAccepted += voipclient_OnAccepted;
            voipclient.OnLoggedOut += voipclient_OnLoggedOut;
            voipclient.OnJoinedChannel += voipclient_OnJoinedChannel;
            voipclient.OnAddUser += voipclient_OnAddUser;
            voipclient.OnUpdateUser += voipclient_OnUpdateUser;
            voipclient.OnRemoveUser += voipclient_OnRemoveUser;
            voipclient.OnChannelMessage += voipclient_OnChannelMessage;
            voipclient.OnUserMessage += voipclient_OnUserMessage;
            voipclient.OnUserTalking += voipclient_OnUserTalking;
            voipclient.OnUserStoppedTalking += voipclient_OnUserStoppedTalking;

            // The null check skips raising the event when nobody has subscribed.
            if (InitializedSuccessed != null) {
                InitializedSuccessed(this);
            }
            return true;
        }
    }
}
