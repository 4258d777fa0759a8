/*
 * Runs the scene loader end to end against a local HTTP server and an engine control object. A
 * scene XML is written to a temp .eos file, and EoSFile.Load splits it into ready and deferred
 * prototype lists that AlvavelContentLoader turns into engine load events. Each test instance gets
 * its own temp folder, a random file prefix and an HttpListener on a free loopback port.
 * Serve(name, ...) publishes content plus an .md5 file, which the background Serve() loop answers.
 * Load must run before the loader is built, because it fills the _now, _later and scene-part
 * fields the loader reads; Dispose removes every prefixed file and folder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;
using Alvavel.Libs.EonXLib;
using Alvavel.Libs.SceneFileManager;
using AlvavelExperience.Control.ContentRepository;
using AxEONXLib2;
using Xunit;


namespace FrontEnd.Tests
{
    // L2: from an .eos file to the engine stand-in, through the content loader and the event queue.
    public class SceneContentTests : IDisposable
    {
        /// <summary>
        /// A fresh folder per test instance; it holds scene.eos, the work folder and the zip
        /// source, and Dispose deletes it recursively.
        /// </summary>
        private readonly string _temp = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly string _p = Guid.NewGuid().ToString("N");   // keeps this run's files apart in the repository
        /// <summary>
        /// Maps a request path without its leading slash to the bytes to return; it is filled by
        /// Serve(name, ...) on the test thread and read by the listener thread.
        /// </summary>
        private readonly Dictionary<string, byte[]> _served = new Dictionary<string, byte[]>();
        private readonly HttpListener _server = new HttpListener();
        private readonly string _url;

        public SceneContentTests()
        {
            Directory.CreateDirectory(_temp);
            Utility.CreateRepository();
            // Binding to port 0 makes the OS pick a free port; the listener is stopped so the
            // HttpListener prefix can take that port.
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            _url = "http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port + "/";
            port.Stop();
            _server.Prefixes.Add(_url);
            _server.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            // GetContext throws once Dispose closes the listener, the catch swallows it, and the
            // loop then ends because IsListening is false.
            while (_server.IsListening)
            {
                try
                {
                    var context = _server.GetContext();
                    byte[] body;
                    // The key drops the leading slash, so a request for "/" + _p + "chair.eop"
                    // matches the entry Serve stored as _p + "chair.eop"; any other path gets 404.
                    context.Response.StatusCode = _served.TryGetValue(context.Request.Url.AbsolutePath.TrimStart('/'), out body) ? 200 : 404;
                    // On a miss body is null, so an empty array is written with length zero.
                    context.Response.OutputStream.Write(body ?? new byte[0], 0, body == null ? 0 : body.Length);
                    context.Response.Close();
                }
                catch (Exception) { }
            }
        }

        /// <summary>Serves the content and, unless a checksum is given, its own MD5 beside it.</summary>
        private string Serve(string name, byte[] content, string md5 = null)
        {
            _served[_p + name] = content;
            using (var hash = MD5.Create())
            {
                // The checksum line has the md5sum layout: hex digest, two spaces, file name.
                // BitConverter gives "AB-CD-...", so removing the dashes leaves uppercase hex, and
                // a supplied md5 replaces it unchanged.
                _served[_p + name + ".md5"] = Encoding.ASCII.GetBytes((md5 ?? BitConverter.ToString(hash.ComputeHash(content)).Replace("-", "")) + "  " + name);
            }
            return _url + _p + name;
        }

        /// <summary>
        /// The URL goes into a single-quoted attribute without escaping.
        /// </summary>
        private string Eop(string url) { return "<eop url='" + url + "' contentid='5'/>"; }

        public void Dispose()
        {
            // Closing first ends the Serve loop before files are removed.
            _server.Close();
            foreach (var file in Directory.GetFiles(Configurations.PrototypesPath, _p + "*").Concat(Directory.GetFiles(Configurations.PresentationsPath, _p + "*")))
                File.Delete(file);
            // The prefixed folders are presentations unpacked from served zips, such as _p +
            // "slides".
            foreach (var dir in Directory.GetDirectories(Configurations.PresentationsPath, _p + "*").Append(_temp))
                Directory.Delete(dir, true);
        }

        private static List<string> Ids(IEnumerable nodes)
        {
            // Every node must be an XmlElement or Cast throws; an element with no id yields "".
            return nodes.Cast<XmlElement>().Select(n => n.GetAttribute("id")).ToList();
        }

        /// <summary>
        /// These fields are passed by ref to EoSFile.Load and hold the ready list, the deferred
        /// list and the four scene sections.
        /// </summary>
        private List<XmlNode> _now, _later;
        private XmlNode _viewpoints, _stereo, _color, _annotation;

        private EoSInformation Load(string scene)
        {
            File.WriteAllText(Path.Combine(_temp, "scene.eos"), scene);
            var info = new EoSInformation(Path.Combine(_temp, "work"));
            new EoSFile().Load(ref info, Path.Combine(_temp, "scene.eos"), ref _now, ref _later, ref _viewpoints, ref _stereo, ref _color, ref _annotation, true);
            return info;
        }

        [Fact]
        public void SceneLoadsWhatIsOnDiskAtOnceThenEachDownloadedObjectAndDropsFailedOnes()
        {
            // Written before Load, so prototype 1's model is already in the repository and the
            // prototype counts as ready.
            File.WriteAllText(Path.Combine(Configurations.PrototypesPath, _p + "ready.eop"), "model");
            string chair = Serve("chair.eop", Encoding.ASCII.GetBytes("chair model"));
            // Served with the checksum passed here instead of its computed MD5; the test later
            // expects this model absent from the repository.
            string corrupt = Serve("corrupt.eop", Encoding.ASCII.GetBytes("damaged"), "00000000000000000000000000000000");
            Directory.CreateDirectory(Path.Combine(_temp, "slides"));
            File.WriteAllText(Path.Combine(_temp, "slides", "slide1.txt"), "first slide");
            ZipFile.CreateFromDirectory(Path.Combine(_temp, "slides"), Path.Combine(_temp, "slides.zip"));
            byte[] slides = File.ReadAllBytes(Path.Combine(_temp, "slides.zip"));
            // Prototype 2 has no eop and goes with 1 into the ready list. Of 3 to 8, 5 points at
            // an unserved path (404), 4 and 8 use the mismatched checksum, and 7 has an unserved
            // video.
            var info = Load("<scene name='Harbour' description='A test scene' version='1.2'>" +
                "<viewpointcollection/><stereo/><color/><annotation/>" +
                "<prototype id='1'>" + Eop(_url + _p + "ready.eop") + "</prototype>" +
                "<prototype id='2' type='gate'/>" +
                "<prototype id='3'>" + Eop(chair) + "<thumbnail url='" + Serve("chair.png", new byte[] { 1 }) + "'/></prototype>" +
                "<prototype id='4'>" + Eop(corrupt) + "</prototype>" +
                "<prototype id='5'>" + Eop(_url + _p + "missing.eop") + "</prototype>" +
                "<prototype id='6'>" + Eop(chair) + "<presentation url='" + Serve("slides.zip", slides) + "'/></prototype>" +
                "<prototype id='7'>" + Eop(chair) + "<video url='" + _url + _p + "missing.mp4'/></prototype>" +
                "<prototype id='8'>" + Eop(corrupt) + "</prototype>" +
                "</scene>");
            Assert.Equal("Harbour", info.SceneMetadata.Name);
            // "1.10" must compare as newer than "1.2", so versions compare part by part as
            // numbers: 10 > 2, not as decimals.
            Assert.True(EonContentVersion.ParseString("1.10", out var newer) && !(newer <= info.SceneMetadata.ContentVersion));
            Assert.Equal(new[] { "1", "2" }, Ids(_now));
            Assert.Equal(6, _later.Count);
            Assert.NotNull(_viewpoints); Assert.NotNull(_stereo); Assert.NotNull(_color); Assert.NotNull(_annotation);

            // The engine stand-in reads each file it is sent when it acknowledges it, then asks
            // for the next object, as the controller does on LoadNextObject; its workers take turns.
            var engine = new AxControl2();
            // The loader keeps the same ready and deferred lists that Load filled.
            var loader = new AlvavelContentLoader(new EONEventStateMachine(ref engine), _now, _later);
            var loaded = new List<XmlDocument>();
            engine.OnEvent += (sender, e) =>
            {
                var doc = new XmlDocument();
                // The event value has the form "Name=path", and the file at the path is the XML
                // just sent; a path containing '=' would be cut short.
                doc.Load(e.value.ToString().Split('=')[1]);
                lock (loaded) loaded.Add(doc);
                // The lock lets one worker at a time call LoadNextObject, and the flag check stops
                // calls after the last object.
                new Thread(() => { lock (loader) if (!loader.loadedallobjects) loader.LoadNextObject(); }) { IsBackground = true }.Start();
            };
            engine.Start2(0);
            // The program opens scenes on a worker thread, where downloads complete on the pool.
            SynchronizationContext.SetSynchronizationContext(null);
            // Downloads start before the batch is sent, so the batch may already include some
            // deferred objects.
            loader.StartDownloadContent();
            loader.LoadInitialObjects();

            Assert.True(Support.Until(() => loader.loadedallobjects, 15000));
            // Set because prototypes 4, 5 and 8 never arrive.
            Assert.True(loader.someobjectnotdownloaded);
            var sent = engine.SentEvents;
            Assert.StartsWith("BatchLoadObjects=", sent[0]);
            Assert.All(sent.Skip(1), e => Assert.StartsWith("AddObjectWhileLoadingScene=", e));
            var batch = Ids(loaded[0].SelectNodes("/objects/prototype"));
            // Only the first two are fixed; deferred objects finished by the time of the batch may
            // follow them.
            Assert.Equal(new[] { "1", "2" }, batch.Take(2));
            // Later events each carry one prototype as the document root; ordering as strings
            // works here because all ids are single digits.
            var ids = batch.Concat(loaded.Skip(1).SelectMany(d => Ids(d.SelectNodes("/prototype")))).OrderBy(i => i);
            // 4, 5 and 8 are dropped, while 7 stays even though its video failed.
            Assert.Equal(new[] { "1", "2", "3", "6", "7" }, ids);

            // The model and the presentation are in the repository, the corrupt model is not; the
            // presentation is unpacked and the missing video is dropped from its object.
            Assert.Equal("chair model", File.ReadAllText(Path.Combine(Configurations.PrototypesPath, _p + "chair.eop")));
            Assert.False(File.Exists(Path.Combine(Configurations.PrototypesPath, _p + "corrupt.eop")));
            string unpacked = Path.Combine(Configurations.PresentationsPath, _p + "slides");
            Assert.Equal("first slide", File.ReadAllText(Path.Combine(unpacked, "slide1.txt")));
            var objects = loaded.SelectMany(d => d.SelectNodes("//prototype").Cast<XmlElement>()).ToList();
            // The presentation element gets a path attribute naming the folder the zip was
            // unpacked into, named after the zip without its extension.
            Assert.Equal(unpacked, objects.Single(o => o.GetAttribute("id") == "6")["presentation"].GetAttribute("path"));
            Assert.Null(objects.Single(o => o.GetAttribute("id") == "7")["video"]);
        }

        [Fact]
        public void SceneWithAllContentOnDiskGoesWholeAsTheBatchWithItsMediaMadeLocal()
        {
            File.WriteAllText(Path.Combine(Configurations.PrototypesPath, _p + "ready.eop"), "model");
            string audio = Path.Combine(Configurations.PrototypesPath, _p + "sound.mp3");
            File.WriteAllText(audio, "sound");
            var info = Load("<scene><prototype id='1'>" + Eop(_url + _p + "ready.eop") + "<audio url='" + _url + _p + "sound.mp3'/></prototype></scene>");
            // With the model already on disk, nothing is deferred.
            Assert.Empty(_later);

            var engine = new AxControl2();
            var loader = new AlvavelContentLoader(new EONEventStateMachine(ref engine), _now, _later);
            engine.Start2(0);
            // The loader is given the scene's Source file and the count of ready objects, and the
            // single event it sends names that file.
            EoSFile.ValidateScene(info.SceneMetadata.Source);
            loader.LoadInitialObjects(info.SceneMetadata.Source, _now.Count);
            Assert.True(Support.Until(() => engine.SentEvents.Count == 1));
            Assert.Equal("BatchLoadObjects=" + info.SceneMetadata.Source, engine.SentEvents[0]);
            // With no deferred objects, one LoadNextObject is enough to finish loading.
            loader.LoadNextObject();
            Assert.True(loader.loadedallobjects);
            Assert.False(loader.someobjectnotdownloaded);

            // A loader given no ready list starts with an empty one.
            var nothingready = new AlvavelContentLoader(new EONEventStateMachine(ref engine), null, _later);
            nothingready.LoadInitialObjects();
            nothingready.LoadNextObject();
            Assert.True(nothingready.loadedallobjects);

            var doc = new XmlDocument();
            doc.Load(info.SceneMetadata.Source);
            // The audio element gains a path to the local copy in the repository.
            Assert.Equal(audio, doc.SelectSingleNode("/scene/prototype/audio/@path").Value);
            // The edits go to Source; the scene.eos written by Load stays unchanged.
            Assert.DoesNotContain("path=", File.ReadAllText(Path.Combine(_temp, "scene.eos")));
        }
    }
}
