/*
 * Event argument that collects user IDs through Add; UserList returns the same list, not a copy.
 */
using System;
using System.Collections.Generic;




namespace iC3D_Client.Controller
{
    class UserListArg : EventArgs
    {
        List<int> _UserList = new List<int>();

        public UserListArg() { }

        public void Add(int userID)
        {
            _UserList.Add(userID);
        }

        public List<int> UserList { get { return _UserList; } }
    }
}
