/*
 * Two clients join the same channel on a local VoIP server, and one sends channel messages. The
 * other has handlers attached and detached, and the test checks which of them still receive the
 * messages.
 */
using System.Collections.Generic;
using ZenteVex;
using Xunit;

namespace FrontEnd.Tests
{
    // L3: each VoIP callback reaches the handler attached to its EvoVoIP event through a sink helper.
    public class VoIPSinkTests
    {
        private static EvoVoIP Join(string nickname, string channel)
        {
            EvoVoIP voip = new EvoVoIPClass();
            // Connects to a VoIP server on loopback port 10300, which must be running for the
            // test.
            voip.Connect("127.0.0.1", 10300, 10300, 0, 0);
            voip.DoLogin(nickname, "");
            voip.DoJoinChannel(channel, "", "", "");
            return voip;
        }

        [Fact]
        public void AttachedHandlerGetsTheCallbackAndADetachedOneNoLonger()
        {
            EvoVoIP a = Join("a", "sink-test"), b = Join("b", "sink-test");
            var first = new List<string>();
            var second = new List<string>();
            // h1 records channel id, sender id and text, so the assertion can check all three
            // arguments.
            IEvoVoIPEvents_OnChannelMessageEventHandler h1 = (c, u, m) => first.Add(c + "/" + u + "/" + m);
            IEvoVoIPEvents_OnChannelMessageEventHandler h2 = (c, u, m) => second.Add(m);
            a.OnChannelMessage += h1;
            a.OnChannelMessage += h2;

            b.DoChannelMessage("hello");
            // Checked right after the send, with no polling.
            Assert.Equal(new[] { a.GetMyChannelID() + "/" + b.GetMyUserID() + "/hello" }, first);

            a.OnChannelMessage -= h1;
            b.DoChannelMessage("again");
            // After detaching, h1 gets nothing more while h2 still receives every message.
            Assert.Single(first);
            Assert.Equal(new[] { "hello", "again" }, second);

            a.CloseVoIP();
            b.CloseVoIP();
        }
    }
}
