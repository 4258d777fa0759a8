using System;

namespace LorveVio.SharedComponent.Profile
{
    /// <summary>
    /// Base of the programs' user profiles: the signed-in user's credentials, and the keys of the
    /// "remember me" password cache, which the login dialogs decrypt with.
    /// </summary>
    public abstract class UserProfile
    {
        protected const string passPhraseKey = "PASSPHRASE_PLACEHOLDER";
        protected const string saltValueKey = "SALT_PLACEHOLDER";
        protected const string hashAlgorithmKey = "SHA1";
        protected const int passwordIterationsKey = 2;
        protected const string initialVectorKey = "IV-PLACEHOLDER16";

        protected string username;
        protected string password;

        /// <summary>
        /// Names this computer to the portal at a social-network sign-in.
        /// </summary>
        protected string currentMachineInformation = Environment.MachineName;

        public string Username
        {
            get { return username; }
        }

        public string Password
        {
            get { return password; }
        }

        /// <summary>
        /// A profile without a sign-in of its own authenticates nobody.
        /// </summary>
        public virtual bool Authenticate(string _username, string _password, bool IsRememberMe)
        {
            return false;
        }

        public abstract void Logout();
    }
}
