/*
 * Connects a Tls10Device on the ports its search reports and drives its first parameter to the
 * wavelength from the first argument. A refused set point shows only as SetPoint still differing
 * when read back, so both attempts check that way before settings are printed and the device
 * disconnected.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using JalviRel.DsscDevices;
using JalviRel.DeviceInterface.Evrara;

// The host program's part: finds the light source, moves it to the wavelength (nm) given on the
// command line and tries one out of its range.
class Program
{
	static void Main(string[] args)
	{
		// Parsed with the invariant culture, so the argument needs a point as decimal separator on
		// any machine.
		double wavelength = double.Parse(args[0], CultureInfo.InvariantCulture);
		Tls10Device device = new Tls10Device();

		foreach (KeyValuePair<string, string> port in device.Search())
		{
			Console.WriteLine("Found {0}: {1}", port.Key, port.Value);
			device.SetAddress(port.Key);
		}

		try
		{
			device.Connect();
		}
		catch (DeviceUserMsgException e)
		{
			Console.WriteLine(e.Message);
			return;
		}
		Console.WriteLine("Connected to {0}", device.Name);

		Parameter param = device.Parameters[0];
		using (ManualResetEventSlim reached = new ManualResetEventSlim())
		{
			// Subscribed before the set point is assigned so a quickly reached target still
			// releases Wait, which has no timeout.
			device.SetPointReached += delegate { reached.Set(); };
			param.SetPoint = wavelength;
			if (param.SetPoint != wavelength)
			{
				Console.WriteLine("{0} set point {1} {2} refused", param.Name, wavelength, param.Unit);
				device.Disconnect();
				return;
			}
			reached.Wait();
		}
		Console.WriteLine("{0} set point reached: {1} {2}", param.Name, param.SetPoint, param.Unit);

		param.SetPoint = 1200;
		if (param.SetPoint != 1200)
			Console.WriteLine("{0} set point 1200 {1} refused; still {2} {1}", param.Name, param.Unit, param.SetPoint);

		Console.WriteLine(device.SerialisedSettings);
		device.Disconnect();
	}
}
