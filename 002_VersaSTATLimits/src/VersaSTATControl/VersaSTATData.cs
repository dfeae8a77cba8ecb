namespace VersaSTATControl
{
    using System;
    using System.Collections;
    using System.Diagnostics;
    using System.IO;
    using System.Runtime.InteropServices;
    using Microsoft.Win32;
    using System.Collections.Generic;

	#region Class VersaSTATData ********************************************
	[ComVisible(false)]
	public class VersaSTATData : Data
	{
		#region Public Definitions
		//
		// Keep these in sync with src/testmodes.h!
		//
		private const Int32 ciBinaryFileFormatVersionNumber = 1;
		private const Int32 ciBinaryDataFormatVersionNumber = 1;
		/// <summary>
		/// Flag bits in the status words. ciSelected and ciHidden are set and cleared by this
		/// class, through the selection methods and CalculateTotalPoints2, while ciExcluded and
		/// ciHardwareChange are only read here. ciExcluded and ciHidden always keep a point out of
		/// the index map; ciHardwareChange does so only while m_bShowHardwareChangeData is false.
		/// ciFrontEndOverload and ciADCOutOfRange are tested in both m_RawStatus and m_RawStatus2,
		/// and ciLCIPresent is read from the first point only. Because the masks are Int32,
		/// clearing one needs unchecked((UInt32)~mask).
		/// </summary>
		private const Int32	ciADCOutOfRange					= 0x0000100;
		private const Int32	ciFrontEndOverload				= 0x0000200;
		private const Int32	ciHardwareChange				= 0x0000400;
		private const Int32	ciLCIPresent					= 0x0000800;
		private const Int32	ciPStatGStatMode				= 0x0002000;
		private const Int32	ciSegmentBufferOverlapped		= 0x0010000;
		private const Int32	ciNaN							= 0x0080000;
		private const Int32	ciSelected						= 0x1000000;
		private const Int32 ciHidden						= 0x2000000;
		private const Int32 ciExcluded						= 0x4000000;
		//
		// Keep this in sync with src/hardware.h!
		//
		private const Int32 ciCurrentRange_2mA				= 5;
		//
		// Keep this in sync with src/testmodes.h!
		//
		private const Double cdCurrentRange_2mA				= 0.002;
		#endregion
		#region Private Members
		/// <summary>
		/// Count of visible points, read and written only through NumPointsReady under
		/// m_NumPointsLock. Clear sets it to -1, and the recount that follows normally sets it to
		/// 0.
		/// </summary>
		private Int32 m_iNumPointsReady;
		private bool m_bBinaryData;
		private bool m_bShowHardwareChangeData;
		private double m_dPreviousQ;
		private double m_dPreviousI;
		private double m_dPreviousT;
		/// <summary>
		/// Forward current cached at an even raw index for the Delta I (F-R) series. It is a field,
		/// so it persists between GetData calls, and a request starting at an odd index subtracts
		/// from the value left by the previous call.
		/// </summary>
		private double m_dLastDeltaIFR;
		/// <summary>
		/// Count of completed charge/discharge cycles. When a cycle closes, the new value is
		/// written into m_RawCycleNumber for every point of that cycle.
		/// </summary>
		private int m_iCycleNumber;
		private Instrument	m_Device;
		/// <summary>
		/// State of the I, E and E2 RMS series in GetData. *NumPointsInSegment is the learned
		/// segment length and stays 0 until learned; *PointsInSegmentCount counts calls toward the
		/// next window. Both persist across GetData calls and are reset by Clear and
		/// ResetGeneratedData.
		/// </summary>
		private int m_iINumPointsInSegment;
		private int m_iIPointsInSegmentCount;
		private int m_iENumPointsInSegment;
		private int m_iEPointsInSegmentCount;
		private int m_iE2NumPointsInSegment;
		private int m_iE2PointsInSegmentCount;
		/// <summary>
		/// Low-range corrections taken from fields 52..56 of the SetADCOffsets list, and used only
		/// when m_Device.LowCurrentInterfacePresent. ADCToI multiplies the full-scale value of
		/// range codes 11..14 by the first four. It divides the current by
		/// dLCIGSTATAppliedCorrection when status bits 0x4000 and 0x1000 are both set. Until
		/// SetADCOffsets fills them they are 0.
		/// </summary>
		private double dLCI2nACorrection;
		private double dLCI200pACorrection;
		private double dLCI20pACorrection;
		private double dLCI4pACorrection;
		private double dLCIGSTATAppliedCorrection;

		/// <summary>
		/// DC gain and AC calibration objects per channel. ADCToE applies DCGainCalibrationE1/E2 as
		/// soon as E1 is set. The Device* AC sets come from the ConfigureDevice* methods and reach
		/// the File* sets only through PrepareForExperimentStart. GetData and the
		/// Get*WithCalibrationCorrection methods read only the File* sets, and skip the
		/// TechniqueType2 correction while the needed set is null.
		/// </summary>
		private DCGainCalibrationTechniqueType2 DCGainCalibrationE1;
		private DCGainCalibrationTechniqueType2 DCGainCalibrationE2;
		private PStatACCalibrationTechniqueType2 DevicePStatACCalibrationE1;
		private PStatACCalibrationTechniqueType2 DevicePStatACCalibrationE2;
		private PStatACCalibrationTechniqueType2 FilePStatACCalibrationE1;
		private PStatACCalibrationTechniqueType2 FilePStatACCalibrationE2;
		private GStatACCalibrationTechniqueType2 DeviceGStatACCalibrationE1;
		private GStatACCalibrationTechniqueType2 DeviceGStatACCalibrationE2;
		private GStatACCalibrationTechniqueType2 FileGStatACCalibrationE1;
		private GStatACCalibrationTechniqueType2 FileGStatACCalibrationE2;
		#endregion
		#region Public Properties
		/// <summary>
		/// Loaded from the BinaryData registry value by the constructor and by OptionsChange; a
		/// caller may also set it directly.
		/// </summary>
		public bool IsNewDataFormatBinary
		{
			get
			{
				return this.m_bBinaryData;
			}

			set
			{
				this.m_bBinaryData = value;
			}
		}

		/// <summary>
		/// When false, GetData returns impedance, admittance, capacitance and inductance from the
		/// uncorrected Z and Z2 values. The constructor and OptionsChange reload it from the
		/// registry, overwriting any value set here.
		/// </summary>
		public bool EnableCalibration
		{
			get
			{
				return this.m_bEnableCalibration;
			}

			set
			{
				this.m_bEnableCalibration = value;
			}
		}

		/// <summary>
		/// Reads the ciLCIPresent bit of raw point 0 only, and only while NumPointsReady is above
		/// 0. It is therefore false when every point is hidden, or before the first recount, even
		/// if the data carries the bit. Every calibrated impedance path branches on this result.
		/// </summary>
		public bool IsLCIPresent
		{
			get
			{
				if ((NumPointsReady > 0) && ((m_RawStatus[0] & ciLCIPresent) != 0))
					return true;

				return false;
			}
		}
		#endregion

		#region Private Lock Objects
		/// <summary>
		/// thisDataLock guards the point collections and settings, m_IndexAdjLock guards the
		/// visible-to-raw map, and m_NumPointsLock guards the point count. Where they nest,
		/// thisDataLock is taken first, and nothing here takes thisDataLock while holding either of
		/// the others. Monitor locks are re-entrant, so a method holding thisDataLock may call
		/// another that takes it again.
		/// </summary>
		private Object thisDataLock = new Object();
		private Object m_IndexAdjLock = new Object();
		private Object m_NumPointsLock = new Object();
		#endregion

		#region Private Data
		/// <summary>
		/// Defaults that apply until the constructor reads the registry. m_dWorkingElectrodeArea
		/// divides the per-area current quantities in GetData, and most of those return 0 when the
		/// area is 0. m_bEnableCalibrationLCI gates the second, CalibrateLCI stage that runs after
		/// the main correction on LCI data; the registry never sets it.
		/// </summary>
		private bool m_bPositiveCurrentPolarity = true;
		private bool m_bEnableCalibration = true;
		private bool m_bEnableCalibrationLCI = true;
		private double m_dWorkingElectrodeArea = 1.0;
		/// <summary>
		/// Segment filter text and fixed reduction step. Their setters only store them, and they
		/// take effect at the next CalculateTotalPoints2. m_iDataReduction selects the reduction
		/// mode: 1 derives the step from the point count, 2 uses m_strShowEvery, and any other
		/// value keeps every point.
		/// </summary>
		private string m_strSegmentsToView = "All Segments";
		private string m_strShowEvery = "100";
		private int m_iDataReduction = 1;
		/// <summary>
		/// Chooses the AC calibration family in GetData; it is set by the constructor, SetCalType
		/// and PrepareForExperimentStart. Invalid matches none of the calibrator branches, so
		/// impedance stays uncorrected.
		/// </summary>
		private VersaStatCommonDefinitions.ACCalType m_eCalType = VersaStatCommonDefinitions.ACCalType.Invalid;
		/// <summary>
		/// Map from visible index to raw index. Entry k is the raw index of the k-th point that is
		/// not hidden, not excluded and, unless shown, not flagged as a hardware change.
		/// CalculateTotalPoints2 rebuilds it from scratch, and GetAdjustedIndex reads it.
		/// </summary>
		private SynchronizedCollection<int> m_IndexAdjustment = new SynchronizedCollection<int>();
		#endregion

		#region Raw Data Collections
		private SynchronizedCollection<UInt32> m_RawSegment = new SynchronizedCollection<UInt32>();
		private SynchronizedCollection<UInt32> m_RawPoint = new SynchronizedCollection<UInt32>();
		private SynchronizedCollection<float> m_RawEControlData = new SynchronizedCollection<float>();
		private SynchronizedCollection<float> m_RawIData = new SynchronizedCollection<float>();
		private SynchronizedCollection<float> m_RawAuxData = new SynchronizedCollection<float>();
		private SynchronizedCollection<double> m_RawETData = new SynchronizedCollection<double>();
		private SynchronizedCollection<short> m_RawIRange = new SynchronizedCollection<short>();
		private SynchronizedCollection<double> m_RawCharge =new SynchronizedCollection<double>();
		private SynchronizedCollection<float> m_RawFreq = new SynchronizedCollection<float>();
		private SynchronizedCollection<float> m_RawIReal = new SynchronizedCollection<float>();
		private SynchronizedCollection<float> m_RawIImag = new SynchronizedCollection<float>();
		private SynchronizedCollection<UInt32> m_RawStatus = new SynchronizedCollection<UInt32>();
		private SynchronizedCollection<float> m_RawEData = new SynchronizedCollection<float>();
		private SynchronizedCollection<float> m_RawEReal = new SynchronizedCollection<float>();
		private SynchronizedCollection<float> m_RawEImag = new SynchronizedCollection<float>();
		private SynchronizedCollection<float> m_RawZReal = new SynchronizedCollection<float>();
		private SynchronizedCollection<float> m_RawZImag = new SynchronizedCollection<float>();
		private SynchronizedCollection<UInt16> m_RawStatus2 = new SynchronizedCollection<UInt16>();
		private SynchronizedCollection<float> m_RawE2Data = new SynchronizedCollection<float>();
		private SynchronizedCollection<float> m_RawE2Real = new SynchronizedCollection<float>();
		private SynchronizedCollection<float> m_RawE2Imag = new SynchronizedCollection<float>();
		private SynchronizedCollection<float> m_RawZ2Real = new SynchronizedCollection<float>();
		private SynchronizedCollection<float> m_RawZ2Imag = new SynchronizedCollection<float>();
		private SynchronizedCollection<float> m_RawACAmplitude = new SynchronizedCollection<float>();
		/// <summary>
		/// Aux AC voltage and impedance; only mode-12 records fill them, and every other record
		/// adds zeros. They are plain List instances, so unlike the synchronized collections around
		/// them they rely on thisDataLock alone.
		/// </summary>
		private List<float> m_RawEAuxReal = new List<float>();
		private List<float> m_RawEAuxImag = new List<float>();
		private List<float> m_RawZAuxReal = new List<float>();
		private List<float> m_RawZAuxImag = new List<float>();
		/// <summary>
		/// Advanced aux samples with their own timebase: each ProcessNewAdvAuxData call adds one
		/// entry to each of the five lists. They are not aligned with the point index, and GetData
		/// matches a sample to a point by time.
		/// </summary>
		private SynchronizedCollection<float> m_rawAdvAux0Data = new SynchronizedCollection<float>();
		private SynchronizedCollection<float> m_rawAdvAux1Data = new SynchronizedCollection<float>();
		private SynchronizedCollection<float> m_rawAdvAux2Data = new SynchronizedCollection<float>();
		private SynchronizedCollection<float> m_rawAdvAux3Data = new SynchronizedCollection<float>();
		private SynchronizedCollection<float> m_rawAdvAuxTimeData = new SynchronizedCollection<float>();
		/// <summary>
		/// ACTIONID of each point, stored as its numeric value; INVALID when the action id could
		/// not be parsed.
		/// </summary>
		private SynchronizedCollection<UInt32> m_RawActionId = new SynchronizedCollection<UInt32>();
		/// <summary>
		/// Charge values pushed by the cycle tracker at discharge begin and at discharge end, so a
		/// completed cycle normally adds an adjacent pair. GetData lists them for Capacity Per
		/// Cycle and pairs them for Coulombic Efficiency Per Cycle. Clear empties the list;
		/// ClearSelected and ClearOverloaded leave it alone.
		/// </summary>
		private ArrayList m_RawChargePerCycle = new ArrayList();
		/// <summary>
		/// Raw index at which the open cycle began, or -1 when no cycle is open.
		/// RetrieveCycleTrackingState tests it to decide between starting and continuing a cycle.
		/// </summary>
		private int m_iCycleBeginIndex = -1;
		/// <summary>
		/// Cycle number of each point. It is appended as 0; when a cycle ends, every entry from
		/// m_iCycleBeginIndex to the end is back-filled with the new m_iCycleNumber, so points of
		/// an unfinished cycle read 0.
		/// </summary>
		private SynchronizedCollection<int> m_RawCycleNumber = new SynchronizedCollection<int>();
		/// <summary>
		/// Action ids of the first point of each segment since the open cycle began or since the
		/// tracker last reset. RetrieveCycleTrackingState classifies the state from their order and
		/// count.
		/// </summary>
		private SynchronizedCollection<VersaStatCommonDefinitions.ACTIONID> m_CycleActions = new SynchronizedCollection<VersaStatCommonDefinitions.ACTIONID>();
		/// <summary>
		/// Segment of the previous point, used to detect segment changes. It starts at -1 so the
		/// very first point counts as a new segment.
		/// </summary>
		private int m_iLastSegmentForQ = -1;
		private double[] m_dEADCOffsets = new double[8];
		private double[] m_dE2ADCOffsets = new double[8];
		private double[,] m_dIADCOffsets = new double[12, 4];
		#endregion

		/// <summary>
		/// Comma-separated names of the quantities offered to callers, returned by DataTypesList
		/// and GetDataTypes. GetData compares strType against exact strings, including a few not in
		/// this list, so renaming an entry also means changing the branch that matches it.
		/// </summary>
		private string strDataTypes = "Potential (V),Current (A),Elapsed Time (s),I Range (A),Charge (C),Sync ADC Input (V),Forward I (A),Reverse I (A),Delta I (F-R) (A),Delta I (R-F) (A),Applied Potential (V),Corrosion Rate (mpy),Frequency (Hz),SQRT of Frequency (Hz),1/SQRT of Frequency (Hz),|Z| (ohms),Zre (ohms),Zim (ohms),Phase of Z (deg),|ZAux| (ohms),ZreAux (ohms),ZimAux (ohms),Phase of ZAux (deg),|Y| (S),Yre (S),Yim (S),Phase of Y (deg),|C| (F),Cre (F),Cim (F),1/C (F),1/C² (F),L (H),|Vac| (V),Vacre (V),Vacim (V),Phase of Vac (deg),|VAUXac| (V),VAUXacre (V),VAUXacim (V),Phase of VAUXac (deg),|Iac| (A),Iacre (A),Iacim (A),Phase of Iac (deg),AAI Chn 0 (V),AAI Chn 1 (V),AAI Chn 2 (V),AAI Chn 3 (V),Segment,Point,E Gain,I Gain,I RMS (A),E RMS (V),Capacity (Ah),|Capacity| (Ah),Resistance (ohms),|Current| (A),Power (W),Energy (Wh),CE-RE Potential (V),|Capacity| (mAh),Cycle Number,Coulombic Efficiency,dQ/dV (Ah/V),dV/dQ (V/Ah),ActionId,E2 Potential (V),E2 RMS (V),E2 Energy (Wh),E2 Power (W),E2 Resistance (ohms),E2 Gain,E2 |Z| (ohms),E2 Zre (ohms),E2 Zim (ohms),E2 Phase of Z (deg),E2 |Y| (S),E2 Yre (S),E2 Yim (S),E2 Phase of Y (deg),E2 |C| (F),E2 Cre (F),E2 Cim (F),E2 1/C (F),E2 1/C² (F),E2 L (H),E2 |Vac| (V),E2 Vacre (V),E2 Vacim (V),E2 Phase of Vac (deg)";

		/// <summary>
		/// Reads the display and conversion options from the per-user registry key, which
		/// CreateSubKey creates when it is absent. GetValue falls back to the given default when a
		/// value is missing. The instrument supplies the model flags and Limits multipliers used
		/// throughout the conversions.
		/// </summary>
		public VersaSTATData(VersaStatCommonDefinitions.ACCalType eCalType, Instrument instrument)
		{
			RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\PAR\\PARSTAT");
			this.m_bPositiveCurrentPolarity = Convert.ToBoolean(key.GetValue("PositiveCurrentPolarity", false));
			this.m_bEnableCalibration = Convert.ToBoolean(key.GetValue("EnableCalibration", true));
			this.m_bShowHardwareChangeData = Convert.ToBoolean(key.GetValue("ShowHardwareChange", false));
			this.m_bBinaryData = Convert.ToBoolean(key.GetValue("BinaryData", true));
			key.Close();

			this.m_eCalType = eCalType;
			this.m_Device = instrument;
		}

		/// <summary>
		/// Rereads only ShowHardwareChange. GetData and GetComment use the new value at once, but
		/// the index map and NumPointsReady keep the old one until FilterChanged or another recount
		/// runs.
		/// </summary>
		public void UpdateHardwareChangeFlag()
		{
			RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\PAR\\PARSTAT");
			this.m_bShowHardwareChangeData = Convert.ToBoolean(key.GetValue("ShowHardwareChange", false));
			key.Close();
		}
		
		/// <summary>
		/// Disposing only empties the collections via Clear; the object remains usable afterwards.
		/// </summary>
		public override void Dispose()
		{
			Clear();
		}

		/// <summary>
		/// Parses the comma-separated offset list, using en-US number format so the decimal
		/// separator is always a period; model flags decide which field lands in which slot. A null
		/// or empty list leaves earlier offsets in place. On every model except m_Device.PMC200, a
		/// list of an unaccepted length is ignored. A list too short for the chosen layout throws
		/// part-way, and the catch keeps every value already stored.
		/// </summary>
		public void SetADCOffsets(string strOffsets)
		{
			System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("en-US", false);

			try
			{
				if ((strOffsets == null) || (strOffsets == ""))
					return;

				string[] strArray = strOffsets.Split(new char[] { ',' });

				if (m_Device.PMC200)
				{
					this.m_dEADCOffsets[0] = Convert.ToDouble(strArray[0], ci);
					this.m_dEADCOffsets[1] = Convert.ToDouble(strArray[1], ci);

					this.m_dIADCOffsets[2, 0] = Convert.ToDouble(strArray[14], ci);
					this.m_dIADCOffsets[2, 1] = Convert.ToDouble(strArray[15], ci);
					this.m_dIADCOffsets[3, 0] = Convert.ToDouble(strArray[12], ci);
					this.m_dIADCOffsets[3, 1] = Convert.ToDouble(strArray[13], ci);
					this.m_dIADCOffsets[4, 0] = Convert.ToDouble(strArray[10], ci);
					this.m_dIADCOffsets[4, 1] = Convert.ToDouble(strArray[11], ci);
					this.m_dIADCOffsets[5, 0] = Convert.ToDouble(strArray[8], ci);
					this.m_dIADCOffsets[5, 1] = Convert.ToDouble(strArray[9], ci);
					this.m_dIADCOffsets[6, 0] = Convert.ToDouble(strArray[6], ci);
					this.m_dIADCOffsets[6, 1] = Convert.ToDouble(strArray[7], ci);
					this.m_dIADCOffsets[7, 0] = Convert.ToDouble(strArray[4], ci);
					this.m_dIADCOffsets[7, 1] = Convert.ToDouble(strArray[5], ci);
					this.m_dIADCOffsets[8, 0] = Convert.ToDouble(strArray[2], ci);
					this.m_dIADCOffsets[8, 1] = Convert.ToDouble(strArray[3], ci);
				}
				else if ((strArray.Length == 40) || (strArray.Length == 52) || (strArray.Length == 61) || (strArray.Length == 48) || (strArray.Length == 69))
				{
					for (int x = 0; x < 4; x++)
						this.m_dEADCOffsets[x] = Convert.ToDouble(strArray[x], ci);

					if (m_Device.LowCurrentInterfacePresent)	// 3k/5 k x 12-bit + optional 4/5 k 24-bit
					{
						for (int x = 1; x < 13; x++)
						{
							this.m_dIADCOffsets[x - 1, 0] = Convert.ToDouble(strArray[x * 4], ci);
							this.m_dIADCOffsets[x - 1, 1] = Convert.ToDouble(strArray[(x * 4) + 1], ci);
							this.m_dIADCOffsets[x - 1, 2] = Convert.ToDouble(strArray[(x * 4) + 2], ci);
							this.m_dIADCOffsets[x - 1, 3] = Convert.ToDouble(strArray[(x * 4) + 3], ci);
						}
						this.dLCI2nACorrection				= Convert.ToDouble(strArray[52], ci);
						this.dLCI200pACorrection			= Convert.ToDouble(strArray[53], ci);
						this.dLCI20pACorrection				= Convert.ToDouble(strArray[54], ci);
						this.dLCI4pACorrection				= Convert.ToDouble(strArray[55], ci);
						this.dLCIGSTATAppliedCorrection		= Convert.ToDouble(strArray[56], ci);

						// 4000 family 
						// Add extra offset words to add a per range E offset correction
						// these are the offsets for E13 through E16, the upper four of eight
						//
						if (m_Device.PARSTAT4000Family)
						{
							// Fields 57..60 fill E entries 4..7, which ADCToE uses when status bit
							// 0x8000 is set; this layout needs at least 61 fields.
							this.m_dEADCOffsets[4] = Convert.ToDouble(strArray[57], ci);
							this.m_dEADCOffsets[5] = Convert.ToDouble(strArray[58], ci);
							this.m_dEADCOffsets[6] = Convert.ToDouble(strArray[59], ci);
							this.m_dEADCOffsets[7] = Convert.ToDouble(strArray[60], ci);
						}
						else // 3000/2000
						{	// Add 8 offsets for E2 ADCs
							// Fields 57..60 fill E2 entries 0..3. The m_Device.PMC2000A,
							// PARSTAT3000A and P3KADXCH2 models also take E entries 4..7 from
							// fields 61..64 and E2 entries 4..7 from fields 65..68, which needs
							// the 69-field list.
							this.m_dE2ADCOffsets[0] = Convert.ToDouble(strArray[57], ci);
							this.m_dE2ADCOffsets[1] = Convert.ToDouble(strArray[58], ci);
							this.m_dE2ADCOffsets[2] = Convert.ToDouble(strArray[59], ci);
							this.m_dE2ADCOffsets[3] = Convert.ToDouble(strArray[60], ci);
							// and 2000A/200A Single (extra two input channels in E only mode) dual converter set
							// Add 8 Offsets for additional E ADCs to make a total of 16 E ADCs
							if (m_Device.PMC2000A || m_Device.PARSTAT3000A || m_Device.P3KADXCH2)
							{	// Add another 4 upper ranges on the E ADCs
								// making a total of 8 ranges per E and 8 ranges per E2 ADCS
								this.m_dEADCOffsets[4] = Convert.ToDouble(strArray[61], ci);
								this.m_dEADCOffsets[5] = Convert.ToDouble(strArray[62], ci);
								this.m_dEADCOffsets[6] = Convert.ToDouble(strArray[63], ci);
								this.m_dEADCOffsets[7] = Convert.ToDouble(strArray[64], ci);
								// and the cal data of the E2 ADCs for the 4 extra ranges - total of 8 ranges
								this.m_dE2ADCOffsets[4] = Convert.ToDouble(strArray[65], ci);
								this.m_dE2ADCOffsets[5] = Convert.ToDouble(strArray[66], ci);
								this.m_dE2ADCOffsets[6] = Convert.ToDouble(strArray[67], ci);
								this.m_dE2ADCOffsets[7] = Convert.ToDouble(strArray[68], ci);
							}
						}
					}
					else // 4000A around 27 bit & 900 and 969 instruments, 25, 26, or 27 bit resolution
					{
						if (m_Device.PARSTAT4000Family)
						{
							for (int x = 1; x < 12; x++)
							{
								this.m_dIADCOffsets[x - 1, 0] = Convert.ToDouble(strArray[x * 4], ci);
								this.m_dIADCOffsets[x - 1, 1] = Convert.ToDouble(strArray[(x * 4) + 1], ci);
								this.m_dIADCOffsets[x - 1, 2] = Convert.ToDouble(strArray[(x * 4) + 2], ci);
								this.m_dIADCOffsets[x - 1, 3] = Convert.ToDouble(strArray[(x * 4) + 3], ci);
							}
							// Add extra offset words to give a Current offset per Ei Range of the E ADC
							// these are the offsets for E13 through E16, the upper four of eight
							this.m_dEADCOffsets[4] = Convert.ToDouble(strArray[48], ci);
							this.m_dEADCOffsets[5] = Convert.ToDouble(strArray[49], ci);
							this.m_dEADCOffsets[6] = Convert.ToDouble(strArray[50], ci);
							this.m_dEADCOffsets[7] = Convert.ToDouble(strArray[51], ci);
						}
						else // 900 and 969 with 9 current ranges and E2 adc
						{
							for (int x = 1; x < 9; x++)
							{
								this.m_dIADCOffsets[x - 1, 0] = Convert.ToDouble(strArray[x * 4], ci);
								this.m_dIADCOffsets[x - 1, 1] = Convert.ToDouble(strArray[(x * 4) + 1], ci);
								this.m_dIADCOffsets[x - 1, 2] = Convert.ToDouble(strArray[(x * 4) + 2], ci);
								this.m_dIADCOffsets[x - 1, 3] = Convert.ToDouble(strArray[(x * 4) + 3], ci);
							}
							
							this.m_dE2ADCOffsets[0] = Convert.ToDouble(strArray[36], ci);
							this.m_dE2ADCOffsets[1] = Convert.ToDouble(strArray[37], ci);
							this.m_dE2ADCOffsets[2] = Convert.ToDouble(strArray[38], ci);
							this.m_dE2ADCOffsets[3] = Convert.ToDouble(strArray[39], ci);
							// and 2000A/200A Single (extra two input channels in E only mode) dual converter sets
							// Add 8 Offsets for additional E ADCs to make a total of 16 E ADCs
							if (m_Device.PMC2000A || m_Device.PARSTAT3000A || m_Device.P3KADXCH2)
							{	// Add another 4 upper ranges on the E ADCs
								// making a total of 8 ranges per E and 8 ranges per E2 ADCS
								this.m_dEADCOffsets[4] = Convert.ToDouble(strArray[40], ci);
								this.m_dEADCOffsets[5] = Convert.ToDouble(strArray[41], ci);
								this.m_dEADCOffsets[6] = Convert.ToDouble(strArray[42], ci);
								this.m_dEADCOffsets[7] = Convert.ToDouble(strArray[43], ci);
								// and the cal data of the E2 ADCs for the 4 extra ranges - total of 8 ranges
								this.m_dE2ADCOffsets[4] = Convert.ToDouble(strArray[44], ci);
								this.m_dE2ADCOffsets[5] = Convert.ToDouble(strArray[45], ci);
								this.m_dE2ADCOffsets[6] = Convert.ToDouble(strArray[46], ci);
								this.m_dE2ADCOffsets[7] = Convert.ToDouble(strArray[47], ci);
							}
						}
					}
				}
			}
			catch (Exception)
			{
			}
		}

		#region Device Calibration Data
		/// <summary>
		/// Each Configure* method builds a calibration object from the given text, which it passes
		/// by ref to the constructor. Device* objects hold the instrument's own data and reach
		/// GetData only through PrepareForExperimentStart. File* objects are read directly, so a
		/// File* set configured here applies at once, but the next PrepareForExperimentStart
		/// replaces it.
		/// </summary>
		public void ConfigureDeviceGStatACCalibrationDataE1(ref string CalDataStr)
		{
			DeviceGStatACCalibrationE1 = new GStatACCalibrationTechniqueType2(ref CalDataStr);			
		}

		public void ConfigureDeviceGStatACCalibrationDataE2(ref string CalDataStr)
		{
			DeviceGStatACCalibrationE2 = new GStatACCalibrationTechniqueType2(ref CalDataStr);	
		}

		public void ConfigureFileGStatACCalibrationDataE1(ref string CalDataStr)
		{
			FileGStatACCalibrationE1 = new GStatACCalibrationTechniqueType2(ref CalDataStr);
		}

		public void ConfigureFileGStatACCalibrationDataE2(ref string CalDataStr)
		{
			FileGStatACCalibrationE2 = new GStatACCalibrationTechniqueType2(ref CalDataStr);
		}

		/// <summary>
		/// For instruments that supply only one set, E2 lookups use the E1 object. Call this after
		/// the E1 Configure method, since it takes whatever E1 holds at that moment.
		/// </summary>
		public void DeviceGStatACCalibrationDataE2NotFound()	// there is only one set of cal data
		{									// use it like the first set of data
			DeviceGStatACCalibrationE2 = DeviceGStatACCalibrationE1;
		}

		/// <summary>
		/// PStat objects also receive m_Device.PARSTAT4000Family, so m_Device must already be set,
		/// which the constructor does.
		/// </summary>
		public void ConfigureDevicePStatACCalibrationDataE1(ref string CalDataStr)
		{
			DevicePStatACCalibrationE1 = new PStatACCalibrationTechniqueType2(ref CalDataStr, m_Device.PARSTAT4000Family);
		}

		public void ConfigureDevicePStatACCalibrationDataE2(ref string CalDataStr)
		{
			DevicePStatACCalibrationE2 = new PStatACCalibrationTechniqueType2(ref CalDataStr, m_Device.PARSTAT4000Family);
		}

		public void ConfigureFilePStatACCalibrationDataE1(ref string CalDataStr)
		{
			FilePStatACCalibrationE1 = new PStatACCalibrationTechniqueType2(ref CalDataStr, m_Device.PARSTAT4000Family);
		}

		public void ConfigureFilePStatACCalibrationDataE2(ref string CalDataStr)
		{
			FilePStatACCalibrationE2 = new PStatACCalibrationTechniqueType2(ref CalDataStr, m_Device.PARSTAT4000Family);
		}

		/// <summary>
		/// Same one-set fallback as for GStat: the E2 PStat field takes the E1 object.
		/// </summary>
		public void DevicePStatACCalibrationDataE2NotFound()	// there is only one set of cal data
		{									// use it like the first set of data
			DevicePStatACCalibrationE2 = DevicePStatACCalibrationE1;
		}

		/// <summary>
		/// ADCToE applies the DC gain objects as soon as DCGainCalibrationE1 is set. Channel 2 then
		/// reads DCGainCalibrationE2, so configure it, or call DCGainCalibrationDataE2NotFound,
		/// before E2 data arrives.
		/// </summary>
		public void ConfigureDCGainCalibrationDataE1(ref string CalDataStr)
		{
			DCGainCalibrationE1 = new DCGainCalibrationTechniqueType2(ref CalDataStr);
		}

		public void ConfigureDCGainCalibrationDataE2(ref string CalDataStr)
		{
			DCGainCalibrationE2 = new DCGainCalibrationTechniqueType2(ref CalDataStr);
		}

		/// <summary>
		/// From here on, channel 2 potentials use the channel 1 DC gain correction.
		/// </summary>
		public void DCGainCalibrationDataE2NotFound()	// there is only one set of cal data
		{									// use it like the first set of data
			DCGainCalibrationE2 = DCGainCalibrationE1;
		}
		#endregion

		#region User Data Selection Handling
		/// <summary>
		/// Sets or clears ciSelected on one point. iPoint is a visible index, translated through
		/// the index map while thisDataLock is held, so the mapping cannot change during the write.
		/// Negative indices, and indices at or beyond the raw count, do nothing.
		/// </summary>
		public void DataPointSelection( Int32 iPoint, bool bSelected )
		{
			Int32 iRealPoint;
			
			lock(thisDataLock) 
			{
				if( iPoint >= 0 && iPoint < this.m_RawStatus.Count )
				{
					//
					// Sometimes ProcessNewData can change the values from
					// under us. So we need to get a handle to what was true
					// when we were called.
					//
					iRealPoint		  = GetAdjustedIndex( iPoint );

					// unchecked is required because ~ciSelected is a negative Int32 constant;
					// AND-ing with it clears only the selection bit and leaves the range, gain and
					// other flags intact.
					if( bSelected )
						this.m_RawStatus[iRealPoint] |= unchecked((UInt32)ciSelected);
					else
						this.m_RawStatus[iRealPoint] &= unchecked((UInt32)~ciSelected);
				}
			}
		}

		/// <summary>
		/// Reports ciSelected for a visible index. It returns false for negative indices and for
		/// indices at or beyond the raw count.
		/// </summary>
		public bool IsDataPointSelected( Int32 iPoint )
		{
			Int32 iRealPoint;

			lock(thisDataLock)	
			{
				if( iPoint >= 0 && iPoint < this.m_RawStatus.Count )
				{
					//
					// Sometimes ProcessNewData can change the values from
					// under us. So we need to get a handle to what was true
					// when we were called.
					//
					iRealPoint = GetAdjustedIndex( iPoint );

					if( (ciSelected & this.m_RawStatus[iRealPoint]) != 0 )
						return true;
					else
						return false;
				}
				else
					return false;
			}
		}
		#endregion

		/// <summary>
		/// Counts the selected visible points by calling IsDataPointSelected on each. Hidden points
		/// are not counted, even when SelectAllData marked them.
		/// </summary>
		public int DataPointsSelected()
		{
			int iPointsSelected = 0;

			lock(thisDataLock)	
			{
				for( int x = 0;x < NumPointsReady;x++ )
				{
					if( IsDataPointSelected( x ) )
						iPointsSelected++;
				}
			}

			return iPointsSelected;
		}

		/// <summary>
		/// Marks every raw point, hidden ones included, so they are still selected if a later
		/// filter change shows them.
		/// </summary>
		public void SelectAllData()
		{
			lock(thisDataLock)
			{
				for( int x = 0;x < this.m_RawStatus.Count;x++ )
					this.m_RawStatus[x] |= unchecked((UInt32)ciSelected);
			}
		}

		/// <summary>
		/// Clears ciSelected on every raw point, visible or hidden.
		/// </summary>
		public void SelectNoData()
		{
			lock(thisDataLock)
			{
				for( int x = 0;x < this.m_RawStatus.Count;x++ )
					this.m_RawStatus[x] &= unchecked((UInt32)~ciSelected);
			}
		}

		/// <summary>
		/// Accepted forms are 'All', 'All Segments', 'None', or a comma-separated list of segment
		/// numbers whose first element carries 9 leading characters that CalculateTotalPoints2
		/// drops. The setter only stores the text; FilterChanged or the next data batch applies it.
		/// </summary>
		public string SegmentsToView
		{
			set
			{
				lock(thisDataLock)
				{
					this.m_strSegmentsToView = value;
				}
			}
		}

		/// <summary>
		/// Step for data reduction mode 2. CalculateTotalPoints2 parses it as an integer in every
		/// mode, so non-numeric text stops the recount before the index map is rebuilt and leaves
		/// the point count unchanged.
		/// </summary>
		public string ShowEvery
		{
			set
			{
				lock(thisDataLock)
				{
					this.m_strShowEvery = value;
				}
			}
		}

		/// <summary>
		/// Reduction mode: 1 is automatic, 2 a fixed step from ShowEvery, and any other value means
		/// none. Stored only; it applies at the next recount.
		/// </summary>
		public int DataReduction
		{
			get
			{
				lock(thisDataLock)
				{
					return this.m_iDataReduction;
				}
			}

			set
			{
				lock(thisDataLock)
				{
					this.m_iDataReduction = value;
				}
			}
		}

		public string DataTypesList
		{
			get
			{
				return strDataTypes;
			}
		}

		/// <summary>
		/// Recounts the visible points under thisDataLock, with the same effect as FilterChanged.
		/// </summary>
		public void ReCalulateTotalPoints()
		{
			lock(thisDataLock)
			{
				CalculateTotalPoints2();
			}
		}

		/// <summary>
		/// Returns one label per segment in order of first appearance: ' (AC)' when bAC is set and
		/// the segment's first point has a nonzero frequency, '(DC)' when bDC is set and the
		/// frequency is zero, otherwise empty. The array is sized from SegmentsAvailable(), the
		/// last point's segment number plus one, so segments numbered from 0 fill it exactly.
		/// Entries never reached stay null, and extra segments end the scan through the swallowed
		/// exception.
		/// </summary>
		public string[] GetSegmentTypes( bool bAC, bool bDC)
		{
			string[] strSegmentTypes;

			lock(thisDataLock)
			{
				strSegmentTypes = new string[this.SegmentsAvailable() + 1];

				if( this.m_RawSegment.Count > 0)
				{
					Int32 iLastSegment = -1;
					Int32 iIndex = 0;

					try
					{
						for( int x = 0;x < this.m_RawSegment.Count;x++ )
						{
							Int32 iSegment = Convert.ToInt32( this.m_RawSegment[x] );

							if( iSegment != iLastSegment )
							{
								strSegmentTypes[iIndex] = "";

								if( (bAC && this.m_RawFreq[x] > 0.0) )
									strSegmentTypes[iIndex] = " (AC)";
							
								if( (bDC && this.m_RawFreq[x] == 0.0) )
									strSegmentTypes[iIndex] = "(DC)";

								iIndex++;
								iLastSegment = iSegment;
							}
						}	
					}
					catch( Exception )
					{
					}
				}
			}

			return strSegmentTypes;
		}

		#region Private Methods ***********************************
		/// <summary>
		/// Recomputes which points are visible in three passes that must stay in this order. First
		/// the segment filter rewrites ciHidden on every point, then data reduction only adds
		/// ciHidden, and finally the index map is rebuilt from the resulting flags. Callers hold
		/// thisDataLock. Any exception is logged and leaves NumPointsReady unchanged; a failure
		/// after the first pass leaves the flags changed but the old map in place.
		/// </summary>
		private void CalculateTotalPoints2()
		{
			int iTotalPoints = 0;

			try
			{
				string strSV = m_strSegmentsToView;
				string[] strArray = strSV.Split( new char[] { ',' } );
					
				// 'None' returns before the map is rebuilt: NumPointsReady becomes 0 so callers
				// read no points, and the old map is left as it was.
				if( strArray[0] == "None")
				{
					NumPointsReady = 0;
					return;
				}
				else if( strArray[0] != "All" && strArray[0] != "All Segments" )
				{
					// The first element's 9 leading characters are removed before parsing. Every
					// element must then be an integer; otherwise the outer catch ends the recount.
					strArray[0] = strArray[0].Remove(0,9);
					int[] iIntArray = new int[ strArray.Length ];

					for( int x = 0;x < strArray.Length;x++ )
						iIntArray[x] = Convert.ToInt32( strArray[x] );

					// Each point is hidden first, then unhidden if its segment is in the list, and
					// its status is written back once.
					for( int x = 0;x < this.m_RawStatus.Count;x++ )
					{
						UInt32 uiTemp = this.m_RawStatus[x];

						//
						// Set to "do not show."
						//
						uiTemp |= unchecked((UInt32)(ciHidden));

						for( int y = 0;y < iIntArray.Length;y++ )
						{
							if( Convert.ToInt32( this.m_RawSegment[x] ) == iIntArray[y] )
							{
								//
								// Clear "do not show."
								//
								uiTemp &= unchecked((UInt32)~(ciHidden));
								break;
							}
						}
						this.m_RawStatus[x] = uiTemp;
					}
				}
				else
				{
					try
					{
						// All segments: ciHidden is cleared everywhere, undoing earlier filters
						// and reductions before this pass applies its own reduction.
						for( int x = 0;x < this.m_RawStatus.Count;x++ )
						{
							UInt32 uiTemp = this.m_RawStatus[x];

							//
							// Clear "do not show."
							//
							uiTemp &= unchecked((UInt32)~(ciHidden));

							this.m_RawStatus[x] = uiTemp;
						}
					}
					catch( Exception )
					{
						Trace.WriteLine( "ERROR *** " );
					}
				}

				// Parsed in every mode, before automatic mode replaces the value.
				int iDRValue = Convert.ToInt32( m_strShowEvery );

				//
				// automatic
				//
				if( this.m_iDataReduction == 1 )
				{
					// Automatic step from the raw point count. For example, 1,200,000 points give
					// step 1000 and about 1200 kept points, and 60,000 give step 50 and 1200 kept.
					// With 10,000 or fewer points every point is kept.
					iDRValue = 1;

					if(this.m_RawStatus.Count > 5500000)
						iDRValue = 5500;
					else if(this.m_RawStatus.Count > 5000000)
						iDRValue = 5000;
					else if(this.m_RawStatus.Count > 4500000)
						iDRValue = 4500;
					else if(this.m_RawStatus.Count > 4000000)
						iDRValue = 4000;
					else if(this.m_RawStatus.Count > 3500000)
						iDRValue = 3500;
					else if(this.m_RawStatus.Count > 3000000)
						iDRValue = 3000;
					else if(this.m_RawStatus.Count > 2500000)
						iDRValue = 2500;
					else if(this.m_RawStatus.Count > 2000000)
						iDRValue = 2000;
					else if(this.m_RawStatus.Count > 1500000)
						iDRValue = 1500;
					else if(this.m_RawStatus.Count > 1000000)
						iDRValue = 1000;
					else if(this.m_RawStatus.Count > 500000)
						iDRValue = 500;
					else if(this.m_RawStatus.Count > 100000)
						iDRValue = 100;
					else if(this.m_RawStatus.Count > 50000)
						iDRValue = 50;
					else if(this.m_RawStatus.Count > 10000)
						iDRValue = 10;
				}

				// Keeps point 0 and then every step-th raw index, hiding the rest. With step 3,
				// iCount runs 1, 2, 3, so indices 1 and 2 are hidden and 3 is kept, then 6, 9 and
				// so on; step 1 keeps all. The count runs over raw indices, including points the
				// segment filter already hid, so the kept points are not every step-th visible
				// point.
				if( (this.m_iDataReduction == 2) || (this.m_iDataReduction == 1) )
				{
					int iCount = 1;

					if( this.m_RawStatus.Count > 0 )
					{
						for( int x = 1;x < this.m_RawStatus.Count;x++ )
						{
							if( iCount < iDRValue )
							{
								UInt32 uiTemp = this.m_RawStatus[x];
							
								//
								// Set to "do not show."
								//
								uiTemp |= unchecked((UInt32)(ciHidden));
								this.m_RawStatus[x] = uiTemp;
							}
							else
							{
								iCount = 0;
							}

							iCount++;
						}
					}
				}

				//
				// Generate the index adjustment collection.
				//				
				lock(m_IndexAdjLock)
				{
					// Rebuilt under m_IndexAdjLock so GetAdjustedIndex never reads a half-built
					// map; iTotalPoints ends equal to the map's length.
					m_IndexAdjustment.Clear();
					for( int x = 0;x < this.m_RawStatus.Count;x++ )
					{
						UInt32 uiTemp = this.m_RawStatus[x];

						// With hardware-change points shown, only ciExcluded and ciHidden exclude
						// a point; otherwise ciHardwareChange excludes it as well. GetData and
						// GetComment repeat exactly these tests when they walk forward.
						if( this.m_bShowHardwareChangeData )
						{
							if(((uiTemp & ciExcluded) == 0) &&
								(uiTemp & ciHidden) == 0)
							{
								m_IndexAdjustment.Add(x);
								iTotalPoints++;
							}
						}
						else
						{
							if(((uiTemp & ciExcluded) == 0) &&
							   ((uiTemp & ciHidden) == 0) &&
							   ((uiTemp & ciHardwareChange) == 0))
							{
								m_IndexAdjustment.Add(x);
								iTotalPoints++;
							}
						}
					}
				}

				NumPointsReady = iTotalPoints;
			}
			catch(Exception ex)
			{
				Trace.WriteLine( "CalculateTotalPoints2 - " + ex.Message );
			}
		}

		/// <summary>
		/// Applies changed SegmentsToView, ShowEvery or DataReduction settings.
		/// </summary>
		public void FilterChanged()
		{
			lock(thisDataLock)
			{
				CalculateTotalPoints2();
			}
		}

		private void ChangeWorkingElectrode(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Event-handler-shaped method that reloads the registry options like the constructor does.
		/// It does not recount, so a changed ShowHardwareChange reaches the index map only at the
		/// next recount.
		/// </summary>
		private void OptionsChange(object sender, System.EventArgs e)
		{
			RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\PAR\\PARSTAT");

			this.m_bPositiveCurrentPolarity = Convert.ToBoolean( key.GetValue( "PositiveCurrentPolarity", false ) );
			this.m_bEnableCalibration		= Convert.ToBoolean( key.GetValue( "EnableCalibration", true ) );
			this.m_bShowHardwareChangeData	= Convert.ToBoolean( key.GetValue( "ShowHardwareChange", false ) );

			this.m_bBinaryData				= Convert.ToBoolean( key.GetValue( "BinaryData", true ) );
			
			key.Close();
		}
		#endregion
		#region OverRide Methods ==========================================
		//
		// This is the preferred method for passing data.
		//
		public override void ProcessNewData(byte[] byteData)
		{
			if(byteData != null)
			{
				if( byteData.Length > 0 )
				{
					lock(thisDataLock)
					{
						try
						{
							MemoryStream ms = new MemoryStream( byteData );
							BinaryReader reader = new BinaryReader( ms );

							// Records are read until the buffer is used up. An invalid mode or a
							// truncated tail throws, and the catch below keeps and counts every
							// complete record read before it.
							while(reader.BaseStream.Position < reader.BaseStream.Length)
							{
								UInt16 usAcqMode = WinUsbInterface.ByteSwap.swap(reader.ReadUInt16());

								//
								// Keep this in sync with the definition in testmodes.h!
								//
								if( usAcqMode < 0 || usAcqMode > 16 )
									throw new System.InvalidOperationException("ProcessNewData(): usAcqMode < 0 || usAcqMode > 16, usAcqMode = " + usAcqMode);

								// the rest of an AC point is 90 bytes, of any other 46: take none of a truncated one
								if( reader.BaseStream.Length - reader.BaseStream.Position < ((usAcqMode == 9 || usAcqMode == 12) ? 90 : 46) )
									throw new EndOfStreamException("ProcessNewData(): truncated point, usAcqMode = " + usAcqMode);

								if( usAcqMode == 9 || usAcqMode == 12)		// data type 9 == AC data
								{
									// AC record: fields are stored as delivered, with no ADC
									// conversion or offsets. Only the six E and E2 floats are
									// multiplied by Limits.VoltagePolarityMultiplier.
									m_RawStatus2.Add(WinUsbInterface.ByteSwap.swap(reader.ReadUInt16()));
									UInt64 ulTimeage = WinUsbInterface.ByteSwap.swap(reader.ReadUInt64());
									m_RawPoint.Add(WinUsbInterface.ByteSwap.swap(reader.ReadUInt32()));
									m_RawSegment.Add(WinUsbInterface.ByteSwap.swap(reader.ReadUInt32()));
									UInt32 uiStatus  = WinUsbInterface.ByteSwap.swap(reader.ReadUInt32());
									m_RawEData.Add(WinUsbInterface.ByteSwap.swap(reader.ReadSingle())*m_Device.Limits.VoltagePolarityMultiplier);
									m_RawEReal.Add(WinUsbInterface.ByteSwap.swap(reader.ReadSingle())*m_Device.Limits.VoltagePolarityMultiplier);
									m_RawEImag.Add(WinUsbInterface.ByteSwap.swap(reader.ReadSingle())*m_Device.Limits.VoltagePolarityMultiplier);
									m_RawZReal.Add(WinUsbInterface.ByteSwap.swap(reader.ReadSingle()));
									m_RawZImag.Add(WinUsbInterface.ByteSwap.swap(reader.ReadSingle()));
									m_RawE2Data.Add(WinUsbInterface.ByteSwap.swap(reader.ReadSingle())*m_Device.Limits.VoltagePolarityMultiplier);
									m_RawE2Real.Add(WinUsbInterface.ByteSwap.swap(reader.ReadSingle())*m_Device.Limits.VoltagePolarityMultiplier);
									m_RawE2Imag.Add(WinUsbInterface.ByteSwap.swap(reader.ReadSingle())*m_Device.Limits.VoltagePolarityMultiplier);
									m_RawZ2Real.Add(WinUsbInterface.ByteSwap.swap(reader.ReadSingle()));
									m_RawZ2Imag.Add(WinUsbInterface.ByteSwap.swap(reader.ReadSingle()));
									m_RawFreq.Add(WinUsbInterface.ByteSwap.swap(reader.ReadSingle()));
									m_RawIData.Add(WinUsbInterface.ByteSwap.swap(reader.ReadSingle()));
									m_RawIReal.Add(WinUsbInterface.ByteSwap.swap(reader.ReadSingle()));
									m_RawIImag.Add(WinUsbInterface.ByteSwap.swap(reader.ReadSingle()));
									m_RawACAmplitude.Add(WinUsbInterface.ByteSwap.swap(reader.ReadSingle()));
									m_RawAuxData.Add(ADCtoA(WinUsbInterface.ByteSwap.swap(reader.ReadInt32())));
									VersaStatCommonDefinitions.ACTIONID eActionId = VersaStatCommonDefinitions.ACTIONID.INVALID;

									try
									{
										// The id is read inside the try, so if Enum.Parse throws
										// the point keeps ACTIONID.INVALID. Enum.Parse accepts
										// numeric strings, so a number the enum does not name is
										// stored as that number.
										eActionId = (VersaStatCommonDefinitions.ACTIONID)Enum.Parse(typeof(VersaStatCommonDefinitions.ACTIONID), WinUsbInterface.ByteSwap.swap(reader.ReadUInt32()).ToString());
									}
									catch(System.Exception)
									{
									}

									m_RawActionId.Add(Convert.ToUInt32(eActionId));
									
									// The 64-bit time divided by 1,000,000 gives the stored
									// seconds; 2,500,000 becomes 2.5.
									m_RawETData.Add(ulTimeage / 1000000.0);
									// The range code is the low four bits of the status word.
									m_RawIRange.Add( Convert.ToInt16( uiStatus & 0x000f) );
									m_RawStatus.Add(uiStatus);
									m_RawEControlData.Add(0.0f);
									m_RawCharge.Add(0.0);
									//
									// Don't use the last point!
									//
									m_dPreviousQ = 0.0;
									m_dPreviousI = 0.0;
									m_dPreviousT = ulTimeage / 1000000.0;

									m_RawCycleNumber.Add(0);

									//
									// For AC Tech.
									//
									//
									// The Z data is what we store in the voltage channel.
									// The E data becomes Z-Aux.
									//
									if(usAcqMode == 12)
									{
										// Mode 12: the record's Z floats move into the aux E
										// lists, then Z is recomputed as E/I and ZAux as EAux/I.
										// The complex division is (Er+jEi)/(Ir+jIi) =
										// ((Er·Ir+Ei·Ii) + j(Ei·Ir−Er·Ii))/(Ir²+Ii²); E = 1 with I
										// = j gives Z = −j. Zero current yields infinity or NaN
										// rather than an exception.
										float fEVal = 0.0f;
										float fIVal = 0.0f;

										// Index of the point just appended. It is valid because
										// every list grows together, including the aux lists,
										// which receive their entry on the next lines before being
										// read.
										int iPoint = m_RawEReal.Count - 1;

										m_RawEAuxReal.Add(m_RawZReal[iPoint]);
										m_RawEAuxImag.Add(m_RawZImag[iPoint]);

										//
										// Calculate Z.
										//
										double dEReal = Convert.ToDouble(m_RawEReal[iPoint]);
										double dEImag = Convert.ToDouble(m_RawEImag[iPoint]);
										
										double dIReal = Convert.ToDouble(m_RawIReal[iPoint]);
										double dIImag = Convert.ToDouble(m_RawIImag[iPoint]);

										double dRReal = (dEReal*dIReal)+(dEImag*dIImag);
										double dRImag = (dEImag*dIReal)-(dEReal*dIImag);

										fEVal = Convert.ToSingle(dRReal/((dIReal*dIReal)+(dIImag*dIImag)));
										fIVal = Convert.ToSingle(dRImag/((dIReal*dIReal)+(dIImag*dIImag)));

										m_RawZReal[iPoint] = fEVal;
										m_RawZImag[iPoint] = fIVal;

										//
										// Calculate ZAux.
										//
										dEReal = Convert.ToDouble(m_RawEAuxReal[iPoint]);
										dEImag = Convert.ToDouble(m_RawEAuxImag[iPoint]);
										
										dRReal = (dEReal*dIReal)+(dEImag*dIImag);
										dRImag = (dEImag*dIReal)-(dEReal*dIImag);

										fEVal = Convert.ToSingle(dRReal/((dIReal*dIReal)+(dIImag*dIImag)));
										fIVal = Convert.ToSingle(dRImag/((dIReal*dIReal)+(dIImag*dIImag)));

										m_RawZAuxReal.Add(fEVal);
										m_RawZAuxImag.Add(fIVal);
									}
									else
									{
										// Other AC modes still append zeros so the plain aux lists
										// stay aligned with the rest.
										m_RawEAuxReal.Add(0.0f);
										m_RawEAuxImag.Add(0.0f);
										m_RawZAuxReal.Add(0.0f);
										m_RawZAuxImag.Add(0.0f);
									}
								}
								else
								{
									UInt16 usStatus2 = WinUsbInterface.ByteSwap.swap(reader.ReadUInt16());
									UInt64 ulTimeage = WinUsbInterface.ByteSwap.swap(reader.ReadUInt64());
									m_RawPoint.Add(WinUsbInterface.ByteSwap.swap(reader.ReadUInt32()));
									UInt32 uiSegment = WinUsbInterface.ByteSwap.swap(reader.ReadUInt32());
									UInt32 uiStatus  = WinUsbInterface.ByteSwap.swap(reader.ReadUInt32());
									Int32 lEValue  = WinUsbInterface.ByteSwap.swap(reader.ReadInt32()) * m_Device.Limits.VoltagePolarityMultiplier;
									Int32 lE2Value = WinUsbInterface.ByteSwap.swap(reader.ReadInt32()) * m_Device.Limits.VoltagePolarityMultiplier;
									Int32 lIValue  = WinUsbInterface.ByteSwap.swap(reader.ReadInt32()) ;
									m_RawEControlData.Add(WinUsbInterface.ByteSwap.swap(reader.ReadSingle()));
									m_RawAuxData.Add(ADCtoA(WinUsbInterface.ByteSwap.swap(reader.ReadInt32())));
									VersaStatCommonDefinitions.ACTIONID eActionId = VersaStatCommonDefinitions.ACTIONID.INVALID;

									try
									{
										eActionId = (VersaStatCommonDefinitions.ACTIONID)Enum.Parse(typeof(VersaStatCommonDefinitions.ACTIONID), WinUsbInterface.ByteSwap.swap(reader.ReadUInt32()).ToString());
									}
									catch(System.Exception)
									{
									}

									m_RawActionId.Add(Convert.ToUInt32(eActionId));
									
									double dTimeage = ulTimeage / 1000000.0;
									double dIValue = ADCToI(lIValue, uiStatus);

									m_RawETData.Add(dTimeage);
									m_RawSegment.Add(uiSegment);
									m_RawStatus.Add(uiStatus);
									m_RawStatus2.Add(usStatus2);
									m_RawEData.Add(ADCToE(1, lEValue, uiStatus));
									m_RawE2Data.Add(ADCToE(2, lE2Value, usStatus2));
									m_RawIData.Add((float)dIValue);
									m_RawIRange.Add( Convert.ToInt16( uiStatus & 0x000f) );

									//
									// On segment change, record the action ID.
									//
									if( uiSegment != m_iLastSegmentForQ )
									{
										// On the first point of a new segment, the action id is
										// appended and the cycle tracker runs before this point's
										// charge is added. Any charge the tracker records is
										// therefore the running total through the previous
										// segment. m_RawCycleNumber has not yet received this
										// point, so a cycle that begins here starts at this
										// point's index.
										m_CycleActions.Add( eActionId );

										VersaStatCommonDefinitions.CYCLETRACKINGSTATE eCycleTrackingState = RetrieveCycleTrackingState();
										
										ProcessCycleTrackingData( eCycleTrackingState );

										m_iLastSegmentForQ = (int)uiSegment;

										if( ( uiStatus & 0x100000 ) == 0x100000 )
										{
											m_dPreviousQ += ((dTimeage - m_dPreviousT)*(dIValue + m_dPreviousI)/2);
										}
										else
										{
											m_dPreviousQ = 0.0;
											m_dPreviousI = 0.0;
											m_dPreviousQ += ((dTimeage - m_dPreviousT)*(dIValue + m_dPreviousI));
										}
									}
									else
									{
										// Trapezoid step Q += dt·(I + Iprev)/2; going from 1 mA to
										// 3 mA over 0.5 s adds 1 mC.
										m_dPreviousQ += ((dTimeage - m_dPreviousT)*(dIValue + m_dPreviousI)/2);
									}

									// Saved for the next point's interval, whichever branch ran.
									m_dPreviousT = dTimeage;
									m_dPreviousI = dIValue;
									m_RawCharge.Add(m_dPreviousQ);
									// DC points fill every AC field with zero, which is what
									// IsDCDataPoint tests for.
									m_RawFreq.Add(0);
									m_RawEReal.Add(0);
									m_RawEImag.Add(0);
									m_RawIReal.Add(0);
									m_RawIImag.Add(0);
									m_RawZReal.Add(0);
									m_RawZImag.Add(0);
									m_RawE2Real.Add(0);
									m_RawE2Imag.Add(0);
									m_RawZ2Real.Add(0);
									m_RawZ2Imag.Add(0);
									m_RawACAmplitude.Add(0);
									m_RawCycleNumber.Add(0);
									m_RawEAuxReal.Add(0.0f);
									m_RawEAuxImag.Add(0.0f);
									m_RawZAuxReal.Add(0.0f);
									m_RawZAuxImag.Add(0.0f);
								}
							}

							// One recount per packet, after all its records are in.
							CalculateTotalPoints2();
						}
						catch(System.Exception ex)
						{
							Trace.WriteLine( "ProcessNewData - " + ex.Message );
							CalculateTotalPoints2();	// count the points taken before the error
						}
					}
				}
			}
		}

		private int AtoADC( double dAuxValue )
		{
			//
			// The PMC-200: aux input goes directly to input circuitry.
			// Pretty much all others: aux input goes through voltage
			// follower.
			//
			dAuxValue = -dAuxValue;

			// Inverse of ADCtoA: negate, divide by the LSB (20 V over the model's divider) with
			// rounding, and encode negatives as one's complement. With divider 65535, an input of
			// 1.0 V is negated to −1.0, gives 3276, and is stored as ~3276 = −3277; ADCtoA turns
			// that back into about 1.0 V.
			int iReturnVal = 0;
			double dDivider = 65535.0;

			if( m_Device.PMC2000 || m_Device.PARSTAT3000 || m_Device.PMC2000A || m_Device.P3KADXCH2 || m_Device.PARSTAT3000A)
			{
				dDivider = 262143.0;
			}
			else if(m_Device.PMC200)
			{
				dDivider = 1048575.0;	// Change to a 20 bit ADC for the pmc-200
			}
			double dLSB = 20.0/dDivider;

			if(dAuxValue < 0)
			{
				iReturnVal = -(int)((dAuxValue / dLSB) - dLSB + 0.5);
				iReturnVal = ~iReturnVal;
				return iReturnVal;
			}
			else
			{
				//
				// Positive or zero value.
				//
				iReturnVal = (int)((dAuxValue / dLSB) + 0.5);
				return iReturnVal;
			}
		}

		/// <summary>
		/// Inverse of ADCToE's scaling without offsets, DC gain correction or
		/// MeasuredVoltageMultiplier. It negates, divides by the gain factor, divides by the
		/// model's LSB, and encodes negatives as one's complement. Gain code 3 divides by 0.02, so
		/// 0.1 V becomes −5 before the LSB division.
		/// </summary>
		private int EToADC(double Potential, UInt32 Status)
		{
			//
			// The PMC-200, PMC1000, PARSTAT 2000/3000 families all
			// have inverted voltage polarity by design. The VersaScan
			// fixes this in the FPGA, other VersaStat instruments
			// do it in the hardware.
			//
			Potential = -Potential;
			//
			// Keep these in sync with src/power.c!
			//
			UInt32 iGain = (Status & 0x30) >> 4;

			//
			// For the lower two E ranges, pre-divide to get a number
			// closer to 10V.
			//
			switch( iGain )
			{
				case 3:
					Potential = Potential/0.02;
					break;
				case 2:
					Potential = Potential/0.1;
					break;
				case 1:
					Potential = Potential/0.2;
					break;
			}
			//
			// Keep these in sync with src/cell.c, src/power.c, src/act_off.c!
			//
			double dDivider = 65535.0;

			if(m_Device.PMC2000 || m_Device.PARSTAT3000 || m_Device.PMC2000A || m_Device.P3KADXCH2 || m_Device.PARSTAT3000A)
			{
				dDivider = 262143.0;
			}
			else if(m_Device.PMC200)
			{
				dDivider = 1048575.0;
			}

			double dLSB = 20.0 / dDivider * 1.005;

			if(m_Device.PMC2000 || m_Device.PARSTAT3000 || m_Device.PMC2000A || m_Device.P3KADXCH2 || m_Device.PARSTAT3000A)
			{
				dLSB = 60.0 / dDivider * 1.005;
			}
			else if(m_Device.PARSTAT4000Plus || m_Device.PARSTAT4000A)
			{
				dLSB = 20.05 / dDivider * 1.005;
			}

			int iReturnVal = 0;

			if (Potential < 0.0)
			{
				iReturnVal = -(int)((Potential / dLSB) - dLSB + 0.5);
				iReturnVal = ~iReturnVal;
				return iReturnVal;
			}
			else
			{
				//
				// Positive or zero value.
				//
				iReturnVal = (int)((Potential / dLSB) + 0.5);
				return iReturnVal;
			}

		}

		/// <summary>
		/// Inverse of ADCToI's scaling without offsets or low-range corrections: negation, gain and
		/// range division, LSB division, then one's-complement encoding. On
		/// m_Device.PARSTAT4000Family, the two extra negations leave ranges 0..3 negated and ranges
		/// 4 and up not negated. Range codes follow the same table as ADCToI, in which code 4 is 2
		/// mA.
		/// </summary>
		private int IToADC(double Current, UInt32 Status)
		{
			//
			// The PMC-200, PMC1000, PARSTAT 2000/3000 families all
			// have inverted voltage polarity by design. The VersaScan
			// fixes this in the FPGA, other VersaStat instruments
			// do it in the hardware.
			//
			Current = -Current;

			//
			// Keep these in sync with src/cell.c, src/i.c, src/act_off.c!
			//
			UInt32 iRange = Status & 0xf;

			if( m_Device.PARSTAT4000Family )
			{
				Current = -Current;
				if(iRange < 4)
					Current = -Current;
			}
			//
			// Keep these in sync with src/cell.c, src/i.c, src/act_off.c!
			//
			UInt32 iGain = (Status & 0xc0) >> 6;

			//
			// For the lower two I ranges, pre-divide to get a number
			// closer to 10V.
			//
			switch( iGain )
			{
				case 1:
					Current = Current/0.2;
					break;
				case 2:
					Current = Current/0.1;
					break;
				case 3:
					Current = Current/0.02;
					break;
			}

			//
			// Keep these in sync with src/testmod.h & testmods.h (tmiRange_ values)!
			//
			double dRange = 0.0;
			switch( iRange )
			{
				case 0:
					//
					// auto-range
					//
					dRange = 20.0;
					break;
				case 1:
					dRange = 2.0;
					break;
				case 2:
					dRange = 0.2;
					break;
				case 3:
					dRange = 0.02;
					break;
				case 4:
					dRange = cdCurrentRange_2mA;
					break;
				case 5:
					dRange = 0.0002;
					break;
				case 6:
					dRange = 0.00002;
					break;
				case 7:
					dRange = 0.000002;
					break;
				case 8:
					dRange = 0.0000002;
					break;
				case 9:
					dRange = 0.00000002;
					break;
				case 10:
					dRange = 0.000000002;
					break;
				case 11:
					dRange = 0.0000000002;
					break;
				case 12:
					dRange = 0.00000000002;
					break;
				case 13:
					if( m_Device.PARSTAT4000Family )
						dRange = 0.000000000004;
					else
						dRange = 0.000000000002;
					break;
				case 14:
					dRange = 0.0000000000004;
					break;
			}

			Current = Current / dRange;
			
			//
			// Keep these in sync with src/cell.c, src/power.c, src/act_off.c!
			//
			double dDivider = 65535.0;

			if(m_Device.PMC2000 || m_Device.PARSTAT3000 || m_Device.PMC2000A || m_Device.P3KADXCH2 || m_Device.PARSTAT3000A)
			{
				dDivider = 262143.0;
			}
			else if(m_Device.PMC200)
			{
				dDivider = 1048575.0;
			}

			double dLSB = 20.0 / dDivider * 1.005;

			if(m_Device.PARSTAT4000)
			{
				dLSB = 25.0 / dDivider * 1.005;
			}
			else if(m_Device.PARSTAT4000Plus || m_Device.PARSTAT4000A)
			{
				dLSB = 25.0625 / dDivider * 1.005;
			}

			int iReturnVal = 0;

			if (Current < 0.0)
			{
				iReturnVal = -(int)((Current / dLSB) - dLSB + 0.5);
				iReturnVal = ~iReturnVal;
				return iReturnVal;
			}
			else
			{
				//
				// Positive or zero value.
				//
				iReturnVal = (int)((Current / dLSB) + 0.5);
				return iReturnVal;
			}
		}

		/// <summary>
		/// Converts a signed E or E2 count to volts. The count is multiplied by the LSB, then by
		/// Limits.MeasuredVoltageMultiplier, then by the gain factor (codes 1, 2, 3 give 0.2, 0.1,
		/// 0.02). Offset and the optional DC gain correction follow, and the result is negated.
		/// Example on a default model with multiplier 1, gain 0 and zero offset: 10000 counts ×
		/// 20/65535 × 1.005 ≈ 3.067 V, returned as −3.067 V.
		/// </summary>
		private float ADCToE(UInt32 ChannelNumber, Int32 lADCValue,UInt32 uiStatus)
		{
			double dPotential = 0.0;
			//
			// Keep these in sync with src/power.c!
			//
			UInt32 iGain = (uiStatus & 0x30) >> 4;
			// Full-scale span per count: 60 V over 262143 for PMC2000, PARSTAT3000 and the
			// extended models, and 20.05 V over 65535 for 4000Plus and 4000A. PMC200 uses 20.48 V
			// over 1048575 with no 1.005 factor; all other models use 20 V over 65535. Every model
			// except PMC200 applies the 1.005 factor.
			double dDivider = 65535.0;

			if( m_Device.PMC2000 || m_Device.PARSTAT3000 || m_Device.PMC2000A || m_Device.P3KADXCH2 || m_Device.PARSTAT3000A)
			{
				dDivider = 262143.0;
			}
			else if(m_Device.PMC200)
			{
				dDivider = 1048575.0;
			}

			double dLSB = 20.0 / dDivider * 1.005;
			if( m_Device.PMC2000 || m_Device.PARSTAT3000 || m_Device.PMC2000A || m_Device.P3KADXCH2 || m_Device.PARSTAT3000A)
			{
				dLSB = 60.0 / dDivider * 1.005;
			}
			else if(m_Device.PARSTAT4000Plus || m_Device.PARSTAT4000A)
			{
				dLSB = 20.05 / dDivider * 1.005;
			}
			else if(m_Device.PMC200)
			{
				dLSB = 20.48 / dDivider;
			}

			// For a negative count v, ~v equals −v−1, so −(~v+1)·LSB is simply v·LSB; −100 counts
			// give −100·LSB.
			if (lADCValue < 0)
			{
				lADCValue = ~lADCValue;
				dPotential = -((lADCValue + 1) * dLSB);
			}
			else
			{
				dPotential = (lADCValue * dLSB);
			}
			
			dPotential *= m_Device.Limits.MeasuredVoltageMultiplier;

			switch( iGain )
			{
				case 3:
					dPotential *= 0.02;
					break;
				case 2:
					dPotential *= 0.1;
					break;
				case 1:
					dPotential *= 0.2;
					break;
			}

			double[] dEOffsets;
			
			dEOffsets = this.m_dEADCOffsets;
			if( ChannelNumber == 2 )
			{
				dEOffsets = this.m_dE2ADCOffsets;
			}

			// Status bit 0x8000 selects the alternate scaling: the value is divided by 4 on the
			// 4000 family or by 5 on the extended models, and offset entries 4..7 are used.
			// m_Device.PMC200 adds entry 0 and multiplies by entry 1, so until SetADCOffsets fills
			// them its potentials come out 0.
			if( m_Device.PARSTAT4000Family )
			{
				if( (uiStatus & 0x8000 ) != 0 )
				{
					dPotential = dPotential / 4.0;
					dPotential += dEOffsets[iGain + 4];
				}
				else
				{					
					dPotential += dEOffsets[iGain];
				}
			}
			else if(m_Device.PARSTAT3000A || m_Device.PMC2000A || m_Device.P3KADXCH2)
			{
				if( (uiStatus & 0x8000 ) != 0 )
				{
					dPotential = dPotential / 5.0;
					dPotential += dEOffsets[iGain + 4];
				}
				else
				{					
					dPotential += dEOffsets[iGain];
				}
			}
			else if(m_Device.PMC200)
			{
				dPotential += dEOffsets[0];
				dPotential *= dEOffsets[1];
			}
			else
			{
				dPotential += dEOffsets[iGain];
			}

			// The DC gain correction runs only once DCGainCalibrationE1 is set; status bit 0x20000
			// is passed to it as a flag.
			if( DCGainCalibrationE1 != null )
			{
				DCGainCalibrationTechniqueType2 dcGainCalibration;

				dcGainCalibration = DCGainCalibrationE1;
				if( ChannelNumber == 2 )
					dcGainCalibration = DCGainCalibrationE2;

				dPotential = dcGainCalibration.GetAdjustedVoltage( dPotential, ((uiStatus & 0x20000) != 0) );
			}

			// Final negation. The byte path has already applied VoltagePolarityMultiplier to the
			// count.
			return (float)(-dPotential);
		}

		private float ADCToI(Int32 lADCValue,UInt32 uiStatus)
		{
			double dCurrent = 0.0;
			double dRange = 0.0;
			//
			// Keep these in sync with src/power.c, src/i.c, src/act_off.c!
			//
			UInt32 iRange = uiStatus & 0xf;
			
			// LSB per count: PARSTAT4000 uses 25 V and 4000Plus/4000A 25.0625 V over 65535, both
			// times 1.005. PMC200 uses 20 V over 1048575 times 1.024. All other models use 20 V
			// over their divider times 1.005.
			double dDivider = 65535.0;

			if( m_Device.PMC2000 || m_Device.PARSTAT3000 || m_Device.PMC2000A || m_Device.P3KADXCH2 || m_Device.PARSTAT3000A)
			{
				dDivider = 262143.0;
			}
			else if(m_Device.PMC200)
			{
				dDivider = 1048575.0;
			}

			double dLSB = 20.0 / dDivider;

			if(m_Device.PARSTAT4000)
			{
				dLSB = 25.0 / dDivider * 1.005;
			}
			else if(m_Device.PARSTAT4000Plus || m_Device.PARSTAT4000A)
			{
				dLSB = 25.0625 / dDivider * 1.005;
			}
			else if(m_Device.PMC200)
			{
				dLSB *= 1.024;
			}
			else
			{
				dLSB *= 1.005;
			}

			// Range code to full-scale amps. With the low-range hardware, codes 11..14 are
			// multiplied by their corrections, which are 0 until SetADCOffsets provides values. An
			// unknown code leaves dRange 0 and the current 0.
			try
			{
				//
				// Keep these in sync with src/i.c and src/cell.c!
				//
				switch( iRange )
				{
					case 0:
						// auto-range
						dRange = 20.0;
						break;
					case 1:
						dRange = 2.0;
						break;
					case 2:
						dRange = 0.2;
						break;
					case 3:
						dRange = 0.02;
						break;
					case 4:
						dRange = cdCurrentRange_2mA;
						break;
					case 5:
						dRange = 0.0002;
						break;
					case 6:
						dRange = 0.00002;
						break;
					case 7:
						dRange = 0.000002;
						break;
					case 8:
						dRange = 0.0000002;
						break;
					case 9:
						dRange = 0.00000002;
						break;
					case 10:
						dRange = 0.000000002;
						break;
					case 11:
						if( m_Device.LowCurrentInterfacePresent )
							dRange = 0.0000000002 * this.dLCI2nACorrection;
						else
							dRange = 0.0000000002;
						break;
					case 12:
						if( m_Device.LowCurrentInterfacePresent )
							dRange = 0.00000000002 * this.dLCI200pACorrection;
						else
							dRange = 0.00000000002;
						break;
					case 13:
						if( m_Device.PARSTAT4000Family )
						{
							if( m_Device.LowCurrentInterfacePresent )			// note: Not correct for 969...
								dRange = 0.000000000002 * this.dLCI20pACorrection;
							else
								dRange = 0.000000000004;
						}
						else
						{
							if( m_Device.LowCurrentInterfacePresent )			// Hardcoded from Manual
								dRange = 0.000000000002 * this.dLCI20pACorrection;
							else
								dRange = 0.000000000002;
						}
						break;
					case 14:
						if( m_Device.LowCurrentInterfacePresent )
							dRange = 0.0000000000004 * this.dLCI4pACorrection;
						else
							dRange = 0.0000000000004;
						break;
				}

				UInt32 iGain = (uiStatus & 0xc0) >> 6;

				if (lADCValue < 0)
				{
					lADCValue = ~lADCValue;
					dCurrent = -((lADCValue + 1) * dLSB);
				}
				else
				{
					dCurrent = (lADCValue * dLSB);
				}

				// The offset row is the range code minus 3 with the low-range hardware, minus 1 on
				// the 4000 family and minus 2 otherwise, matching how SetADCOffsets filled the
				// table. PMC200 uses the code itself and divides the offset by the range.
				double dIOffset = 0.0;

				// Add gain-specific offset and gain cals from v3_06 and v4 packet.
				if( m_Device.LowCurrentInterfacePresent )
				{
					dIOffset = m_dIADCOffsets[iRange-3,iGain];
				}
				else if( m_Device.PARSTAT4000Family )
				{
					dIOffset = m_dIADCOffsets[iRange-1,iGain];
				}
				else if( m_Device.PMC200 )
				{
					dIOffset = m_dIADCOffsets[iRange,0]/dRange;
				}
				else
				{
					dIOffset = m_dIADCOffsets[iRange-2,iGain];
				}

				dCurrent += dIOffset;

				if(m_Device.PMC200)
				{
					dCurrent *= m_dIADCOffsets[iRange,1];
				}

				dCurrent *= dRange;
				
				dCurrent *= m_Device.Limits.MeasuredCurrentMultiplier;

				switch( iGain )
				{
					case 1:
						dCurrent *= 0.2;
						break;
					case 2:
						dCurrent *= 0.1;
						break;
					case 3:
						dCurrent *= 0.02;
						break;
				}

				if(m_Device.LowCurrentInterfacePresent)
				{
					// With the low-range hardware, status bits 0x4000 and 0x1000 both set divide
					// the current by dLCIGSTATAppliedCorrection.
					if( (((uiStatus & 0x4000) != 0) && ((uiStatus & 0x1000) != 0)) )
					{
						dCurrent /= this.dLCIGSTATAppliedCorrection;
					}
				}
				
				// Combined with the final negation, 4000-family ranges 0..3 come out negated like
				// other models, while ranges 4 and up keep the computed sign.
				if( m_Device.PARSTAT4000Family )
				{
					if(iRange < 4)
						dCurrent = -dCurrent;
					dCurrent = -dCurrent;
				}
			}
			catch(Exception e)
			{
				Trace.WriteLine( e.Message );
			}

			return (float)(-dCurrent);
		}

		//
		// Should not have to worry about ranging or C&H for AUX.
		//
		private float ADCtoA(Int32 lADCValue)
		{
			// Converts an aux count to volts using only the model's 20 V LSB, with no multiplier,
			// offset or calibration, then negates it. 3277 counts with divider 65535 give about
			// −1.0 V.
			float fAuxValue = 0.0f;

			//
			// Note: ignores multiplier and calibrations in the firmware.
			//
			float fDivider = 65535;

			if(m_Device.PMC2000 || m_Device.PARSTAT3000 || m_Device.PMC2000A || m_Device.P3KADXCH2 || m_Device.PARSTAT3000A)
			{
				fDivider = 262143;
			}
			else if(m_Device.PMC200)
			{
				fDivider = 1048575;
			}

			float fLSB = 20/fDivider;

			if (lADCValue < 0)
			{
				lADCValue = ~lADCValue;
				fAuxValue = -((lADCValue + 1) * fLSB);
			}
			else
			{
				fAuxValue = (lADCValue * fLSB);
			}
			
			return -fAuxValue;
		}
		
		//
		// This is the preferred method for passing data.
		//
		public override void ProcessNewData(ArrayList alData)
		{
			// Adds records the caller has already converted, copying the values as delivered.
			// There is no ADC scaling, polarity multiplication or mode-12 Z derivation, and the
			// aux AC lists get zeros. Each element is cast to CoreVersaSTATData. Charge and
			// segment-change tracking work as in the byte path. After the batch, ProcessLastPoint
			// appends an INVALID action, which closes a cycle that is due to end, and then the
			// points are recounted.
			if(alData != null)
			{
				lock(thisDataLock)
				{
					foreach(CoreVersaSTATData coreData in alData)
					{
						m_RawSegment.Add(coreData.m_uiSegment);
						m_RawPoint.Add(coreData.m_uiPoint);
						m_RawEData.Add(coreData.m_fEValue);
						m_RawIData.Add(coreData.m_fIValue);
						m_RawAuxData.Add(coreData.m_fAuxValue);
						m_RawETData.Add(coreData.m_dETValue);
						m_RawIRange.Add(coreData.m_sRange);
						m_RawEControlData.Add(coreData.m_fEControl);
						m_RawStatus.Add(coreData.m_uiStatus);

						double dTimeage = coreData.m_dETValue;
						double dIValue = coreData.m_fIValue;

						VersaStatCommonDefinitions.ACTIONID eActionId = VersaStatCommonDefinitions.ACTIONID.INVALID;

						try
						{
							eActionId = (VersaStatCommonDefinitions.ACTIONID)Enum.Parse(typeof(VersaStatCommonDefinitions.ACTIONID), coreData.m_uiActionId.ToString());
						}
						catch(System.Exception)
						{
						}

						m_RawActionId.Add(Convert.ToUInt32(eActionId));

						//
						// Charge calculation.
						//
						if( coreData.m_uiSegment != m_iLastSegmentForQ )
						{
							m_CycleActions.Add( eActionId );

							VersaStatCommonDefinitions.CYCLETRACKINGSTATE eCycleTrackingState = RetrieveCycleTrackingState();
										
							ProcessCycleTrackingData( eCycleTrackingState );

							m_iLastSegmentForQ = (int)coreData.m_uiSegment;

							if( ( coreData.m_uiStatus & 0x100000 ) == 0x100000 )
							{
								m_dPreviousQ += ((dTimeage - m_dPreviousT)*(dIValue + m_dPreviousI)/2);
							}
							else
							{
								m_dPreviousQ = 0.0;
								m_dPreviousI = 0.0;
								m_dPreviousQ += ((dTimeage - m_dPreviousT)*(dIValue + m_dPreviousI));
							}
						}
						else
						{
							m_dPreviousQ += ((dTimeage - m_dPreviousT)*(dIValue + m_dPreviousI)/2);
						}

						m_dPreviousT = dTimeage;
						m_dPreviousI = dIValue;
						m_RawCharge.Add(m_dPreviousQ);
						m_RawFreq.Add(coreData.m_fFrequency);
						m_RawEReal.Add(coreData.m_fEreal);
						m_RawEImag.Add(coreData.m_fEimag);
						m_RawIReal.Add(coreData.m_fIreal);
						m_RawIImag.Add(coreData.m_fIimag);
						m_RawZReal.Add(coreData.m_fZreal);
						m_RawZImag.Add(coreData.m_fZimag);
						m_RawStatus2.Add(coreData.m_usStatus2);
						m_RawE2Data.Add(coreData.m_fE2Value);
						m_RawE2Real.Add(coreData.m_fE2real);
						m_RawE2Imag.Add(coreData.m_fE2imag);
						m_RawZ2Real.Add(coreData.m_fZ2real);
						m_RawZ2Imag.Add(coreData.m_fZ2imag);
						m_RawACAmplitude.Add(coreData.m_fACAmplitude);
						m_RawCycleNumber.Add(0);
						m_RawEAuxReal.Add(0.0f);
						m_RawEAuxImag.Add(0.0f);
						m_RawZAuxReal.Add(0.0f);
						m_RawZAuxImag.Add(0.0f);
					}
					
					ProcessLastPoint();
					CalculateTotalPoints2();
				}
			}
		}
		#endregion

		#region Abstract Virtual Methods Implementation ********************
		/// <summary>
		/// Adds one sample of the four advanced aux channels with its time, so the five lists
		/// always grow together, independent of the point lists.
		/// </summary>
		public override void ProcessNewAdvAuxData(float fCh0, float fCh1, float fCh2, float fCh3, float fTime)
		{
			lock(thisDataLock)
			{
				m_rawAdvAux0Data.Add( fCh0 );
				m_rawAdvAux1Data.Add( fCh1 );
				m_rawAdvAux2Data.Add( fCh2 );
				m_rawAdvAux3Data.Add( fCh3 );
				m_rawAdvAuxTimeData.Add( fTime );
			}
		}

		/// <summary>
		/// Raw point count, hidden and excluded points included, taken from the E list.
		/// </summary>
		public override Int32 NumPointsTransferredToPc2()
		{
			int iReturnVal = 0;
			lock(thisDataLock)
			{
				iReturnVal = m_RawEData.Count;
			}
			return iReturnVal;
		}

		/// <summary>
		/// Has its own lock, so readers need not take thisDataLock.
		/// </summary>
		public override int NumPointsReady
		{
			get
			{
				int iReturnVal = 0;

				lock(m_NumPointsLock)
				{
					iReturnVal = m_iNumPointsReady;
				}

				return iReturnVal;
			}
			set
			{
				lock(m_NumPointsLock)
				{
					if( m_iNumPointsReady != value )
					{
						m_iNumPointsReady = value;
					}
				}
			}
		}
		/// <summary>
		/// Segment number of the last raw point, or 0 when there are none; it is not a count of
		/// distinct segments.
		/// </summary>
		public override UInt32 SegmentsAvailable()
		{
			UInt32 iReturnVal = 0;

			lock(thisDataLock)
			{
				if( m_RawSegment.Count > 0 )
					iReturnVal = m_RawSegment[m_RawSegment.Count - 1];
			}

			return iReturnVal;
		}
		public override void Save(string strFilePath)
		{

		}

		/// <summary>
		/// Returns the same text as DataTypesList.
		/// </summary>
		public override string GetDataTypes()
		{
			return strDataTypes;
		}
		public override VersaStatCommonDefinitions.ACCalType GetCalType()
		{
			return m_eCalType;
		}
		/// <summary>
		/// Changes the calibration family used by later GetData calls; PrepareForExperimentStart
		/// overrides it.
		/// </summary>
		public override void SetCalType(VersaStatCommonDefinitions.ACCalType eCalType)
		{
			m_eCalType = eCalType;
		}
		/// <summary>
		/// Chooses the AC calibration for a run. If the instrument supplied PStat or GStat E1 data,
		/// TechniqueType2 is forced, eCalType is ignored, and all four Device sets are copied into
		/// the File sets. An E2 set there is null unless it was configured or given the E1
		/// fallback. Otherwise eCalType is used and the File sets are cleared, so GetData relies on
		/// the per-model calibrators that eCalType selects.
		/// </summary>
		public void PrepareForExperimentStart( VersaStatCommonDefinitions.ACCalType eCalType )
		{
			//
			// Use the device cal data if available.
			//
			if( DevicePStatACCalibrationE1 != null || DeviceGStatACCalibrationE1 != null )
			{
				m_eCalType = VersaStatCommonDefinitions.ACCalType.TechniqueType2;
				FilePStatACCalibrationE1 = DevicePStatACCalibrationE1;
				FilePStatACCalibrationE2 = DevicePStatACCalibrationE2;
				FileGStatACCalibrationE1 = DeviceGStatACCalibrationE1;
				FileGStatACCalibrationE2 = DeviceGStatACCalibrationE2;
				return;
			}

			//
			// Use the default computed cal data if available.
			//
			m_eCalType = eCalType;
			FilePStatACCalibrationE1 = null;
			FilePStatACCalibrationE2 = null;
			FileGStatACCalibrationE1 = null;
			FileGStatACCalibrationE2 = null;
		}

		/// <summary>
		/// True when every AC field of the raw point is 0, which is how DC records are stored; an
		/// AC record whose fields are all 0 also counts.
		/// </summary>
		private bool IsDCDataPoint( int iIndex )
		{
			if( 
				(this.m_RawFreq[iIndex] == 0) &&
				(this.m_RawEReal[iIndex] == 0) &&
				(this.m_RawEImag[iIndex] == 0) && 
				(this.m_RawIReal[iIndex] == 0) && 
				(this.m_RawIImag[iIndex] == 0) &&
				(this.m_RawZReal[iIndex] == 0) && 
				(this.m_RawZImag[iIndex] == 0) && 
				(this.m_RawE2Real[iIndex] == 0) && 
				(this.m_RawE2Imag[iIndex] == 0) && 
				(this.m_RawZ2Real[iIndex] == 0) && 
				(this.m_RawZ2Imag[iIndex] == 0) && 
				(this.m_RawACAmplitude[iIndex] == 0)
				)
				return true;

			return false;
		}

		/// <summary>
		/// Deletes selected visible points from every per-point collection. Visible indices are
		/// visited from last to first, and the map is rebuilt only at the end. Removing raw index k
		/// shifts only raw indices above k, which belong to visible indices already visited, so the
		/// remaining map entries stay valid. Charge, cycle numbers and per-cycle data are not
		/// recomputed.
		/// </summary>
		public override void ClearSelected()
		{
			lock(thisDataLock)
			{
				for( int x = NumPointsReady - 1;x >= 0;x-- )
				{
					if( IsDataPointSelected( x ) )
					{
						int iActualIndex = GetAdjustedIndex( x );

						this.m_RawSegment.RemoveAt(iActualIndex);
						this.m_RawPoint.RemoveAt(iActualIndex);
						this.m_RawEData.RemoveAt(iActualIndex);
						this.m_RawIData.RemoveAt(iActualIndex);
						this.m_RawAuxData.RemoveAt(iActualIndex);
						this.m_RawETData.RemoveAt(iActualIndex);
						this.m_RawIRange.RemoveAt(iActualIndex);
						this.m_RawEControlData.RemoveAt(iActualIndex);
						this.m_RawStatus.RemoveAt(iActualIndex);
						this.m_RawCharge.RemoveAt(iActualIndex);
						this.m_RawFreq.RemoveAt(iActualIndex);
						this.m_RawEReal.RemoveAt(iActualIndex);
						this.m_RawEImag.RemoveAt(iActualIndex);
						this.m_RawIReal.RemoveAt(iActualIndex);
						this.m_RawIImag.RemoveAt(iActualIndex);
						this.m_RawZReal.RemoveAt(iActualIndex);
						this.m_RawZImag.RemoveAt(iActualIndex);
						this.m_RawStatus2.RemoveAt(iActualIndex);
						this.m_RawE2Data.RemoveAt(iActualIndex);
						this.m_RawE2Real.RemoveAt(iActualIndex);
						this.m_RawE2Imag.RemoveAt(iActualIndex);
						this.m_RawZ2Real.RemoveAt(iActualIndex);
						this.m_RawZ2Imag.RemoveAt(iActualIndex);
						this.m_RawActionId.RemoveAt(iActualIndex);
						this.m_RawCycleNumber.RemoveAt(iActualIndex);
						this.m_RawACAmplitude.RemoveAt(iActualIndex);
						this.m_RawEAuxReal.RemoveAt(iActualIndex);
						this.m_RawEAuxImag.RemoveAt(iActualIndex);
						this.m_RawZAuxReal.RemoveAt(iActualIndex);
						this.m_RawZAuxImag.RemoveAt(iActualIndex);
					}
				}
				CalculateTotalPoints2();
			}
		}
		/// <summary>
		/// Translates a visible index into a raw index. An index outside the map throws from the
		/// collection.
		/// </summary>
		public int GetAdjustedIndex(int iIndex)
		{
			int iReturnVal;

			lock(m_IndexAdjLock)
			{
				iReturnVal = m_IndexAdjustment[iIndex];
			}

			return iReturnVal;
		}
		/// <summary>
		/// Deletes visible points whose main or E2 status has ciFrontEndOverload, walking backward
		/// for the same reason as ClearSelected, then recounts.
		/// </summary>
		public override void ClearOverloaded()
		{
			lock(thisDataLock)
			{
				for( int x = NumPointsReady - 1; x >= 0; x-- )
				{
					int iActualIndex = GetAdjustedIndex( x );

					if(
						((Convert.ToInt32( this.m_RawStatus[iActualIndex] ) & ciFrontEndOverload) != 0) ||
						((Convert.ToInt32( this.m_RawStatus2[iActualIndex] ) & ciFrontEndOverload) != 0) 
					)
					{
						this.m_RawSegment.RemoveAt(iActualIndex);
						this.m_RawPoint.RemoveAt(iActualIndex);
						this.m_RawEData.RemoveAt(iActualIndex);
						this.m_RawIData.RemoveAt(iActualIndex);
						this.m_RawAuxData.RemoveAt(iActualIndex);
						this.m_RawETData.RemoveAt(iActualIndex);
						this.m_RawIRange.RemoveAt(iActualIndex);
						this.m_RawEControlData.RemoveAt(iActualIndex);
						this.m_RawStatus.RemoveAt(iActualIndex);
						this.m_RawCharge.RemoveAt(iActualIndex);
						this.m_RawFreq.RemoveAt(iActualIndex);
						this.m_RawEReal.RemoveAt(iActualIndex);
						this.m_RawEImag.RemoveAt(iActualIndex);
						this.m_RawIReal.RemoveAt(iActualIndex);
						this.m_RawIImag.RemoveAt(iActualIndex);
						this.m_RawZReal.RemoveAt(iActualIndex);
						this.m_RawZImag.RemoveAt(iActualIndex);
						this.m_RawStatus2.RemoveAt(iActualIndex);
						this.m_RawE2Data.RemoveAt(iActualIndex);
						this.m_RawE2Real.RemoveAt(iActualIndex);
						this.m_RawE2Imag.RemoveAt(iActualIndex);
						this.m_RawZ2Real.RemoveAt(iActualIndex);
						this.m_RawZ2Imag.RemoveAt(iActualIndex);
						this.m_RawActionId.RemoveAt(iActualIndex);
						this.m_RawCycleNumber.RemoveAt(iActualIndex);
						this.m_RawACAmplitude.RemoveAt(iActualIndex);
						this.m_RawEAuxReal.RemoveAt(iActualIndex);
						this.m_RawEAuxImag.RemoveAt(iActualIndex);
						this.m_RawZAuxReal.RemoveAt(iActualIndex);
						this.m_RawZAuxImag.RemoveAt(iActualIndex);
					}
				}
				CalculateTotalPoints2();
			}
		}
		/// <summary>
		/// Empties every point, aux and cycle collection and resets the integration, RMS and
		/// cycle-tracking state. It then forces a garbage collection and recounts, which normally
		/// leaves NumPointsReady at 0. Calibration objects, offsets and settings are kept.
		/// </summary>
		public override void Clear()
		{
			lock(thisDataLock)
			{
				this.m_RawSegment.Clear();
				this.m_RawPoint.Clear();
				this.m_RawEData.Clear();
				this.m_RawIData.Clear();
				this.m_RawAuxData.Clear();
				this.m_RawETData.Clear();
				this.m_RawIRange.Clear();
				this.m_RawCharge.Clear();
				this.m_RawEControlData.Clear();
				this.m_RawStatus.Clear();
				this.m_RawFreq.Clear();
				this.m_RawEReal.Clear();
				this.m_RawEImag.Clear();
				this.m_RawIReal.Clear();
				this.m_RawIImag.Clear();
				this.m_RawZReal.Clear();
				this.m_RawZImag.Clear();
				this.m_RawStatus2.Clear();
				this.m_RawE2Data.Clear();
				this.m_RawE2Real.Clear();
				this.m_RawE2Imag.Clear();
				this.m_RawZ2Real.Clear();
				this.m_RawZ2Imag.Clear();
				this.m_RawACAmplitude.Clear();
				this.m_RawEAuxReal.Clear();
				this.m_RawEAuxImag.Clear();
				this.m_RawZAuxReal.Clear();
				this.m_RawZAuxImag.Clear();
				
				this.m_rawAdvAux0Data.Clear();
				this.m_rawAdvAux1Data.Clear();
				this.m_rawAdvAux2Data.Clear();
				this.m_rawAdvAux3Data.Clear();
				this.m_rawAdvAuxTimeData.Clear();

				NumPointsReady = -1;
				this.m_dPreviousQ = 0.0;
				this.m_dPreviousT = 0.0;
				this.m_dPreviousI = 0.0;
				this.m_iLastSegmentForQ = -1;

				m_iINumPointsInSegment = 0;
				m_iIPointsInSegmentCount = 0;
				m_iENumPointsInSegment = 0;
				m_iEPointsInSegmentCount = 0;
				m_iE2NumPointsInSegment = 0;
				m_iE2PointsInSegmentCount = 0;

				this.m_RawActionId.Clear();
				this.m_RawChargePerCycle.Clear();
				this.m_RawCycleNumber.Clear();
				m_iCycleNumber = 0;
				m_iCycleBeginIndex = -1;
				m_CycleActions.Clear();

				RawDataMemCleanup();
				CalculateTotalPoints2();
			}
		}
		/// <summary>
		/// Resets only the RMS series state. Call it before a GetData pass that must relearn the
		/// segment length, because those branches carry state between calls.
		/// </summary>
		public override void ResetGeneratedData()
		{
			m_iINumPointsInSegment = 0;
			m_iIPointsInSegmentCount = 0;
			m_iENumPointsInSegment = 0;
			m_iEPointsInSegmentCount = 0;
			m_iE2NumPointsInSegment = 0;
			m_iE2PointsInSegmentCount = 0;
		}
		/// <summary>
		/// Returns iCount values of the named quantity for the visible points starting at
		/// iStartIdx. It then applies, in order: reciprocal (zeros kept), negation, absolute value
		/// with exact zeros raised to 0.00001, and the strMath expression. Only branches advance x,
		/// so every branch must end with x++. An exception, such as running past the last point, is
		/// logged, and the array is returned with the values filled so far, still post-processed.
		/// </summary>
		public override double[] GetData(string strType,int iStartIdx,int iCount,bool bNegate,bool bLog,string strMath,bool bInverse)
		{
			//
			// Accomodate different Coulombic Efficiency calculation than the rest...
			//
			if(strType == "Capacity Per Cycle")
			{
				// The per-cycle types take their count from m_RawChargePerCycle, or half of it for
				// efficiency pairs, instead of iCount, but still walk the point index from
				// iStartIdx.
				iCount = this.m_RawChargePerCycle.Count;
			}
			else if( strType == "Coulombic Efficiency Per Cycle" )
			{
				iCount = m_RawChargePerCycle.Count/2;
			}


			double[] dValues = new double[iCount];
			int iIndex = 0;
			int iAdjustedIndex = 0;
			int x = 0;

			try
			{
				lock(thisDataLock)
				{
					// Only the first index comes from the map; each later one is the previous
					// iAdjustedIndex plus one, corrected by the skip loops below.
					iAdjustedIndex = GetAdjustedIndex(iStartIdx);

					for(x = 0;x < iCount;)
					{
						//
						// We want to check if we don't want to show
						// hardware change points there is a chance
						// that we already "jumped ahead" many indices
						// by using the index adjust.
						//
						if(this.m_bShowHardwareChangeData)
						{
							// These loops repeat the map's exclusion tests, so walking raw indices
							// forward visits exactly the points the map lists.
							while( ( this.m_RawStatus[iAdjustedIndex] & ciExcluded ) != 0 ||
										 (this.m_RawStatus[iAdjustedIndex] & ciHidden) != 0 )
							{
								iAdjustedIndex++;
								iIndex = 0;
							}
						}
						else
						{
							while( (this.m_RawStatus[iAdjustedIndex] & ciHardwareChange) != 0 ||
								((this.m_RawStatus[iAdjustedIndex] & ciExcluded) != 0) ||
								(this.m_RawStatus[iAdjustedIndex] & ciHidden) != 0 )
							{
								iAdjustedIndex++;
								iIndex = 0;
							}
						}

						if(strType == "Coulombic Efficiency")
						{
							// No per-point efficiency is computed; every point gets NaN.
							dValues[x] = Double.NaN;
							x++;
						}
						else if(strType == "Coulombic Efficiency Per Cycle")
						{
							// Cycle x pairs entries 2x and 2x+1, returning |z/y| when z < y and
							// |y/z| otherwise; y = 0.010 C and z = 0.008 C give 0.8.
							double y = Convert.ToDouble( m_RawChargePerCycle[2 * x] );
							iAdjustedIndex++;
							double z = Convert.ToDouble( m_RawChargePerCycle[2 * x + 1] );

							if( z < y )
								dValues[x] = Math.Abs(z/y);
							else
								dValues[x] = Math.Abs(y/z);
							x++;
						}
						else if(strType == "Cycle Number")
						{
							// Reads 0 until the point's cycle has been closed.
							dValues[x] = Convert.ToDouble( m_RawCycleNumber[iAdjustedIndex] );
							x++;
						}
						else if( strType == "|Capacity| (mAh)")
						{
							if( this.m_dWorkingElectrodeArea != 0 )
							{
								// Charge per area in mAh: C / area / 3600 × 1000, made absolute;
								// 36 C at area 1 gives 10 mAh.
								dValues[x] = this.m_RawCharge[iAdjustedIndex]/this.m_dWorkingElectrodeArea;
								dValues[x] = dValues[x]/3600.0;
								dValues[x] = dValues[x]*1000.0;
								dValues[x] = Math.Abs(dValues[x]);
							}
							else
							{
								dValues[x] = 0;
							}
							x++;
						}
						else if( strType == "Capacity Per Cycle" )
						{
							if( this.m_dWorkingElectrodeArea != 0 )
							{
								// Same conversion applied to the per-cycle charge list, which is
								// indexed by x rather than by point.
								dValues[x] = Convert.ToDouble( m_RawChargePerCycle[x] )/this.m_dWorkingElectrodeArea;
								dValues[x] = dValues[x]/3600.0;
								dValues[x] = dValues[x]*1000.0;
								dValues[x] = Math.Abs(dValues[x]);
							}
							else
							{
								dValues[x] = 0;
							}
							x++;
						}
						else if( strType == "Elapsed Time (s)" )
						{
							dValues[x] = m_RawETData[iAdjustedIndex];
							x++;
						}
						else if(strType == "Current (A)")
						{
							if( this.m_dWorkingElectrodeArea != 0 )
							{
								// Current per area, with the sign flipped when
								// m_bPositiveCurrentPolarity is false. The same polarity rule
								// applies to the other signed current and charge quantities below.
								if(!this.m_bPositiveCurrentPolarity)
								{
									dValues[x] = Convert.ToDouble(m_RawIData[iAdjustedIndex])/this.m_dWorkingElectrodeArea * -1.0;
								}
								else
								{
									dValues[x] = Convert.ToDouble(m_RawIData[iAdjustedIndex])/this.m_dWorkingElectrodeArea;
								}
							}
							else
							{
								dValues[x] = 0;
							}
							x++;
						}
						else if(strType == "|Current| (A)")
						{
							if( this.m_dWorkingElectrodeArea != 0 )
							{
								dValues[x] = Convert.ToDouble(m_RawIData[iAdjustedIndex])/this.m_dWorkingElectrodeArea;
								dValues[x] = Math.Abs(dValues[x]);
							}
							else
							{
								dValues[x] = 0;
							}
							x++;
						}
						else if(strType == "Potential (V)")
						{
							dValues[x] = Convert.ToDouble(m_RawEData[iAdjustedIndex]);
							x++;
						}
						else if(strType == "Resistance (ohms)")
						{
							if( this.m_dWorkingElectrodeArea != 0 )
							{
								// |E / (I/area)|; zero current gives infinity.
								dValues[x] = Convert.ToDouble(this.m_RawEData[iAdjustedIndex])/((Convert.ToDouble(this.m_RawIData[iAdjustedIndex])/this.m_dWorkingElectrodeArea));
								dValues[x] = Math.Abs(dValues[x]);
							}
							else
							{
								dValues[x] = 0;
							}
							x++;
						}
						else if(strType == "Power (W)")
						{
							if( this.m_dWorkingElectrodeArea != 0 )
							{
								// |E × I/area|, using the point's own values.
								dValues[x] = Convert.ToDouble(this.m_RawEData[iAdjustedIndex])*((Convert.ToDouble(this.m_RawIData[iAdjustedIndex])/this.m_dWorkingElectrodeArea));
								dValues[x] = Math.Abs(dValues[x]);
							}
							else
							{
								dValues[x] = 0;
							}
							x++;
						}
						else if(strType == "Energy (Wh)")
						{
							if( this.m_dWorkingElectrodeArea != 0 )
							{
								// |E × I/area × t/3600|, where t is the elapsed time since the
								// start rather than an integral; 2 V and 0.5 A at 7200 s give 2
								// Wh.
								dValues[x] = Convert.ToDouble(this.m_RawEData[iAdjustedIndex])*((Convert.ToDouble(this.m_RawIData[iAdjustedIndex])/this.m_dWorkingElectrodeArea));
								dValues[x] = dValues[x]*(m_RawETData[iAdjustedIndex]/3600);
								dValues[x] = Math.Abs(dValues[x]);
							}
							else
							{
								dValues[x] = 0;
							}
							x++;
						}
						else if(strType == "I Range (A)")
						{
							// Full-scale amps of the stored range code, via ConvertIRange.
							dValues[x] = ConvertIRange(Convert.ToDouble(m_RawIRange[iAdjustedIndex]));
							x++;
						}
						else if(strType == "E Gain")
						{
							// Gain codes from status bits 0x30 (E) and 0xc0 (I), shown as the
							// multipliers 1, 5, 10 or 50.
							dValues[x] = MakeGainEasier((Convert.ToInt32(m_RawStatus[iAdjustedIndex])& 0x30) >> 4);
							x++;
						}
						else if(strType == "I Gain")
						{
							dValues[x] = MakeGainEasier((Convert.ToInt32(m_RawStatus[iAdjustedIndex])& 0xc0) >> 6);
							x++;
						}
						else if(strType == "Applied Potential (V)")
						{
							// The applied-E value from DC records; AC points from the byte path
							// hold 0.
							dValues[x] = Convert.ToDouble(m_RawEControlData[iAdjustedIndex]);
							x++;
						}
						else if(strType == "Charge (C)")
						{
							if(!this.m_bPositiveCurrentPolarity)
							{
								// Charge as integrated at ingest, restarted at each segment unless
								// status bit 0x100000 chained it.
								dValues[x] = m_RawCharge[iAdjustedIndex] * -1.0;
							}
							else
							{
								dValues[x] = m_RawCharge[iAdjustedIndex];
							}
							x++;
						}
						else if(strType == "Capacity (Ah)")
						{
							if(!this.m_bPositiveCurrentPolarity)
							{
								dValues[x] = m_RawCharge[iAdjustedIndex] * -1.0;
							}
							else
							{
								dValues[x] = m_RawCharge[iAdjustedIndex];
							}
							// Signed capacity in Ah is charge / 3600, not divided by area.
							dValues[x] = dValues[x] / 3600;
							x++;
						}
						else if(strType == "|Capacity| (Ah)")
						{
							if( this.m_dWorkingElectrodeArea != 0 )
							{
								dValues[x] = this.m_RawCharge[iAdjustedIndex]/this.m_dWorkingElectrodeArea;
								dValues[x] = dValues[x]/3600;
								dValues[x] = Math.Abs(dValues[x]);
							}
							else
							{
								dValues[x] = 0;
							}
							x++;
						}
						else if(strType == "Segment")
						{
							dValues[x] = Convert.ToDouble(m_RawSegment[iAdjustedIndex]);
							x++;
						}
						else if(strType == "Point")
						{
							dValues[x] = Convert.ToDouble(m_RawPoint[iAdjustedIndex]);
							x++;
						}
						else if(strType == "Status")
						{
							// The raw status word as a number; this type is not in strDataTypes.
							dValues[x] = Convert.ToDouble(m_RawStatus[iAdjustedIndex]);
							x++;
						}
						else if(strType == "Sync ADC Input (V)")
						{
							// The aux value converted at ingest.
							dValues[x] = Convert.ToDouble(m_RawAuxData[iAdjustedIndex]);
							x++;
						}
						else if(strType == "Forward I (A)")
						{
							// Forward and reverse currents alternate by raw index: even indices
							// are forward and odd ones reverse, and the other series gets NaN at
							// each index.
							if(iAdjustedIndex%2 == 0)
								{
								if(this.m_dWorkingElectrodeArea != 0)
								{
									if(!this.m_bPositiveCurrentPolarity)
									{
										dValues[x] = Convert.ToDouble(m_RawIData[iAdjustedIndex])/this.m_dWorkingElectrodeArea * -1.0;
									}
									else
									{
										dValues[x] = Convert.ToDouble(m_RawIData[iAdjustedIndex])/this.m_dWorkingElectrodeArea;
									}
								}
								else
								{
									dValues[x] = 0;
								}
							}
							else
							{
								dValues[x] = Double.NaN;
							}
							x++;
						}
						else if(strType == "Reverse I (A)")
						{
							if(iAdjustedIndex%2 == 0)
								{
								dValues[x] = Double.NaN;
								}
							else
							{
								if(this.m_dWorkingElectrodeArea != 0)
								{
									if(!this.m_bPositiveCurrentPolarity)
									{
										dValues[x] = Convert.ToDouble(m_RawIData[iAdjustedIndex])/this.m_dWorkingElectrodeArea * -1.0;
									}
									else
									{
										dValues[x] = Convert.ToDouble(m_RawIData[iAdjustedIndex])/this.m_dWorkingElectrodeArea;
									}
								}
								else
								{
									dValues[x] = 0;
								}
							}
							x++;
						}
						else if(strType == "Delta I (F-R) (A)")
						{
							// At an even index the forward current is cached and NaN is emitted.
							// At an odd index the result is the cached forward current minus this
							// reverse current, so forward 5 µA and reverse 2 µA give 3 µA.
							if(iAdjustedIndex%2 == 0)
							{
								if(!this.m_bPositiveCurrentPolarity)
								{
									 m_dLastDeltaIFR = Convert.ToDouble(m_RawIData[iAdjustedIndex])/this.m_dWorkingElectrodeArea * -1.0;
								}
								else
								{
									m_dLastDeltaIFR = Convert.ToDouble(m_RawIData[iAdjustedIndex])/this.m_dWorkingElectrodeArea;
								}
								dValues[x] = Double.NaN;
							}
							else
							{
								if(this.m_dWorkingElectrodeArea != 0)
								{
									if(!this.m_bPositiveCurrentPolarity)
									{
										dValues[x] = m_dLastDeltaIFR - (Convert.ToDouble(m_RawIData[iAdjustedIndex])/this.m_dWorkingElectrodeArea) * -1.0;
									}
									else
									{
										dValues[x] = m_dLastDeltaIFR - Convert.ToDouble(m_RawIData[iAdjustedIndex])/this.m_dWorkingElectrodeArea;
									}
								}
								else
								{
									dValues[x] = 0;
								}
							}
							x++;
						}
						else if(strType == "Delta I (R-F) (A)")
						{
							// At an even index k > 0 the result is the current at k−1 minus the
							// current at k, so 2 µA then 5 µA give −3 µA. Index 0 returns its own
							// current, and odd indices give NaN.
							if(iAdjustedIndex%2 == 0)
							{
								if(iAdjustedIndex == 0)
								{
									if(!this.m_bPositiveCurrentPolarity)
									{
										dValues[x] = -1.0 * Convert.ToDouble(m_RawIData[iAdjustedIndex])/this.m_dWorkingElectrodeArea;
									}
									else
									{
										dValues[x] = Convert.ToDouble(m_RawIData[iAdjustedIndex])/this.m_dWorkingElectrodeArea;
									}
								}
								else if(this.m_dWorkingElectrodeArea != 0)
								{
									if(!this.m_bPositiveCurrentPolarity)
									{
										dValues[x] = -1.0 * Convert.ToDouble(m_RawIData[iAdjustedIndex - 1])/this.m_dWorkingElectrodeArea;
										dValues[x] -= (-1.0 *(Convert.ToDouble(m_RawIData[iAdjustedIndex])/this.m_dWorkingElectrodeArea));
									}
									else
									{
										dValues[x] = Convert.ToDouble(m_RawIData[iAdjustedIndex - 1])/this.m_dWorkingElectrodeArea;
										dValues[x] -= Convert.ToDouble(m_RawIData[iAdjustedIndex])/this.m_dWorkingElectrodeArea;
									}
								}
							}
							else
							{
								dValues[x] = Double.NaN;
							}
							x++;
						}
						else if(strType == "Frequency (Hz)")
						{
							dValues[x] = Convert.ToDouble(m_RawFreq[iAdjustedIndex]);
							x++;
						}
						else if(strType == "SQRT of Frequency (Hz)")
						{
							dValues[x] = Math.Sqrt(Convert.ToDouble(m_RawFreq[iAdjustedIndex]));
							x++;
						}
						else if(strType == "1/SQRT of Frequency (Hz)")
						{
							// DC points have frequency 0, which gives infinity here.
							dValues[x] = 1/Math.Sqrt(Convert.ToDouble(m_RawFreq[iAdjustedIndex]));
							x++;
						}
						else if(strType == "|Z| (ohms)")
						{
							// GStat-mode points are corrected only by FileGStatACCalibrationE1
							// under TechniqueType2. PStat-mode points go through the calibrator
							// for m_eCalType; on LCI data several paths correct first with the
							// range capped at 2 mA, then, if m_bEnableCalibrationLCI is set, apply
							// CalibrateLCI with the real range. Calibrators receive the magnitude
							// with phase 0, and the result is made non-negative.
							dValues[x] = Math.Sqrt(
								Math.Pow(Convert.ToDouble(m_RawZReal[iAdjustedIndex]),2.0)  +
								Math.Pow(Convert.ToDouble(m_RawZImag[iAdjustedIndex]),2.0)
							);

							if( m_bEnableCalibration && ((m_RawStatus[iAdjustedIndex] & ciPStatGStatMode) != 0) )
							{
								// GStat-mode correction exists only as a TechniqueType2 set; any
								// other cal type leaves the value raw.
								if( m_eCalType == VersaStatCommonDefinitions.ACCalType.TechniqueType2 && FileGStatACCalibrationE1 != null)
								{
									FileGStatACCalibrationE1.SetParameters( 
										dValues[x], 0, 
										Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
										Convert.ToInt32( m_RawIRange[iAdjustedIndex] ),
										m_RawStatus[iAdjustedIndex],
										Convert.ToDouble( m_RawACAmplitude[iAdjustedIndex] ) );

									dValues[x] = Math.Abs(FileGStatACCalibrationE1.Magnitude);
								}
							}
							else if( m_bEnableCalibration && ((m_RawStatus[iAdjustedIndex] & ciPStatGStatMode) == 0) )
							{
								if( m_eCalType == VersaStatCommonDefinitions.ACCalType.TechniqueType2)
								{
									if( FilePStatACCalibrationE1 != null)
									{
										if( IsLCIPresent == false )
										{
											FilePStatACCalibrationE1.SetParameters( 
												dValues[x], 0, 
												Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
												Convert.ToInt32( m_RawIRange[iAdjustedIndex] ),
												m_RawStatus[iAdjustedIndex],
												Convert.ToDouble( m_RawACAmplitude[iAdjustedIndex] ) );
												dValues[x] = Math.Abs(FilePStatACCalibrationE1.Magnitude);
										}
										else
										{
											// Range codes above ciCurrentRange_2mA (5) are
											// corrected as code 5, so code 9 becomes 5;
											// CalibrateLCI then receives the original code 9.
											int iRange = Convert.ToInt32( m_RawIRange[iAdjustedIndex] );
											if( iRange > ciCurrentRange_2mA )
												iRange = ciCurrentRange_2mA;
											//
											// Correct for main Versa cal errors up to 2mA.
											//
											FilePStatACCalibrationE1.SetParameters( 
												dValues[x], 0, 
												Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
												iRange,
												m_RawStatus[iAdjustedIndex],
												Convert.ToDouble( m_RawACAmplitude[iAdjustedIndex] ) );
											
											if( this.m_bEnableCalibrationLCI )
											{
												CalibrateLCI clci;
												//
												// Correct LCI errors.
												//
												clci = new CalibrateLCI(
													FilePStatACCalibrationE1.Magnitude, 0,
													Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
													Convert.ToInt32( m_RawIRange[iAdjustedIndex] ),
													m_RawStatus[iAdjustedIndex]);
												dValues[x] = Math.Abs(clci.Magnitude);
											}
											else
												dValues[x] = Math.Abs(FilePStatACCalibrationE1.Magnitude);
										}
									}
								}
								else if( m_eCalType == VersaStatCommonDefinitions.ACCalType.PMC1000Base)
								{
									// The per-model calibrators are built fresh for each value
									// from magnitude, phase, frequency, range code and status.
									if( IsLCIPresent == false )
									{
										CalibratePMC1000 cpmc1000 = new CalibratePMC1000(
											dValues[x], 0, 
											Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
											Convert.ToInt32( m_RawIRange[iAdjustedIndex] ),
											m_RawStatus[iAdjustedIndex]);
										dValues[x] = Math.Abs(cpmc1000.Magnitude);
									}
									else
									{
										int iRange = Convert.ToInt32( m_RawIRange[iAdjustedIndex] );
										if( iRange > ciCurrentRange_2mA )
											iRange = ciCurrentRange_2mA;
									
										CalibratePMC1000 cpmc1000 = new CalibratePMC1000(
											dValues[x], 0, 
											Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
											iRange,
											m_RawStatus[iAdjustedIndex]);
											
										if( this.m_bEnableCalibrationLCI )
										{
											CalibrateLCI clci;
											clci = new CalibrateLCI(
												cpmc1000.Magnitude, 0,
												Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
												Convert.ToInt32( m_RawIRange[iAdjustedIndex] ),
												m_RawStatus[iAdjustedIndex]);
											dValues[x] = Math.Abs(clci.Magnitude);
										}
										else
											dValues[x] = Math.Abs(cpmc1000.Magnitude);
									}
								}
								else if( m_eCalType == VersaStatCommonDefinitions.ACCalType.PARSTAT4000Base)
								{
									if( IsLCIPresent == false )
									{
										Calibrate4000HF c4HF = new Calibrate4000HF(
											dValues[x], 0, 
											Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
											Convert.ToInt32( m_RawIRange[iAdjustedIndex] ),
											m_RawStatus[iAdjustedIndex]);
										dValues[x] = Math.Abs(c4HF.Magnitude);
									}
									else
									{
										int iRange = Convert.ToInt32( m_RawIRange[iAdjustedIndex] );
										if( iRange > ciCurrentRange_2mA )
											iRange = ciCurrentRange_2mA;
									
										Calibrate4000HF c4HF = new Calibrate4000HF(
											dValues[x], 0, 
											Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
											iRange,
											m_RawStatus[iAdjustedIndex]);
											
										if( this.m_bEnableCalibrationLCI )
										{
											CalibrateLCI clci;
											clci = new CalibrateLCI(
												c4HF.Magnitude, 0,
												Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
												Convert.ToInt32( m_RawIRange[iAdjustedIndex] ),
												m_RawStatus[iAdjustedIndex]);
											dValues[x] = Math.Abs(clci.Magnitude);
										}
										else
											dValues[x] = Math.Abs(c4HF.Magnitude);
									}
								}
								else
								{
									// The remaining cal types take range values in amps from
									// ConvertIRange. A type that none of them names, such as
									// Invalid, leaves the raw magnitude.
									if( IsLCIPresent == true )
									{
										// With the LCI bit, V3V4Rev4Base2A uses its dedicated LCI
										// calibrator in one step, V3V4Rev4Base the plain one, and
										// PreV3V4 the two-stage path.
										if( m_eCalType == VersaStatCommonDefinitions.ACCalType.V3V4Rev4Base2A)
										{			
											CalibrateV3V42ALCI v42Alci = new CalibrateV3V42ALCI(
												dValues[x], 0, 
												Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
												this.ConvertIRange(Convert.ToDouble( m_RawIRange[iAdjustedIndex] )),
												m_RawStatus[iAdjustedIndex]);
											dValues[x] = Math.Abs(v42Alci.Magnitude);		
										}
										else if( m_eCalType == VersaStatCommonDefinitions.ACCalType.V3V4Rev4Base)
										{
											CalibrateV3V4R3 v4 = new CalibrateV3V4R3(
												dValues[x], 0, 
												Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
												this.ConvertIRange(Convert.ToDouble( m_RawIRange[iAdjustedIndex] )),
												m_RawStatus[iAdjustedIndex]);
											dValues[x] = Math.Abs(v4.Magnitude);
										}
										else if( m_eCalType == VersaStatCommonDefinitions.ACCalType.PreV3V4)
										{
											// Ranges below 2 mA are raised to cdCurrentRange_2mA
											// for this stage; code 8 (2 µA) becomes 0.002 A.
											double dRange = ConvertIRange( Convert.ToInt32( m_RawIRange[iAdjustedIndex] ) );
											//
											// For any pre-v3 hardware (or undefined) - correct versa errors only (for 2mA or less current ranges).
											//
											if( dRange < cdCurrentRange_2mA )
												dRange = cdCurrentRange_2mA;
											
											CalibrateV3V4 cv3 = new CalibrateV3V4(
												dValues[x], 0, 
												Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
												dRange,
												m_RawStatus[iAdjustedIndex]);
												
											if( this.m_bEnableCalibrationLCI )
											{
												CalibrateLCI clci;
												//
												// Correct LCI errors.
												//
												clci = new CalibrateLCI(
													cv3.Magnitude, 0,
													Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
													Convert.ToInt32( m_RawIRange[iAdjustedIndex] ),
													m_RawStatus[iAdjustedIndex]);
												dValues[x] = Math.Abs(clci.Magnitude);
											}
											else
												dValues[x] = Math.Abs(cv3.Magnitude);
										}
									}
									else
									{
										if( m_eCalType == VersaStatCommonDefinitions.ACCalType.V3V4Rev4Base2A)
										{
											CalibrateV3V42A v42 = new CalibrateV3V42A(
												dValues[x], 0, 
												Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
												this.ConvertIRange(Convert.ToDouble( m_RawIRange[iAdjustedIndex] )),
												m_RawStatus[iAdjustedIndex]);
											dValues[x] = Math.Abs(v42.Magnitude);
										}
										else if( m_eCalType == VersaStatCommonDefinitions.ACCalType.V3V4Rev4Base)
										{
											CalibrateV3V4R3 v4 = new CalibrateV3V4R3(
												dValues[x], 0, 
												Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
												this.ConvertIRange(Convert.ToDouble( m_RawIRange[iAdjustedIndex] )),
												m_RawStatus[iAdjustedIndex]);
											dValues[x] = Math.Abs(v4.Magnitude);
										}
										else if( m_eCalType == VersaStatCommonDefinitions.ACCalType.PreV3V4)
										{
											CalibrateV3V4 cv3 = new CalibrateV3V4(
												dValues[x], 0, 
												Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
												this.ConvertIRange(Convert.ToDouble( m_RawIRange[iAdjustedIndex] )),
												m_RawStatus[iAdjustedIndex]);
											dValues[x] = Math.Abs(cv3.Magnitude);
										}
									}
								}
							}
							x++;
						}
						else if(strType == "Zre (ohms)")
						{
							if( m_bEnableCalibration )
							{
								dValues[x] = GetZRealWithCalibrationCorrection( iAdjustedIndex );
							}
							else
							{
							
								dValues[x] = Convert.ToDouble(m_RawZReal[iAdjustedIndex]);
							}
							x++;
						}
						else if(strType == "Zim (ohms)")
						{
							if( m_bEnableCalibration )
							{
								dValues[x] = GetZImagWithCalibrationCorrection(iAdjustedIndex);
							}
							else
							{
							
								dValues[x] = Convert.ToDouble(m_RawZImag[iAdjustedIndex]);
							}
							x++;
						}
						else if(strType == "Phase of Z (deg)")
						{
							// Phase in degrees from atan2(Zim, Zre) × 360/2π; Zre 1 with Zim −1
							// gives −45°. Calibrators receive magnitude 0 and this phase, chosen
							// by the same branches as |Z|.
							dValues[x] = (Math.Atan2( Convert.ToDouble(m_RawZImag[iAdjustedIndex])
														, Convert.ToDouble(m_RawZReal[iAdjustedIndex])))*360/Math.PI/2;

							if( m_bEnableCalibration && ((m_RawStatus[iAdjustedIndex] & ciPStatGStatMode) != 0) )
							{
								if( m_eCalType == VersaStatCommonDefinitions.ACCalType.TechniqueType2 && FileGStatACCalibrationE1 != null )
								{
									FileGStatACCalibrationE1.SetParameters( 
										0, dValues[x], 
										Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
										Convert.ToInt32( m_RawIRange[iAdjustedIndex] ),
										m_RawStatus[iAdjustedIndex],
										Convert.ToDouble( m_RawACAmplitude[iAdjustedIndex] ) );

									dValues[x] = FileGStatACCalibrationE1.Phase;
								}
							}
							else if( m_bEnableCalibration && ((m_RawStatus[iAdjustedIndex] & ciPStatGStatMode) == 0) )
							{
								if( m_eCalType == VersaStatCommonDefinitions.ACCalType.TechniqueType2)
								{
									if( FilePStatACCalibrationE1 != null )
									{
										if( IsLCIPresent == false )
										{
											FilePStatACCalibrationE1.SetParameters( 
												0, dValues[x], 
												Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
												Convert.ToInt32( m_RawIRange[iAdjustedIndex] ),
												m_RawStatus[iAdjustedIndex],
												Convert.ToDouble( m_RawACAmplitude[iAdjustedIndex] ) );
											dValues[x] = FilePStatACCalibrationE1.Phase;
										}
										else
										{
											int iRange = Convert.ToInt32( m_RawIRange[iAdjustedIndex] );
											if( iRange > ciCurrentRange_2mA )
											iRange = ciCurrentRange_2mA;
											//
											// Correct for main Versa cal errors up to 2mA.
											//
											FilePStatACCalibrationE1.SetParameters( 
												0, dValues[x], 
												Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
												iRange,
												m_RawStatus[iAdjustedIndex],
												Convert.ToDouble( m_RawACAmplitude[iAdjustedIndex] ) );
											
											if( this.m_bEnableCalibrationLCI )
											{
												CalibrateLCI clci;
												//
												// Correct LCI errors.
												//
												clci = new CalibrateLCI(
													0, FilePStatACCalibrationE1.Phase,
													Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
													Convert.ToInt32( m_RawIRange[iAdjustedIndex] ),
													m_RawStatus[iAdjustedIndex]);
												dValues[x] = clci.Phase;
											}
											else
												dValues[x] = FilePStatACCalibrationE1.Phase;
										}
									}
								}
								else if( m_eCalType == VersaStatCommonDefinitions.ACCalType.PMC1000Base)
								{
									if( IsLCIPresent == false )
									{
										CalibratePMC1000 cpmc1000 = new CalibratePMC1000(
											0, dValues[x], 
											Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
											Convert.ToInt32( m_RawIRange[iAdjustedIndex] ),
											m_RawStatus[iAdjustedIndex]);
										dValues[x] = cpmc1000.Phase;
									}
									else
									{
										int iRange = Convert.ToInt32( m_RawIRange[iAdjustedIndex] );
										if( iRange > ciCurrentRange_2mA )
											iRange = ciCurrentRange_2mA;
									
										CalibratePMC1000 cpmc1000 = new CalibratePMC1000(
											0, dValues[x], 
											Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
											iRange,
											m_RawStatus[iAdjustedIndex]);
											
										if( this.m_bEnableCalibrationLCI )
										{
											CalibrateLCI clci;
											clci = new CalibrateLCI(
												0, cpmc1000.Phase,
												Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
												Convert.ToInt32( m_RawIRange[iAdjustedIndex] ),
												m_RawStatus[iAdjustedIndex]);
											dValues[x] = clci.Phase;
										}
										else
											dValues[x] = cpmc1000.Phase;
									}
								}
								else if( m_eCalType == VersaStatCommonDefinitions.ACCalType.PARSTAT4000Base)
								{
									if( IsLCIPresent == false )
									{
										Calibrate4000HF c4HF = new Calibrate4000HF(
											0, dValues[x], 
											Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
											Convert.ToInt32( m_RawIRange[iAdjustedIndex] ),
											m_RawStatus[iAdjustedIndex]);
										dValues[x] = c4HF.Phase;
									}
									else
									{
										int iRange = Convert.ToInt32( m_RawIRange[iAdjustedIndex] );
										if( iRange > ciCurrentRange_2mA )
											iRange = ciCurrentRange_2mA;
									
										Calibrate4000HF c4HF = new Calibrate4000HF(
											0, dValues[x], 
											Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
											iRange,
											m_RawStatus[iAdjustedIndex]);
											
										if( this.m_bEnableCalibrationLCI )
										{
											CalibrateLCI clci;
											clci = new CalibrateLCI(
												0, c4HF.Phase,
												Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
												Convert.ToInt32( m_RawIRange[iAdjustedIndex] ),
												m_RawStatus[iAdjustedIndex]);
											dValues[x] = clci.Phase;
										}
										else
											dValues[x] = c4HF.Phase;
									}
								}
								else
								{
									if( this.IsLCIPresent == true )
									{
										if( m_eCalType == VersaStatCommonDefinitions.ACCalType.V3V4Rev4Base2A)
										{
											CalibrateV3V42ALCI v42Alci = new CalibrateV3V42ALCI(
												0, dValues[x],
												Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
												this.ConvertIRange(Convert.ToDouble( m_RawIRange[iAdjustedIndex] )),
												m_RawStatus[iAdjustedIndex]);
											dValues[x] = v42Alci.Phase;
										}
										else if( m_eCalType == VersaStatCommonDefinitions.ACCalType.V3V4Rev4Base)
										{
											CalibrateV3V4R3 v4 = new CalibrateV3V4R3(
												0, dValues[x],
												Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
												this.ConvertIRange(Convert.ToDouble( m_RawIRange[iAdjustedIndex] )),
												m_RawStatus[iAdjustedIndex]);
											dValues[x] = v4.Phase;
										}
										else if( m_eCalType == VersaStatCommonDefinitions.ACCalType.PreV3V4)
										{
											double dRange = ConvertIRange( Convert.ToInt32( m_RawIRange[iAdjustedIndex] ) );
											//
											// For any pre-v3 hardware (or undefined) - correct versa errors only (for 2mA or less current ranges).
											//
											if( dRange < cdCurrentRange_2mA )
												dRange = cdCurrentRange_2mA;
											
											CalibrateV3V4 cv3 = new CalibrateV3V4(
												0, dValues[x], 
												Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
												dRange,
												m_RawStatus[iAdjustedIndex]);
												
											if( this.m_bEnableCalibrationLCI )
											{
												CalibrateLCI clci;
												//
												// Correct LCI errors.
												//
												clci = new CalibrateLCI(
													0, cv3.Phase,
													Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
													Convert.ToInt32( m_RawIRange[iAdjustedIndex] ),
													m_RawStatus[iAdjustedIndex]);
												dValues[x] = clci.Phase;
											}
											else
												dValues[x] = cv3.Phase;
										}
									}
									else
									{
										if( m_eCalType == VersaStatCommonDefinitions.ACCalType.V3V4Rev4Base2A)
										{
											CalibrateV3V42A v42 = new CalibrateV3V42A(
												0, dValues[x], 
												Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
												this.ConvertIRange(Convert.ToDouble( m_RawIRange[iAdjustedIndex] )),
												m_RawStatus[iAdjustedIndex]);
											dValues[x] = v42.Phase;
										}
										else if( m_eCalType == VersaStatCommonDefinitions.ACCalType.V3V4Rev4Base)
										{
											CalibrateV3V4R3 v4 = new CalibrateV3V4R3(
												0, dValues[x], 
												Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
												this.ConvertIRange(Convert.ToDouble( m_RawIRange[iAdjustedIndex] )),
												m_RawStatus[iAdjustedIndex]);
											dValues[x] = v4.Phase;
										}
										else if( m_eCalType == VersaStatCommonDefinitions.ACCalType.PreV3V4)
										{
											CalibrateV3V4 cv3 = new CalibrateV3V4(
												0, dValues[x], 
												Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
												this.ConvertIRange(Convert.ToDouble( m_RawIRange[iAdjustedIndex] )),
												m_RawStatus[iAdjustedIndex]);
											dValues[x] = cv3.Phase;
										}
									}
								}
							}
							x++;
						}
						else if(strType == "|ZAux| (ohms)")
						{
							// ZAux is nonzero only for mode-12 points. It is corrected only in
							// PStat mode and only by the V3V4 family of cal types; other types
							// leave it raw.
							dValues[x] = Math.Sqrt(
								Math.Pow(Convert.ToDouble(m_RawZAuxReal[iAdjustedIndex]),2.0)  +
								Math.Pow(Convert.ToDouble(m_RawZAuxImag[iAdjustedIndex]),2.0)
							);

							if( m_bEnableCalibration && ((m_RawStatus[iAdjustedIndex] & ciPStatGStatMode) == 0) )
							{
								if( this.IsLCIPresent == true )
								{
									if( m_eCalType == VersaStatCommonDefinitions.ACCalType.V3V4Rev4Base2A)
									{
										CalibrateV3V42ALCI v42Alci = new CalibrateV3V42ALCI(
											dValues[x], 0,
											Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
											this.ConvertIRange(Convert.ToDouble( m_RawIRange[iAdjustedIndex] )),
											m_RawStatus[iAdjustedIndex]);
										dValues[x] = Math.Abs(v42Alci.Magnitude);
									}
									else if( m_eCalType == VersaStatCommonDefinitions.ACCalType.V3V4Rev4Base)
									{
										CalibrateV3V4R3 v4 = new CalibrateV3V4R3(
											dValues[x], 0,
											Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
											this.ConvertIRange(Convert.ToDouble( m_RawIRange[iAdjustedIndex] )),
											m_RawStatus[iAdjustedIndex]);
										dValues[x] = Math.Abs(v4.Magnitude);
									}
									else if( m_eCalType == VersaStatCommonDefinitions.ACCalType.PreV3V4)
									{
										double dRange = ConvertIRange( Convert.ToInt32( m_RawIRange[iAdjustedIndex] ) );
										//
										// For any pre-v3 hardware (or undefined) - correct versa errors only (for 2mA or less current ranges).
										//
										if( dRange < cdCurrentRange_2mA )
											dRange = cdCurrentRange_2mA;
											
										CalibrateV3V4 cv3 = new CalibrateV3V4(
											dValues[x], 0, 
											Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
											dRange,
											m_RawStatus[iAdjustedIndex]);
												
										if( this.m_bEnableCalibrationLCI )
										{
											CalibrateLCI clci;
											//
											// Correct LCI errors.
											//
											clci = new CalibrateLCI(
												cv3.Magnitude, 0,
												Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
												Convert.ToInt32( m_RawIRange[iAdjustedIndex] ),
												m_RawStatus[iAdjustedIndex]);
											dValues[x] = Math.Abs(clci.Magnitude);
										}
										else
											dValues[x] = Math.Abs(cv3.Magnitude);
									}
								}
								else
								{
									if( m_eCalType == VersaStatCommonDefinitions.ACCalType.V3V4Rev4Base2A)
									{
										CalibrateV3V42A v42 = new CalibrateV3V42A(
											dValues[x], 0,
											Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
											this.ConvertIRange(Convert.ToDouble( m_RawIRange[iAdjustedIndex] )),
											m_RawStatus[iAdjustedIndex]);
										dValues[x] = Math.Abs(v42.Magnitude);
									}
									else if( m_eCalType == VersaStatCommonDefinitions.ACCalType.V3V4Rev4Base)
									{
										CalibrateV3V4R3 v4 = new CalibrateV3V4R3(
											dValues[x], 0,
											Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
											this.ConvertIRange(Convert.ToDouble( m_RawIRange[iAdjustedIndex] )),
											m_RawStatus[iAdjustedIndex]);
										dValues[x] = Math.Abs(v4.Magnitude);
									}
									else if( m_eCalType == VersaStatCommonDefinitions.ACCalType.PreV3V4)
									{
										CalibrateV3V4 cv3 = new CalibrateV3V4(
											dValues[x], 0,
											Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
											this.ConvertIRange(Convert.ToDouble( m_RawIRange[iAdjustedIndex] )),
											m_RawStatus[iAdjustedIndex]);
										dValues[x] = Math.Abs(cv3.Magnitude);
									}
								}
							}
							x++;
						}
						else if(strType == "ZreAux (ohms)")
						{
							// The corrected ZreAux passes magnitude and phase together and takes
							// the real part of the result; without correction the raw value is
							// returned.
							if( m_bEnableCalibration && ((m_RawStatus[iAdjustedIndex] & ciPStatGStatMode) == 0) )
							{
								double dMagTemp = Math.Sqrt(
									Math.Pow(Convert.ToDouble(m_RawZAuxReal[iAdjustedIndex]),2.0)  +
									Math.Pow(Convert.ToDouble(m_RawZAuxImag[iAdjustedIndex]),2.0)
								);

								double dPhaseTemp = (Math.Atan2( Convert.ToDouble(m_RawZAuxImag[iAdjustedIndex])
									, Convert.ToDouble(m_RawZAuxReal[iAdjustedIndex])))*360/Math.PI/2;

								if( this.IsLCIPresent == true )
								{
									if( m_eCalType == VersaStatCommonDefinitions.ACCalType.V3V4Rev4Base2A)
									{
										CalibrateV3V42ALCI v42Alci = new CalibrateV3V42ALCI(
											dMagTemp, dPhaseTemp,
											Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
											this.ConvertIRange(Convert.ToDouble( m_RawIRange[iAdjustedIndex] )),
											m_RawStatus[iAdjustedIndex]);
										dValues[x] = v42Alci.Real;
									}
									else if( m_eCalType == VersaStatCommonDefinitions.ACCalType.V3V4Rev4Base)
									{
										CalibrateV3V4R3 v4 = new CalibrateV3V4R3(
											dMagTemp, dPhaseTemp,
											Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
											this.ConvertIRange(Convert.ToDouble( m_RawIRange[iAdjustedIndex] )),
											m_RawStatus[iAdjustedIndex]);
										dValues[x] = v4.Real;
									}
									else if( m_eCalType == VersaStatCommonDefinitions.ACCalType.PreV3V4)
									{
										double dRange = ConvertIRange( Convert.ToInt32( m_RawIRange[iAdjustedIndex] ) );
										//
										// For any pre-v3 hardware (or undefined) - correct versa errors only (for 2mA or less current ranges).
										//
										if( dRange < cdCurrentRange_2mA )
											dRange = cdCurrentRange_2mA;
											
										CalibrateV3V4 cv3 = new CalibrateV3V4(
											dMagTemp, dPhaseTemp,
											Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
											dRange,
											m_RawStatus[iAdjustedIndex]);
												
										if( this.m_bEnableCalibrationLCI )
										{
											CalibrateLCI clci;
											//
											// Correct LCI errors.
											//
											clci = new CalibrateLCI(
												cv3.Magnitude, cv3.Phase,
												Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
												Convert.ToInt32( m_RawIRange[iAdjustedIndex] ),
												m_RawStatus[iAdjustedIndex]);
											dValues[x] = clci.Real;
										}
										else
											dValues[x] = cv3.Real;
									}
								}
								else
								{
									if( m_eCalType == VersaStatCommonDefinitions.ACCalType.V3V4Rev4Base2A)
									{
										CalibrateV3V42A v42 = new CalibrateV3V42A(
											dMagTemp, dPhaseTemp,
											Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
											this.ConvertIRange(Convert.ToDouble( m_RawIRange[iAdjustedIndex] )),
											m_RawStatus[iAdjustedIndex]);
										dValues[x] = v42.Real;
									}
									else if( m_eCalType == VersaStatCommonDefinitions.ACCalType.V3V4Rev4Base)
									{
										CalibrateV3V4R3 v4 = new CalibrateV3V4R3(
											dMagTemp, dPhaseTemp,
											Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
											this.ConvertIRange(Convert.ToDouble( m_RawIRange[iAdjustedIndex] )),
											m_RawStatus[iAdjustedIndex]);
										dValues[x] = v4.Real;
									}
									else if( m_eCalType == VersaStatCommonDefinitions.ACCalType.PreV3V4)
									{
										CalibrateV3V4 cv3 = new CalibrateV3V4(
											dMagTemp, dPhaseTemp,
											Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
											this.ConvertIRange(Convert.ToDouble( m_RawIRange[iAdjustedIndex] )),
											m_RawStatus[iAdjustedIndex]);
										dValues[x] = cv3.Real;
									}
								}
							}
							else
							{
								dValues[x] = Convert.ToDouble(m_RawZAuxReal[iAdjustedIndex]);
							}
							x++;
						}
						else if(strType == "ZimAux (ohms)")
						{
							// The raw value set here is kept whenever no branch below replaces it.
							dValues[x] = Convert.ToDouble(m_RawZAuxImag[iAdjustedIndex]);
							
							if( m_bEnableCalibration && ((m_RawStatus[iAdjustedIndex] & ciPStatGStatMode) == 0) )
							{
								double dMagTemp = Math.Sqrt(
									Math.Pow(Convert.ToDouble(m_RawZAuxReal[iAdjustedIndex]),2.0)  +
									Math.Pow(Convert.ToDouble(m_RawZAuxImag[iAdjustedIndex]),2.0)
								);

								double dPhaseTemp = (Math.Atan2( Convert.ToDouble(m_RawZAuxImag[iAdjustedIndex])
									, Convert.ToDouble(m_RawZAuxReal[iAdjustedIndex])))*360/Math.PI/2;

								if( this.IsLCIPresent == true )
								{
									if( m_eCalType == VersaStatCommonDefinitions.ACCalType.V3V4Rev4Base2A)
									{
										CalibrateV3V42ALCI v42Alci = new CalibrateV3V42ALCI(
											dMagTemp, dPhaseTemp,
											Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
											this.ConvertIRange(Convert.ToDouble( m_RawIRange[iAdjustedIndex] )),
											m_RawStatus[iAdjustedIndex]);
										dValues[x] = v42Alci.Imaginary;
									}
									else if( m_eCalType == VersaStatCommonDefinitions.ACCalType.V3V4Rev4Base)
									{
										CalibrateV3V4R3 v4 = new CalibrateV3V4R3(
											dMagTemp, dPhaseTemp,
											Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
											this.ConvertIRange(Convert.ToDouble( m_RawIRange[iAdjustedIndex] )),
											m_RawStatus[iAdjustedIndex]);
										dValues[x] = v4.Imaginary;
									}
									else if( m_eCalType == VersaStatCommonDefinitions.ACCalType.PreV3V4)
									{
										double dRange = ConvertIRange( Convert.ToInt32( m_RawIRange[iAdjustedIndex] ) );
										//
										// For any pre-v3 hardware (or undefined) - correct versa errors only (for 2mA or less current ranges).
										//
										if( dRange < cdCurrentRange_2mA )
											dRange = cdCurrentRange_2mA;
											
										CalibrateV3V4 cv3 = new CalibrateV3V4(
											dMagTemp, dPhaseTemp,
											Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
											dRange,
											m_RawStatus[iAdjustedIndex]);
												
										if( this.m_bEnableCalibrationLCI )
										{
											CalibrateLCI clci;
											//
											// Correct LCI errors.
											//
											clci = new CalibrateLCI(
												cv3.Magnitude, cv3.Phase,
												Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
												Convert.ToInt32( m_RawIRange[iAdjustedIndex] ),
												m_RawStatus[iAdjustedIndex]);
											dValues[x] = clci.Imaginary;
										}
										else
											dValues[x] = cv3.Imaginary;
									}
								}
								else
								{
									if( m_eCalType == VersaStatCommonDefinitions.ACCalType.V3V4Rev4Base2A)
									{
										CalibrateV3V42A v42 = new CalibrateV3V42A(
											dMagTemp, dPhaseTemp,
											Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
											this.ConvertIRange(Convert.ToDouble( m_RawIRange[iAdjustedIndex] )),
											m_RawStatus[iAdjustedIndex]);
										dValues[x] = v42.Imaginary;
									}
									else if( m_eCalType == VersaStatCommonDefinitions.ACCalType.V3V4Rev4Base)
									{
										CalibrateV3V4R3 v4 = new CalibrateV3V4R3(
											dMagTemp, dPhaseTemp,
											Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
											this.ConvertIRange(Convert.ToDouble( m_RawIRange[iAdjustedIndex] )),
											m_RawStatus[iAdjustedIndex]);
										dValues[x] = v4.Imaginary;
									}
									else if( m_eCalType == VersaStatCommonDefinitions.ACCalType.PreV3V4)
									{
										CalibrateV3V4 cv3 = new CalibrateV3V4(
											dMagTemp, dPhaseTemp,
											Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
											this.ConvertIRange(Convert.ToDouble( m_RawIRange[iAdjustedIndex] )),
											m_RawStatus[iAdjustedIndex]);
										dValues[x] = cv3.Imaginary;
									}
								}
							}
							else
							{
							
								dValues[x] = Convert.ToDouble(m_RawZAuxImag[iAdjustedIndex]);
							}
							x++;
						}
						else if(strType == "Phase of ZAux (deg)")
						{
							// Phase of ZAux, corrected like |ZAux| but passing magnitude 0.
							dValues[x] = (Math.Atan2( Convert.ToDouble(m_RawZAuxImag[iAdjustedIndex])
														, Convert.ToDouble(m_RawZAuxReal[iAdjustedIndex])))*360/Math.PI/2;

							if( m_bEnableCalibration && ((m_RawStatus[iAdjustedIndex] & ciPStatGStatMode) == 0) )
							{
								if( this.IsLCIPresent == true )
								{
									if( m_eCalType == VersaStatCommonDefinitions.ACCalType.V3V4Rev4Base2A)
									{
										CalibrateV3V42ALCI v42Alci = new CalibrateV3V42ALCI(
											0, dValues[x],
											Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
											this.ConvertIRange(Convert.ToDouble( m_RawIRange[iAdjustedIndex] )),
											m_RawStatus[iAdjustedIndex]);
										dValues[x] = v42Alci.Phase;
									}
									else if( m_eCalType == VersaStatCommonDefinitions.ACCalType.V3V4Rev4Base)
									{
										CalibrateV3V4R3 v4 = new CalibrateV3V4R3(
											0, dValues[x],
											Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
											this.ConvertIRange(Convert.ToDouble( m_RawIRange[iAdjustedIndex] )),
											m_RawStatus[iAdjustedIndex]);
										dValues[x] = v4.Phase;
									}
									else if( m_eCalType == VersaStatCommonDefinitions.ACCalType.PreV3V4)
									{
										double dRange = ConvertIRange( Convert.ToInt32( m_RawIRange[iAdjustedIndex] ) );
										//
										// For any pre-v3 hardware (or undefined) - correct versa errors only (for 2mA or less current ranges).
										//
										if( dRange < cdCurrentRange_2mA )
											dRange = cdCurrentRange_2mA;
											
										CalibrateV3V4 cv3 = new CalibrateV3V4(
											0, dValues[x], 
											Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
											dRange,
											m_RawStatus[iAdjustedIndex]);
												
										if( this.m_bEnableCalibrationLCI )
										{
											CalibrateLCI clci;
											//
											// Correct LCI errors.
											//
											clci = new CalibrateLCI(
												0, cv3.Phase,
												Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
												Convert.ToInt32( m_RawIRange[iAdjustedIndex] ),
												m_RawStatus[iAdjustedIndex]);
											dValues[x] = clci.Phase;
										}
										else
											dValues[x] = cv3.Phase;
									}
								}
								else
								{
									if( m_eCalType == VersaStatCommonDefinitions.ACCalType.V3V4Rev4Base2A)
									{
										CalibrateV3V42A v42 = new CalibrateV3V42A(
											0, dValues[x],
											Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
											this.ConvertIRange(Convert.ToDouble( m_RawIRange[iAdjustedIndex] )),
											m_RawStatus[iAdjustedIndex]);
										dValues[x] = v42.Phase;
									}
									else if( m_eCalType == VersaStatCommonDefinitions.ACCalType.V3V4Rev4Base)
									{
										CalibrateV3V4R3 v4 = new CalibrateV3V4R3(
											0, dValues[x],
											Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
											this.ConvertIRange(Convert.ToDouble( m_RawIRange[iAdjustedIndex] )),
											m_RawStatus[iAdjustedIndex]);
										dValues[x] = v4.Phase;
									}
									else if( m_eCalType == VersaStatCommonDefinitions.ACCalType.PreV3V4)
									{
										CalibrateV3V4 cv3 = new CalibrateV3V4(
											0, dValues[x],
											Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
											this.ConvertIRange(Convert.ToDouble( m_RawIRange[iAdjustedIndex] )),
											m_RawStatus[iAdjustedIndex]);
										dValues[x] = cv3.Phase;
									}
								}
							}
							x++;
						}
						else if(strType == "|Vac| (V)")
						{
							// Raw AC voltage as magnitude, parts and phase, uncorrected; all zero
							// for DC points.
							dValues[x] = Math.Abs( Math.Sqrt(
								Math.Pow(Convert.ToDouble(m_RawEReal[iAdjustedIndex]),2.0)  +
								Math.Pow(Convert.ToDouble(m_RawEImag[iAdjustedIndex]),2.0)
							) );
							x++;
						}
						else if(strType == "Vacre (V)")
						{
							dValues[x] = Convert.ToDouble(m_RawEReal[iAdjustedIndex]);
							x++;
						}
						else if(strType == "Vacim (V)")
						{
							dValues[x] = Convert.ToDouble(m_RawEImag[iAdjustedIndex]);
							x++;
						}
						else if(strType == "Phase of Vac (deg)")
						{
							dValues[x] = (Math.Atan2( Convert.ToDouble(m_RawEImag[iAdjustedIndex])
													, Convert.ToDouble(m_RawEReal[iAdjustedIndex])))*360/Math.PI/2;
							x++;
						}
						else if(strType == "|VAUXac| (V)")
						{
							// Aux AC voltage, which mode-12 records take from their delivered Z
							// fields.
							dValues[x] = Math.Abs( Math.Sqrt(
								Math.Pow(Convert.ToDouble(m_RawEAuxReal[iAdjustedIndex]),2.0)  +
								Math.Pow(Convert.ToDouble(m_RawEAuxImag[iAdjustedIndex]),2.0)
							) );
							x++;
						}
						else if(strType == "VAUXacre (V)")
						{
							dValues[x] = Convert.ToDouble(m_RawEAuxReal[iAdjustedIndex]);
							x++;
						}
						else if(strType == "VAUXacim (V)")
						{
							dValues[x] = Convert.ToDouble(m_RawEAuxImag[iAdjustedIndex]);
							x++;
						}
						else if(strType == "Phase of VAUXac (deg)")
						{
							dValues[x] = (Math.Atan2( Convert.ToDouble(m_RawEAuxImag[iAdjustedIndex])
								, Convert.ToDouble(m_RawEAuxReal[iAdjustedIndex])))*360/Math.PI/2;
							x++;
						}
						else if(strType == "|Iac| (A)")
						{
							// Raw AC current in the same four forms.
							dValues[x] = Math.Abs( Math.Sqrt(
								Math.Pow(Convert.ToDouble(m_RawIReal[iAdjustedIndex]),2.0)  +
								Math.Pow(Convert.ToDouble(m_RawIImag[iAdjustedIndex]),2.0)
							) );
							x++;
						}
						else if(strType == "Iacre (A)")
						{
							dValues[x] = Convert.ToDouble(m_RawIReal[iAdjustedIndex]);
							x++;
						}
						else if(strType == "Iacim (A)")
						{
							dValues[x] = Convert.ToDouble(m_RawIImag[iAdjustedIndex]);
							x++;
						}
						else if(strType == "Phase of Iac (deg)")
						{
							dValues[x] = (Math.Atan2( Convert.ToDouble(m_RawIImag[iAdjustedIndex])
														, Convert.ToDouble(m_RawIReal[iAdjustedIndex])))*360/Math.PI/2;
							x++;
						}
						else if(strType == "|Y| (S)")
						{
							// Admittance Y = 1/Z, built from the corrected Z parts when
							// EnableCalibration is set and from the raw ones otherwise; the next
							// three quantities build Z the same way.
							Complex One = new Complex(1.0,0);
							Complex Temp;

							if( m_bEnableCalibration )
							{
								 Temp = new Complex(
									GetZRealWithCalibrationCorrection( iAdjustedIndex ),
									GetZImagWithCalibrationCorrection( iAdjustedIndex ) 
									);
							}
							else
							{
								Temp = new Complex(
									Convert.ToDouble(m_RawZReal[iAdjustedIndex]),
									Convert.ToDouble(m_RawZImag[iAdjustedIndex])
								);
							}

							Temp = One/Temp;
							dValues[x] = Math.Abs(Temp.Radius);
							x++;
						}
						else if(strType == "Yre (S)")
						{
							Complex One = new Complex(1.0,0);
							Complex Temp;

							if( m_bEnableCalibration )
							{
								Temp = new Complex(
									GetZRealWithCalibrationCorrection( iAdjustedIndex ),
									GetZImagWithCalibrationCorrection( iAdjustedIndex )
										);
							}
							else
							{
								Temp = new Complex(
									Convert.ToDouble(m_RawZReal[iAdjustedIndex]),
									Convert.ToDouble(m_RawZImag[iAdjustedIndex]) 
								);
							}

							Temp = One/Temp;
							dValues[x] = Temp.Real;
							x++;
						}
						else if(strType == "Yim (S)")
						{
							Complex One = new Complex(1.0, 0);
							Complex Temp;
							
							if( m_bEnableCalibration )
							{
								Temp = new Complex(
									GetZRealWithCalibrationCorrection( iAdjustedIndex ),
									GetZImagWithCalibrationCorrection( iAdjustedIndex )
									);
							}
							else
							{
								Temp = new Complex(
									Convert.ToDouble(m_RawZReal[iAdjustedIndex]),
									Convert.ToDouble(m_RawZImag[iAdjustedIndex])
								);
							}

							Temp = One/Temp;
							dValues[x] = Temp.Imaginary;
							x++;
						}
						else if(strType == "Phase of Y (deg)")
						{
							Complex One = new Complex(1.0,0);
							Complex Temp;
							
							if( m_bEnableCalibration )
							{
								Temp = new Complex(
									GetZRealWithCalibrationCorrection( iAdjustedIndex ),
									GetZImagWithCalibrationCorrection( iAdjustedIndex )
									);
							}
							else
							{
								Temp = new Complex(
									Convert.ToDouble(m_RawZReal[iAdjustedIndex]),
									Convert.ToDouble(m_RawZImag[iAdjustedIndex])
								);
							}

							Temp = One/Temp;
							// Complex Angle converted to degrees.
							dValues[x] = Temp.Angle*360/Math.PI/2;
							x++;
						}
						else if(strType == "|C| (F)")
						{
							Complex Temp;

							if( m_bEnableCalibration )
							{
								Temp = new Complex(
									GetZRealWithCalibrationCorrection( iAdjustedIndex ),
									GetZImagWithCalibrationCorrection( iAdjustedIndex )
									);
							}
							else
							{
								Temp = new Complex(
									Convert.ToDouble(m_RawZReal[iAdjustedIndex]),
									Convert.ToDouble(m_RawZImag[iAdjustedIndex])
								);
							}
							// |C| = |1/(2πf·Zim)|; at 1 kHz, Zim −159.15 Ω gives about 1 µF.
							double dTemp = Math.Abs(1/(Convert.ToDouble(m_RawFreq[iAdjustedIndex])*Math.PI*2*Temp.Imaginary));

							dValues[x] = dTemp;
							x++;
						}
						else if(strType == "Cre (F)")
						{
							Complex One = new Complex(1.0,0);
							Complex Temp;
							Complex Temp2;

							if( m_bEnableCalibration )
							{
								Temp2 = new Complex(
									GetZRealWithCalibrationCorrection( iAdjustedIndex ),
									GetZImagWithCalibrationCorrection( iAdjustedIndex )
									);
							}
							else
							{
								Temp2 = new Complex(
									Convert.ToDouble(m_RawZReal[iAdjustedIndex]),
									Convert.ToDouble(m_RawZImag[iAdjustedIndex])
								);
							}

							// Complex capacitance C = 1/(j2πf·Z). A pure capacitor, Z = −j/(2πfC),
							// gives a real C with a zero imaginary part.
							Temp = One/(new Complex(0,Convert.ToDouble(m_RawFreq[iAdjustedIndex])*Math.PI*2)*Temp2);
							dValues[x] = Temp.Real;
							x++;
						}
						else if(strType == "Cim (F)")
						{
							Complex One = new Complex(1.0,0);
							Complex Temp;
							Complex Temp2;

							if( m_bEnableCalibration )
							{
								Temp2 = new Complex(
									GetZRealWithCalibrationCorrection( iAdjustedIndex ),
									GetZImagWithCalibrationCorrection( iAdjustedIndex )
									);
							}
							else
							{
								Temp2 = new Complex(
									Convert.ToDouble(m_RawZReal[iAdjustedIndex]),
									Convert.ToDouble(m_RawZImag[iAdjustedIndex])
								);
							}

							Temp = One/(new Complex(0,Convert.ToDouble(m_RawFreq[iAdjustedIndex])*Math.PI*2)*Temp2);
							dValues[x] = Temp.Imaginary;
							x++;
						}
						else if(strType == "1/C (F)")
						{
							Complex Temp;

							if( m_bEnableCalibration )
							{
								Temp = new Complex(
									GetZRealWithCalibrationCorrection( iAdjustedIndex ),
									GetZImagWithCalibrationCorrection( iAdjustedIndex )
									);
							}
							else
							{
								Temp = new Complex(
									Convert.ToDouble(m_RawZReal[iAdjustedIndex]),
									Convert.ToDouble(m_RawZImag[iAdjustedIndex])
								);
							}

							// 1/C = −2πf·Zim; at 1 kHz, Zim −159.15 Ω gives about 1,000,000.
							double dTemp = -(Convert.ToDouble(m_RawFreq[iAdjustedIndex])*Math.PI*2)*Temp.Imaginary;

							dValues[x] = dTemp;
							x++;
						}
						else if(strType == "1/C² (F)")
						{
							Complex Temp;

							if( m_bEnableCalibration )
							{
								Temp = new Complex(
									GetZRealWithCalibrationCorrection( iAdjustedIndex ),
									GetZImagWithCalibrationCorrection( iAdjustedIndex )
									);
							}
							else
							{
								Temp = new Complex(
									Convert.ToDouble(m_RawZReal[iAdjustedIndex]),
									Convert.ToDouble(m_RawZImag[iAdjustedIndex])
								);
							}

							// (2πf·Zim)², so the sign of Zim drops out.
							double dTemp = Convert.ToDouble(m_RawFreq[iAdjustedIndex])*Math.PI*2*Temp.Imaginary;
							dTemp *= dTemp;

							dValues[x] = dTemp; 
							x++;
						}
						else if(strType == "L (H)")
						{
							Complex Temp;

							if( m_bEnableCalibration )
							{
								Temp = new Complex(
									GetZRealWithCalibrationCorrection( iAdjustedIndex ),
									GetZImagWithCalibrationCorrection( iAdjustedIndex )
									);
							}
							else
							{
								Temp = new Complex(
									Convert.ToDouble(m_RawZReal[iAdjustedIndex]),
									Convert.ToDouble(m_RawZImag[iAdjustedIndex])
								);
							}

							// L = Zim/(2πf); Zim 62.83 Ω at 1 kHz gives 0.01 H.
							double dTemp = Temp.Imaginary/(Convert.ToDouble(m_RawFreq[iAdjustedIndex])*Math.PI*2);

							dValues[x] = dTemp;
							x++;
						}
						else if(strType == "AAI Chn 0 (V)")
						{
							// Picks the aux sample for this point's time: the loop stops at the
							// first sample y whose time is later and takes sample y−1. With sample
							// times 0, 1, 2, 3 and point time 1.5 it stops at y = 2 and returns
							// sample 1. If the first sample is already later the result is 0; if
							// no sample is later the loop ends on the second-to-last sample.
							double dTime     = m_RawETData[iAdjustedIndex];
							double dTempTime = 0;

							dValues[x] = 0;		// point 0 value deals with the time stamps in the file..
							// first value is time - ignore it
							// second value is data at time
							// pointwise AAI is synchronous with main data
							// there can be multiple read AAI entries for each flag entry 
							for(int y=0;y < this.m_rawAdvAux0Data.Count;y++)
							{
								dTempTime = Convert.ToDouble(m_rawAdvAuxTimeData[y]);
								if(y > 0)
								{
									dValues[x] = Convert.ToDouble(m_rawAdvAux0Data[y-1]);
								}
								if(dTempTime > dTime)
								{
									break;
								}
							}
							x++;
						}
						else if(strType == "AAI Chn 1 (V)")
						{
							// Same time lookup as channel 0, applied to channel 1.
							double dTime		= m_RawETData[iAdjustedIndex];
							double dTempTime	= 0;
							dValues[x] = 0;
							for(int y=0;y < this.m_rawAdvAux1Data.Count;y++)
							{
								dTempTime = Convert.ToDouble(m_rawAdvAuxTimeData[y]);
							
								if(y>0)
								{
									dValues[x] = Convert.ToDouble(m_rawAdvAux1Data[y-1]);
								}
								
								if(dTempTime > dTime)
								{
									break;
								}
							}
							x++;
						}
						else if(strType == "AAI Chn 2 (V)")
						{
							// Same time lookup as channel 0, applied to channel 2.
							double dTime     = m_RawETData[iAdjustedIndex];
							double dTempTime = 0;
							
							dValues[x] = 0;
							for(int y=0;y < this.m_rawAdvAux2Data.Count;y++)
							{
								dTempTime = Convert.ToDouble(m_rawAdvAuxTimeData[y]);
							
								if(y>0)
								{
									dValues[x] = Convert.ToDouble(m_rawAdvAux2Data[y-1]);
								}

								if(dTempTime > dTime)
								{
									break;
								}
							}
							x++;
						}
						else if(strType == "AAI Chn 3 (V)")
						{
							// Same time lookup as channel 0, applied to channel 3.
							double dTime     = m_RawETData[iAdjustedIndex];
							double dTempTime = 0;

							dValues[x] = 0;
							for(int y=0;y < this.m_rawAdvAux3Data.Count;y++)
							{
								dTempTime = Convert.ToDouble(m_rawAdvAuxTimeData[y]);
							
								if(y>0)
								{
									dValues[x] = Convert.ToDouble(m_rawAdvAux3Data[y-1]);
								}

								if(dTempTime > dTime)
								{
									break;
								}
							}
							x++;
						}
						else if(strType == "I RMS (A)")
						{
							// RMS over windows one segment long, with state kept across calls.
							// While the length is unknown, each segment-0 point counts up and
							// yields NaN. At the first point of a later segment that count N
							// becomes the length, and the RMS of raw points 0..N−1 is emitted
							// there. After that, every N-th call emits the RMS of the last N raw
							// points ending at the current index, and other calls emit NaN. With N
							// = 4: points 0..3 give NaN, point 4 emits 0..3, point 7 emits 4..7.
							Int32 iRMSSegment = Convert.ToInt32( m_RawSegment[iAdjustedIndex] );
							bool bCalc;
							double[] dCalc;

							bCalc = false;
							dCalc = null;
							//
							// Get the points in the first segment.
							//
							if(m_iINumPointsInSegment == 0)
							{
								if(iRMSSegment != 0)
								{
									m_iINumPointsInSegment = m_iIPointsInSegmentCount;
									dCalc = new double[m_iINumPointsInSegment];
									for(int y = 0;y < m_iINumPointsInSegment;y++)
									{
										dCalc[y] = Convert.ToDouble(this.m_RawIData[y]);
									}
									m_iIPointsInSegmentCount = 2;
									bCalc = true;
								}
								else
								{
									m_iIPointsInSegmentCount++;
								}
							}
							else
							{
								if(m_iIPointsInSegmentCount == m_iINumPointsInSegment)
								{
									dCalc = new double[m_iINumPointsInSegment];
									for(int y = 0;y < m_iINumPointsInSegment;y++)
									{
										dCalc[y] = Convert.ToDouble(this.m_RawIData[y+(iAdjustedIndex - (m_iINumPointsInSegment - 1))]);
									}
									m_iIPointsInSegmentCount = 1;
									bCalc = true;
								}
								else
								{
									m_iIPointsInSegmentCount++;
								}
							}

							if( bCalc == true )
							{
								double dRMS = 0.0;
								for(int y = 0;y < m_iINumPointsInSegment;y++)
								{
									dRMS += Math.Pow(dCalc[y],2.0);
								}
								dRMS /= Convert.ToDouble(m_iINumPointsInSegment);
								dValues[x] = Math.Sqrt(dRMS);
							}
							else
							{
								dValues[x] = Double.NaN;
							}
							x++;
						}
						else if(strType == "E RMS (V)")
						{
							// Same windowed RMS, applied to the potential.
							Int32 iRMSSegment = Convert.ToInt32( m_RawSegment[iAdjustedIndex] );
							bool bCalc;
							double[] dCalc;

							bCalc = false;
							dCalc = null;
							//
							// Get the points in the first segment.
							//
							if(m_iENumPointsInSegment == 0)
							{
								if(iRMSSegment != 0)
								{
									m_iENumPointsInSegment = m_iEPointsInSegmentCount;
									dCalc = new double[m_iENumPointsInSegment];
									for(int y = 0;y < m_iENumPointsInSegment;y++)
									{
										dCalc[y] = Convert.ToDouble(this.m_RawEData[y]);
									}
									m_iEPointsInSegmentCount = 2;
									bCalc = true;
								}
								else
								{
									m_iEPointsInSegmentCount++;
								}
							}
							else
							{
								if(m_iEPointsInSegmentCount == m_iENumPointsInSegment)
								{
									dCalc = new double[m_iENumPointsInSegment];
									for(int y = 0;y < m_iENumPointsInSegment;y++)
									{
										dCalc[y] = Convert.ToDouble(this.m_RawEData[y+(iAdjustedIndex - (m_iENumPointsInSegment - 1))]);
									}
									m_iEPointsInSegmentCount = 1;
									bCalc = true;
								}
								else
								{
									m_iEPointsInSegmentCount++;
								}
							}

							if( bCalc == true )
							{
								double dRMS = 0.0;
								for(int y = 0;y < m_iENumPointsInSegment;y++)
								{
									dRMS += Math.Pow(dCalc[y],2.0);
								}
								dRMS /= Convert.ToDouble(m_iENumPointsInSegment);
								dValues[x] = Math.Sqrt(dRMS);
							}
							else
							{
								dValues[x] = Double.NaN;
							}
							x++;
						}
						else if(strType == "CE-RE Potential (V)")
						{
							// CE-RE = −aux − E; aux −1.2 V with E 0.5 V gives 0.7 V.
							dValues[x] = (Convert.ToDouble(m_RawAuxData[iAdjustedIndex]) * -1.0) - (Convert.ToDouble(m_RawEData[iAdjustedIndex]));
							x++;
						}
						else if(strType == "E2 Potential (V)")
						{
							dValues[x] = Convert.ToDouble(m_RawE2Data[iAdjustedIndex]);
							x++;
						}
						else if(strType == "dQ/dV (Ah/V)")
						{
							// Finite difference against the previous raw point: ΔQ/ΔV/3600, with
							// the sign set by current polarity. It is 0 at index 0 or when ΔV is
							// 0. ΔQ 0.36 C over ΔV 0.1 V gives 0.001.
							dValues[x] = 0.0;
							if( iAdjustedIndex > 0 )
							{
								double dDeltaV = Convert.ToDouble((m_RawEData[iAdjustedIndex] - m_RawEData[iAdjustedIndex-1]));

								if( dDeltaV != 0 )
								{
									if( !this.m_bPositiveCurrentPolarity )
									{
										dValues[x] = ((m_RawCharge[iAdjustedIndex] - m_RawCharge[iAdjustedIndex-1]) * -1.0)/dDeltaV;
									}
									else
									{
										dValues[x] = (m_RawCharge[iAdjustedIndex] - m_RawCharge[iAdjustedIndex-1])/dDeltaV;
									}
									dValues[x] /= 3600.0;
								}
							}
							x++;
						}
						else if(strType == "dV/dQ (V/Ah)")
						{
							// ΔV/ΔQ/3600, with the polarity applied to ΔQ; 0 at index 0 or when ΔQ
							// is 0.
							dValues[x] = 0.0;
							if( iAdjustedIndex > 0 )
							{
								double dDeltaQ = (m_RawCharge[iAdjustedIndex] - m_RawCharge[iAdjustedIndex - 1]);

								if( dDeltaQ != 0 )
								{
									if( !this.m_bPositiveCurrentPolarity )
									{
										dDeltaQ *= -1.0;
									}

									dValues[x] = Convert.ToDouble((m_RawEData[iAdjustedIndex] - (m_RawEData[iAdjustedIndex - 1])))/dDeltaQ;
									dValues[x] /= 3600.0;
								}
							}
							x++;
						}
						else if(strType == "ActionId")
						{
							dValues[x] = this.m_RawActionId[iAdjustedIndex];
							x++;
						}
						else if(strType == "E2 RMS (V)")
						{
							// Same windowed RMS on E2, with its own counters.
							Int32 iRMSSegment = Convert.ToInt32( m_RawSegment[iAdjustedIndex] );
							bool bCalc;
							double[] dCalc;

							bCalc = false;
							dCalc = null;
							//
							// Get the points in the first segment.
							//
							if(m_iE2NumPointsInSegment == 0)
							{
								if(iRMSSegment != 0)
								{
									m_iE2NumPointsInSegment = m_iE2PointsInSegmentCount;
									dCalc = new double[m_iE2NumPointsInSegment];
									for(int y = 0;y < m_iE2NumPointsInSegment;y++)
									{
										dCalc[y] = Convert.ToDouble(this.m_RawE2Data[y]);
									}
									m_iE2PointsInSegmentCount = 2;
									bCalc = true;
								}
								else
								{
									m_iE2PointsInSegmentCount++;
								}
							}
							else
							{
								if(m_iE2PointsInSegmentCount == m_iE2NumPointsInSegment)
								{
									dCalc = new double[m_iE2NumPointsInSegment];
									for(int y = 0;y < m_iE2NumPointsInSegment;y++)
									{
										dCalc[y] = Convert.ToDouble(this.m_RawE2Data[y+(iAdjustedIndex - (m_iE2NumPointsInSegment - 1))]);
									}
									m_iE2PointsInSegmentCount = 1;
									bCalc = true;
								}
								else
								{
									m_iE2PointsInSegmentCount++;
								}
							}

							if( bCalc == true )
							{
								double dRMS = 0.0;
								for(int y = 0;y < m_iE2NumPointsInSegment;y++)
								{
									dRMS += Math.Pow(dCalc[y],2.0);
								}
								dRMS /= Convert.ToDouble(m_iE2NumPointsInSegment);
								dValues[x] = Math.Sqrt(dRMS);
							}
							else
							{
								dValues[x] = Double.NaN;
							}
							x++;
						}
						else if(strType == "E2 Energy (Wh)")
						{
							if( this.m_dWorkingElectrodeArea != 0 )
							{
								// E2 energy, power and resistance combine E2 with the main current
								// and are otherwise computed like the E versions.
								dValues[x] = Convert.ToDouble(this.m_RawE2Data[iAdjustedIndex])*((Convert.ToDouble(this.m_RawIData[iAdjustedIndex])/this.m_dWorkingElectrodeArea));
								dValues[x] = dValues[x]*(m_RawETData[iAdjustedIndex]/3600);
								dValues[x] = Math.Abs(dValues[x]);
							}
							else
							{
								dValues[x] = 0;
							}
							x++;
						}
						else if(strType == "E2 Power (W)")
						{
							if( this.m_dWorkingElectrodeArea != 0 )
							{
								dValues[x] = Convert.ToDouble(this.m_RawE2Data[iAdjustedIndex])*((Convert.ToDouble(this.m_RawIData[iAdjustedIndex])/this.m_dWorkingElectrodeArea));
								dValues[x] = Math.Abs(dValues[x]);
							}
							else
							{
								dValues[x] = 0;
							}
							x++;
						}
						else if(strType == "E2 Resistance (ohms)")
						{
							if( this.m_dWorkingElectrodeArea != 0 )
							{
								dValues[x] = Convert.ToDouble(this.m_RawE2Data[iAdjustedIndex])/((Convert.ToDouble(this.m_RawIData[iAdjustedIndex])/this.m_dWorkingElectrodeArea));
								dValues[x] = Math.Abs(dValues[x]);
							}
							else
							{
								dValues[x] = 0;
							}
							x++;
						}
						else if(strType == "E2 Gain")
						{
							// The E2 gain comes from status2.
							dValues[x] = MakeGainEasier((Convert.ToInt32(m_RawStatus2[iAdjustedIndex])& 0x30) >> 4);
							x++;
						}
						else if(strType == "E2 |Z| (ohms)")
						{
							// The mode is still read from ciPStatGStatMode in the main status
							// word, while status2 is passed to the calibrator. Only the
							// TechniqueType2 sets are applied to E2.
							dValues[x] = Math.Sqrt(
								Math.Pow(Convert.ToDouble(m_RawZ2Real[iAdjustedIndex]),2.0)  +
								Math.Pow(Convert.ToDouble(m_RawZ2Imag[iAdjustedIndex]),2.0)
							);

							if( m_bEnableCalibration && ((m_RawStatus[iAdjustedIndex] & ciPStatGStatMode) != 0) )
							{
								if( m_eCalType == VersaStatCommonDefinitions.ACCalType.TechniqueType2 && FileGStatACCalibrationE2 != null)
								{
									FileGStatACCalibrationE2.SetParameters( 
										dValues[x], 0, 
										Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
										Convert.ToInt32( m_RawIRange[iAdjustedIndex] ),
										m_RawStatus2[iAdjustedIndex],
										Convert.ToDouble( m_RawACAmplitude[iAdjustedIndex] ) );

									dValues[x] = Math.Abs(FileGStatACCalibrationE2.Magnitude);
								}
							}
							else if( m_bEnableCalibration && ((m_RawStatus[iAdjustedIndex] & ciPStatGStatMode) == 0) )
							{
								if( m_eCalType == VersaStatCommonDefinitions.ACCalType.TechniqueType2)
								{
									if( FilePStatACCalibrationE2 != null)
									{
										if( IsLCIPresent == false )
										{
											FilePStatACCalibrationE2.SetParameters( 
												dValues[x], 0, 
												Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
												Convert.ToInt32( m_RawIRange[iAdjustedIndex] ),
												m_RawStatus2[iAdjustedIndex],
												Convert.ToDouble( m_RawACAmplitude[iAdjustedIndex] ) );
											dValues[x] = Math.Abs(FilePStatACCalibrationE2.Magnitude);
										}
										else
										{
											int iRange = Convert.ToInt32( m_RawIRange[iAdjustedIndex] );
											if( iRange > ciCurrentRange_2mA )
												iRange = ciCurrentRange_2mA;
											//
											// Correct for main Versa cal errors up to 2mA.
											//
											FilePStatACCalibrationE2.SetParameters( 
												dValues[x], 0, 
												Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
												iRange,
												m_RawStatus2[iAdjustedIndex],
												Convert.ToDouble( m_RawACAmplitude[iAdjustedIndex] ) );
											
											if( this.m_bEnableCalibrationLCI )
											{
												CalibrateLCI clci;
												//
												// Correct LCI errors.
												//
												clci = new CalibrateLCI(
													FilePStatACCalibrationE2.Magnitude, 0,
													Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
													Convert.ToInt32( m_RawIRange[iAdjustedIndex] ),
													m_RawStatus2[iAdjustedIndex]);
												dValues[x] = Math.Abs(clci.Magnitude);
											}
											else
												dValues[x] = Math.Abs(FilePStatACCalibrationE2.Magnitude);
										}
									}
								}
							}
							x++;
						}
						else if(strType == "E2 Zre (ohms)")
						{
							if( m_bEnableCalibration )
							{
								// The E2 Z parts come from GetZ2*WithCalibrationCorrection, which
								// likewise apply only the TechniqueType2 sets.
								dValues[x] = GetZ2RealWithCalibrationCorrection(iAdjustedIndex);
							}
							else
							{
							
								dValues[x] = Convert.ToDouble(m_RawZ2Real[iAdjustedIndex]);
							}

							x++;
						}
						else if(strType == "E2 Zim (ohms)")
						{
							dValues[x] = Convert.ToDouble(m_RawZ2Imag[iAdjustedIndex]);
							
							if( m_bEnableCalibration )
							{
								dValues[x] = GetZ2ImagWithCalibrationCorrection(iAdjustedIndex);
							}
							else
							{
							
								dValues[x] = Convert.ToDouble(m_RawZ2Imag[iAdjustedIndex]);
							}

							x++;
						}
						else if(strType == "E2 Phase of Z (deg)")
						{
							// E2 phase follows E2 |Z| but passes magnitude 0.
							dValues[x] = (Math.Atan2( Convert.ToDouble(m_RawZ2Imag[iAdjustedIndex])
														, Convert.ToDouble(m_RawZ2Real[iAdjustedIndex])))*360/Math.PI/2;

							if( m_bEnableCalibration && ((m_RawStatus[iAdjustedIndex] & ciPStatGStatMode) != 0) )
							{
								if( m_eCalType == VersaStatCommonDefinitions.ACCalType.TechniqueType2 && FileGStatACCalibrationE2 != null )
								{
									FileGStatACCalibrationE2.SetParameters( 
										0, dValues[x], 
										Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
										Convert.ToInt32( m_RawIRange[iAdjustedIndex] ),
										m_RawStatus2[iAdjustedIndex],
										Convert.ToDouble( m_RawACAmplitude[iAdjustedIndex] ) );

									dValues[x] = FileGStatACCalibrationE2.Phase;
								}
							}
							else if( m_bEnableCalibration && ((m_RawStatus[iAdjustedIndex] & ciPStatGStatMode) == 0) )
							{
								if( m_eCalType == VersaStatCommonDefinitions.ACCalType.TechniqueType2 && FilePStatACCalibrationE2 != null)
								{
									if( IsLCIPresent == false )
									{
										FilePStatACCalibrationE2.SetParameters( 
											0, dValues[x], 
											Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
											Convert.ToInt32( m_RawIRange[iAdjustedIndex] ),
											m_RawStatus2[iAdjustedIndex],
											Convert.ToDouble( m_RawACAmplitude[iAdjustedIndex] ) );
										dValues[x] = FilePStatACCalibrationE2.Phase;
									}
									else
									{
										int iRange = Convert.ToInt32( m_RawIRange[iAdjustedIndex] );
										if( iRange > ciCurrentRange_2mA )
											iRange = ciCurrentRange_2mA;
										//
										// Correct for main Versa cal errors up to 2mA.
										//
										FilePStatACCalibrationE2.SetParameters( 
											0, dValues[x], 
											Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
											iRange,
											m_RawStatus2[iAdjustedIndex],
											Convert.ToDouble( m_RawACAmplitude[iAdjustedIndex] ) );
											
										if( this.m_bEnableCalibrationLCI )
										{
											CalibrateLCI clci;
											//
											// Correct LCI errors.
											//
											clci = new CalibrateLCI(
												0, FilePStatACCalibrationE2.Phase,
												Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
												Convert.ToInt32( m_RawIRange[iAdjustedIndex] ),
												m_RawStatus2[iAdjustedIndex]);
											dValues[x] = clci.Phase;
										}
										else
											dValues[x] = FilePStatACCalibrationE2.Phase;
									}
								}
							}
							x++;
						}
						else if(strType == "E2 |Y| (S)")
						{
							// E2 admittance, capacitance and inductance mirror the E versions,
							// built from the Z2 parts.
							Complex One = new Complex(1.0,0);
							Complex Temp;

							if( m_bEnableCalibration )
							{
								 Temp = new Complex(
									GetZ2RealWithCalibrationCorrection( iAdjustedIndex ),
									GetZ2ImagWithCalibrationCorrection( iAdjustedIndex ) 
									);
							}
							else
							{
								Temp = new Complex(
									Convert.ToDouble(m_RawZ2Real[iAdjustedIndex]),
									Convert.ToDouble(m_RawZ2Imag[iAdjustedIndex])
								);
							}

							Temp = One/Temp;
							dValues[x] = Math.Abs(Temp.Radius);
							x++;
						}
						else if(strType == "E2 Yre (S)")
						{
							Complex One = new Complex(1.0,0);
							Complex Temp;

							if( m_bEnableCalibration )
							{
								Temp = new Complex(
									GetZ2RealWithCalibrationCorrection( iAdjustedIndex ),
									GetZ2ImagWithCalibrationCorrection( iAdjustedIndex ) 
									);
							}
							else
							{
								Temp = new Complex(
									Convert.ToDouble(m_RawZ2Real[iAdjustedIndex]),
									Convert.ToDouble(m_RawZ2Imag[iAdjustedIndex])
								);
							}

							Temp = One/Temp;
							dValues[x] = Temp.Real;
							x++;
						}
						else if(strType == "E2 Yim (S)")
						{
							Complex One = new Complex(1.0, 0);
							Complex Temp;
							
							if( m_bEnableCalibration )
							{
								Temp = new Complex(
									GetZ2RealWithCalibrationCorrection( iAdjustedIndex ),
									GetZ2ImagWithCalibrationCorrection( iAdjustedIndex )
									);
							}
							else
							{
								Temp = new Complex(
									Convert.ToDouble(m_RawZ2Real[iAdjustedIndex]),
									Convert.ToDouble(m_RawZ2Imag[iAdjustedIndex])
								);
							}

							Temp = One/Temp;
							dValues[x] = Temp.Imaginary;
							x++;
						}
						else if(strType == "E2 Phase of Y (deg)")
						{
							Complex One = new Complex(1.0,0);
							Complex Temp;
							
							if( m_bEnableCalibration )
							{
								Temp = new Complex(
									GetZ2RealWithCalibrationCorrection( iAdjustedIndex ),
									GetZ2ImagWithCalibrationCorrection( iAdjustedIndex )
									);
							}
							else
							{
								Temp = new Complex(
									Convert.ToDouble(m_RawZ2Real[iAdjustedIndex]),
									Convert.ToDouble(m_RawZ2Imag[iAdjustedIndex])
								);
							}

							Temp = One/Temp;
							dValues[x] = Temp.Angle*360/Math.PI/2;
							x++;
						}
						else if(strType == "E2 |C| (F)")
						{
							Complex Temp;

							if( m_bEnableCalibration )
							{
								Temp = new Complex(
									GetZ2RealWithCalibrationCorrection( iAdjustedIndex ),
									GetZ2ImagWithCalibrationCorrection( iAdjustedIndex )
									);
							}
							else
							{
								Temp = new Complex(
									Convert.ToDouble(m_RawZ2Real[iAdjustedIndex]),
									Convert.ToDouble(m_RawZ2Imag[iAdjustedIndex])
								);
							}
							double dTemp = Math.Abs(1/(Convert.ToDouble(m_RawFreq[iAdjustedIndex])*Math.PI*2*Temp.Imaginary));

							dValues[x] = dTemp;
							x++;
						}
						else if(strType == "E2 Cre (F)")
						{
							Complex One = new Complex(1.0,0);
							Complex Temp;
							Complex Temp2;

							if( m_bEnableCalibration )
							{
								Temp2 = new Complex(
									GetZ2RealWithCalibrationCorrection( iAdjustedIndex ),
									GetZ2ImagWithCalibrationCorrection( iAdjustedIndex )
									);
							}
							else
							{
								Temp2 = new Complex(
									Convert.ToDouble(m_RawZ2Real[iAdjustedIndex]),
									Convert.ToDouble(m_RawZ2Imag[iAdjustedIndex])
								);
							}

							Temp = One/(new Complex(0,Convert.ToDouble(m_RawFreq[iAdjustedIndex])*Math.PI*2)*Temp2);
							dValues[x] = Temp.Real;
							x++;
						}
						else if(strType == "E2 Cim (F)")
						{
							Complex One = new Complex(1.0,0);
							Complex Temp;
							Complex Temp2;

							if( m_bEnableCalibration )
							{
								Temp2 = new Complex(
									GetZ2RealWithCalibrationCorrection( iAdjustedIndex ),
									GetZ2ImagWithCalibrationCorrection( iAdjustedIndex )
									);
							}
							else
							{
								Temp2 = new Complex(
									Convert.ToDouble(m_RawZ2Real[iAdjustedIndex]),
									Convert.ToDouble(m_RawZ2Imag[iAdjustedIndex])
								);
							}

							Temp = One/(new Complex(0,Convert.ToDouble(m_RawFreq[iAdjustedIndex])*Math.PI*2)*Temp2);
							dValues[x] = Temp.Imaginary;
							x++;
						}
						else if(strType == "E2 1/C (F)")
						{
							Complex Temp;

							if( m_bEnableCalibration )
							{
								Temp = new Complex(
									GetZ2RealWithCalibrationCorrection( iAdjustedIndex ),
									GetZ2ImagWithCalibrationCorrection( iAdjustedIndex )
									);
							}
							else
							{
								Temp = new Complex(
									Convert.ToDouble(m_RawZ2Real[iAdjustedIndex]),
									Convert.ToDouble(m_RawZ2Imag[iAdjustedIndex])
								);
							}

							double dTemp = -(Convert.ToDouble(m_RawFreq[iAdjustedIndex])*Math.PI*2)*Temp.Imaginary;

							dValues[x] = dTemp;
							x++;
						}
						else if(strType == "E2 1/C² (F)")
						{
							Complex Temp;

							if( m_bEnableCalibration )
							{
								Temp = new Complex(
									GetZ2RealWithCalibrationCorrection( iAdjustedIndex ),
									GetZ2ImagWithCalibrationCorrection( iAdjustedIndex )
									);
							}
							else
							{
								Temp = new Complex(
									Convert.ToDouble(m_RawZ2Real[iAdjustedIndex]),
									Convert.ToDouble(m_RawZ2Imag[iAdjustedIndex])
								);
							}

							double dTemp = Convert.ToDouble(m_RawFreq[iAdjustedIndex])*Math.PI*2*Temp.Imaginary;
							dTemp *= dTemp;

							dValues[x] = dTemp; 
							x++;
						}
						else if(strType == "E2 L (H)")
						{
							Complex Temp;

							if( m_bEnableCalibration )
							{
								Temp = new Complex(
									GetZ2RealWithCalibrationCorrection( iAdjustedIndex ),
									GetZ2ImagWithCalibrationCorrection( iAdjustedIndex )
									);
							}
							else
							{
								Temp = new Complex(
									Convert.ToDouble(m_RawZ2Real[iAdjustedIndex]),
									Convert.ToDouble(m_RawZ2Imag[iAdjustedIndex])
								);
							}

							double dTemp = Temp.Imaginary/(Convert.ToDouble(m_RawFreq[iAdjustedIndex])*Math.PI*2);

							dValues[x] = dTemp;
							x++;
						}
						else if(strType == "E2 |Vac| (V)")
						{
							// Raw E2 AC voltage in four forms.
							dValues[x] = Math.Abs( Math.Sqrt(
								Math.Pow(Convert.ToDouble(m_RawE2Real[iAdjustedIndex]),2.0)  +
								Math.Pow(Convert.ToDouble(m_RawE2Imag[iAdjustedIndex]),2.0)
							) );
							x++;
						}
						else if(strType == "E2 Vacre (V)")
						{
							dValues[x] = Convert.ToDouble(m_RawE2Real[iAdjustedIndex]);
							x++;
						}
						else if(strType == "E2 Vacim (V)")
						{
							dValues[x] = Convert.ToDouble(m_RawE2Imag[iAdjustedIndex]);
							x++;
						}
						else if(strType == "E2 Phase of Vac (deg)")
						{
							dValues[x] = (Math.Atan2( Convert.ToDouble(m_RawE2Imag[iAdjustedIndex])
								, Convert.ToDouble(m_RawE2Real[iAdjustedIndex])))*360/Math.PI/2;
							x++;
						}

						// Moves to the next raw index; the skip loops at the top of the next pass
						// step past it if it is not visible.
						iAdjustedIndex++;
						iIndex++;
					}
				}
			}
			catch(Exception e)
			{
				Trace.WriteLine( "GetData - " + e.Message + ": " + strType + " " + iStartIdx );
			}

			// Takes the reciprocal of each nonzero value; NaN stays NaN.
			if(bInverse)
			{
				for(x = 0;x < dValues.Length;x++)
				{
					if(dValues[x] != 0)
					{
						dValues[x] = 1/dValues[x];
					}
				}
			}

			if(bNegate)
			{
				for(x = 0;x < dValues.Length;x++)
				{
					dValues[x] *= -1.0;
				}
			}

			// Absolute value is taken first so negative data also becomes usable; NaN stays NaN
			// through the comparison below.
			if(bLog)
			{
				for(x = 0;x < dValues.Length;x++)
				{
					dValues[x] = Math.Abs(dValues[x]);

					//
					// Prevent log(0) from blowing everything away due to
					// being infinity.
					//
					if(dValues[x].CompareTo( 0 ) == 0)
					{
						dValues[x] = 0.00001;
					}
				}
			}

			// Applies a left-to-right arithmetic expression to every value. Spaces are removed and
			// letters uppercased. X or * multiplies, / divides, + adds and - subtracts; N stands
			// for the value, numbers are operands, and a leading operator implies N before it.
			// There is no precedence, so 'N*2+1' is (v·2)+1 and '2+N*3' is (2+v)·3.
			if(strMath != null && strMath != "" )
			{
				string strTmp = "X*/+-N";
				ArrayList alString = new ArrayList(20);
				ArrayList alStack = new ArrayList(20);

				string strLine = strMath;
				strLine = strLine.Replace(" ","");
				strLine = strLine.ToUpper();
				Int32 iLastIndex = 0;

				try
				{
					// Operators are stored in alString as codes 0..3 and operands in alStack, with
					// NaN marking N. The number before an operator is cut from the text between
					// the previous operator and this one.
					for(int y = 0;y < strLine.Length;y++)
					{
						if(strTmp.IndexOf(strLine[y]) > -1)
						{
							if(strLine[y] == 'N')
							{
								alStack.Add(Double.NaN);
								iLastIndex = y+1;
							}
							else
							{
								if(y == 0)
								{
									alStack.Add(Double.NaN);
								}

								if(strLine[y] == 'X' || strLine[y] == '*')
								{
									alString.Add(0);
								}
								else if(strLine[y] == '/')
								{
									alString.Add(1);
								}
								else if(strLine[y] == '+')
								{
									alString.Add(2);
								}
								else
								{
									alString.Add(3);
								}

								if(y != 0 && (strLine[y-1] != 'N'))
								{
									string strTmp2 = strLine.Substring(iLastIndex,y-iLastIndex);
									alStack.Add(Convert.ToDouble(strTmp2));
								}

								iLastIndex = y+1;
							}
						}
					}

					// Stores the operand after the final operator.
					if(iLastIndex != strLine.Length)
					{
						if(strLine[iLastIndex] != 'N')
						{
							string strTmp2 = strLine.Substring(iLastIndex,strLine.Length-iLastIndex);
							alStack.Add(Convert.ToDouble(strTmp2));
						}
						else
						{
							alStack.Add(Double.NaN);
						}
					}

					//
					// This isn't guaranteed to work I'm sure.
					//
					for(int y = 0;y < dValues.Length;y++)
					{
						// Operands are consumed in order: the first operator takes alStack[0] and
						// alStack[1], each later one the running result and the next operand. An
						// expression with no operator leaves the result 0 for every value.
						int position = 0;
						double dTotalResult = 0;
						for(int z = 0;z < alString.Count;z++)
						{
							double dLeft;
							double dRight;

							if(z == 0)
							{
								if(Double.IsNaN(Convert.ToDouble(alStack[position])))
								{
									dLeft = dValues[y];
								}
								else
								{
									dLeft = Convert.ToDouble(alStack[position]);
								}
							}
							else
							{
								dLeft = dTotalResult;
							}
							position++;
							if(Double.IsNaN(Convert.ToDouble(alStack[position])))
							{
								dRight = dValues[y];
							}
							else
							{
								dRight = Convert.ToDouble(alStack[position]);
							}

							switch( Convert.ToInt32( alString[z] ) )
							{
								case 0:	//multiply
									dTotalResult = dLeft * dRight;
									break;
								case 1: // divide
									dTotalResult = dLeft / dRight;
									break;
								case 2:	// addition
									dTotalResult = dLeft + dRight;
									break;
								case 3:	// subtraction
									dTotalResult = dLeft - dRight;
									break;
							}
						}
						dValues[y] = dTotalResult;
					}
				}
				catch(Exception e)
				{
					// Any failure is logged; a parse failure leaves every value as it was before
					// the expression.
					Trace.WriteLine("ERROR >>>>>> " + e.Message);
				}
			}
			return dValues;
		}

		/// <summary>
		/// Maps a 2-bit gain code to its multiplier 1, 5, 10 or 50; any other code gives 0.
		/// </summary>
		private double MakeGainEasier(int iGain)
		{
			double dMultiplier = 0.0;

			switch(iGain)
			{
				case 0:	// 1
					dMultiplier = 1;
					break;
				case 1: // 5
					dMultiplier = 5;
					break;
				case 2:	// 10
					dMultiplier = 10;
					break;
				case 3:	// 50
					dMultiplier = 50;
					break;
			}

			return dMultiplier;
		}

		//
		// Keep this in sync with src/testmod.h!
		//
		private double ConvertIRange(double dIRIndex)
		{
			// Converts a stored range code, truncated to int, to full-scale amps. Code 1 is 20 A,
			// dropping by decades to 13 at 20 pA, then 14 is 4 pA, 15 is 0.4 pA and 16 is 0.08 pA.
			// Code 0 and unknown codes give 200. Code 5 gives cdCurrentRange_2mA, matching
			// ciCurrentRange_2mA.
			double returnMe = 200.0;
			switch((int) dIRIndex)
			{
				case 1:
					returnMe = 20.0;
					break;
				case 2:
					returnMe = 2.0;
					break;
				case 3:
					returnMe = 0.2;
					break;
				case 4:
					returnMe = 0.02;
					break;
				case 5:
					returnMe = cdCurrentRange_2mA;
					break;
				case 6:
					returnMe = 0.0002;
					break;
				case 7:
					returnMe = 0.00002;
					break;
				case 8:
					returnMe = 0.000002;
					break;
				case 9:
					returnMe = 0.0000002;
					break;
				case 10:
					returnMe = 0.00000002;
					break;
				case 11:
					returnMe = 0.000000002;
					break;
				case 12:
					returnMe = 0.0000000002;
					break;
				case 13:
					returnMe = 0.00000000002;
					break;
				case 14:
					returnMe = 0.000000000004;
					break;
				case 15:
					returnMe = 0.0000000000004;
					break;
				case 16:
					returnMe = 0.00000000000008;
					break;
				default:
					break;
			}
			return returnMe;
		}

		/// <summary>
		/// Returns one status text per visible point from iStartIdx, in priority order: overload,
		/// ADC out of range (either status word), hardware change, segment buffer overlap, NaN
		/// flag, otherwise empty. The walk uses the same skip loops as GetData. If iAdjustedIndex +
		/// iCount − 1 is not below the raw count, the array stays all null. An out-of-range
		/// iStartIdx throws to the caller, because the map lookup sits outside the try. It does not
		/// take thisDataLock.
		/// </summary>
		public override string[] GetComment(int iStartIdx, int iCount)
		{
			int iCurrentCount = 0;
			int iActualCount = 0;
			string[] strComments = new string[iCount];
			int iAdjustedIndex = GetAdjustedIndex(iStartIdx);

			try
			{
				if(iAdjustedIndex + iCount - 1 < this.m_RawStatus.Count)
				{
					while(iCurrentCount < iCount)
					{
						string strComment = "";

						//
						// We want to check if we don't want to show
						// hardware change points there is a chance
						// that we already "jumped ahead" many indices
						// by using the index adjust.
						//
						if(this.m_bShowHardwareChangeData)
						{
							while( ( this.m_RawStatus[iAdjustedIndex] & ciExcluded ) != 0 ||
								   ( this.m_RawStatus[iAdjustedIndex] & ciHidden ) != 0 )
							{
								iAdjustedIndex++;
							}
						}
						else
						{
							while( (this.m_RawStatus[iAdjustedIndex] & ciHardwareChange) != 0
								     || (this.m_RawStatus[iAdjustedIndex] & ciExcluded) != 0
									 || (this.m_RawStatus[iAdjustedIndex] & ciHidden) != 0 )
							{
								iAdjustedIndex++;
							}
						}

						// Status2 is widened to UInt32 so the same masks apply to it.
						UInt32 iStatus = this.m_RawStatus[iAdjustedIndex];
						UInt32 iStatus2 = Convert.ToUInt32( this.m_RawStatus2[iAdjustedIndex] );

						if( ( iStatus & ciFrontEndOverload ) != 0 || ( iStatus2 & ciFrontEndOverload ) != 0 )
						{
							strComment = "Overload";
						}
						else if( ( iStatus & ciADCOutOfRange ) != 0 || ( iStatus2 & ciADCOutOfRange ) != 0 )
						{
							strComment = "Code 01 (see help)";
						}
						else if( ( iStatus & ciHardwareChange ) != 0 )
						{
							strComment = "Code 02 (see help)";
						}
						else if( ( iStatus & ciSegmentBufferOverlapped ) != 0 )
						{
							strComment = "Code 03 (see help)";
						}
						else if( ( iStatus & ciNaN ) != 0 )
						{
							strComment = "Code 04 (see help)";
						}

						strComments[iActualCount] = strComment;
						iActualCount++;
						iCurrentCount++;
						iAdjustedIndex++;
					}
				}
			}
			catch(Exception ex)
			{
				Trace.WriteLine( "GetComment - " + ex.Message );
			}

			return strComments;
		}

		#region calibrated z data
		/// <summary>
		/// Returns Zre after whichever AC correction applies to this point, or the raw Zre when
		/// none does. It does not check EnableCalibration; its callers do. The raw Z is turned into
		/// magnitude and a phase in degrees, passed to the calibrator chosen by the
		/// ciPStatGStatMode bit and m_eCalType much as in the |Z| branch of GetData, and the
		/// calibrator's Real part is returned.
		/// </summary>
		public double GetZRealWithCalibrationCorrection(int iAdjustedIndex)
		{
			double returnMe = Convert.ToDouble( this.m_RawZReal[iAdjustedIndex] );

			if( (m_RawStatus[iAdjustedIndex] & ciPStatGStatMode) != 0 )
			{
				if( m_eCalType == VersaStatCommonDefinitions.ACCalType.TechniqueType2 && FileGStatACCalibrationE1 != null )
				{
					double dMagTemp = Math.Sqrt(
						Math.Pow(Convert.ToDouble(m_RawZReal[iAdjustedIndex]),2.0)  +
						Math.Pow(Convert.ToDouble(m_RawZImag[iAdjustedIndex]),2.0)
						);

					double dPhaseTemp = (Math.Atan2( Convert.ToDouble(m_RawZImag[iAdjustedIndex])
						, Convert.ToDouble(m_RawZReal[iAdjustedIndex])))*360/Math.PI/2;

					FileGStatACCalibrationE1.SetParameters( 
						dMagTemp, dPhaseTemp, 
						Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
						Convert.ToInt32( m_RawIRange[iAdjustedIndex] ),
						m_RawStatus[iAdjustedIndex],
						Convert.ToDouble( m_RawACAmplitude[iAdjustedIndex] ) );

					returnMe = FileGStatACCalibrationE1.Real;
				}
			}
			else if( (m_RawStatus[iAdjustedIndex] & ciPStatGStatMode) == 0 )
			{
				if( m_eCalType == VersaStatCommonDefinitions.ACCalType.TechniqueType2)
				{
					if( FilePStatACCalibrationE1 != null)
					{
						double dMagTemp = Math.Sqrt(
							Math.Pow(Convert.ToDouble(m_RawZReal[iAdjustedIndex]),2.0)  +
							Math.Pow(Convert.ToDouble(m_RawZImag[iAdjustedIndex]),2.0)
							);

						double dPhaseTemp = (Math.Atan2( Convert.ToDouble(m_RawZImag[iAdjustedIndex])
							, Convert.ToDouble(m_RawZReal[iAdjustedIndex])))*360/Math.PI/2;

						if( IsLCIPresent == false )
						{
							FilePStatACCalibrationE1.SetParameters( 
								dMagTemp, dPhaseTemp, 
								Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
								Convert.ToInt32( m_RawIRange[iAdjustedIndex] ),
								m_RawStatus[iAdjustedIndex],
								Convert.ToDouble( m_RawACAmplitude[iAdjustedIndex] ) );

							returnMe = FilePStatACCalibrationE1.Real;
						}
						else
						{
							int iRange = Convert.ToInt32( m_RawIRange[iAdjustedIndex] );
							if( iRange > ciCurrentRange_2mA )
								iRange = ciCurrentRange_2mA;
							//
							// Correct for main Versa cal errors up to 2mA.
							//
							FilePStatACCalibrationE1.SetParameters( 
								dMagTemp, dPhaseTemp, 
								Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
								iRange,
								m_RawStatus[iAdjustedIndex],
								Convert.ToDouble( m_RawACAmplitude[iAdjustedIndex] ) );
											
							if( this.m_bEnableCalibrationLCI )
							{
								CalibrateLCI clci;
								//
								// Correct LCI errors.
								//
								clci = new CalibrateLCI(
									FilePStatACCalibrationE1.Magnitude, FilePStatACCalibrationE1.Phase,
									Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
									Convert.ToInt32( m_RawIRange[iAdjustedIndex] ),
									m_RawStatus[iAdjustedIndex]);
								returnMe = clci.Real;
							}
							else
								returnMe = FilePStatACCalibrationE1.Real;
						}
					}
				}
				else if( m_eCalType == VersaStatCommonDefinitions.ACCalType.PMC1000Base)
				{
					double dMagTemp = Math.Sqrt(
						Math.Pow(Convert.ToDouble(m_RawZReal[iAdjustedIndex]),2.0)  +
						Math.Pow(Convert.ToDouble(m_RawZImag[iAdjustedIndex]),2.0)
						);

					double dPhaseTemp = (Math.Atan2( Convert.ToDouble(m_RawZImag[iAdjustedIndex])
						, Convert.ToDouble(m_RawZReal[iAdjustedIndex])))*360/Math.PI/2;

					if( IsLCIPresent == false )
					{
						CalibratePMC1000 cpmc1000 = new CalibratePMC1000(
							dMagTemp, dPhaseTemp, 
							Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
							Convert.ToInt32( m_RawIRange[iAdjustedIndex] ),
							m_RawStatus[iAdjustedIndex]);
						returnMe = cpmc1000.Real;
					}
					else
					{
						int iRange = Convert.ToInt32( m_RawIRange[iAdjustedIndex] );
						if( iRange > ciCurrentRange_2mA )
							iRange = ciCurrentRange_2mA;
									
						CalibratePMC1000 cpmc1000 = new CalibratePMC1000(
							dMagTemp, dPhaseTemp, 
							Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
							iRange,
							m_RawStatus[iAdjustedIndex]);
											
						if( this.m_bEnableCalibrationLCI )
						{
							CalibrateLCI clci;
							clci = new CalibrateLCI(
								cpmc1000.Magnitude, cpmc1000.Phase,
								Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
								Convert.ToInt32( m_RawIRange[iAdjustedIndex] ),
								m_RawStatus[iAdjustedIndex]);
							returnMe = clci.Real;
						}
						else
							returnMe = cpmc1000.Real;
					}
				}
				else if( m_eCalType == VersaStatCommonDefinitions.ACCalType.PARSTAT4000Base)
				{
					double dMagTemp = Math.Sqrt(
						Math.Pow(Convert.ToDouble(m_RawZReal[iAdjustedIndex]),2.0)  +
						Math.Pow(Convert.ToDouble(m_RawZImag[iAdjustedIndex]),2.0)
						);

					double dPhaseTemp = (Math.Atan2( Convert.ToDouble(m_RawZImag[iAdjustedIndex])
						, Convert.ToDouble(m_RawZReal[iAdjustedIndex])))*360/Math.PI/2;
					if( IsLCIPresent == false )
					{
						Calibrate4000HF c4HF = new Calibrate4000HF(
							dMagTemp, dPhaseTemp, 
							Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
							Convert.ToInt32( m_RawIRange[iAdjustedIndex] ),
							m_RawStatus[iAdjustedIndex]);
						returnMe = c4HF.Real;
					}
					else
					{
						int iRange = Convert.ToInt32( m_RawIRange[iAdjustedIndex] );
						if( iRange > ciCurrentRange_2mA )
							iRange = ciCurrentRange_2mA;
									
						Calibrate4000HF c4HF = new Calibrate4000HF(
							dMagTemp, dPhaseTemp, 
							Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
							iRange,
							m_RawStatus[iAdjustedIndex]);
											
						if( this.m_bEnableCalibrationLCI )
						{
							CalibrateLCI clci;
							clci = new CalibrateLCI(
								c4HF.Magnitude, c4HF.Phase,
								Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
								Convert.ToInt32( m_RawIRange[iAdjustedIndex] ),
								m_RawStatus[iAdjustedIndex]);
							returnMe = clci.Real;
						}
						else
							returnMe = c4HF.Real;
					}
				}
				else
				{
					double dMagTemp = Math.Sqrt(
						Math.Pow(Convert.ToDouble(m_RawZReal[iAdjustedIndex]),2.0)  +
						Math.Pow(Convert.ToDouble(m_RawZImag[iAdjustedIndex]),2.0)
						);

					double dPhaseTemp = (Math.Atan2( Convert.ToDouble(m_RawZImag[iAdjustedIndex])
						, Convert.ToDouble(m_RawZReal[iAdjustedIndex])))*360/Math.PI/2;

					if( IsLCIPresent == true )
					{
						if( m_eCalType == VersaStatCommonDefinitions.ACCalType.V3V4Rev4Base2A)
						{
							CalibrateV3V42ALCI v42Alci = new CalibrateV3V42ALCI(
								dMagTemp, dPhaseTemp,
								Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
								this.ConvertIRange(Convert.ToDouble( m_RawIRange[iAdjustedIndex] )),
								m_RawStatus[iAdjustedIndex]);
							returnMe = v42Alci.Real;
						}
						else if( m_eCalType == VersaStatCommonDefinitions.ACCalType.V3V4Rev4Base)
						{
							CalibrateV3V4R3 v4 = new CalibrateV3V4R3(
								dMagTemp, dPhaseTemp,
								Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
								this.ConvertIRange(Convert.ToDouble( m_RawIRange[iAdjustedIndex] )),
								m_RawStatus[iAdjustedIndex]);
							returnMe = v4.Real;
						}
						else if( m_eCalType == VersaStatCommonDefinitions.ACCalType.PreV3V4)
						{
							double dRange = ConvertIRange( Convert.ToInt32( m_RawIRange[iAdjustedIndex] ) );
							//
							// For any pre-v3 hardware (or undefined) - correct versa errors only (for 2mA or less current ranges).
							//
							if( dRange < cdCurrentRange_2mA )
								dRange = cdCurrentRange_2mA;
											
							CalibrateV3V4 cv3 = new CalibrateV3V4(
								dMagTemp, dPhaseTemp, 
								Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
								dRange,
								m_RawStatus[iAdjustedIndex]);
												
							if( this.m_bEnableCalibrationLCI )
							{
								CalibrateLCI clci;
								//
								// Correct LCI errors.
								//
								clci = new CalibrateLCI(
									cv3.Magnitude, cv3.Phase,
									Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
									Convert.ToInt32( m_RawIRange[iAdjustedIndex] ),
									m_RawStatus[iAdjustedIndex]);
								returnMe = clci.Real;
							}
							else
								returnMe = cv3.Real;
						}
					}
					else
					{
						if( m_eCalType == VersaStatCommonDefinitions.ACCalType.V3V4Rev4Base2A)
						{
							CalibrateV3V42A v42 = new CalibrateV3V42A(
								dMagTemp, dPhaseTemp,
								Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
								this.ConvertIRange(Convert.ToDouble( m_RawIRange[iAdjustedIndex] )),
								m_RawStatus[iAdjustedIndex]);
							returnMe = v42.Real;
						}
						else if( m_eCalType == VersaStatCommonDefinitions.ACCalType.V3V4Rev4Base)
						{
							CalibrateV3V4R3 v4 = new CalibrateV3V4R3(
								dMagTemp, dPhaseTemp,
								Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
								this.ConvertIRange(Convert.ToDouble( m_RawIRange[iAdjustedIndex] )),
								m_RawStatus[iAdjustedIndex]);
							returnMe = v4.Real;
						}
						else if( m_eCalType == VersaStatCommonDefinitions.ACCalType.PreV3V4)
						{
							CalibrateV3V4 cv3 = new CalibrateV3V4(
								dMagTemp, dPhaseTemp,
								Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
								this.ConvertIRange(Convert.ToDouble( m_RawIRange[iAdjustedIndex] )),
								m_RawStatus[iAdjustedIndex]);
							returnMe = cv3.Real;
						}
					}
				}
			}
			return returnMe;
		}

		/// <summary>
		/// E2 counterpart with only the TechniqueType2 corrections. The mode comes from the main
		/// status word and status2 goes to the calibrator; without a matching set, the raw Z2 real
		/// part is returned.
		/// </summary>
		public double GetZ2RealWithCalibrationCorrection(int iAdjustedIndex)
		{
			double returnMe = Convert.ToDouble( this.m_RawZ2Real[iAdjustedIndex] );

			double dMagTemp = Math.Sqrt(
				Math.Pow(Convert.ToDouble(m_RawZ2Real[iAdjustedIndex]),2.0)  +
				Math.Pow(Convert.ToDouble(m_RawZ2Imag[iAdjustedIndex]),2.0)
				);

			double dPhaseTemp = (Math.Atan2( Convert.ToDouble(m_RawZ2Imag[iAdjustedIndex])
				, Convert.ToDouble(m_RawZ2Real[iAdjustedIndex])))*360/Math.PI/2;

			if( (m_RawStatus[iAdjustedIndex] & ciPStatGStatMode) != 0 )
			{
				if( m_eCalType == VersaStatCommonDefinitions.ACCalType.TechniqueType2 && FileGStatACCalibrationE2 != null)
				{
					FileGStatACCalibrationE2.SetParameters( 
						dMagTemp, dPhaseTemp, 
						Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
						Convert.ToInt32( m_RawIRange[iAdjustedIndex] ),
						m_RawStatus2[iAdjustedIndex],
						Convert.ToDouble( m_RawACAmplitude[iAdjustedIndex] ) );

					returnMe = FileGStatACCalibrationE2.Real;
				}
			}
			else if( (m_RawStatus[iAdjustedIndex] & ciPStatGStatMode) == 0 && m_eCalType == VersaStatCommonDefinitions.ACCalType.TechniqueType2)
			{
				if( FilePStatACCalibrationE2 != null)
				{
					if( IsLCIPresent == false )
					{
						FilePStatACCalibrationE2.SetParameters( 
							dMagTemp, dPhaseTemp, 
							Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
							Convert.ToInt32( m_RawIRange[iAdjustedIndex] ),
							m_RawStatus2[iAdjustedIndex],
							Convert.ToDouble( m_RawACAmplitude[iAdjustedIndex] ) );

						returnMe = FilePStatACCalibrationE2.Real;
					}
					else
					{
						int iRange = Convert.ToInt32( m_RawIRange[iAdjustedIndex] );
						if( iRange > ciCurrentRange_2mA )
							iRange = ciCurrentRange_2mA;
						//
						// Correct for main Versa cal errors up to 2mA.
						//
						FilePStatACCalibrationE2.SetParameters( 
							dMagTemp, dPhaseTemp, 
							Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
							iRange,
							m_RawStatus2[iAdjustedIndex],
							Convert.ToDouble( m_RawACAmplitude[iAdjustedIndex] ) );
											
						if( this.m_bEnableCalibrationLCI )
						{
							CalibrateLCI clci;
							//
							// Correct LCI errors.
							//
							clci = new CalibrateLCI(
								FilePStatACCalibrationE2.Magnitude, FilePStatACCalibrationE2.Phase,
								Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
								Convert.ToInt32( m_RawIRange[iAdjustedIndex] ),
								m_RawStatus2[iAdjustedIndex]);
							returnMe = clci.Real;
						}
						else
							returnMe = FilePStatACCalibrationE2.Real;
					}
				}
			}

			return returnMe;
		}

		/// <summary>
		/// Imaginary counterpart of GetZRealWithCalibrationCorrection. Under TechniqueType2 in
		/// PStat mode, it passes the recorded range to FilePStatACCalibrationE1 whether or not the
		/// data carries the LCI bit.
		/// </summary>
		public double GetZImagWithCalibrationCorrection(int iAdjustedIndex)
		{
			double returnMe = Convert.ToDouble( this.m_RawZImag[iAdjustedIndex] );

			if( (m_RawStatus[iAdjustedIndex] & ciPStatGStatMode) != 0 )
			{
				if( m_eCalType == VersaStatCommonDefinitions.ACCalType.TechniqueType2 && FileGStatACCalibrationE1 != null )
				{
					double dMagTemp = Math.Sqrt(
						Math.Pow(Convert.ToDouble(m_RawZReal[iAdjustedIndex]),2.0)  +
						Math.Pow(Convert.ToDouble(m_RawZImag[iAdjustedIndex]),2.0)
						);

					double dPhaseTemp = (Math.Atan2( Convert.ToDouble(m_RawZImag[iAdjustedIndex])
						, Convert.ToDouble(m_RawZReal[iAdjustedIndex])))*360/Math.PI/2;

					FileGStatACCalibrationE1.SetParameters( 
						dMagTemp, dPhaseTemp, 
						Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
						Convert.ToInt32( m_RawIRange[iAdjustedIndex] ),
						m_RawStatus[iAdjustedIndex],
						Convert.ToDouble( m_RawACAmplitude[iAdjustedIndex] ) );

					returnMe = FileGStatACCalibrationE1.Imaginary;
				}
			}
			else if( (m_RawStatus[iAdjustedIndex] & ciPStatGStatMode) == 0 )
			{
				if( m_eCalType == VersaStatCommonDefinitions.ACCalType.TechniqueType2)
				{
					if( FilePStatACCalibrationE1 != null)
					{
						double dMagTemp = Math.Sqrt(
							Math.Pow(Convert.ToDouble(m_RawZReal[iAdjustedIndex]),2.0)  +
							Math.Pow(Convert.ToDouble(m_RawZImag[iAdjustedIndex]),2.0)
							);

						double dPhaseTemp = (Math.Atan2( Convert.ToDouble(m_RawZImag[iAdjustedIndex])
							, Convert.ToDouble(m_RawZReal[iAdjustedIndex])))*360/Math.PI/2;

						FilePStatACCalibrationE1.SetParameters( 
							dMagTemp, dPhaseTemp, 
							Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
							Convert.ToInt32( m_RawIRange[iAdjustedIndex] ),
							m_RawStatus[iAdjustedIndex],
							Convert.ToDouble( m_RawACAmplitude[iAdjustedIndex] ) );

						returnMe = FilePStatACCalibrationE1.Imaginary;
					}
				}
				else if( m_eCalType == VersaStatCommonDefinitions.ACCalType.PMC1000Base)
				{
					double dMagTemp = Math.Sqrt(
						Math.Pow(Convert.ToDouble(m_RawZReal[iAdjustedIndex]),2.0)  +
						Math.Pow(Convert.ToDouble(m_RawZImag[iAdjustedIndex]),2.0)
						);

					double dPhaseTemp = (Math.Atan2( Convert.ToDouble(m_RawZImag[iAdjustedIndex])
						, Convert.ToDouble(m_RawZReal[iAdjustedIndex])))*360/Math.PI/2;

					if( IsLCIPresent == false )
					{
						CalibratePMC1000 cpmc1000 = new CalibratePMC1000(
							dMagTemp, dPhaseTemp, 
							Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
							Convert.ToInt32( m_RawIRange[iAdjustedIndex] ),
							m_RawStatus[iAdjustedIndex]);
						returnMe = cpmc1000.Imaginary;
					}
					else
					{
						int iRange = Convert.ToInt32( m_RawIRange[iAdjustedIndex] );
						if( iRange > ciCurrentRange_2mA )
							iRange = ciCurrentRange_2mA;
									
						CalibratePMC1000 cpmc1000 = new CalibratePMC1000(
							dMagTemp, dPhaseTemp, 
							Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
							iRange,
							m_RawStatus[iAdjustedIndex]);
											
						if( this.m_bEnableCalibrationLCI )
						{
							CalibrateLCI clci;
							clci = new CalibrateLCI(
								cpmc1000.Magnitude, cpmc1000.Phase,
								Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
								Convert.ToInt32( m_RawIRange[iAdjustedIndex] ),
								m_RawStatus[iAdjustedIndex]);
							returnMe = clci.Imaginary;
						}
						else
							returnMe = cpmc1000.Imaginary;
					}
				}
				else if( m_eCalType == VersaStatCommonDefinitions.ACCalType.PARSTAT4000Base)
				{
					double dMagTemp = Math.Sqrt(
						Math.Pow(Convert.ToDouble(m_RawZReal[iAdjustedIndex]),2.0)  +
						Math.Pow(Convert.ToDouble(m_RawZImag[iAdjustedIndex]),2.0)
						);

					double dPhaseTemp = (Math.Atan2( Convert.ToDouble(m_RawZImag[iAdjustedIndex])
						, Convert.ToDouble(m_RawZReal[iAdjustedIndex])))*360/Math.PI/2;

					if( IsLCIPresent == false )
					{
						Calibrate4000HF c4HF = new Calibrate4000HF(
							dMagTemp, dPhaseTemp, 
							Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
							Convert.ToInt32( m_RawIRange[iAdjustedIndex] ),
							m_RawStatus[iAdjustedIndex]);
						returnMe = c4HF.Imaginary;
					}
					else
					{
						int iRange = Convert.ToInt32( m_RawIRange[iAdjustedIndex] );
						if( iRange > ciCurrentRange_2mA )
							iRange = ciCurrentRange_2mA;
									
						Calibrate4000HF c4HF = new Calibrate4000HF(
							dMagTemp, dPhaseTemp, 
							Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
							iRange,
							m_RawStatus[iAdjustedIndex]);
											
						if( this.m_bEnableCalibrationLCI )
						{
							CalibrateLCI clci;
							clci = new CalibrateLCI(
								c4HF.Magnitude, c4HF.Phase,
								Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
								Convert.ToInt32( m_RawIRange[iAdjustedIndex] ),
								m_RawStatus[iAdjustedIndex]);
							returnMe = clci.Imaginary;
						}
						else
							returnMe = c4HF.Imaginary;
					}
				}
				else
				{
					double dMagTemp = Math.Sqrt(
						Math.Pow(Convert.ToDouble(m_RawZReal[iAdjustedIndex]),2.0)  +
						Math.Pow(Convert.ToDouble(m_RawZImag[iAdjustedIndex]),2.0)
						);

					double dPhaseTemp = (Math.Atan2( Convert.ToDouble(m_RawZImag[iAdjustedIndex])
						, Convert.ToDouble(m_RawZReal[iAdjustedIndex])))*360/Math.PI/2;

					if( IsLCIPresent == true )
					{
						if( m_eCalType == VersaStatCommonDefinitions.ACCalType.V3V4Rev4Base2A)
						{
							CalibrateV3V42ALCI v42Alci = new CalibrateV3V42ALCI(
								dMagTemp, dPhaseTemp,
								Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
								this.ConvertIRange(Convert.ToDouble( m_RawIRange[iAdjustedIndex] )),
								m_RawStatus[iAdjustedIndex]);
							returnMe = v42Alci.Imaginary;
						}
						else if( m_eCalType == VersaStatCommonDefinitions.ACCalType.V3V4Rev4Base)
						{
							CalibrateV3V4R3 v4 = new CalibrateV3V4R3(
								dMagTemp, dPhaseTemp,
								Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
								this.ConvertIRange(Convert.ToDouble( m_RawIRange[iAdjustedIndex] )),
								m_RawStatus[iAdjustedIndex]);
							returnMe = v4.Imaginary;
						}
						else if( m_eCalType == VersaStatCommonDefinitions.ACCalType.PreV3V4)
						{
							double dRange = ConvertIRange( Convert.ToInt32( m_RawIRange[iAdjustedIndex] ) );
							//
							// For any pre-v3 hardware (or undefined) - correct versa errors only (for 2mA or less current ranges).
							//
							if( dRange < cdCurrentRange_2mA )
								dRange = cdCurrentRange_2mA;
											
							CalibrateV3V4 cv3 = new CalibrateV3V4(
								dMagTemp, dPhaseTemp, 
								Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
								dRange,
								m_RawStatus[iAdjustedIndex]);
												
							if( this.m_bEnableCalibrationLCI )
							{
								CalibrateLCI clci;
								//
								// Correct LCI errors.
								//
								clci = new CalibrateLCI(
									cv3.Magnitude, cv3.Phase,
									Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
									Convert.ToInt32( m_RawIRange[iAdjustedIndex] ),
									m_RawStatus[iAdjustedIndex]);
								returnMe = clci.Imaginary;
							}
							else
								returnMe = cv3.Imaginary;
						}
					}
					else
					{
						if( m_eCalType == VersaStatCommonDefinitions.ACCalType.V3V4Rev4Base2A)
						{
							CalibrateV3V42A v42 = new CalibrateV3V42A(
								dMagTemp, dPhaseTemp,
								Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
								this.ConvertIRange(Convert.ToDouble( m_RawIRange[iAdjustedIndex] )),
								m_RawStatus[iAdjustedIndex]);
							returnMe = v42.Imaginary;
						}
						else if( m_eCalType == VersaStatCommonDefinitions.ACCalType.V3V4Rev4Base)
						{
							CalibrateV3V4R3 v4 = new CalibrateV3V4R3(
								dMagTemp, dPhaseTemp,
								Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
								this.ConvertIRange(Convert.ToDouble( m_RawIRange[iAdjustedIndex] )),
								m_RawStatus[iAdjustedIndex]);
							returnMe = v4.Imaginary;
						}
						else if( m_eCalType == VersaStatCommonDefinitions.ACCalType.PreV3V4)
						{
							CalibrateV3V4 cv3 = new CalibrateV3V4(
								dMagTemp, dPhaseTemp,
								Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
								this.ConvertIRange(Convert.ToDouble( m_RawIRange[iAdjustedIndex] )),
								m_RawStatus[iAdjustedIndex]);
							returnMe = cv3.Imaginary;
						}
					}
				}
			}

			return returnMe;
		}

		/// <summary>
		/// E2 imaginary part, chosen the same way as GetZ2RealWithCalibrationCorrection.
		/// </summary>
		public double GetZ2ImagWithCalibrationCorrection(int iAdjustedIndex)
		{
			double returnMe = Convert.ToDouble( this.m_RawZ2Imag[iAdjustedIndex] );

			double dMagTemp = Math.Sqrt(
				Math.Pow(Convert.ToDouble(m_RawZ2Real[iAdjustedIndex]),2.0)  +
				Math.Pow(Convert.ToDouble(m_RawZ2Imag[iAdjustedIndex]),2.0)
				);

			double dPhaseTemp = (Math.Atan2( Convert.ToDouble(m_RawZ2Imag[iAdjustedIndex])
				, Convert.ToDouble(m_RawZ2Real[iAdjustedIndex])))*360/Math.PI/2;

			if( (m_RawStatus[iAdjustedIndex] & ciPStatGStatMode) != 0 )
			{
				if( m_eCalType == VersaStatCommonDefinitions.ACCalType.TechniqueType2 && FileGStatACCalibrationE2 != null)
				{
					FileGStatACCalibrationE2.SetParameters( 
						dMagTemp, dPhaseTemp, 
						Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
						Convert.ToInt32( m_RawIRange[iAdjustedIndex] ),
						m_RawStatus2[iAdjustedIndex],
						Convert.ToDouble( m_RawACAmplitude[iAdjustedIndex] ) );

					returnMe = FileGStatACCalibrationE2.Imaginary;
				}
			}
			else if( (m_RawStatus[iAdjustedIndex] & ciPStatGStatMode) == 0 && m_eCalType == VersaStatCommonDefinitions.ACCalType.TechniqueType2 && FilePStatACCalibrationE2 != null)
			{
				if( IsLCIPresent == false )
				{
					FilePStatACCalibrationE2.SetParameters( 
						dMagTemp, dPhaseTemp, 
						Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
						Convert.ToInt32( m_RawIRange[iAdjustedIndex] ),
						m_RawStatus2[iAdjustedIndex],
						Convert.ToDouble( m_RawACAmplitude[iAdjustedIndex] ) );

					returnMe = FilePStatACCalibrationE2.Imaginary;
				}
				else
				{
					int iRange = Convert.ToInt32( m_RawIRange[iAdjustedIndex] );
					if( iRange > ciCurrentRange_2mA )
						iRange = ciCurrentRange_2mA;
					//
					// Correct for main Versa cal errors up to 2mA.
					//
					FilePStatACCalibrationE2.SetParameters( 
						dMagTemp, dPhaseTemp, 
						Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
						iRange,
						m_RawStatus2[iAdjustedIndex],
						Convert.ToDouble( m_RawACAmplitude[iAdjustedIndex] ) );
											
					if( this.m_bEnableCalibrationLCI )
					{
						CalibrateLCI clci;
						//
						// Correct LCI errors.
						//
						clci = new CalibrateLCI(
							FilePStatACCalibrationE2.Magnitude, FilePStatACCalibrationE2.Phase,
							Convert.ToDouble( m_RawFreq[iAdjustedIndex] ), 
							Convert.ToInt32( m_RawIRange[iAdjustedIndex] ),
							m_RawStatus2[iAdjustedIndex]);
						returnMe = clci.Imaginary;
					}
					else
						returnMe = FilePStatACCalibrationE2.Imaginary;
				}
			}

			return returnMe;
		}

		#endregion

		/// <summary>
		/// Runs after Clear and, through ProcessLastPoint, after every ArrayList batch, so each
		/// batch pays for a full collection.
		/// </summary>
		public override void RawDataMemCleanup()
		{
			//
			// If we don't do this we get
			// an out of memory exception.
			//
			System.GC.Collect();
		}

		/// <summary>
		/// Appends an INVALID marker to m_CycleActions and re-evaluates. An open cycle with three
		/// recorded actions then has four and reads as DISCHARGEPHASEEND. It is closed by pushing
		/// the final charge, incrementing m_iCycleNumber and back-filling cycle numbers.
		/// INVALIDCYCLE clears the tracker; in any other state the marker stays in the list.
		/// DISCHARGEPHASEEND is reported only while m_iCycleBeginIndex is set, so the back-fill
		/// never starts at −1.
		/// </summary>
		public override void ProcessLastPoint()
		{
			m_CycleActions.Add( VersaStatCommonDefinitions.ACTIONID.INVALID );
			VersaStatCommonDefinitions.CYCLETRACKINGSTATE eCycleTrackingState = RetrieveCycleTrackingState();
			
			if( eCycleTrackingState == VersaStatCommonDefinitions.CYCLETRACKINGSTATE.DISCHARGEPHASEEND )
			{
                m_RawChargePerCycle.Add(m_dPreviousQ);
                m_iCycleNumber++;
				
				for( int x = m_iCycleBeginIndex;x < m_RawCycleNumber.Count;x++ )
					m_RawCycleNumber[x] = m_iCycleNumber;
				m_iCycleBeginIndex = -1;
				m_CycleActions.Clear();
			}
			else if( eCycleTrackingState == VersaStatCommonDefinitions.CYCLETRACKINGSTATE.INVALIDCYCLE )
			{
				m_iCycleBeginIndex = -1;
				m_CycleActions.Clear();
			}

			RawDataMemCleanup();
		}

		/// <summary>
		/// Classifies m_CycleActions, which must hold at least one entry. With no open cycle, a
		/// first action of CCCV or CONSTANTCURRENT begins one. In a cycle started by CCCV, a second
		/// CCCV means charging continues, a third entry of CONSTANTCURRENT begins discharge, and
		/// any fourth entry ends it. A cycle started by CONSTANTCURRENT expects CONSTANTPOTENTIAL
		/// second and is otherwise the same. Any other pattern, such as CONSTANTCURRENT then CCCV,
		/// is INVALIDCYCLE.
		/// </summary>
		private VersaStatCommonDefinitions.CYCLETRACKINGSTATE RetrieveCycleTrackingState()
		{
			//
			// We need to find the type of state we are in for the
			// vector of received actions here. We do this by testing
			// our vector of actions with several possible 
			// combinations of possible known invariants...
			//
			VersaStatCommonDefinitions.CYCLETRACKINGSTATE eReturnMe = 
				VersaStatCommonDefinitions.CYCLETRACKINGSTATE.INVALIDCYCLE;

			if( m_iCycleBeginIndex == -1 )
			{
				if(	m_CycleActions[0] == VersaStatCommonDefinitions.ACTIONID.CCCV ||
					m_CycleActions[0] == VersaStatCommonDefinitions.ACTIONID.CONSTANTCURRENT )
				{
					eReturnMe = 
						VersaStatCommonDefinitions.CYCLETRACKINGSTATE.CHARGEPHASEBEGIN;				
				}
			}
			else
			{
				if( m_CycleActions[0] == VersaStatCommonDefinitions.ACTIONID.CCCV )
				{
					if( m_CycleActions.Count == 2 &&
						m_CycleActions[1] == VersaStatCommonDefinitions.ACTIONID.CCCV	   )
					{
						eReturnMe = 
							VersaStatCommonDefinitions.CYCLETRACKINGSTATE.CHARGEPHASEINPROGRESS;									
					}
					else if ( m_CycleActions.Count == 3 &&
							  m_CycleActions[2] == VersaStatCommonDefinitions.ACTIONID.CONSTANTCURRENT )
					{
						eReturnMe = 
							VersaStatCommonDefinitions.CYCLETRACKINGSTATE.DISCHARGEPHASEBEGIN;
					}
					else if ( m_CycleActions.Count == 4 )
					{
						eReturnMe = 
							VersaStatCommonDefinitions.CYCLETRACKINGSTATE.DISCHARGEPHASEEND;
					}
				}
				else if( m_CycleActions[0] == VersaStatCommonDefinitions.ACTIONID.CONSTANTCURRENT )
				{
					if( m_CycleActions.Count == 2 &&
						m_CycleActions[1] == VersaStatCommonDefinitions.ACTIONID.CONSTANTPOTENTIAL )
					{
						eReturnMe = 
							VersaStatCommonDefinitions.CYCLETRACKINGSTATE.CHARGEPHASEINPROGRESS;									
					}
					 
					if ( m_CycleActions.Count == 3 &&
						 m_CycleActions[2] == VersaStatCommonDefinitions.ACTIONID.CONSTANTCURRENT )
					{
						eReturnMe = 
							VersaStatCommonDefinitions.CYCLETRACKINGSTATE.DISCHARGEPHASEBEGIN;
					}
					else if ( m_CycleActions.Count == 4 )
					{
						eReturnMe = 
							VersaStatCommonDefinitions.CYCLETRACKINGSTATE.DISCHARGEPHASEEND;
					}
				}
			}
		
			return eReturnMe;
		}

		//
		// This is the workaround for charging using CCCV and then going directly
		// into constant current discharge...
		//
		private void ProcessCycleTrackingData( VersaStatCommonDefinitions.CYCLETRACKINGSTATE eCycleTrackingState )
		{
			// Acts on the state of a new segment. For CONSTANTCURRENT, CONSTANTPOTENTIAL,
			// CONSTANTCURRENT, then any action: the first marks the cycle start at the current
			// point index and the second changes nothing. The third pushes the charge so far. The
			// fourth pushes it again, closes the cycle and restarts tracking from that fourth
			// action, which at once opens the next cycle if it is CCCV or CONSTANTCURRENT.
			// CHARGEPHASEINPROGRESS needs no action.
			if( eCycleTrackingState == VersaStatCommonDefinitions.CYCLETRACKINGSTATE.CHARGEPHASEBEGIN )
			{
				m_iCycleBeginIndex = m_RawCycleNumber.Count;
			}
			else if( eCycleTrackingState == VersaStatCommonDefinitions.CYCLETRACKINGSTATE.CHARGEPHASEEND ||
					 eCycleTrackingState == VersaStatCommonDefinitions.CYCLETRACKINGSTATE.DISCHARGEPHASEBEGIN )
			{
                // At discharge begin this is the charge of the segment just finished, since the
                // new segment's first point has not yet been integrated.
                m_RawChargePerCycle.Add(m_dPreviousQ);
            }
			else if( eCycleTrackingState == VersaStatCommonDefinitions.CYCLETRACKINGSTATE.DISCHARGEPHASEEND )
			{
                m_RawChargePerCycle.Add(m_dPreviousQ);
                m_iCycleNumber++;

				for( int x = m_iCycleBeginIndex;x < m_RawCycleNumber.Count;x++ )
					m_RawCycleNumber[x] = m_iCycleNumber;
				m_iCycleBeginIndex = -1;

				// The newest action, the one that ended the cycle, seeds the list for the next
				// cycle.
				VersaStatCommonDefinitions.ACTIONID eLatestAction = m_CycleActions[m_CycleActions.Count - 1];

				m_CycleActions.Clear();
				m_CycleActions.Add( eLatestAction );
				eCycleTrackingState = RetrieveCycleTrackingState();

				//
				// Workaround...
				//
				if( eCycleTrackingState == VersaStatCommonDefinitions.CYCLETRACKINGSTATE.CHARGEPHASEBEGIN )
				{
					m_iCycleBeginIndex = m_RawCycleNumber.Count;
				}
				else if( eCycleTrackingState == VersaStatCommonDefinitions.CYCLETRACKINGSTATE.INVALIDCYCLE )
				{
					m_iCycleBeginIndex = -1;
					m_CycleActions.Clear();
				}
			}
			else if( eCycleTrackingState == VersaStatCommonDefinitions.CYCLETRACKINGSTATE.INVALIDCYCLE )
			{
				// An unrecognised sequence drops the open cycle, keeps only the newest action and
				// re-evaluates, so a segment that can begin a cycle still begins one.
				m_iCycleBeginIndex = -1;
				VersaStatCommonDefinitions.ACTIONID eLatestAction = m_CycleActions[m_CycleActions.Count - 1];

				m_CycleActions.Clear();
				m_CycleActions.Add( eLatestAction );
				eCycleTrackingState = RetrieveCycleTrackingState();

				//
				// Workaround...
				//
				if( eCycleTrackingState == VersaStatCommonDefinitions.CYCLETRACKINGSTATE.CHARGEPHASEBEGIN )
				{
					m_iCycleBeginIndex = m_RawCycleNumber.Count;
				}
				else if( eCycleTrackingState == VersaStatCommonDefinitions.CYCLETRACKINGSTATE.INVALIDCYCLE )
				{
					m_iCycleBeginIndex = -1;
					m_CycleActions.Clear();
				}
			}
		}
		#endregion
		/// <summary>
		/// Static copy of the type list, usable without an instance. It holds the same text as
		/// strDataTypes, so the two must be edited together.
		/// </summary>
		public static string strStaticDataTypes = "Potential (V),Current (A),Elapsed Time (s),I Range (A),Charge (C),Sync ADC Input (V),Forward I (A),Reverse I (A),Delta I (F-R) (A),Delta I (R-F) (A),Applied Potential (V),Corrosion Rate (mpy),Frequency (Hz),SQRT of Frequency (Hz),1/SQRT of Frequency (Hz),|Z| (ohms),Zre (ohms),Zim (ohms),Phase of Z (deg),|ZAux| (ohms),ZreAux (ohms),ZimAux (ohms),Phase of ZAux (deg),|Y| (S),Yre (S),Yim (S),Phase of Y (deg),|C| (F),Cre (F),Cim (F),1/C (F),1/C² (F),L (H),|Vac| (V),Vacre (V),Vacim (V),Phase of Vac (deg),|VAUXac| (V),VAUXacre (V),VAUXacim (V),Phase of VAUXac (deg),|Iac| (A),Iacre (A),Iacim (A),Phase of Iac (deg),AAI Chn 0 (V),AAI Chn 1 (V),AAI Chn 2 (V),AAI Chn 3 (V),Segment,Point,E Gain,I Gain,I RMS (A),E RMS (V),Capacity (Ah),|Capacity| (Ah),Resistance (ohms),|Current| (A),Power (W),Energy (Wh),CE-RE Potential (V),|Capacity| (mAh),Cycle Number,Coulombic Efficiency,dQ/dV (Ah/V),dV/dQ (V/Ah),ActionId,E2 Potential (V),E2 RMS (V),E2 Energy (Wh),E2 Power (W),E2 Resistance (ohms),E2 Gain,E2 |Z| (ohms),E2 Zre (ohms),E2 Zim (ohms),E2 Phase of Z (deg),E2 |Y| (S),E2 Yre (S),E2 Yim (S),E2 Phase of Y (deg),E2 |C| (F),E2 Cre (F),E2 Cim (F),E2 1/C (F),E2 1/C² (F),E2 L (H),E2 |Vac| (V),E2 Vacre (V),E2 Vacim (V),E2 Phase of Vac (deg)";
	}
	#endregion
}
