using System;
using System.Configuration;
using System.Threading;
using Xunit;

// The first download in a Mono process stalls every timer for most of a second, which would
// break the event queue's timing tests running beside it; so test classes run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FrontEnd.Tests
{
    static class Support
    {
        /// <summary>Polls until the condition holds or the time is up; returns the condition.</summary>
        public static bool Until(Func<bool> condition, int milliseconds = 5000)
        {
            var end = DateTime.UtcNow.AddMilliseconds(milliseconds);
            while (!condition() && DateTime.UtcNow < end)
            {
                Thread.Sleep(10);
            }
            return condition();
        }

        /// <summary>
        /// Sets a part's setting for the test run. Mono reads settings from the host's own
        /// configuration file, not the test assembly's, so they are set here.
        /// </summary>
        public static void Setting(Type typeInPart, string settingsClass, string name, object value)
        {
            var settings = (ApplicationSettingsBase)typeInPart.Assembly.GetType(settingsClass)
                .GetProperty("Default").GetValue(null);
            settings[name] = value;
        }
    }
}
