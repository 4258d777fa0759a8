/*
 * Wraps a ZenteVex.User record for data binding. Each property reads or writes a field of the
 * wrapped record and raises PropertyChanged by name after a write. Integer flags on the record are
 * exposed as bools, where only 1 means true. Update copies the ID, nickname, channel and status
 * message from a fresh record, raising change events only for fields that differ. StatusMsg builds
 * a role label from the parsed status and asks the current session for the local user's ID, so it
 * needs an initialized session.
 */
using System;
using System.ComponentModel;
using iC3D_Client.Data;

namespace iC3D_Client.Data
{
    public class MeetingUser : INotifyPropertyChanged
    {
        private ZenteVex.User _User;
        

        public MeetingUser(ZenteVex.User u)
        {
            _User = u;
        }

        public bool IsAdmin
        {
            get
            {
                // Only exactly 1 reads as true; 0, 2 or any other value reads as false.
                if (_User.bAdmin == 1)
                    return true;
                else return false;
            }
            set
            {
                if (value)
                {
                    _User.bAdmin = 1;
                }
                else
                {
                    _User.bAdmin = 0;
                }
                // Raised on every set, even when the value is unchanged.
                OnPropertyChanged("IsAdmin");
            }
        }

        public bool IsForwarding
        {
            get
            {
                if (_User.bForwarding == 1)
                    return true;
                else return false;
            }
            set
            {
                if (value)
                {
                    _User.bForwarding = 1;
                }
                else
                {
                    _User.bForwarding = 0;
                }
                OnPropertyChanged("IsForwarding");
            }
        }

        public bool IsTalking
        {
            get
            {
                if (_User.bTalking == 1)
                    return true;
                else return false;
            }
            set
            {
                if (value)
                {
                    _User.bTalking = 1;
                }
                else
                {
                    _User.bTalking = 0;
                }
                OnPropertyChanged("IsTalking");
            }
        }

        //Users new properties
        public int ChannelID
        {
            get { return _User.nChannelID; }
            set
            {
                _User.nChannelID = value;
                OnPropertyChanged("ChannelID");
            }
        }

        public MeetingStatus Status
        {
            // Builds a new MeetingStatus from the raw status string on each read, so no parsed
            // state is kept between calls.
            get { return new MeetingStatus(_User.szStatusMsg); }
            set { }
        }

        

        public int UserID
        {
            get { return _User.nUserID; }
            set
            {
                _User.nUserID = value;
                OnPropertyChanged("UserID");
            }
        }

        public string NickName
        {
            get { return _User.szNickName; }
            set
            {
                _User.szNickName = value;
                OnPropertyChanged("NickName");
            }
        }

        

        public String StatusMsg
        {
            get
            {
                string status = string.Empty;

                // Roles are combined in a fixed order: a user who is both organizer and presenter
                // gets "Organizer, Presenter", and with neither role the label stays empty.
                if (this.Status.IsOrganizer && this.Status.IsPresenter)
                {
                    status = "Organizer, Presenter";
                }
                else if (this.Status.IsOrganizer)
                {
                    status = "Organizer";
                }
                else if (this.Status.IsPresenter)
                {
                    status = "Presenter";
                }

                // Throws if no session is initialized, because GetCurrentSession does. Example: a
                // presenter whose UserID matches the local user's ID shows "Presenter, Me"; with
                // no role the label is just "Me".
                if (ColiseumUserProfile.GetUserProfile.GetCurrentSession().VoipController.GetMyUserID() == this.UserID)
                {
                    if (status == null || status.Equals(string.Empty))
                    {
                        status = "Me";
                    }
                    else
                    {
                        status += ", Me";
                    }
                }

                return status;
            }
            set { }
        }

        public void Update(ZenteVex.User u)
        {

            // Going through the property setters means UserID, NickName and ChannelID change
            // events fire only when the incoming value differs.
            if (this.UserID != u.nUserID)
            {
                UserID = u.nUserID;
            }
            if (this.NickName != u.szNickName)
            {
                NickName = u.szNickName;
            }
            if (this.ChannelID != u.nChannelID)
            {
                ChannelID = u.nChannelID;
            }
            // The status string has no property of its own, so the record is written directly and
            // both derived properties, StatusMsg and Status, are announced.
            if (_User.szStatusMsg != u.szStatusMsg)
            {
                _User.szStatusMsg = u.szStatusMsg;
                OnPropertyChanged("StatusMsg");
                OnPropertyChanged("Status");
            }
        }


        #region INotifyPropertyChanged Members

        protected void OnPropertyChanged(string propertyName)
        {
            // Copies the handler to a local first, so a subscriber removed between the null check
            // and the call can't cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;



        #endregion
    }
}
