/*
 * Serializable exception type raised for DWM composition failures, offering the three standard
 * constructors plus a serialization constructor.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace StartComp.Exceptions
{
    [Serializable, SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
    public sealed class DwmCompositionException : Exception
    {
        public DwmCompositionException()
        {
        }

        public DwmCompositionException(String message)
            : base(message)
        {
        }

        public DwmCompositionException(String message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Private serialization constructor that restores base exception state during
        /// deserialization.
        /// </summary>
        DwmCompositionException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
