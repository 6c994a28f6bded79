/*
 * Serializable exception that carries an extra Description alongside the message. GetObjectData
 * stores the description and the serialization constructor reads it back, both under the same
 * "Description" name.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace StartComp.Exceptions
{
    [Serializable, SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
    public sealed class UnrecoverableStateException : Exception
    {
        String description;

        public UnrecoverableStateException()
        {
        }

        public UnrecoverableStateException(String message) : base(message)
        {
        }

        public UnrecoverableStateException(String message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// The description comes first and the message second; only the message is passed to the
        /// base exception.
        /// </summary>
        public UnrecoverableStateException(String description, String message) : base(message)
        {
            this.description = description;
        }

        UnrecoverableStateException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // The name must match the one written in GetObjectData, or deserialization fails to
            // find the value.
            this.description = info.GetString("Description");
        }

        public String Description
        {
            get { return this.description; }
            set { this.description = value; }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The description is added before the base state so it travels with the serialized
            // exception.
            info.AddValue("Description", this.Description);

            base.GetObjectData(info, context);
        }
    }
}
