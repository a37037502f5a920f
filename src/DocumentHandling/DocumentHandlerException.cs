namespace Pelnero.Dematerializare.DocumentHandling
{
    using System;
    using System.Runtime.Serialization;

    ///<summary>
    /// Exceptia care este aruncata din DocumentHandler...
    ///</summary>
    [Serializable]
    public class DocumentHandlerException : Exception
    {

        /// <summary>
        /// Constructor
        /// </summary>
        public DocumentHandlerException()
        {
        }

        /// <summary>
        /// Constructor, where you can specify an error message
        /// </summary>
        public DocumentHandlerException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Constructor for inherited messages
        /// </summary>
        public DocumentHandlerException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Called by the formatter when the exception is deserialized across an application
        /// boundary; the base constructor restores message and inner exception from info, as this
        /// type adds no fields of its own.
        /// </summary>
        public DocumentHandlerException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
