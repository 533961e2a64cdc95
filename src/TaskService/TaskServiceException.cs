/*
 * Defines the exception Schedule throws for missing or out-of-range schedule values. It carries
 * the usual constructor set, including the protected serialization constructor used when a
 * Serializable exception is deserialized.
 */
using System;

namespace TaskService
{
	[Serializable()]
	public class TaskServiceException : SystemException
	{
		public TaskServiceException() : base() {}
		public TaskServiceException(string message) : base(message) {}
		public TaskServiceException(string message, Exception innerException) : base(message, innerException) {}
		protected TaskServiceException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context){}
	}
}
