/*
 * Exception type that carries only a message, passed to the base Exception.
 */
using System;
namespace iC3D_Client.View.Startup.Attendee
{
    public class ServerTooBusyException : Exception {
        public ServerTooBusyException(string message) : base(message) {
        }
    }
}
