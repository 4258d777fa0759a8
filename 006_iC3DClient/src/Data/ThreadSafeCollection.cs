using System;
using System.Collections.Generic;

namespace iC3D_Client.Data
{
    /// <summary>
    /// Helper class to create a thread safe list of meeting content items 
    /// </summary>
    public class ThreadSafeCollection
    {
        public delegate void FinishedHandler(object sender);
        public event FinishedHandler Finished;
       private  List<MeetingContentItem> _datalist= new List<MeetingContentItem>();
       /// <summary>
       /// The number of items expected before this object send callback for Finished event
       /// </summary>
       private int _ExpectedSize = 0;
       public int ExpectedSize
       {
           get
           {
               return _ExpectedSize;
           }
           set
           {
               _ExpectedSize = value;
           }
       }

        /// <summary>
        /// The object used to lock the section
        /// </summary>
        private static Object syncLock = new Object();
        /// <summary>
        /// Finished fires only on the Add that makes Count equal ExpectedSize. With ExpectedSize 3
        /// it fires on the third Add only, and never when ExpectedSize is 0. Handlers, if any, run
        /// while the lock is held.
        /// </summary>
        public void Add(MeetingContentItem item)
        {
            lock (syncLock)
            {
                _datalist.Add(item);
                if (_datalist.Count == _ExpectedSize)
                {
                    //the expected size is reached
                    Finished?.Invoke(this);
                }
            }
        }
        /// <summary>
        /// Returns the internal list itself, not a copy, and the read is not locked.
        /// </summary>
        public List<MeetingContentItem> ToList()
        {
            return _datalist;
        }
    }
    /// <summary>
    /// The object contains the PrototypeURL and the Function specific
    /// information. For example, in Views, it contains the Thumbnail url
    /// </summary>
    public class MeetingContentItem
    {
        private string _PrototypeURI;
        /// <summary>
        /// This field is used to carry the thumbnail information
        /// Currently this works for Views since the thumbnail is stored in database
        /// </summary>
        private string _ThumbnailURI;
        public MeetingContentItem(string prot, string thumb)
        {
            _PrototypeURI = prot;
            _ThumbnailURI = thumb;
        }
        /// <summary>
        /// The URL for the prototype of a content
        /// </summary>
        public string PrototypeURI
        {
            get
            {
                return _PrototypeURI;
            }
            set
            {
                _PrototypeURI=value;
            }
        }
        /// <summary>
        /// Some functions has its own specific information carried internally such as thumnbail
        /// </summary>
        public String ThumbnailURI
        {
            get
            {
                return _ThumbnailURI;
            }
            set
            {
                _ThumbnailURI = value;
            }
        }
    }
}
