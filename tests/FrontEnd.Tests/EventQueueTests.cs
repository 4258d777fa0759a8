/*
 * Checks how EONEventStateMachine queues events for AxControl2. Events sent before Start2 are held
 * and then go out in order. When an acknowledgement is asked for, the next event waits for it or
 * for the timeout, which the constructor sets to 1000 ms through the SendEventTimeout setting.
 * Each test builds its own engine and queue and reads engine.SentEvents.
 */
using System.Threading;
using Alvavel.Libs.EonXLib;
using AxEONXLib2;
using Xunit;

namespace FrontEnd.Tests
{
    // L1: the engine event queue on the engine stand-in, with a timeout of 1000 ms.
    public class EventQueueTests
    {
        public EventQueueTests()
        {
            Support.Setting(typeof(EONEventStateMachine), "Alvavel.Libs.EonXLib.Properties.Settings", "SendEventTimeout", 1000);
        }

        [Fact]
        public void EventsWaitForStartThenGoOutInOrder()
        {
            var engine = new AxControl2();
            var queue = new EONEventStateMachine(ref engine);

            queue.SendEventToEon("First=1");
            queue.SendEventToEon((object)"Second=2");
            // 300 ms is enough to show that nothing goes out before Start2.
            Thread.Sleep(300);
            Assert.Empty(engine.SentEvents);

            engine.Start2(0);
            Assert.True(Support.Until(() => engine.SentEvents.Count == 2, 900));
            Assert.Equal(new[] { "First=1", "Second=2" }, engine.SentEvents);
        }

        [Fact]
        public void NextEventGoesOnlyAfterTheAcknowledgement()
        {
            // AcknowledgeDelay makes the engine acknowledge each event 400 ms after it arrives.
            var engine = new AxControl2 { AcknowledgeDelay = 400 };
            var queue = new EONEventStateMachine(ref engine);
            engine.Start2(0);

            // The flag passed with each event chooses whether it needs an acknowledgement before
            // the queue moves on.
            queue.SendEventToEon("First=1", true);
            queue.SendEventToEon("Second=2", false);
            Assert.True(Support.Until(() => engine.SentEvents.Count == 1));
            // At 200 ms the acknowledgement is still 200 ms away, so only the first event has gone
            // out.
            Thread.Sleep(200);
            Assert.Single(engine.SentEvents);

            // The acknowledgement comes at 400 ms, well before the 1000 ms timeout.
            Assert.True(Support.Until(() => engine.SentEvents.Count == 2, 700));
        }

        [Fact]
        public void TimeoutSendsAnAtLeastOnceEventOnceMoreButMovesOnFromAnAtMostOnceOne()
        {
            // With AutoAcknowledge off nothing is acknowledged, so every wait ends by timeout.
            var engine = new AxControl2 { AutoAcknowledge = false };
            var queue = new EONEventStateMachine(ref engine);
            engine.Start2(0);

            queue.SendEventToEon("AtLeastOnce=1", true);
            queue.SendEventToEon("AtMostOnce=1", false);
            Assert.True(Support.Until(() => engine.SentEvents.Count == 1));
            // At 700 ms the first 1000 ms timeout has not yet run out.
            Thread.Sleep(700);
            Assert.Single(engine.SentEvents);

            // The first timeout sends the at-least-once event again, the second sends the next
            // one, and the at-most-once event's own timeout sends nothing more.
            Assert.True(Support.Until(() => engine.SentEvents.Count == 3, 3000));
            // 1300 ms covers the at-most-once event's own 1000 ms timeout with margin, so a fourth
            // send would show here.
            Thread.Sleep(1300);
            Assert.Equal(new[] { "AtLeastOnce=1", "AtLeastOnce=1", "AtMostOnce=1" }, engine.SentEvents);
        }
    }
}
