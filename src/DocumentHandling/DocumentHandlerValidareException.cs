/*
 * Defines a serializable exception that carries only a message and an optional inner exception.
 * Its serialization constructor, together with [Serializable], lets an instance be rebuilt from
 * SerializationInfo.
 */
using System;

namespace Pelnero.Dematerializare.DocumentHandling
{
	[System.Serializable]
	public class DocumentHandlerValidareException : System.Exception
	{
		public DocumentHandlerValidareException() { }
		public DocumentHandlerValidareException(string message) : base(message) { }
		public DocumentHandlerValidareException(string message, Exception innerException ) : base(message, innerException) { }
		public DocumentHandlerValidareException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
	} 
}
