/*
 * Contracts between a device driver and its host: IDeviceController covers connection, settings,
 * parameters and their events, while IMonochromator, IDeviceSearch and IDeviceError add homing and
 * halting, address search and error reporting.
 */
using System;
using System.Collections.Generic;

namespace JalviRel.DsscDevices
{
	public interface IDeviceController
	{
		string Name { get; }
		string Description { get; }
		object Settings { get; }
		string SerialisedSettings { get; set; }
		ParameterCollection Parameters { get; }

		void Connect();
		void Disconnect();
		bool IsConnected { get; }

		event EventHandler NewValues;
		event EventHandler SetPointReached;
	}

	/// <summary>
	/// A marker with no members; Tls10Settings implements it.
	/// </summary>
	public interface IMonochromatorSettings
	{
	}

	public interface IMonochromator
	{
		IMonochromatorSettings Settings { get; }
		bool IsHomingDone { get; }
		void DoHoming();
		void Halt();
	}

	public interface IDeviceSearch
	{
		IDictionary<string, string> Search();
		void SetAddress(string Address);
	}

	public interface IDeviceError
	{
		event EventHandler<DeviceErrorEventArgs> DeviceErrorOccurred;
	}
}
