using System;
using System.Runtime.Serialization;

namespace Enterprise.Common.Remoting
{
	/// <summary>
	/// Thrown when a remote call arrives after its handling was stopped (a service shutting down).
	/// It is an expected condition, not an error of the product.
	/// </summary>
	[Serializable]
	public class RemoteCallHandlingStoppedException : Exception
	{
		public RemoteCallHandlingStoppedException()
			: base("Remote call handling is stopped")
		{
		}

		public RemoteCallHandlingStoppedException(string message)
			: base(message)
		{
		}

		protected RemoteCallHandlingStoppedException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
