/*
 * Serializable exception type for a missing system menu, offering the three standard constructors
 * plus a serialization constructor.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace StartComp.Exceptions
{
    [Serializable, SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
    public sealed class NoSystemMenuException : Exception
    {
        public NoSystemMenuException()
        {
        }

        public NoSystemMenuException(String message)
            : base(message)
        {
        }

        public NoSystemMenuException(String message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Private serialization constructor that restores base exception state during
        /// deserialization.
        /// </summary>
        NoSystemMenuException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
