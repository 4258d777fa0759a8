using System;

namespace iC3D_Client.Controller
{
    /// <summary>
    /// Raised when the current session is asked for before it has been initialized.
    /// </summary>
    public class SessionIsNotInitilizedException : Exception
    {
        public SessionIsNotInitilizedException(string message) : base(message)
        {
        }
    }
}
