// A caller of the VersaSTATControl library: connects to an instrument, controls it directly and runs
// a short experiment. The instrument is the simulated one of stubs/VersaSTATUsb.
//
//   VersaSTATExample [--attach SERIAL] [--capabilities WORD] [--connect SERIAL] [POTENTIAL]
using System;
using System.Globalization;
using System.Threading;
using VersaSTATControl;
using WinUsbInterface;
using C = VersaStatCommonDefinitions;

namespace VersaSTATExample
{
	static class Program
	{
		static int Main(string[] args)
		{
			// By default the simulated instrument gets serial number 1001 and a capability word of
			// V4, MODEL_400 and FRA, and the potential is 0.5 V; iConnect -1 means connect to
			// whatever FindNext reports.
			int iAttach = 1001, iConnect = -1;
			uint uiCapabilities = C.CAPABILITIES_V4 | C.CAPABILITIES_MODEL_400 | C.CAPABILITIES_FRA;
			float fPotential = 0.5f;
			for (int i = 0; i < args.Length; i++)
			{
				// Each flag takes the next argument as its value through ++i, so a flag given last
				// throws; any other argument is read as the potential with the invariant culture,
				// so 0.5 parses the same in every locale.
				if (args[i] == "--attach") iAttach = int.Parse(args[++i]);
				else if (args[i] == "--capabilities") uiCapabilities = uint.Parse(args[++i]);
				else if (args[i] == "--connect") iConnect = int.Parse(args[++i]);
				else fPotential = float.Parse(args[i], CultureInfo.InvariantCulture);
			}

			// The simulated device is attached before the search below so that FindNext has an
			// instrument to report.
			VersaSTATUsbDevice.Attach(iAttach, uiCapabilities);

			Instrument instrument = new Instrument();
			int iFound = instrument.FindNext(0);
			Console.WriteLine("FindNext: {0}", iFound);
			// Without --connect the serial number FindNext reported is used; a failed Connect ends
			// the program with exit code 1.
			if (iConnect < 0)
				iConnect = iFound;
			if (!instrument.Connect(iConnect))
			{
				Console.WriteLine("No instrument connected (serial number {0})", iConnect);
				return 1;
			}

			Console.WriteLine("Model: {0}", instrument.GetModel());
			Console.WriteLine("Options: {0}", instrument.GetOptions());
			Console.WriteLine("Serial number: {0}", instrument.GetSerialNumber());
			Console.WriteLine("Limits: {0}, E {1} to {2} V, I {3} to {4} A, ranges {5}", instrument.Limits.Name,
				instrument.Limits.MinAppliedPotential, instrument.Limits.MaxAppliedPotential,
				instrument.Limits.MinAppliedCurrent, instrument.Limits.MaxAppliedCurrent, string.Join(" ", instrument.Limits.CurrentRanges));

			Immediate immediate = instrument.Immediate;
			immediate.SetCellOn();
			immediate.SetIRange_2mA();
			immediate.SetDCPotential(fPotential);
			immediate.UpdateStatus();
			Console.WriteLine("Immediate: E = {0} V, I = {1} A, range {2}", immediate.GetE(), immediate.GetI(), immediate.GetIRange());
			immediate.SetCellOff();

			Experiment experiment = instrument.Experiment;
			experiment.AddMeasureOpenCircuit();
			// The potential is formatted with the invariant culture because an action's parameters
			// are comma separated, and a comma decimal separator would split the value in two.
			experiment.AddPotentiostatic(fPotential.ToString(CultureInfo.InvariantCulture));
			experiment.Start();
			// Each IsSequenceRunning call also pulls new data into the experiment, so points
			// collect while this loop waits.
			while (experiment.IsSequenceRunning())
				Thread.Sleep(50);

			int iPoints = experiment.GetNumPointsAvailable();
			Console.WriteLine("Experiment: {0} points, last open circuit {1} V", iPoints, experiment.GetLastMeasuredOC());
			Console.WriteLine("segment  point  time (s)  E (V)  I (A)");
			for (int i = 0; i < iPoints; i++)
				Console.WriteLine("{0}  {1}  {2:0.000}  {3:0.0000}  {4:0.000E+0}", experiment.GetDataSegment(i), experiment.GetDataPoint(i),
					experiment.GetDataElapsedTime(i), experiment.GetDataPotential(i), experiment.GetDataCurrent(i));

			instrument.Close();
			return 0;
		}
	}
}
