/*
 * Wraps one USB device opened by serial number and turns the capability word it reports into a
 * model name, an option list, an AC calibration type and a limits object. Connect opens the
 * device, reads the word once, and only then builds the limits and the Immediate and Experiment
 * objects, which send commands and read data through SendDirectCommand and ReadData. Model and
 * option questions are bit tests on that stored word, and several of them check models in a fixed
 * order so that the first match wins.
 */
using System;
using System.Collections.Generic;
using VersaStatLimits;
using WinUsbInterface;
using C = VersaStatCommonDefinitions;

namespace VersaSTATControl
{
	/// <summary>
	/// An instrument attached by USB. Its model, options, limits and AC calibration type come from the
	/// capability word that the instrument reports.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class Instrument : IInstrument
	{
		/// <summary>
		/// Parallel to s_ModelNames; GetModel takes the first entry whose bit is set, so the order
		/// decides between models whose bits are both present, and V4 and FLOAT come last so that
		/// any other model bit wins over them.
		/// </summary>
		private static readonly uint[] s_ModelBits = { C.CAPABILITIES_P3KA_DX_CH1, C.CAPABILITIES_P3KA_DX_CH2, C.CAPABILITIES_P3KA, C.CAPABILITIES_P3K, C.CAPABILITIES_P4KA, C.CAPABILITIES_P4KPLUS, C.CAPABILITIES_P4K, C.CAPABILITIES_PMC2000A, C.CAPABILITIES_PMC2000, C.CAPABILITIES_PMC1000, C.CAPABILITIES_PMC500HI, C.CAPABILITIES_PMC500LO, C.CAPABILITIES_PMC500, C.CAPABILITIES_PMC200, C.CAPABILITIES_V4, C.CAPABILITIES_FLOAT };
		private static readonly string[] s_ModelNames = { "P3KA-DX-CH1", "P3KA-DX-CH2", "PARSTAT 3000A", "PARSTAT 3000", "PARSTAT 4000A", "PARSTAT 4000+", "PARSTAT 4000", "PMC-2000A", "PMC-2000", "PMC-1000", "PMC-500/HI", "PMC-500/LO", "PMC-500", "PMC-200", "VersaSTAT 4", "VersaSTAT 3F" };
		/// <summary>
		/// Parallel to the suffix array in GetModel, 100 to 500; a suffix is appended only to the
		/// VersaSTAT 3, 4 and 3F names.
		/// </summary>
		private static readonly uint[] s_ModelNumberBits = { C.CAPABILITIES_MODEL_100, C.CAPABILITIES_MODEL_200, C.CAPABILITIES_MODEL_300, C.CAPABILITIES_MODEL_400, C.CAPABILITIES_MODEL_450, C.CAPABILITIES_MODEL_500 };
		/// <summary>
		/// Parallel to s_OptionNames; FLOAT and V4 are listed here as well as among the model bits.
		/// </summary>
		private static readonly uint[] s_OptionBits = { C.CAPABILITIES_FRA, C.CAPABILITIES_LOW_CURRENT, C.CAPABILITIES_2AMP, C.CAPABILITIES_AAI, C.CAPABILITIES_DAI, C.CAPABILITIES_BOOSTER, C.CAPABILITIES_FLOAT, C.CAPABILITIES_V4 };
		private static readonly string[] s_OptionNames = { "FRA", "LCI", "2A", "AAI", "DAI", "Booster", "Floating", "V4" };

		private VersaSTATUsbDevice m_Device;
		private uint m_uiCapabilities;
		private Immediate m_Immediate;
		private Experiment m_Experiment;
		private Limits m_Limits;

		/// <summary>
		/// Returns the serial number of the first attached instrument at or after iStartIndex, or -1
		/// </summary>
		public int FindNext(int iStartIndex)
		{
			return VersaSTATUsbDevice.FindNext(iStartIndex);
		}

		/// <summary>
		/// Opens the instrument with this serial number
		/// </summary>
		public bool Connect(int iSerialNumber)
		{
			Close();
			m_Device = VersaSTATUsbDevice.Open(iSerialNumber);
			if (m_Device == null)
				return false;

			// The word must be stored before CreateLimits and before the Experiment constructor,
			// which reads ACCalType from it.
			m_uiCapabilities = m_Device.Capabilities;
			m_Limits = CreateLimits();
			m_Immediate = new Immediate(this);
			m_Experiment = new Experiment(this);
			return true;
		}

		public void Close()
		{
			if (m_Device != null)
			{
				m_Device.Close();
				m_Device = null;
			}
		}

		public bool IsOpen()
		{
			return m_Device != null && m_Device.IsOpen;
		}

		/// <summary>
		/// Sends a command to the instrument and returns its reply
		/// </summary>
		public string SendDirectCommand(string strCommand)
		{
			// A closed instrument gets no command and yields an empty reply, which Experiment's OK
			// and RUNNING checks treat as failure and as not running.
			return IsOpen() ? m_Device.SendCommand(strCommand) : "";
		}

		internal byte[] ReadData()
		{
			return IsOpen() ? m_Device.ReadData() : new byte[0];
		}

		public Immediate Immediate
		{
			get { return m_Immediate; }
		}

		public Experiment Experiment
		{
			get { return m_Experiment; }
		}

		public Limits Limits
		{
			get { return m_Limits; }
		}

		#region Model

		/// <summary>
		/// With a mask of several bits this is true when any one of them is set, which
		/// PARSTAT4000Family and ACCalType rely on.
		/// </summary>
		private bool Has(uint uiBits)
		{
			return (m_uiCapabilities & uiBits) != 0;
		}

		public string GetModel()
		{
			// Array.FindIndex with Has finds the first set model bit; with none set the name is
			// VersaSTAT 3. For example, a word of V4 and MODEL_400 with no other model bit gives
			// VersaSTAT 4-400, and one with only MODEL_400 gives VersaSTAT 3-400.
			int iModel = Array.FindIndex(s_ModelBits, Has);
			string strModel = iModel < 0 ? "VersaSTAT 3" : s_ModelNames[iModel];
			if (iModel < 0 || s_ModelBits[iModel] == C.CAPABILITIES_V4 || s_ModelBits[iModel] == C.CAPABILITIES_FLOAT)
			{
				int iNumber = Array.FindIndex(s_ModelNumberBits, Has);
				if (iNumber >= 0)
					strModel += "-" + new string[] { "100", "200", "300", "400", "450", "500" }[iNumber];
			}
			return strModel;
		}

		public string GetOptions()
		{
			List<string> options = new List<string>();
			for (int i = 0; i < s_OptionBits.Length; i++)
				if (Has(s_OptionBits[i]))
					options.Add(s_OptionNames[i]);
			// Names come in s_OptionBits order, joined by a comma and a space; a word with no
			// option bit gives an empty string.
			return string.Join(", ", options.ToArray());
		}

		public string GetSerialNumber()
		{
			return m_Device == null ? "" : m_Device.SerialNumber.ToString();
		}

		public bool GetIsLowCurrentInterfacePresent()
		{
			return LowCurrentInterfacePresent;
		}

		public bool GetIsPARSTAT4000()
		{
			return PARSTAT4000Family;
		}

		public bool LowCurrentInterfacePresent { get { return Has(C.CAPABILITIES_LOW_CURRENT); } }
		public bool PMC200 { get { return Has(C.CAPABILITIES_PMC200); } }
		public bool PMC2000 { get { return Has(C.CAPABILITIES_PMC2000); } }
		public bool PMC2000A { get { return Has(C.CAPABILITIES_PMC2000A); } }
		public bool PARSTAT3000 { get { return Has(C.CAPABILITIES_P3K); } }
		public bool PARSTAT3000A { get { return Has(C.CAPABILITIES_P3KA); } }
		public bool P3KADXCH2 { get { return Has(C.CAPABILITIES_P3KA_DX_CH2); } }
		public bool PARSTAT4000 { get { return Has(C.CAPABILITIES_P4K); } }
		public bool PARSTAT4000Plus { get { return Has(C.CAPABILITIES_P4KPLUS); } }
		public bool PARSTAT4000A { get { return Has(C.CAPABILITIES_P4KA); } }
		public bool PARSTAT4000Family { get { return Has(C.CAPABILITIES_P4K | C.CAPABILITIES_P4KPLUS | C.CAPABILITIES_P4KA); } }

		/// <summary>
		/// The AC calibration type of this model (see ACCalType's descriptions)
		/// </summary>
		public C.ACCalType ACCalType
		{
			get
			{
				// The checks run in this order, so the first matching family decides; the 2 A bit
				// matters only in the last case, e.g. a PMC-1000 with 2AMP gets PMC1000Base and a
				// VersaSTAT with 2AMP gets V3V4Rev4Base2A.
				if (PARSTAT4000Family)
					return C.ACCalType.PARSTAT4000Base;
				if (Has(C.CAPABILITIES_PMC2000 | C.CAPABILITIES_PMC2000A | C.CAPABILITIES_P3K | C.CAPABILITIES_P3KA | C.CAPABILITIES_P3KA_DX_CH2))
					return C.ACCalType.TechniqueType2;
				if (Has(C.CAPABILITIES_PMC1000 | C.CAPABILITIES_PMC500 | C.CAPABILITIES_PMC500LO | C.CAPABILITIES_PMC500HI | C.CAPABILITIES_P3KA_DX_CH1))
					return C.ACCalType.PMC1000Base;
				if (PMC200)
					return C.ACCalType.NoCalibration;
				return Has(C.CAPABILITIES_2AMP) ? C.ACCalType.V3V4Rev4Base2A : C.ACCalType.V3V4Rev4Base;
			}
		}

		/// <summary>
		/// The limits class of the model, its 2 A option and its low current interface
		/// </summary>
		private Limits CreateLimits()
		{
			// Models are tried in a fixed order and the first one present decides. The 2 A bit
			// counts only for PMC-1000, VersaSTAT 4, VersaSTAT 3F and the VersaSTAT 3 fallback,
			// and the LCI bit is ignored for PMC-200, PMC-2000, PARSTAT 3000 and a PMC-1000
			// without 2 A; e.g. a PMC-1000 with LCI but no 2 A gets PMC1000Limits.
			bool b2A = Has(C.CAPABILITIES_2AMP);
			bool bLCI = LowCurrentInterfacePresent;

			if (PMC200)
				return new PMC200Limits();
			// The (Limits) cast gives both branches of each conditional a common type, which two
			// different limit classes would not have otherwise.
			if (P3KADXCH2)
				return bLCI ? (Limits)new P3KADXCH2withLCILimits() : new P3KADXCH2Limits();
			if (Has(C.CAPABILITIES_P3KA_DX_CH1))
				return bLCI ? (Limits)new P3KADXCH1withLCILimits() : new PMC10002ALimits();
			if (PARSTAT4000A)
				return bLCI ? (Limits)new PARSTAT4000AwithLCILimits() : new PARSTAT4000PlusLimits();
			if (PARSTAT4000Plus)
				return bLCI ? (Limits)new PARSTAT4000PluswithLCILimits() : new PARSTAT4000PlusLimits();
			if (PARSTAT4000)
				return bLCI ? (Limits)new PARSTAT4000withLCILimits() : new PARSTAT4000Limits();
			if (PMC2000A || PARSTAT3000A)
				return bLCI ? (Limits)new PMC2000AwithLCILimits() : new PMC2000ALimits();
			if (PMC2000 || PARSTAT3000)
				return new PMC2000Limits();
			if (Has(C.CAPABILITIES_PMC1000))
				return !b2A ? new PMC1000Limits() : bLCI ? (Limits)new PMC10002AwithLCILimits() : new PMC10002ALimits();
			if (Has(C.CAPABILITIES_PMC500HI))
				return bLCI ? (Limits)new PMC500HIwithLCILimits() : new PMC500HILimits();
			if (Has(C.CAPABILITIES_PMC500LO))
				return bLCI ? (Limits)new PMC500LOwithLCILimits() : new PMC500LOLimits();
			if (Has(C.CAPABILITIES_PMC500))
				return bLCI ? (Limits)new PMC500withLCILimits() : new PMC500Limits();
			if (Has(C.CAPABILITIES_V4))
				return b2A ? (bLCI ? (Limits)new VersaSTAT42AwithLCILimits() : new VersaSTAT42ALimits()) : bLCI ? (Limits)new VersaSTAT4withLCILimits() : new VersaSTAT4Limits();
			if (Has(C.CAPABILITIES_FLOAT))
				return b2A ? (bLCI ? (Limits)new VersaSTAT3F2AwithLCILimits() : new VersaSTAT3F2ALimits()) : bLCI ? (Limits)new VersaSTAT3FwithLCILimits() : new VersaSTAT3FLimits();
			return !b2A ? new VersaSTAT3Limits() : bLCI ? (Limits)new VersaSTAT32AwithLCILimits() : new VersaSTAT32ALimits();
		}

		#endregion
	}
}
