/*
 * Exception type with the three usual constructors, each passing its message and inner exception
 * straight to Exception.
 */
using System;

namespace iC3D_Client.Controller
{
    class UninitializedVoIPControlException : Exception
    {

        public UninitializedVoIPControlException()
        {
        }

        public UninitializedVoIPControlException(string message)
            : base(message)
        {
        }

        public UninitializedVoIPControlException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
