/*
 * Drives EonExperienceController against AxControl2. Commands called on the controller should
 * appear as event strings in engine.SentEvents, and strings raised with RaiseOutEvent should reach
 * the controller's C# events. The constructor builds a fresh controller and engine for each test
 * and starts the engine. Tests that send commands raise Loaded first, because commands made before
 * it produce nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AxEONXLib2;
using LorveVio.SharedComponent.Controller;
using LorveVio.SharedComponent.Model;
using LorveVio.SharedComponent.Model.Media;
using Newtonsoft.Json.Linq;
using Xunit;

namespace FrontEnd.Tests
{
    // The player controller (part 002) on the engine stand-in: commands out, engine events in.
    public class PlayerControllerTests
    {
        private readonly AxControl2 _engine = new AxControl2();
        private readonly EonExperienceController _controller;

        public PlayerControllerTests()
        {
            // The controller takes the engine by ref and is built before Start2 runs.
            _controller = new EonExperienceController(ref _engine);
            _engine.Start2(0);
        }

        private void AssertSent(params string[] events)
        {
            // Waits until at least as many events as expected have gone out, then compares the
            // whole list in order, so an extra, missing or reordered event fails.
            Assert.True(Support.Until(() => _engine.SentEvents.Count >= events.Length, 10000));
            Assert.Equal(events, _engine.SentEvents);
        }

        [Fact]
        public void CommandsWaitForTheLoadedSimulation()
        {
            bool loaded = false;
            _controller.SimulationLoaded += () => loaded = true;
            _controller.SetViewMode(EonExperienceController.ViewMode.VIEW_MODE_3D);
            _controller.ZoomExtents();
            _controller.LockPlan();

            // Loaded raises SimulationLoaded, and the view mode then reads WALK.
            _engine.RaiseOutEvent("Loaded");
            Assert.True(loaded);
            Assert.Equal(EonExperienceController.ViewMode.VIEW_MODE_WALK, _controller.CurrentViewMode);
            _controller.SetViewMode(EonExperienceController.ViewMode.VIEW_MODE_3D);
            Assert.Equal(EonExperienceController.ViewMode.VIEW_MODE_3D, _controller.CurrentViewMode);
            // Only the ViewMode=2 sent after loading is expected; the three commands made before
            // Loaded sent nothing.
            AssertSent("ViewMode=2");
        }

        [Fact]
        public void NavigationStereoAndLicenceCommandsSendTheirEvents()
        {
            _engine.RaiseOutEvent("Loaded");
            string capture = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".png");

            // The strings below map the view modes to numbers: 2D is 1, 3D is 2 and WALK is 3.
            _controller.SetViewMode(EonExperienceController.ViewMode.VIEW_MODE_2D);
            _controller.SetViewMode(EonExperienceController.ViewMode.VIEW_MODE_WALK);
            _controller.GotoStartupPos();
            _controller.ZoomExtents();
            // Full screen sets the engine's Fullsize property instead of sending an event, so it
            // has no string in the list.
            _controller.SetFullScreen(true);
            // The screen grab writes the image file directly, also without an event.
            _controller.TakeScreenGrab(capture);
            _controller.LockPlan();
            _controller.UnlockPlan();
            _controller.SwapEye(true);
            _controller.OpenStereoOptimizer(false);
            _controller.OpenFarClipConfiguration(true);
            _controller.EnableStereo(true);
            _controller.SetZeroParallax();
            _controller.SetStereoOnOff();
            // The licence-mode commands join the application id and the mode with '#'.
            _controller.SendTrialModeCommand(42);
            _controller.SendStandardModeCommand(42);
            _controller.SendProfessionalModeCommand(42);

            AssertSent("ViewMode=1", "ViewMode=3", "GotoStartupPosition=1", "ZoomExtents", "LockPlan=1", "LockPlan=0",
                "SwapEye=True", "ShowStereoOptimizer=False", "ShowFarClipSetting=True", "EnableStereo=1",
                "SetZeroParallax=1", "SetStereoOnOff=1", "ApplicationId=42#Trial=1", "ApplicationId=42#Standard=1",
                "ApplicationId=42#Professional=1");
            Assert.Equal(1, _engine.Fullsize);
            Assert.True(File.Exists(capture));
            File.Delete(capture);
        }

        [Fact]
        public void ViewpointsAreReportedAndACameraViewLoads()
        {
            string reported = null;
            // The handler receives the JSON text that follows the event name.
            _controller.ViewMakerUserDataCollectionUpdated += json => reported = json;
            _engine.RaiseOutEvent("Loaded");
            // The viewpoint name itself contains '=', and it arrives intact, so the event is split
            // only at its first '='.
            _engine.RaiseOutEvent("ViewMakerUserDataCollectionUpdated=[{\"Name\":\"Door=North\",\"IsAvailable\":false,\"Id\":7}]");

            var viewpoint = new Viewpoint();
            viewpoint.FromJson((JObject)JArray.Parse(reported)[0]);
            Assert.Equal("Door=North", viewpoint.Name);
            Assert.False(viewpoint.IsAvailable);

            _controller.LoadCameraView(1);
            // The viewpoint is sent back serialised in the same property order as it arrived.
            _controller.UpdateViewpoint(viewpoint);
            AssertSent("CameraViewLoad=1", "ViewpointUpdate={\"Name\":\"Door=North\",\"IsAvailable\":false,\"Id\":7}");
        }

        [Fact]
        public void GateTravelAndReadOnlyMediaReachTheirHandlers()
        {
            string gate = null;
            var media = new List<string>();
            EONQWiki qwiki = null;
            _controller.GateTravelRequest += json => { gate = json; return true; };
            _controller.LoadReadOnlyWiki += r => media.Add("wiki " + r.Path);
            _controller.LoadReadOnlyHyperlink += r => media.Add("link " + r.Path);
            _controller.LoadReadOnlyYoutube += r => media.Add("youtube " + r.Path);
            _controller.LoadReadOnlyQWiki += r => { qwiki = r; media.Add("qwiki " + r.Path); };
            _controller.StopQWiki += () => media.Add("stop");

            // The scene URL holds '=' and '?' and still reaches the handler unchanged.
            _engine.RaiseOutEvent("GateTravelRequest={\"scene\":\"http://127.0.0.1/s.eos?a=b\"}");
            _engine.RaiseOutEvent("LoadReadOnlyWiki={\"ID\":\"5a6e29bf-3976-49c7-af03-72110e94f75b\",\"Path\":\"http://127.0.0.1/wiki?p=1\"}");
            // Lower-case name: these media events are matched regardless of case, as is
            // "LoadReadOnlyQwiki" below.
            _engine.RaiseOutEvent("loadreadonlyhyperlink={\"Path\":\"http://127.0.0.1/a\"}");
            _engine.RaiseOutEvent("LoadReadOnlyYoutube={\"Path\":\"http://127.0.0.1/v\"}");
            _engine.RaiseOutEvent("LoadReadOnlyQwiki={\"ID\":\"5a6e29bf-3976-49c7-af03-72110e94f75b\",\"Path\":\"http://127.0.0.1/q\"}");
            _engine.RaiseOutEvent("StopQwiki");

            Assert.Equal("{\"scene\":\"http://127.0.0.1/s.eos?a=b\"}", gate);
            Assert.Equal(new[] { "wiki http://127.0.0.1/wiki?p=1", "link http://127.0.0.1/a", "youtube http://127.0.0.1/v", "qwiki http://127.0.0.1/q", "stop" }, media);

            // Loaded is raised only here, so the media events above were handled before the
            // simulation loaded.
            _engine.RaiseOutEvent("Loaded");
            // Cancelling sends the QWiki back as JSON with its ID and Path.
            _controller.CancelLoadQWiki(qwiki);
            AssertSent("CancelQwikiRequest={\"ID\":\"5a6e29bf-3976-49c7-af03-72110e94f75b\",\"Path\":\"http://127.0.0.1/q\"}");
        }

        [Fact]
        public void EngineStateEventsFollowTheirMatchingRules()
        {
            var seen = new List<string>();
            _controller.ViewModeSet += m => seen.Add("view " + m);
            _controller.PlanLoaded += () => seen.Add("plan");
            _controller.StereoSwapEyesChanged += b => seen.Add("swap " + b);
            _controller.NavigationModeChanged += m => seen.Add("nav " + m);
            _controller.LicenseStereoCheck += b => seen.Add("licence " + b);

            // Lower-case "viewmode" still reaches ViewModeSet.
            _engine.RaiseOutEvent("viewmode=3");
            // False raises nothing; only PlanLoaded=True raises PlanLoaded and sets IsPlanLoaded.
            _engine.RaiseOutEvent("PlanLoaded=False");
            _engine.RaiseOutEvent("PlanLoaded=True");
            // Lower-case "true" reaches the handler as True.
            _engine.RaiseOutEvent("StereoSwapEyes=true");
            _engine.RaiseOutEvent("NavigationMode=2");
            // This event carries no value and gives the licence handler true.
            _engine.RaiseOutEvent("LicenseCheckStereoSuccess");
            // Case-sensitive events with no subscriber, a wrong-case one and an unknown one are only logged.
            _engine.RaiseOutEvent("StereoOn=1");
            _engine.RaiseOutEvent("ClippingChangerVisible=1");
            // The handler is subscribed only now, so StereoOn=1 above was missed, and "stereoon"
            // has the wrong case; only StereoOn=0 arrives, as False.
            _controller.StereoOn += on => seen.Add("stereo " + on);
            _engine.RaiseOutEvent("stereoon=1");
            _engine.RaiseOutEvent("NoSuchEvent=1");
            _engine.RaiseOutEvent("StereoOn=0");

            Assert.Equal(new[] { "view 3", "plan", "swap True", "nav 2", "licence True", "stereo False" }, seen);
            Assert.True(_controller.IsPlanLoaded);
            // None of these engine events makes the controller send anything back.
            Assert.Empty(_engine.SentEvents);
        }
    }
}
