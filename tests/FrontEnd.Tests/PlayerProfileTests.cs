using BelreRel.Model;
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
            Assert.Equal(2, profile.AuthenticateSocialNetwork("no-such-id"));
            Assert.False(profile.IsAuthenticated);

            Assert.Equal(1, profile.AuthenticateSocialNetwork("demo"));
            Assert.True(profile.IsAuthenticated);
            Assert.Equal("demo@localhost", profile.Username);
            Assert.Equal(1, profile.UserID);
            Assert.False(profile.StereoEnabled());

            profile.Logout();
            Assert.False(profile.IsAuthenticated);
            Assert.Equal(string.Empty, BelreRel.Properties.Settings.Default.CacheUserName);
        }
    }
}
