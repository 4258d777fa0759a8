/*
 * Checks the player's user profile: social sign-in by a linked network id against the portal's
 * users, and that a password remembered by the UserProfile base class decrypts with the login
 * dialog's key values. CachingProfile subclasses UserProfile only to reach its key fields, and its
 * Logout does nothing.
 */
using Alvavel.Libs.Utilities;
using BelreRel.Model;
using LorveVio.SharedComponent.Profile;
using Xunit;

namespace FrontEnd.Tests
{
    // P9: the player's sign-in through a social network against the portal stand-in, and logout.
    public class PlayerProfileTests
    {
        [Fact]
        public void SocialSignInFindsTheLinkedAccountGrantsNoStereoAndLogoutEndsIt()
        {
            var profile = ExperiencePlayerUserProfile.Instance;
            // An unknown id gives 2 and leaves the profile signed out. A linked id gives 1 and
            // fills in its e-mail and user id.
            Assert.Equal(2, profile.AuthenticateSocialNetwork("no-such-id"));
            Assert.False(profile.IsAuthenticated);

            Assert.Equal(1, profile.AuthenticateSocialNetwork("demo"));
            Assert.True(profile.IsAuthenticated);
            Assert.Equal("demo@localhost", profile.Username);
            Assert.Equal(1, profile.UserID);
            Assert.False(profile.StereoEnabled());

            profile.Logout();
            Assert.False(profile.IsAuthenticated);
            // Logout also clears the cached user name setting.
            Assert.Equal(string.Empty, BelreRel.Properties.Settings.Default.CacheUserName);
        }

        private class CachingProfile : UserProfile
        {
            public string Cache(string text)
            {
                return SymmetricEncryption.Encrypt(text, passPhraseKey, saltValueKey, hashAlgorithmKey, passwordIterationsKey, initialVectorKey, 256);
            }

            public override void Logout() { }
        }

        [Fact]
        public void RememberedPasswordDecryptsWithTheLoginDialogsKeys()
        {
            // Encrypts with the base class's own key fields and 256-bit keys, for the decryption
            // below to compare against.
            string cached = new CachingProfile().Cache("pw");
            Assert.Equal("pw", SymmetricEncryption.Decrypt(cached, "PASSPHRASE_PLACEHOLDER", "SALT_PLACEHOLDER", "SHA1", 2, "IV-PLACEHOLDER16", 256));
        }
    }
}
