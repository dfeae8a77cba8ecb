// Stand-in for the VersaSTAT USB instrument and its WinUSB driver, neither of which exists here.
// It is a simulated potentiostat that Instrument opens by serial number. A test or the example
// attaches instruments (serial number and capability word). Each one answers the direct commands
// that Immediate sends from its state and a resistive cell (the internal dummy cell or the external
// cell: a resistor behind an open-circuit potential), and runs experiment sequences, returning one
// segment of points per action in the big-endian layout that VersaSTATData.ProcessNewData reads.
// Numbers in commands and replies carry a decimal point, whatever the PC's culture. A command to an
// instrument that was detached (unplugged) fails.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace WinUsbInterface
{
	/// <summary>
	/// A simulated cell: a resistor behind an open-circuit potential.
	/// </summary>
	public class SimulatedCell
	{
		public double Resistance;
		public double OpenCircuitPotential;

		public SimulatedCell(double dResistance, double dOpenCircuitPotential)
		{
			Resistance = dResistance;
			OpenCircuitPotential = dOpenCircuitPotential;
		}
	}

	/// <summary>
	/// One simulated instrument on the (simulated) USB bus.
	/// </summary>
	public class VersaSTATUsbDevice
	{
		public const int PointsPerAction = 20;
		public static readonly TimeSpan PointInterval = TimeSpan.FromMilliseconds(25);

		private static readonly List<VersaSTATUsbDevice> s_Attached = new List<VersaSTATUsbDevice>();
		private static readonly string[] s_RangeNames = { "200A", "20A", "2A", "200MA", "20MA", "2MA", "200UA", "20UA", "2UA", "200NA", "20NA", "2NA", "200PA", "20PA", "4PA", "400FA", "80FA" };
		private static readonly double[] s_RangeAmps = { 200, 20, 2, 0.2, 2e-2, 2e-3, 2e-4, 2e-5, 2e-6, 2e-7, 2e-8, 2e-9, 2e-10, 2e-11, 4e-12, 4e-13, 8e-14 };
		private static readonly string[] s_SetupActions = { "AUTOCR", "AUXINTERFACE", "COMMON", "DAC", "DISPLAYMESSAGE", "EMAIL", "LOOP", "MESSAGEPROMPT", "PURGE", "RUNAPP", "TIMEDELAY" };
		private static readonly string[] s_OpenCircuitActions = { "MEASUREOC", "OPENCIRCUIT", "CORROSIONOPENCIRCUIT", "ENERGYOPENCIRCUIT", "ECN" };
		private static readonly string[] s_GalvanostaticActions = { "CHRONOPOT", "CONSTANTCURRENT", "FASTGALPULSES", "GALVANICCONTROLLINEARPOLARIZATION", "GALVANODYNAMIC", "GALVANOSTATIC", "RECURRENTGALPULSES", "EISGALVANOSTATIC" };

		public SimulatedCell DummyCell = new SimulatedCell(1000.0, 0.0);
		public SimulatedCell ExternalCell = new SimulatedCell(2000.0, 0.1);
		public readonly List<string> ReceivedCommands = new List<string>();

		private bool m_bCellOn;
		private bool m_bDummyCell;
		private bool m_bGalvanostat;
		private int m_iRange = 5;
		private double m_dPotential;
		private double m_dDAC;

		private readonly List<KeyValuePair<string, double[]>> m_Actions = new List<KeyValuePair<string, double[]>>();
		private bool m_bRunning;
		private int m_iAction;
		private int m_iPoint;
		private DateTime m_tStart;
		private DateTime m_tActionStart;
		private readonly MemoryStream m_Pending = new MemoryStream();

		private VersaSTATUsbDevice(int iSerialNumber, uint uiCapabilities)
		{
			SerialNumber = iSerialNumber;
			Capabilities = uiCapabilities;
		}

		public int SerialNumber { get; private set; }
		public uint Capabilities { get; private set; }
		public bool IsOpen { get; private set; }

		#region Bus

		public static VersaSTATUsbDevice Attach(int iSerialNumber, uint uiCapabilities)
		{
			VersaSTATUsbDevice device = new VersaSTATUsbDevice(iSerialNumber, uiCapabilities);
			lock (s_Attached)
			{
				s_Attached.RemoveAll(d => d.SerialNumber == iSerialNumber);
				s_Attached.Add(device);
			}
			return device;
		}

		public static void DetachAll()
		{
			lock (s_Attached)
			{
				s_Attached.Clear();
			}
		}

		public static int FindNext(int iStart)
		{
			int iFound = -1;
			lock (s_Attached)
			{
				foreach (VersaSTATUsbDevice device in s_Attached)
				{
					if (device.SerialNumber >= iStart && (iFound == -1 || device.SerialNumber < iFound))
						iFound = device.SerialNumber;
				}
			}
			return iFound;
		}

		public static VersaSTATUsbDevice Open(int iSerialNumber)
		{
			lock (s_Attached)
			{
				VersaSTATUsbDevice device = s_Attached.Find(d => d.SerialNumber == iSerialNumber);
				if (device != null)
					device.IsOpen = true;
				return device;
			}
		}

		public void Close()
		{
			IsOpen = false;
		}

		#endregion

		#region Commands

		public string SendCommand(string strCommand)
		{
			lock (s_Attached)
			{
				if (!s_Attached.Contains(this))
					throw new IOException("The instrument was removed");
			}
			lock (this)
			{
				ReceivedCommands.Add(strCommand);
				string[] parts = strCommand.Split(new char[] { ' ', '~' }, StringSplitOptions.RemoveEmptyEntries);
				string strArg = parts.Length > 1 ? parts[1] : "";
				bool bFloating = (Capabilities & VersaStatCommonDefinitions.CAPABILITIES_FLOAT) != 0;

				switch (parts.Length > 0 ? parts[0] : "")
				{
					case "CELL": m_bCellOn = strArg == "ON"; break;
					case "CPTH": m_bDummyCell = strArg == "DUMMY"; break;
					case "MODE": m_bGalvanostat = strArg == "GSTAT"; break;
					case "CPDR": m_dPotential = double.Parse(strArg, CultureInfo.InvariantCulture); break;
					case "CPOT": m_dDAC = double.Parse(strArg, CultureInfo.InvariantCulture); break;
					case "SFRQ":
					case "SRDC":
					case "EDSS":
					case "AUTOIR":
						break;
					case "FLTM":
					case "NOTCH":
					case "E2NOTCH":
					case "EISF":
						if (!bFloating)
							return "ERROR: no floating option";
						break;
					case "IRNG":
						int iRange = strArg == "4NA" ? 11 : Array.IndexOf(s_RangeNames, strArg);
						if (iRange < 0)
							return "ERROR: bad range";
						m_iRange = iRange;
						break;
					case "GETS":
						return GetStatus();
					case "ACTION":
						string[] fields = strCommand.Split('~');
						if (fields.Length < 3 || !Enum.IsDefined(typeof(VersaStatCommonDefinitions.ACTIONID), fields[1]))
							return "ERROR: bad action";
						m_Actions.Add(new KeyValuePair<string, double[]>(fields[1], ParseValues(fields[2])));
						break;
					case "CLEAR":
						m_Actions.Clear();
						break;
					case "START":
						if (m_Actions.Count == 0 || m_bRunning)
							return "ERROR: nothing to run";
						m_bRunning = true;
						m_iAction = m_iPoint = 0;
						m_tStart = m_tActionStart = DateTime.UtcNow;
						break;
					case "STOP":
						Advance();
						m_bRunning = false;
						break;
					case "SKIP":
						Advance();
						if (m_bRunning)
							NextAction(DateTime.UtcNow);
						break;
					case "STATUS":
						Advance();
						return m_bRunning ? "RUNNING" : "IDLE";
					default:
						return "ERROR: unknown command";
				}
				return "OK";
			}
		}

		private SimulatedCell Cell
		{
			get { return m_bDummyCell ? DummyCell : ExternalCell; }
		}

		private bool LowCurrentInterface
		{
			get { return (Capabilities & VersaStatCommonDefinitions.CAPABILITIES_LOW_CURRENT) != 0; }
		}

		private double RangeAmps(int iRange)
		{
			return (iRange == 11 && !LowCurrentInterface) ? 4e-9 : s_RangeAmps[iRange];
		}

		private string GetStatus()
		{
			double dE = Cell.OpenCircuitPotential;
			double dI = 0.0;

			if (m_bCellOn && m_bGalvanostat)
			{
				// the DAC full scale (10 V) is the range; without the LCI the ranges below 200nA use the 200nA scale
				double dScale = (!LowCurrentInterface && (m_iRange == 10 || m_iRange == 11)) ? s_RangeAmps[9] : RangeAmps(m_iRange);
				dI = m_dDAC * dScale / 10.0;
				dE = Cell.OpenCircuitPotential + dI * Cell.Resistance;
			}
			else if (m_bCellOn)
			{
				dE = m_dPotential;
				dI = (dE - Cell.OpenCircuitPotential) / Cell.Resistance;
			}

			int iStatus = m_iRange > 15 ? (m_iRange - 2) | 0xC0 : m_iRange;
			if (m_bCellOn)
				iStatus |= 0x200000;
			if ((Capabilities & VersaStatCommonDefinitions.CAPABILITIES_BOOSTER) != 0)
				iStatus |= 0x400000;
			if (Math.Abs(dI) > RangeAmps(m_iRange))
				iStatus |= 0x10000;

			return dE.ToString(CultureInfo.InvariantCulture) + "~" + dI.ToString(CultureInfo.InvariantCulture) + "~" + iStatus;
		}

		private static double[] ParseValues(string strParameters)
		{
			List<double> values = new List<double>();
			foreach (string strValue in strParameters.Split(','))
			{
				double dValue;
				if (double.TryParse(strValue, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out dValue))
					values.Add(dValue);
			}
			return values.ToArray();
		}

		#endregion

		#region Sequence

		private void NextAction(DateTime tStart)
		{
			m_iAction++;
			m_iPoint = 0;
			m_tActionStart = tStart;
			if (m_iAction >= m_Actions.Count)
				m_bRunning = false;
		}

		/// <summary>
		/// Returns the points measured since the last read (the bulk IN pipe).
		/// </summary>
		public byte[] ReadData()
		{
			lock (this)
			{
				Advance();
				byte[] data = m_Pending.ToArray();
				m_Pending.SetLength(0);
				return data;
			}
		}

		/// <summary>
		/// Runs the sequence up to now: one point every PointInterval, PointsPerAction points an action.
		/// </summary>
		private void Advance()
		{
			BinaryWriter writer = new BinaryWriter(m_Pending);
			DateTime tNow = DateTime.UtcNow;

			while (m_bRunning)
			{
				string strName = m_Actions[m_iAction].Key;
				int iPoints = Array.IndexOf(s_SetupActions, strName) >= 0 ? 0 : PointsPerAction;
				DateTime tPoint = m_tActionStart + TimeSpan.FromTicks(PointInterval.Ticks * m_iPoint);

				if (m_iPoint >= iPoints)
				{
					NextAction(tPoint);
					continue;
				}
				if (tPoint > tNow)
					break;

				WritePoint(writer, strName, m_Actions[m_iAction].Value, (ulong)((tPoint - m_tStart).Ticks / 10));
				m_iPoint++;
			}
		}

		private void WritePoint(BinaryWriter writer, string strName, double[] values, ulong ulMicroseconds)
		{
			SimulatedCell cell = Cell;
			bool bGalvanostatic = Array.IndexOf(s_GalvanostaticActions, strName) >= 0;
			bool bAC = strName.StartsWith("EIS") || strName == "MOTTSCHOTTKY";
			double dApplied = values.Length > 0 ? values[0] : 0.0;
			double dE = cell.OpenCircuitPotential;
			double dI = 0.0;

			if (bAC)
			{
				// frequencies from the first value to the second, logarithmically; the third is the AC amplitude
				double dLast = values.Length > 1 ? values[1] : dApplied;
				dApplied = values.Length > 2 ? values[2] : 0.01;
				double dFrequency = dLast == 0.0 ? 0.0 : values[0] * Math.Pow(dLast / values[0], m_iPoint / (double)(PointsPerAction - 1));
				double dIAC = bGalvanostatic ? dApplied : dApplied / cell.Resistance;
				uint uiACStatus = AutoRange(dIAC) | (bGalvanostatic ? 0x2000u : 0u);

				Put(writer, BitConverter.GetBytes((ushort)9));
				Put(writer, BitConverter.GetBytes((ushort)0));
				Put(writer, BitConverter.GetBytes(ulMicroseconds));
				Put(writer, BitConverter.GetBytes((uint)m_iPoint));
				Put(writer, BitConverter.GetBytes((uint)(m_iAction + 1)));
				Put(writer, BitConverter.GetBytes(uiACStatus));
				// E, Ereal, Eimag, Zreal, Zimag, E2, E2real, E2imag, Z2real, Z2imag, frequency, I, Ireal, Iimag, AC amplitude
				foreach (double dValue in new double[] { dE, dIAC * cell.Resistance, 0, cell.Resistance, 0, 0, 0, 0, 0, 0, dFrequency, 0, dIAC, 0, dApplied })
					Put(writer, BitConverter.GetBytes((float)dValue));
				Put(writer, BitConverter.GetBytes(0));
			}
			else
			{
				if (bGalvanostatic)
				{
					dI = dApplied;
					dE = cell.OpenCircuitPotential + dI * cell.Resistance;
				}
				else if (Array.IndexOf(s_OpenCircuitActions, strName) < 0)
				{
					dE = dApplied;
					dI = (dE - cell.OpenCircuitPotential) / cell.Resistance;
				}

				uint uiStatus = AutoRange(dI) | (bGalvanostatic ? 0x2000u : 0u);
				int iRange = (int)(uiStatus & 0xF);
				bool bP4K = (Capabilities & VersaStatCommonDefinitions.CAPABILITIES_P4K) != 0;
				bool bP4KNew = (Capabilities & (VersaStatCommonDefinitions.CAPABILITIES_P4KPLUS | VersaStatCommonDefinitions.CAPABILITIES_P4KA)) != 0;
				bool b18Bit = (Capabilities & (VersaStatCommonDefinitions.CAPABILITIES_PMC2000 | VersaStatCommonDefinitions.CAPABILITIES_P3K | VersaStatCommonDefinitions.CAPABILITIES_PMC2000A | VersaStatCommonDefinitions.CAPABILITIES_P3KA_DX_CH2 | VersaStatCommonDefinitions.CAPABILITIES_P3KA)) != 0;
				bool bPMC200 = (Capabilities & VersaStatCommonDefinitions.CAPABILITIES_PMC200) != 0;
				double dDivider = b18Bit ? 262143.0 : bPMC200 ? 1048575.0 : 65535.0;
				double dELsb = (b18Bit ? 60.0 : bP4KNew ? 20.05 : bPMC200 ? 20.48 / 1.005 : 20.0) / dDivider * 1.005;
				double dILsb = (bP4K ? 25.0 : bP4KNew ? 25.0625 : bPMC200 ? 20.0 * 1.024 / 1.005 : 20.0) / dDivider * 1.005;
				// the current reads 10 V at the range's full scale, inverted but on the PARSTAT 4000 family's ranges from 20mA down
				double dISign = ((bP4K || bP4KNew) && iRange >= 4) ? 1.0 : -1.0;

				Put(writer, BitConverter.GetBytes((ushort)0));
				Put(writer, BitConverter.GetBytes((ushort)0));
				Put(writer, BitConverter.GetBytes(ulMicroseconds));
				Put(writer, BitConverter.GetBytes((uint)m_iPoint));
				Put(writer, BitConverter.GetBytes((uint)(m_iAction + 1)));
				Put(writer, BitConverter.GetBytes(uiStatus));
				Put(writer, BitConverter.GetBytes((int)Math.Round(-dE / dELsb)));
				Put(writer, BitConverter.GetBytes(0));
				Put(writer, BitConverter.GetBytes((int)Math.Round(dISign * dI / (dILsb * s_RangeAmps[iRange + 1]))));
				Put(writer, BitConverter.GetBytes((float)dE));
				Put(writer, BitConverter.GetBytes(0));
			}
			Put(writer, BitConverter.GetBytes((uint)(VersaStatCommonDefinitions.ACTIONID)Enum.Parse(typeof(VersaStatCommonDefinitions.ACTIONID), strName)));
		}

		/// <summary>
		/// Status word of a point: the current range (numbered as in GETS, 4 = 20mA ... 9 = 200nA) and the LCI flag.
		/// </summary>
		private uint AutoRange(double dCurrent)
		{
			int iRange = 4;
			while (iRange < 9 && Math.Abs(dCurrent) < s_RangeAmps[iRange] / 10.0)
				iRange++;
			return (uint)iRange | (LowCurrentInterface ? 0x800u : 0u);
		}

		private static void Put(BinaryWriter writer, byte[] bytes)
		{
			// the instrument sends big-endian
			Array.Reverse(bytes);
			writer.Write(bytes);
		}

		#endregion
	}
}
