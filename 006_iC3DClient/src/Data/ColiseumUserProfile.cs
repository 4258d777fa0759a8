/*
 * Holds the single per-process user profile for the client. One lazily created instance, reached
 * through GetUserProfile, owns the current SessionManager and the chosen audio devices.
 * InitilizeSession must run before GetCurrentSession is called. The device-ID getters read the
 * session's VoipController, so they fall back to -1 when no session exists yet. Device IDs are
 * cached in fields where -1 means unset: setters write through to the application settings and
 * save them, while getters reload and revalidate from settings whenever the cached value is -1.
 */
using System;
using System.Reflection;
using System.Web.Security;
using LorveVio.SharedComponent.Profile;
using iC3D_Client.Controller;
using log4net;

namespace iC3D_Client.Data
{
    public sealed class ColiseumUserProfile : UserProfile
    {

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region public methods
        /// <summary>
        /// Return current session. Throw exception if not yet initilized.
        /// </summary>
        public SessionManager GetCurrentSession()
        {
            // Callers that run before InitilizeSession get SessionIsNotInitilizedException rather
            // than a null session.
            if(_currentSession == null){
                throw new SessionIsNotInitilizedException("You have to initialize the session first.");
            }
            return _currentSession;
        }

        /// <summary>
        /// Initilize session.
        /// </summary>
        public SessionManager InitilizeSession()
        {
            // Each call creates a fresh SessionManager and replaces whatever session was held
            // before.
            _currentSession = new SessionManager();
            return _currentSession; 
        }

        /// <summary>
        /// Uninitilize session.
        /// </summary>
        public bool UninitilizeSession()
        {
            // Disposes the session before dropping the reference, so later GetCurrentSession calls
            // throw until a new session is initialized.
            _currentSession.Dispose();
            _currentSession = null;
            return true;
        }

        #endregion

        #region properties

        private SessionManager _currentSession;
        /// <summary>
        /// -1 marks a device ID as not yet resolved; the getters reload from settings while it
        /// stays -1.
        /// </summary>
        private int _SelectedInputDeviceID = -1;
        private int _SelectedOutputDeviceID = -1;

        public int SelectedInputDeviceID
        {
            get
            {
                // Only re-resolves while unset. Example: settings hold "3" and the VoipController
                // accepts 3, so 3 is cached and later reads return it without revalidating. If 3
                // is rejected, parsing fails or no session exists yet, the result is -1 and the
                // next read tries again.
                if (_SelectedInputDeviceID == -1)
                {
                    try
                    {
                        bool valid = false;

                        _SelectedInputDeviceID = int.Parse(Properties.Settings.Default.InputDeviceID);
                        valid = _currentSession.VoipController.ValidateInputDeviceID(_SelectedInputDeviceID);
                        if (!valid)
                        {
                            _SelectedInputDeviceID = -1;
                        }
                    }
                    catch
                    {
                        _SelectedInputDeviceID = -1;
                    }
                }

                return _SelectedInputDeviceID;
            }
            set
            {
                // The field is updated before saving, so a failed save is only logged and the new
                // value still holds for this run.
                _SelectedInputDeviceID = value;
                try
                {
                    Properties.Settings.Default["InputDeviceID"] = _SelectedInputDeviceID.ToString();
                    Properties.Settings.Default.Save();
                }
                catch (Exception ex)
                {
                    log.Error("Fail to set configuration", ex);
                }
            }
        }

        public int SelectedOutputDeviceID
        {
            get
            {
                // Same lookup as the input device, but validated with ValidateOutputDeviceID.
                if (_SelectedOutputDeviceID == -1)
                {
                    try
                    {
                        bool valid = false;

                        _SelectedOutputDeviceID = int.Parse(Properties.Settings.Default.OutputDeviceID);
                        valid = _currentSession.VoipController.ValidateOutputDeviceID(_SelectedOutputDeviceID);
                        if (!valid)
                        {
                            _SelectedOutputDeviceID = -1;
                        }
                    }
                    catch
                    {
                        _SelectedOutputDeviceID = -1;
                    }
                }

                return _SelectedOutputDeviceID;
            }
            set
            {
                _SelectedOutputDeviceID = value;
                try
                {
                    Properties.Settings.Default["OutputDeviceID"] = _SelectedOutputDeviceID.ToString();
                    Properties.Settings.Default.Save();
                }
                catch (Exception ex)
                {
                    log.Error("Fail to set configuration", ex);
                }
            }
        }

        public int SelectedSoundSystem
        {
            get
            {
                // Fixed to the 3D vector sound system; the property has no setter.
                return (int)ZenteVex.SoundSystem.SOUND_3D_VECTORSOUND;
            }
        }
        #endregion

        #region constructor/destructor

        /// <summary>
        /// Private, so the Nested holder is the only place an instance is created.
        /// </summary>
        private ColiseumUserProfile() : base()
        {
        }

        #endregion

        #region Nested Class to support thread-safe singleton

        private class Nested
        {
            /// <summary>
            /// The empty static constructor keeps the type from being marked beforefieldinit, so
            /// the instance is created on the first access to Nested rather than earlier.
            /// </summary>
            static Nested()
            {
            }
            internal static readonly ColiseumUserProfile instance = new ColiseumUserProfile();
        }
        #endregion

        private JoinMeetingWindow _StartupWindow;

        public JoinMeetingWindow StartupWindow
        {
            get { return _StartupWindow; }
            set { _StartupWindow = value; }
        }

        public int UserID { get; set; }
        

        public override void Logout()
        {
            //Remove cache UserName
            Properties.Settings.Default["CacheUserName"] = string.Empty;
            // Only the cached user name is cleared; the session and device IDs are left as they
            // are.
            Properties.Settings.Default.Save();

        }

        public bool IsLogin()
        {
            return false;
        }

        /// <summary>
        /// Returns the same instance on every call, and the runtime's type initialization makes its
        /// creation thread-safe.
        /// </summary>
        public static ColiseumUserProfile GetUserProfile
        {
            get
            {
                return Nested.instance;
            }
        }




        
    }
}
