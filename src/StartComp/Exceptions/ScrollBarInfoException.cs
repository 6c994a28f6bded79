/*
 * Serializable exception type for scroll bar information failures, offering the three standard
 * constructors plus a serialization constructor.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace StartComp.Exceptions
{
    [Serializable, SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
    public sealed class ScrollBarInfoException : Exception
    {
        public ScrollBarInfoException()
        {
        }

        public ScrollBarInfoException(String message)
            : base(message)
        {
        }

        public ScrollBarInfoException(String message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Private serialization constructor that restores base exception state during
        /// deserialization.
        /// </summary>
        ScrollBarInfoException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
