using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using Alvavel.Libs.EonXLib;
using AlvavelExperience.Control.ContentRepository;
using AxEONXLib2;
using iC3D_Client.Controller;
using iC3D_Client.Data;
using Xunit;

namespace FrontEnd.Tests
{
    // The meeting client's logic that loads under Mono (part 006).
    public class MeetingClientTests : IDisposable
    {
        /// <summary>
        /// A random folder name per test instance, which is where Publish writes the scene files.
        /// </summary>
        private readonly string _temp = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public MeetingClientTests()
        {
            Directory.CreateDirectory(_temp);
        }

        public void Dispose()
        {
            Directory.Delete(_temp, true);
        }

        [Fact]
        public void MeetingRoomXmlIsBuiltAndReadBack()
        {
            var builder = new MeetingRoomXMLBuilder();
            builder.AddSpace("http://127.0.0.1/space.eos");
            builder.AddApplicationList(new List<string> { "http://127.0.0.1/a.eop" });
            // A second application list replaces the first, so only b and c are read back.
            builder.AddApplicationList(new List<string> { "http://127.0.0.1/b.eop", "http://127.0.0.1/c.eop" });
            builder.AddVideoList(new List<MeetingContentItem> { new MeetingContentItem("http://127.0.0.1/v.eop", "http://127.0.0.1/v.png") });
            builder.AddPresentation("http://127.0.0.1/slides.zip");
            // The expected count is reached with no handler for Finished.
            var items = new ThreadSafeCollection { ExpectedSize = 1 };
            items.Add(new MeetingContentItem("http://127.0.0.1/v.eop", null));

            // Round trip: the XML from ToXml is parsed by a second builder and turned into a room
            // object.
            var room = new MeetingRoomXMLBuilder(builder.ToXml()).ToMeetingRoomObj();
            Assert.Equal("http://127.0.0.1/space.eos", room.SpaceURL);
            Assert.Equal(new[] { "http://127.0.0.1/b.eop", "http://127.0.0.1/c.eop" }, room.ApplicationURLList);
            Assert.Equal("http://127.0.0.1/v.png", room.VideoURLList.Single().ThumbnailURI);
            Assert.Equal(new[] { "http://127.0.0.1/slides.zip" }, room.PPTURLList);

            builder.RemoveSpace();
            // An empty application list counts as no applications for IsContainApplication.
            builder.AddApplicationList(new List<string>());
            builder.RemoveVideos();
            builder.RemovePresentation();
            Assert.False(builder.IsContainSpace || builder.IsContainApplication || builder.IsContainVideo || builder.IsContainPresentation);
            // With the space removed, GetSpace gives an empty string, not null.
            Assert.Equal(string.Empty, builder.GetSpace());
        }

        [Fact]
        public void UserListFollowsTheVoiceUsersAndTheirStatus()
        {
            var pool = new MeetingUserPool();
            // Status messages are tokens ending in '#': the role first, then state flags.
            pool.AddUser(new ZenteVex.User { nUserID = 1, szNickName = "Ann", szStatusMsg = "ORGANIZER#ACTIVE#" });
            pool.AddUser(new ZenteVex.User { nUserID = 2, szNickName = "Bob" });
            // UpdateUser matches on nUserID and replaces user 2's nickname and status.
            pool.UpdateUser(new ZenteVex.User { nUserID = 2, szNickName = "Bobby", szStatusMsg = "PRESENTER#MUTED#LOADING#RECONNECTING#" });

            MeetingUser ann = pool.UserList[0], bob = pool.UserList[1];
            Assert.True(ann.Status.IsOrganizer && !ann.Status.IsPresenter);
            Assert.Equal(SimulationState.ACTIVE, ann.Status.CurrentState);
            Assert.Equal("Bobby", bob.NickName);
            Assert.True(bob.Status.IsPresenter && bob.Status.IsMuted && !bob.Status.IsOrganizer);
            // The status string written back keeps PRESENTER, MUTED and RECONNECTING, but not
            // LOADING.
            Assert.Equal("PRESENTER#MUTED#RECONNECTING#", bob.Status.ToString());
            Assert.Equal("ORGANIZER#ACTIVE#", string.Format("{0}", ann.Status));
            // A blank status message reads as NOT_ACTIVE#.
            Assert.Equal("NOT_ACTIVE#", new MeetingStatus("  ").ToString());

            // RemoveUser returns the removed user, and null once the id is gone.
            Assert.Same(ann, pool.RemoveUser(1));
            Assert.Null(pool.RemoveUser(1));
            Assert.Equal(new[] { 2 }, pool.UserList.Select(u => u.UserID));
        }

        private string Publish(string name, string content)
        {
            string path = Path.Combine(_temp, name);
            File.WriteAllText(path, content);
            using (var md5 = MD5.Create())
            {
                File.WriteAllText(path + ".md5", BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(content))).Replace("-", ""));
            }
            return new Uri(path).AbsoluteUri;
        }

        [Fact]
        public void MeetingSceneIsDownloadedReadAndItsObjectsLoaded()
        {
            Utility.CreateRepository();
            // A random model name keeps this run's file apart in the prototypes folder, which lies
            // outside the temp folder. The file is deleted near the end of the test.
            string model = Path.GetRandomFileName() + ".eop";
            var scene = new SceneInformation();
            // Prototype 1 needs no download, while prototype 2 points at an .eop published beside
            // the scene.
            scene.SceneSourceURL = Publish("meeting.eos", "<scene name='Room'><viewpointcollection/><stereo/>" +
                "<prototype id='1' type='gate'/><prototype id='2'><eop url='" + Publish(model, "model") + "'/></prototype></scene>");

            var engine = new AxControl2();
            var queue = new EONEventStateMachine(ref engine);
            engine.Start2(0);
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            // The scene is expected to be downloaded and parsed by the time this call returns,
            // since the lines that follow read its fields at once.
            scene.StartLoadingContent(queue);
            Assert.True(File.Exists(scene.scenexmlfile));
            Assert.NotNull(scene.viewpointcollection);
            Assert.NotNull(scene.stereo);
            // The loader adds the downloaded object to the ready ones as soon as it has it.
            Assert.Equal("1", ((XmlElement)scene.objectstoloadimmediately[0]).GetAttribute("id"));
            Assert.Equal("2", ((XmlElement)Assert.Single(scene.objectstodownload)).GetAttribute("id"));

            // The model goes in the batch when its download is already done, else on its own.
            scene.contentloader.LoadInitialObjects();
            // Two LoadNextObject calls after the initial batch are expected to finish loading.
            scene.contentloader.LoadNextObject();
            scene.contentloader.LoadNextObject();
            Assert.True(scene.contentloader.loadedallobjects);
            Assert.False(scene.contentloader.someobjectnotdownloaded);
            Assert.Equal("model", File.ReadAllText(Path.Combine(Configurations.PrototypesPath, model)));
            // Events reach the engine through the queue, so the first one is waited for.
            Assert.True(Support.Until(() => engine.SentEvents.Count > 0));
            Assert.StartsWith("BatchLoadObjects=", engine.SentEvents[0]);
            File.Delete(Path.Combine(Configurations.PrototypesPath, model));

            // A URI with no file behind it: loading fails and no content loader is made.
            var unreachable = new SceneInformation { SceneSourceURL = new Uri(Path.Combine(_temp, "none.eos")).AbsoluteUri };
            unreachable.StartLoadingContent(queue);
            Assert.Null(unreachable.contentloader);
            scene.Dispose();
        }
    }
}
