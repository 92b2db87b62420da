// Plain stand-in for the Brivelin.CyUtil exception types (not rebuilt): each derives from its
// System counterpart. Written for this project from the callers in Brivelin.CyApp.
using System;

namespace Brivelin.CyUtil
{
    /// <summary>
    /// An error whose message is meant for the user, in the user's language.
    /// </summary>
    public class BaseUserException : Exception
    {
        public BaseUserException(string localizedUserMessage)
            : base(localizedUserMessage)
        {
            LocalizedUserMessage = localizedUserMessage;
        }

        public string LocalizedUserMessage { get; private set; }
    }

    public class BaseArgumentException : ArgumentException
    {
        public BaseArgumentException(string message)
            : base(message)
        {
        }

        public BaseArgumentException(string message, string paramName)
            : base(message, paramName)
        {
        }
    }

    public class BaseArgumentNullException : ArgumentNullException
    {
        public BaseArgumentNullException(string paramName)
            : base(paramName)
        {
        }
    }

    public class BaseArgumentOutOfRangeException : ArgumentOutOfRangeException
    {
        public BaseArgumentOutOfRangeException(string paramName)
            : base(paramName)
        {
        }

        public BaseArgumentOutOfRangeException(string paramName, string message)
            : base(paramName, message)
        {
        }
    }

    public class BaseInvalidOperationException : InvalidOperationException
    {
        public BaseInvalidOperationException(string message)
            : base(message)
        {
        }
    }

    public class BaseNullReferenceException : NullReferenceException
    {
        public BaseNullReferenceException(string message)
            : base(message)
        {
        }
    }
}
