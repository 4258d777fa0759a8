using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Xml;

using AlvavelExperience.Control.ContentRepository.Models;
using AlvavelExperience.Control.ContentRepository;

using Eon.Services.ExperienceServices;
using Alvavel.Libs.Utilities;
using ALVAVELEventStateMachine = Alvavel.Libs.EonXLib.EONEventStateMachine;
using log4net;

namespace Alvavel.Libs.SceneFileManager
{
    public class AlvavelContentLoader
    {
        private List<XmlNode> objectstoloadimmediately;
        private List<XmlNode> objectstodownload;
        private int objectposition;
        private int totalnumobjects = 0;
        public bool loadedallobjects = false;
        public bool someobjectnotdownloaded = false;

        private object locker = new object();
        private object lockaccessdownload = new object();
        private AutoResetEvent finisheddownload = new AutoResetEvent(false);
        private HybridDictionary currentdownloadingobjects = new HybridDictionary();

        private string pathprevtempfile = null;
        private ALVAVELEventStateMachine _AlvavelEventSender;

        #region private properties and variables
        
        /// <summary>
        /// Maintain an unordered list of download requests of multiple files, for parallel downloading (if needed).
        /// </summary>
        private HybridDictionary _sourceUrlHash = new HybridDictionary();

        /// <summary>
        /// When all the required download requests of an XmlNode is completed, we add the node into @objectstoloadimmediately.
        /// </summary>
        private HybridDictionary _xmlNodeHash = new HybridDictionary();

        private Queue<ContentDownloadRequest> _downloadRequestQueue = new Queue<ContentDownloadRequest>();

        protected static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region constructor
        /// <summary>
        /// Either list may be null; a null ready list starts empty. totalnumobjects counts both,
        /// and it is the target that objectposition must reach before loading counts as finished.
        /// </summary>
        public AlvavelContentLoader(ALVAVELEventStateMachine eventSender, List<XmlNode> objectstoloadimmediately, List<XmlNode> objectstodownload)
        {
            _AlvavelEventSender = eventSender;
            if (objectstoloadimmediately != null)
                totalnumobjects += objectstoloadimmediately.Count;
            if (objectstodownload != null)
                totalnumobjects += objectstodownload.Count;
            this.objectstodownload = objectstodownload;
            this.objectstoloadimmediately = objectstoloadimmediately ?? new List<XmlNode>();
        }
        #endregion

        /// <summary>
        /// Queues and starts asynchronous downloads for every object that is not on disk yet.
        /// Completion is handled in DownloadFileCompleted.
        /// </summary>
        public void StartDownloadContent()
        {
            if (objectstodownload == null || objectstodownload.Count == 0)
            {
                return;
            }

            //Collect a list of URLs to download
            foreach (XmlNode node in objectstodownload)
            {
                // Gate prototypes are not downloaded and get no entry in _xmlNodeHash.
                if (node == null || EoSFile.IsGatePrototype(node))
                {
                    continue;
                }

                try
                {
                    EoSFile.CheckEoPAndAddToQueue(node, _downloadRequestQueue);
                    EoSFile.CheckThumbnailAndAddToQueue(node, _downloadRequestQueue);
                    EoSFile.CheckAudioAndAddToQueue(node, _downloadRequestQueue);
                    EoSFile.CheckVideoAndAddToQueue(node, _downloadRequestQueue);
                    EoSFile.CheckPresentationAndAddToQueue(node, _downloadRequestQueue);
                    
                    if (!_xmlNodeHash.Contains(node))
                    {
                        _xmlNodeHash[node] = new List<ContentDownloadRequest>();
                    }
                    List<ContentDownloadRequest> requestContainer = _xmlNodeHash[node] as List<ContentDownloadRequest>;
                    if (requestContainer != null)
                    {
                        // The whole queue is scanned, not only the requests just added, so a
                        // request already queued for an earlier node is also linked to this node
                        // when it lists the node as a requester.
                        foreach (ContentDownloadRequest cdr in _downloadRequestQueue)
                        {
                            if (cdr.Requesters.Contains(node))
                            {
                                requestContainer.Add(cdr);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    log.Error("An exception was thrown while checking for file(s) to be downloaded.", ex);
                }
            }
            // Requests are keyed by source URL, so two requests with the same URL share one entry.
            foreach (ContentDownloadRequest request in _downloadRequestQueue)
            {
                _sourceUrlHash[request.SourceURLPath] = request;

                // An old copy is deleted so the checksum check runs on a fresh download. If
                // deletion fails, that request is not downloaded and counts as failed.
                if (File.Exists(request.DestinationPath))
                {
                    try
                    {
                        File.Delete(request.DestinationPath);
                    }
                    catch (Exception ex)
                    {
                        log.Error("An exception is thrown when attempting to delete existing file before (re)download the file from the server.", ex);
                        OnDownloadFailed(request);
                        continue;
                    }
                }
                WebClient wc = new WebClient();
                wc.Headers.Add(HttpRequestHeader.UserAgent, "ALVAVEL Creator");
                wc.DownloadFileCompleted += new AsyncCompletedEventHandler(DownloadFileCompleted);
                wc.DownloadFileAsync(new Uri(request.SourceURLPath), request.DestinationPath, request.SourceURLPath);
            }
        }

        /// <summary>
        /// Runs on a WebClient completion callback. The source URL passed as user state in
        /// StartDownloadContent is the key back into _sourceUrlHash.
        /// </summary>
        private void DownloadFileCompleted(object sender, AsyncCompletedEventArgs args)
        {
            string sourceUrl = args.UserState.ToString();
            ((WebClient)sender).Dispose();
            lock (locker)
            {
                ContentDownloadRequest request = _sourceUrlHash[sourceUrl] as ContentDownloadRequest;
                if (request != null)
                {
                    if (args.Cancelled)
                    {
                        log.Warn(string.Format("Download of {0} has been cancelled!", sourceUrl));
                        OnDownloadFailed(request);
                        return;
                    }
                    else if (args.Error != null)
                    {
                        log.Error(string.Format("Error when downloading {0}: {1}", sourceUrl, args.Error.ToString()));
                        OnDownloadFailed(request);
                        return;
                    }
                    else
                    {
                        request.IsDownloaded = true;

                        switch (request.Type)
                        {
                            case ContentType.ThreeD:
                                if (!DownloadValidator.ValidateChecksum(request.DestinationPath, request.SourceURLPath))
                                {
                                    OnDownloadFailed(request);
                                    return;
                                }
                                else if (request.ContentID != -1)
                                {
                                    EEPortalServices.IncreaseContentDownloadCount(Eon.Services.ExperienceServices.Configurations.DefaultUserid, request.ContentID);
                                }
                                break;

                            case ContentType.Presentation:  //NOTE: might be some issues here if more than 1 experiences requested this presentation
                                EoSFile.UnpackagePresentation(   request.DestinationPath, 
                                                                 Path.Combine(AlvavelExperience.Control.ContentRepository.Configurations.PresentationsPath, Path.GetFileNameWithoutExtension(request.DestinationPath))    );
                                break;
                        }


                        foreach (XmlNode node in request.Requesters)
                        {
                            if (node != null)
                            {
                                try
                                {
                                    List<ContentDownloadRequest> requestContainer = _xmlNodeHash[node] as List<ContentDownloadRequest>;
                                    // Remove returns true only for the first completion of this
                                    // request, so a node is added to objectstoloadimmediately
                                    // once, when its last pending request finishes. A request
                                    // shared by several nodes is counted down for each of them.
                                    if (requestContainer.Remove(request) && requestContainer.Count == 0)
                                    {
                                        objectstoloadimmediately.Add(node);
                                        _xmlNodeHash.Remove(node);

                                        // Wakes LoadNextObject, which may be blocked because every
                                        // ready object has already been sent.
                                        finisheddownload.Set();
                                    }
                                }
                                catch { }
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// This is also called from DownloadFileCompleted while locker is held. Monitor locks are
        /// reentrant, so the nested lock on the same thread does not deadlock.
        /// </summary>
        private void OnDownloadFailed(ContentDownloadRequest request)
        {
            someobjectnotdownloaded = true;
            //If the file is corrupted,(probably half-way saved when progress was cancelled / error occured)
            //then delete it from the disk.
            if (File.Exists(request.DestinationPath))
            {
                try
                {
                    File.Delete(request.DestinationPath);
                }
                catch (Exception ex)
                {
                    log.Error("An exception was thrown while attempting to delete a corrupted file!", ex);
                }
            }
            
            // Only a failed 3D model lowers totalnumobjects, dropping its object from the count
            // that LoadNextObject runs up to.
            if (request.Type == ContentType.ThreeD)
            {
                lock (locker)
                {
                    foreach (XmlNode xn in request.Requesters)
                    {
                        _xmlNodeHash.Remove(xn);
                    }

                    totalnumobjects -= request.Requesters.Count;
                    // If the dropped object was the last one still outstanding, this finishes
                    // loading here and signals the event so a waiting LoadNextObject can return.
                    if (objectposition >= totalnumobjects)
                    {
                        RemoveTemporaryFiles();
                        loadedallobjects = true;

                        finisheddownload.Set();
                    }
                }
            }
            else
            {
                // Any other content is dropped alone: a node waits no longer for it and loads
                // without it (ValidateNode drops media that is not on disk).
                lock (locker)
                {
                    foreach (XmlNode xn in request.Requesters)
                    {
                        List<ContentDownloadRequest> requestContainer = _xmlNodeHash[xn] as List<ContentDownloadRequest>;
                        if (requestContainer != null && requestContainer.Remove(request) && requestContainer.Count == 0)
                        {
                            objectstoloadimmediately.Add(xn);
                            _xmlNodeHash.Remove(xn);
                            finisheddownload.Set();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs the audio, video and presentation checks on the node. The flag they set is not used
        /// here.
        /// </summary>
        private void ValidateNode(XmlNode node)
        {
            bool changed = false;
            EoSFile.ValidateAudio(node, ref changed);
            EoSFile.ValidateVideo(node, ref changed);
            EoSFile.ValidatePresentation(node,  ref changed);
        }

        /// <summary>
        /// Used when the engine already received a batch file holding the first initialcount
        /// objects, so the next LoadNextObject continues after them.
        /// </summary>
        public void LoadInitialObjects(string xmlpath , int initialcount)
        {
            // tell alvavel to load the scene
            _AlvavelEventSender.SendEventToEon("BatchLoadObjects=" + xmlpath);

            // make the object position point to the last object that was loaded
            // so it will try to load the next object when called LoadNextObject()
            objectposition = initialcount;
        }

        // Loads those objects that dont need to be downloaded first.
        public void LoadInitialObjects()
        {
            
            if (objectstoloadimmediately.Count == 0)
            {
                return;
            }

            int k = 0;

            // create a temporary output file in the main temp directory ... temporary 
            string outputxml = System.IO.Path.GetTempPath() + System.IO.Path.GetRandomFileName() + ".xml";
            XmlDocument xdoc = new XmlDocument();
            XmlDeclaration declaration = xdoc.CreateXmlDeclaration("1.0", null, null);
            xdoc.AppendChild(declaration);
            XmlElement objectsElement = xdoc.CreateElement("objects");    // can never be root, => refers to object id 1
            xdoc.AppendChild(objectsElement);

            XmlNode node;
            XmlNode localnode;   // the new node that will be appended to the xml doc

            // Download callbacks append to objectstoloadimmediately on other threads, so the list
            // is walked under the same lock.
            lock (locker)
            {
                // add the downloaded objects

                while (k < objectstoloadimmediately.Count)
                {
                    try
                    {
                        node = objectstoloadimmediately[k];
                        localnode = xdoc.ImportNode(node, true);
                        ValidateNode(localnode);
                        objectsElement.AppendChild(localnode);
                    }
                    catch (Exception e)
                    {
                        log.Debug("Error writing xml of object" + e);
                    }
                    k++;
                    // also increase the object position
                    objectposition++;
                }

            }

            // send the event to alvavel and increase the counter
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            using (XmlWriter writer = XmlWriter.Create(outputxml, settings))
            {
                xdoc.WriteContentTo(writer);
            }

            _AlvavelEventSender.SendEventToEon("BatchLoadObjects=" + outputxml);
            // The batch file is kept until the next RemoveTemporaryFiles call, after the engine
            // has read it.
            pathprevtempfile = outputxml;
        }

        private void RemoveTemporaryFiles()
        {
            if (pathprevtempfile != null)
            {
                if (File.Exists(pathprevtempfile))
                    File.Delete(pathprevtempfile);
                pathprevtempfile = null;
            }
        }


        /// <summary>
        /// Sends one object per call. objectposition indexes objectstoloadimmediately, which keeps
        /// growing as downloads complete, while totalnumobjects counts both lists. For example,
        /// with 3 ready objects and 2 to download, calls 4 and 5 wait until downloaded nodes are
        /// appended.
        /// </summary>
        public void LoadNextObject()
        {
            bool doexit = false;

            lock (locker)
            {
                // if we have reached the end, and loaded all objects then exit
                if (objectposition >= totalnumobjects)
                    doexit = true;
            }
            if (doexit)     // exit
            {
                RemoveTemporaryFiles();
                loadedallobjects = true;
                return;
            }

            // don't do anything if the controller has not been initialized yet
            if (_AlvavelEventSender != null)
            {
                try
                {
                    XmlNode localnode;
                    string path = null;   // temp.... for loading the xml during run time

                    // tell alvavel to load the current object, by passing the xml of the object, that alvavel will understand

                    bool waitfordownload = false;

                    // The event is reset before the count is checked under the lock. A completion
                    // that lands between this check and WaitOne then stays signalled and is not
                    // lost.
                    finisheddownload.Reset();

                    lock (locker)
                    {
                        // Every ready object has been sent, so this call must wait for the next
                        // download to finish or fail.
                        if (objectposition == objectstoloadimmediately.Count)
                            waitfordownload = true;
                    }

                    if (waitfordownload == true)
                        finisheddownload.WaitOne();

                    // Deleting the previous object's file is put off until now because the engine
                    // reads it after the event is sent.
                    RemoveTemporaryFiles();

                    // recheck the totalnum objects
                    if (objectposition >= totalnumobjects)
                    {
                        doexit = true;
                        return;
                    }

                    lock (locker) localnode = objectstoloadimmediately[objectposition];

                    ValidateNode(localnode);

                    path = System.IO.Path.GetTempPath() + System.IO.Path.GetRandomFileName() + ".xml";
                    
                    using (XmlWriter writer = XmlWriter.Create(path))
                    {
                        localnode.WriteTo(writer);
                    }

                    pathprevtempfile = path;    // this is so that we can delete in the future, we can not delete right after we send to alvavel for this TEMPORARY FILE

                    _AlvavelEventSender.SendEventToEon("AddObjectWhileLoadingScene=" + path);
                }
                catch (Exception e)
                {
                    log.Debug("Exception writing xmlnode object to physical file " + e);
                }
                // This is advanced even when writing or sending failed, so a bad node is skipped
                // instead of being retried forever.
                objectposition++;

            }
            else
                throw new Exception("alvavel controller is null");
        }

    }
}
