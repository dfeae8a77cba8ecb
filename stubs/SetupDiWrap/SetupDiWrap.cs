// Stand-in for SetupDiWrap, the wrapper of Windows' device setup API (SetupDi*), which this
// machine lacks. Instead of the serial adapters Windows knows, it reports those that stand-in
// devices (stubs/Tls10Sim) registered in the working folder: one "<process id>.setupdi" file
// each, holding the port on its first line and the adapter's name on its second. A device whose
// process has gone is unplugged.
using System;
using System.Collections.Generic;
using System.IO;

namespace JalviRel.DeviceInterface.Evrara
{
	public static class SetupDiWrap
	{
		/// <summary>
		/// Port (COMn) -> friendly name of each serial adapter named adapterName.
		/// </summary>
		public static Dictionary<string, string> GetComPorts(string adapterName)
		{
			Dictionary<string, string> ports = new Dictionary<string, string>();

			foreach (string file in Directory.GetFiles(".", "*.setupdi"))
			{
				if (!Directory.Exists("/proc/" + Path.GetFileNameWithoutExtension(file)))
					continue;

				string[] lines = File.ReadAllLines(file);
				if (lines[1] == adapterName)
					ports[lines[0]] = String.Format("{0} ({1})", adapterName, lines[0]);
			}

			return ports;
		}
	}
}
