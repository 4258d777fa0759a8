using System.Linq;
using ZenteVex;
using log4net;
using System.Windows;
using iC3D_Client.Controller;
using System.Collections.ObjectModel;
using System.Reflection;


namespace iC3D_Client.Data
{
    /// <summary>
    /// Stores the meeting users.
    /// The class simply receives updates from the zentevex periodally
    /// and then updates its lists of meeting users accordingly
    /// In addtion, when the user is initilized into different state, 
    /// the namager classes can responsed accordingly 
    /// </summary>
    class MeetingUserPool
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// This list is the object container which sotres the active users
        /// in the meeting. When a user state changes for example. A new user
        /// is added, or a user is deleted or some of the property is changed,
        /// All these user updated information are immediated updated in a thread-safe 
        /// instance
        /// </summary>
        private ObservableCollection<MeetingUser> _UserList;
        internal ObservableCollection<MeetingUser> UserList
        {
            get
            {
                return _UserList;
            }
        }
        public MeetingUserPool()
        {
            this._UserList = new ObservableCollection<MeetingUser>();
        }
        public void Clean()
        {
            this._UserList.Clear();
        }
        /// <summary>
        /// There is no duplicate check. Adding the same user twice leaves two entries, and each
        /// remove takes out only one of them.
        /// </summary>
        public void AddUser(User u)
        {
            log.Debug("New user is added into UserList");
            MeetingUser mu = new MeetingUser(u);
            this._UserList.Add(mu);
        }
        /// <summary>
        /// Removes the first entry with the same nUserID. An unknown id is a no-op.
        /// </summary>
        public void RemoveUser(User u)
        {
            for (int i = 0; i < this._UserList.Count; i++)
            {
                if (u.nUserID == this._UserList[i].UserID)
                {
                    log.Debug("User is removed from UserList");
                    this._UserList.RemoveAt(i);
                    break;
                }
            }
        }
        /// <summary>
        /// Returns the removed entry, or null when no entry has that id.
        /// </summary>
        public MeetingUser RemoveUser(int uid)
        {
            for (int i = 0; i < this._UserList.Count; i++)
            {
                if (uid == this._UserList[i].UserID)
                {
                    log.Debug("User is removed from UserList");
                    MeetingUser mu = this._UserList[i];
                    this._UserList.RemoveAt(i);
                    return mu;
                }
            }
            return null;
        }
        /// <summary>
        /// Updates only an existing entry. An unknown user is ignored, not added.
        /// </summary>
        public void UpdateUser(User u)
        {
            for (int i = 0; i < this._UserList.Count; i++)
            {
                if (u.nUserID == this._UserList[i].UserID)
                {
                    log.Debug("Update user in UserList");
                    this.UserList[i].Update(u);
                    break;
                }
            }
        }

    }
}
