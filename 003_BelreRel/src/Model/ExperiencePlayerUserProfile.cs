/*
 * Holds the signed-in user's state for the player as one shared instance, built on the first read
 * of Instance. It signs in against the portal services either with a login name and password or
 * with a social network ID. A successful sign-in records the user ID and the license feature bits
 * that StereoEnabled tests. The password route also writes or blanks the cached login in the user
 * settings. Failures become message boxes or a queued activation dialog, and Authenticate also
 * sets IsErrorMessageShown on them. Logout clears the cached name and the authenticated flag.
 */
using System;
using Eon.Services.ExperienceServices;
using log4net;
using System.Reflection;
using System.Net;
using System.Windows;
using Eon.Services.ExperienceServices.CreatorServices;
using System.ServiceModel;
using MessageBox = System.Windows.Forms.MessageBox;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;

namespace BelreRel.Model
{
    class ExperiencePlayerUserProfile:LorveVio.SharedComponent.Profile.UserProfile
    {
        /// <summary>
        /// Logger named after the declaring type; only the general catch in Authenticate writes to
        /// it.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Mask for the stereo feature: value 4 is bit 2, so feature bits 6 (binary 110) include it
        /// and 3 (binary 011) do not.
        /// </summary>
        private const ulong StereoLicenseFeatureBit = 4ul;
        
        /// <summary>
        /// The empty static constructor stops the runtime from running the field initializer early,
        /// so the shared profile is created once, on first access of Instance.
        /// </summary>
        private class Nested {
            static Nested() { }
            internal static readonly ExperiencePlayerUserProfile instance = new ExperiencePlayerUserProfile();
        }
        
        /// <summary>
        /// The constructor is public, so separate profiles can exist besides Instance; each starts
        /// unauthenticated with no error shown.
        /// </summary>
        public ExperiencePlayerUserProfile() {
            IsAuthenticated = false;
            IsErrorMessageShown = false;
        }

        static public ExperiencePlayerUserProfile Instance {
            get {
                return Nested.instance;
            }
        }

        /// <summary>
        /// Stays -1 until a sign-in succeeds; Logout does not reset it.
        /// </summary>
        private int _userid = -1;

        /// <summary>
        /// Overwritten from the license data of each service response.
        /// </summary>
        private ulong licensefeaturebit;

        public bool IsAuthenticated { get; private set; }

        public bool IsErrorMessageShown { get; private set; }

        public int UserID
        {
            get
            {
                return _userid;
            }
        }
        /// <summary>
        /// True when bit 2 is set in the stored feature bits, for example bits 5 (binary 101) give
        /// true.
        /// </summary>
        public bool StereoEnabled() {
            if ((licensefeaturebit & StereoLicenseFeatureBit)!= 0)
                return true;

            return false;
        }

        /// <summary>
        /// Authenticate queues this on the UI dispatcher so the modal dialog opens on the UI
        /// thread; ShowDialog blocks until it closes.
        /// </summary>
        private void ShowUserActivationDialog(string username)
        {
            View.UserActivationDialog uaDialog = new View.UserActivationDialog();
            uaDialog.userEmail = username;
            uaDialog.ShowDialog();
        }

        public override bool Authenticate(string _username, string _password, bool IsRememberMe)
        {
            try
            {
                UserData userInfo;
                
                
                IsAuthenticated = EEPortalServices.RetrieveUserProfile(out userInfo, _username, _password);
                
                // This runs before the rejection check, so the feature bits change even when the
                // credentials are refused.
                licensefeaturebit = userInfo.LicenseInformation.LicenseFeatureBit;
                

                // A plain rejection returns false and leaves the caches and IsErrorMessageShown as
                // they were.
                if (!IsAuthenticated)
                {
                    return false;
                }

                _userid = userInfo.UserID;

                // Remember-me stores the name and the password encrypted through
                // SymmetricEncryption; otherwise both cached values are blanked.
                if (IsRememberMe)
                {
                    Properties.Settings.Default["CacheUserName"] = _username;
                    Properties.Settings.Default["CacheProtectedPassword"] = Alvavel.Libs.Utilities.SymmetricEncryption.Encrypt(_password, passPhraseKey, saltValueKey, hashAlgorithmKey,
                    passwordIterationsKey, initialVectorKey, 256);
                }
                else
                {
                    Properties.Settings.Default["CacheUserName"] = string.Empty;
                    Properties.Settings.Default["CacheProtectedPassword"] = string.Empty;
                }
                // Persists the user-scoped values so the next start reads them.
                Properties.Settings.Default.Save();

                // The inherited username and password fields are set only after a successful
                // sign-in.
                username = _username;
                password = _password;
            }
            catch (System.ServiceModel.FaultException<Eon.Services.ExperienceServices.CreatorServices.UserValidationException> e)
            {
                
                // A wrong login shows nothing here, while an account marked for activation queues
                // the activation dialog without waiting for it. Every branch still sets
                // IsErrorMessageShown.
                switch (e.Detail.ErrorCode)
                {
                    
                    case UserValidationExceptionEnum.IncorrectLoginIDPassword:
                        break;
                    case UserValidationExceptionEnum.MarkedForActivation:
                        Application.Current.Dispatcher.BeginInvoke(new Action<string>(ShowUserActivationDialog), _username);
                        break;
                    default:
                        MessageBox.Show("Unable to verify user, please try again later.", "Authentication Failure", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        break;
                }
                IsErrorMessageShown = true;
                // If the service call itself threw, IsAuthenticated still holds its value from
                // before this call.
                return IsAuthenticated;
            }
            catch (WebException)
            {
                MessageBox.Show("Unable to access the authentication service, please try again later.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                IsErrorMessageShown = true;
                return IsAuthenticated;
            }
            catch (Exception e)
            {
                log.Debug(e);
                MessageBox.Show("Unable to authenticate, please check your internet connection.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                IsErrorMessageShown = true;
                return IsAuthenticated;
            }

            return IsAuthenticated;
        }

        /// <summary>
        /// Returns 1 on success, 2 when the exception message is exactly "SocialLink ID does not
        /// exist", and 0 for any other failure. Unlike Authenticate, it touches neither the
        /// settings nor IsErrorMessageShown, and it does not reset IsAuthenticated on failure.
        /// </summary>
        public int AuthenticateSocialNetwork(string _userID)
        {
            int result = 0;
            try
            {
                var userInfo = EEPortalServices.ValidateUserSocialNetwork(_userID, currentMachineInformation);
                IsAuthenticated = true;
                
                licensefeaturebit = userInfo.LicenseInformation.LicenseFeatureBit;
                

                result = 1;
                username = userInfo.LoginEmail;
                _userid = userInfo.UserID;
            }
            catch (FaultException<UserValidationException> e)
            {
                switch (e.Detail.ErrorCode)
                {
                    case UserValidationExceptionEnum.IncorrectLoginIDPassword:
                        MessageBox.Show("Please check the E-mail/password and try again", "Login Failed", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        break;
                    case UserValidationExceptionEnum.ObsoleteSoftwareVersion:
                        MessageBox.Show("This version of software is obsolete, please update your Software by clicking Check for Updates in Home Menu", "Obsolete Software Version", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        break;
                    default:
                        MessageBox.Show("Unable to verify user, please try again later.", "Authentication Failure", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        break;
                }
            }
            catch (WebException)
            {
                MessageBox.Show("Unable to access the authentication service.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            catch (Exception e)
            {
                // Matched by exact message text; returns 2 with no message box.
                if (e.Message == "SocialLink ID does not exist")
                {
                    return 2;
                }
                else
                {
                    MessageBox.Show("Unable to authenticate, please check your internet connection.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }

            return result;
        }

        /// <summary>
        /// Clears only the cached user name and the flag; the cached password, user ID and feature
        /// bits stay as they are.
        /// </summary>
        public override void Logout()
        {
            Properties.Settings.Default["CacheUserName"] = string.Empty;
            Properties.Settings.Default.Save();

            IsAuthenticated = false;
        }
    }
}
