using System;

namespace JalviRel.DsscDevices
{
	/// <summary>
	/// A device error whose message is meant for the user.
	/// </summary>
	public class DeviceUserMsgException : Exception
	{
		public DeviceUserMsgException(string message)
			: base(message)
		{
		}
	}

	public class DeviceErrorEventArgs : EventArgs
	{
		private Exception m_Exception;

		public DeviceErrorEventArgs(Exception exception)
		{
			m_Exception = exception;
		}

		public Exception Exception
		{
			get { return m_Exception; }
		}
	}
}
