using LorveVio.SharedComponent;
using LorveVio.SharedComponent.Model;
using Xunit;

namespace FrontEnd.Tests
{
    // The player's start argument (P11, P12, P17) and its gate travel history (P13), part 002.
    public class PlayerSharedTests
    {
        [Fact]
        public void PortalLinksGiveTheirIds()
        {
            int first, second;
            Assert.Equal(Globals.LoadProtocol.FILE, Globals.CheckArgument(@"C:\Scenes\harbour.eos"));
            Assert.Equal(Globals.LoadProtocol.CUSTOM_PROTOCOL, Globals.CheckArgument("creator://environment_12/"));
            Assert.Equal(12, Globals.extractidfromcustomprotocol("creator://environment_12/"));
            Assert.Equal(123456789, Globals.extractidfromcoliseumcustomprotocol("creator://joinmeeting_123456789"));

            Globals.extractIdForStartMeeting("creator://startmeeting_7_42", out first, out second);
            Assert.Equal(new[] { 7, 42 }, new[] { first, second });

            // The id pair is read from the end of the link even after an extra "portal/" segment:
            // 42 and then 5.
            Assert.True(Globals.extractEonApplicationDownload("creator://portal/eonapplication_42_5", out first, out second));
            Assert.Equal(new[] { 42, 5 }, new[] { first, second });
        }

        [Fact]
        public void MalformedLinksGiveNoIds()
        {
            int first, second;
            // The environment parser refuses a link of another kind.
            Assert.Equal(-1, Globals.extractidfromcustomprotocol("creator://joinmeeting_12"));
            Assert.Equal(-1, Globals.extractidfromcustomprotocol("creator://environment_"));
            // A negative id counts as malformed.
            Assert.Equal(-1, Globals.extractidfromcoliseumcustomprotocol("creator://joinmeeting_-5"));

            // A single number where two are needed sets both outputs to -1.
            Globals.extractIdForStartMeeting("creator://startmeeting_7", out first, out second);
            Assert.Equal(new[] { -1, -1 }, new[] { first, second });

            Assert.False(Globals.extractEonApplicationDownload("creator://eonapplication_42_x", out first, out second));
        }

        [Fact]
        public void TravelHistoryGoesBackToTheChosenVisit()
        {
            ExpTravelHistory history = new ExpTravelHistory();
            ExpScene harbour = new ExpScene("Harbour", @"C:\Scenes\7.eos");
            ExpScene market = new ExpScene("Market", @"C:\Scenes\8.eos");
            // The same name and path as harbour, but a separate object.
            ExpScene again = new ExpScene("Harbour", @"C:\Scenes\7.eos");
            ExpScene tower = new ExpScene("Tower", @"C:\Scenes\9.eos");
            history.Push(harbour);
            history.Push(market);
            history.Push(again);
            history.Push(tower);

            Assert.Same(tower, history.Pop());
            Assert.Equal(new[] { again, market, harbour }, history);
            // PopTo returns harbour itself, not the equal later visit, and leaves the history
            // empty.
            Assert.Same(harbour, history.PopTo(harbour.ID));
            Assert.Empty(history);

            history.Push(market);
            history.Push(again);
            // market is the bottom entry, so popping to it leaves nothing.
            Assert.Same(market, history.PopTo(market.ID));
            Assert.Empty(history);
        }
    }
}
