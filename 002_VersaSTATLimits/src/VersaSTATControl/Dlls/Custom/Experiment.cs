/*
 * Builds a sequence of instrument actions in memory, sends it when started, and collects the
 * points the instrument returns. Each Add method appends an action id with its comma separated
 * parameter text. Start sends CLEAR, then every action in order, readies the shared VersaSTATData
 * store and sends START. Every status query and data getter first pulls new bytes from the
 * instrument into that store, so polling IsSequenceRunning during a run keeps the store filled.
 * The getters then read named columns from the store by point index, the example program going
 * from 0 up to GetNumPointsAvailable.
 */
using System;
using System.Collections.Generic;
using ACTIONID = VersaStatCommonDefinitions.ACTIONID;

namespace VersaSTATControl
{
	/// <summary>
	/// Class that builds a sequence of actions, runs it on the instrument and reads back its data
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class Experiment : IExperiment
	{
		/// <summary>
		/// Every command and data read goes through this instrument; when it is closed, commands
		/// get an empty reply and reads get no bytes, so Start returns false and IsSequenceRunning
		/// returns false.
		/// </summary>
		private Instrument m_Instrument;
		/// <summary>
		/// Built from the instrument's AC calibration type, so the instrument must already hold its
		/// capability word when the constructor runs, as Instrument.Connect ensures by creating
		/// this object after reading it; Start passes the type again before each run.
		/// </summary>
		private VersaSTATData m_Data;
		/// <summary>
		/// The sequence in the order it will run; the same action may appear more than once, and
		/// Start sends the list without emptying it, so a sequence that has been started can be
		/// started again.
		/// </summary>
		private List<KeyValuePair<ACTIONID, string>> m_Actions = new List<KeyValuePair<ACTIONID, string>>();

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="Inst">The Instrument</param>
		public Experiment(Instrument Inst)
		{
			m_Instrument = Inst;
			m_Data = new VersaSTATData(Inst.ACCalType, Inst);
		}

		#region Sequence

		/// <summary>
		/// Appends an action with its parameters (comma separated values) to the sequence
		/// </summary>
		private bool Add(ACTIONID eAction, string strParameters)
		{
			// Changing the list while the instrument runs is refused with false; this check costs
			// a data read and a STATUS round trip on every Add.
			if (IsSequenceRunning())
				return false;

			m_Actions.Add(new KeyValuePair<ACTIONID, string>(eAction, strParameters));
			return true;
		}

		/// <summary>
		/// Lists the sequence, one action and its parameters a line
		/// </summary>
		public string GetActionList()
		{
			// Each line is the action name and its parameter text, e.g. POTENTIOSTATIC,0.5; an
			// action added with no parameters ends with a bare comma, as MEASUREOC,.
			List<string> actions = new List<string>();
			foreach (KeyValuePair<ACTIONID, string> action in m_Actions)
				actions.Add(action.Key + "," + action.Value);
			// Lines are joined with the platform's newline; an empty sequence gives an empty
			// string.
			return string.Join(Environment.NewLine, actions.ToArray());
		}

		/// <summary>
		/// Sends the sequence to the instrument and starts it
		/// </summary>
		public bool Start()
		{
			// An empty sequence is not started, nor is a new one while a run is going on.
			if (m_Actions.Count == 0 || IsSequenceRunning())
				return false;

			// Sent before the actions on every Start, a restart of the same list included; its
			// reply is not checked, unlike the ACTION and START replies.
			m_Instrument.SendDirectCommand("CLEAR");
			foreach (KeyValuePair<ACTIONID, string> action in m_Actions)
			{
				// Each action goes as ACTION ~name~parameters~, e.g. AddPotentiostatic("0.5")
				// sends ACTION ~POTENTIOSTATIC~0.5~ and AddMeasureOpenCircuit sends ACTION
				// ~MEASUREOC~~. The first reply other than OK ends Start with false, before the
				// data store is prepared or START is sent; with the instrument closed the reply is
				// empty, so Start returns false here.
				if (m_Instrument.SendDirectCommand("ACTION ~" + action.Key + "~" + action.Value + "~") != "OK")
					return false;
			}

			// The store is readied only after every action was accepted and before START, so no
			// point of the new run reaches it unprepared; the calibration type is read again from
			// the instrument at this point.
			m_Data.PrepareForExperimentStart(m_Instrument.ACCalType);
			// True only when the instrument answers START with OK.
			return m_Instrument.SendDirectCommand("START") == "OK";
		}

		public void Stop()
		{
			// The reply is not checked; the local sequence and the collected data stay as they
			// are, unlike with Clear.
			m_Instrument.SendDirectCommand("STOP");
		}

		/// <summary>
		/// Ends the running action; the sequence goes on with the next one
		/// </summary>
		public void Skip()
		{
			// The reply is not checked, as with STOP.
			m_Instrument.SendDirectCommand("SKIP");
		}

		public bool IsSequenceRunning()
		{
			// New data is read before the status query, so a caller polling this method, as the
			// example program does every 50 ms, moves each batch of points into the store while
			// the run goes on.
			ReadNewData();
			// Any reply other than RUNNING, including the empty one of a closed instrument, counts
			// as not running.
			return m_Instrument.SendDirectCommand("STATUS") == "RUNNING";
		}

		/// <summary>
		/// Empties the sequence and the data
		/// </summary>
		public void Clear()
		{
			// A running sequence is stopped first; the STOP reply is not checked.
			if (IsSequenceRunning())
				Stop();
			// Bytes the instrument hands over now are passed to the store before the store is
			// emptied, rather than at a later read after the clear.
			ReadNewData();
			// Only the local list and data are emptied; nothing is sent to the instrument here,
			// and the next Start sends CLEAR before its actions.
			m_Actions.Clear();
			m_Data.Clear();
		}

		/// <summary>
		/// Each Add method appends one action through Add and returns its result: false while a
		/// sequence runs, else true. The parameter text is passed through unchecked, so its values
		/// and their order must be what the instrument expects for that action, with numbers
		/// written using a point as the decimal separator since a comma separates values.
		/// </summary>
		public bool AddAutoCurrentRangeSetup(string strParameters) { return Add(ACTIONID.AUTOCR, strParameters); }
		public bool AddChronoamperometry(string strParameters) { return Add(ACTIONID.CHRONOAMP, strParameters); }
		public bool AddChronocoulometry(string strParameters) { return Add(ACTIONID.CHRONOCOULOMETRY, strParameters); }
		public bool AddChronopotentiometry(string strParameters) { return Add(ACTIONID.CHRONOPOT, strParameters); }
		public bool AddCommon(string strParameters) { return Add(ACTIONID.COMMON, strParameters); }
		public bool AddConstantCurrent(string strParameters) { return Add(ACTIONID.CONSTANTCURRENT, strParameters); }
		public bool AddConstantPotential(string strParameters) { return Add(ACTIONID.CONSTANTPOTENTIAL, strParameters); }
		public bool AddConstantPower(string strParameters) { return Add(ACTIONID.CONSTANTPOWER, strParameters); }
		public bool AddConstantResistance(string strParameters) { return Add(ACTIONID.CONSTANTRESISTANCE, strParameters); }
		public bool AddCorrosionOpenCircuit(string strParameters) { return Add(ACTIONID.CORROSIONOPENCIRCUIT, strParameters); }
		public bool AddCyclicPolarization(string strParameters) { return Add(ACTIONID.CYCLICPOLARIZATION, strParameters); }
		public bool AddCyclicVoltammetry(string strParameters) { return Add(ACTIONID.CYCLICVOLTAMMETRY, strParameters); }
		public bool AddDACControl(string strParameters) { return Add(ACTIONID.DAC, strParameters); }
		public bool AddDiffPulseVoltammetry(string strParameters) { return Add(ACTIONID.DIFFPULSEVOLTAMMETRY, strParameters); }
		public bool AddEISGalvanostatic(string strParameters) { return Add(ACTIONID.EISGALVANOSTATIC, strParameters); }
		public bool AddEISPotentiostatic(string strParameters) { return Add(ACTIONID.EISPOTENTIOSTATIC, strParameters); }
		public bool AddElectrochemicalNoise(string strParameters) { return Add(ACTIONID.ECN, strParameters); }
		public bool AddEnergyOpenCircuit(string strParameters) { return Add(ACTIONID.ENERGYOPENCIRCUIT, strParameters); }
		public bool AddFastGalvanicPulses(string strParameters) { return Add(ACTIONID.FASTGALPULSES, strParameters); }
		public bool AddFastPotentialPulses(string strParameters) { return Add(ACTIONID.FASTPOTPULSES, strParameters); }
		public bool AddGalvanicControlLPR(string strParameters) { return Add(ACTIONID.GALVANICCONTROLLINEARPOLARIZATION, strParameters); }
		public bool AddGalvanicCorrosion(string strParameters) { return Add(ACTIONID.GALVANICCORROSION, strParameters); }
		public bool AddGalvanodynamic(string strParameters) { return Add(ACTIONID.GALVANODYNAMIC, strParameters); }
		public bool AddGalvanostatic(string strParameters) { return Add(ACTIONID.GALVANOSTATIC, strParameters); }
		public bool AddLinearPolarizationResistance(string strParameters) { return Add(ACTIONID.LINEARPOLARIZATION, strParameters); }
		public bool AddLinearScanVoltammetry(string strParameters) { return Add(ACTIONID.LINEARSCANVOLTAMMETRY, strParameters); }
		public bool AddLoop(string strParameters) { return Add(ACTIONID.LOOP, strParameters); }
		/// <summary>
		/// Takes no parameters, so the action is stored with empty text and sent as ACTION
		/// ~MEASUREOC~~; GetLastMeasuredOC finds the points of this action by its id.
		/// </summary>
		public bool AddMeasureOpenCircuit() { return Add(ACTIONID.MEASUREOC, ""); }
		public bool AddMultiCyclicVoltammetry(string strParameters) { return Add(ACTIONID.MULTICYCLICVOLTAMMETRY, strParameters); }
		public bool AddMultiVertexScan(string strParameters) { return Add(ACTIONID.MULTIVERTEXSCAN, strParameters); }
		public bool AddNormalPulseVoltammetry(string strParameters) { return Add(ACTIONID.NORMALPULSEVOLTAMMETRY, strParameters); }
		public bool AddOpenCircuit(string strParameters) { return Add(ACTIONID.OPENCIRCUIT, strParameters); }
		public bool AddPotentiodynamic(string strParameters) { return Add(ACTIONID.POTENTIODYNAMIC, strParameters); }
		public bool AddPotentiostatic(string strParameters) { return Add(ACTIONID.POTENTIOSTATIC, strParameters); }
		public bool AddRecurrentGalvanicPulses(string strParameters) { return Add(ACTIONID.RECURRENTGALPULSES, strParameters); }
		public bool AddRecurrentPotentialPulses(string strParameters) { return Add(ACTIONID.RECURRENTPOTPULSES, strParameters); }
		public bool AddReverseNormalPulseVoltammetry(string strParameters) { return Add(ACTIONID.REVERSEPULSEVOLTAMMETRY, strParameters); }
		public bool AddSplitLPR(string strParameters) { return Add(ACTIONID.SPLITLINEARPOLARIZATION, strParameters); }
		public bool AddSquarewaveVoltammetry(string strParameters) { return Add(ACTIONID.SQUAREWAVEVOLTAMMETRY, strParameters); }
		public bool AddStaircaseCyclicVoltammetry(string strParameters) { return Add(ACTIONID.STAIRCASECYCLICVOLTAMMETRY, strParameters); }
		public bool AddStaircaseLinearScanVoltammetry(string strParameters) { return Add(ACTIONID.STAIRCASELINEARSCANVOLTAMMETRY, strParameters); }
		public bool AddStaircaseMultiCyclicVoltammetry(string strParameters) { return Add(ACTIONID.STAIRCASEMULTICYCLICVOLTAMMETRY, strParameters); }
		public bool AddTafel(string strParameters) { return Add(ACTIONID.TAFEL, strParameters); }
		public bool AddZeroResistanceAmmeter(string strParameters) { return Add(ACTIONID.ZRA, strParameters); }

		#endregion

		#region Data

		private void ReadNewData()
		{
			// The instrument gives an empty array when closed; empty reads are not passed to the
			// store.
			byte[] data = m_Instrument.ReadData();
			if (data.Length > 0)
				m_Data.ProcessNewData(data);
		}

		public int GetNumPointsAvailable()
		{
			// The count is taken after the read, so it includes the batch just fetched.
			ReadNewData();
			return m_Data.NumPointsReady;
		}

		/// <summary>
		/// Returns the potential of the last open circuit measurement
		/// </summary>
		public float GetLastMeasuredOC()
		{
			// Scans the ActionId of every ready point from the last one back and returns the
			// Potential (V) of the newest point that came from a MEASUREOC action, e.g. ids
			// [MEASUREOC, MEASUREOC, POTENTIOSTATIC] give the potential of point 1.
			int iCount = GetNumPointsAvailable();
			double[] actions = m_Data.GetData("ActionId", 0, iCount, false, false, "", false);
			for (int i = iCount - 1; i >= 0; i--)
			{
				// ActionId values come back as doubles, so the enum is cast to double for the
				// comparison.
				if (actions[i] == (double)ACTIONID.MEASUREOC)
					return (float)GetData("Potential (V)", i, 1)[0];
			}
			// With no ready points or no open circuit point the result is 0, which a caller cannot
			// tell apart from a measured 0 V.
			return 0.0f;
		}

		/// <summary>
		/// Every public data getter comes here: new bytes are read first, then iNumPoints values of
		/// the named column are returned starting at point iStart.
		/// </summary>
		private double[] GetData(string strType, int iStart, int iNumPoints)
		{
			ReadNewData();
			return m_Data.GetData(strType, iStart, iNumPoints, false, false, "", false);
		}

		public string[] GetDataComment(int iStart, int iNumPoints)
		{
			// Comments are read from the store the same way, after a fresh read.
			ReadNewData();
			return m_Data.GetComment(iStart, iNumPoints);
		}

		public string GetDataComment(int index)
		{
			// Reads a range of one point and returns its only entry.
			return GetDataComment(index, 1)[0];
		}

		/// <summary>
		/// Ranged getters: each maps a method to a column name of the store, and the name must
		/// match the store's exactly, units and symbols such as |Z|, ² and the E2 prefix included.
		/// </summary>
		public double[] GetDataAAIChn0(int iStart, int iNumPoints) { return GetData("AAI Chn 0 (V)", iStart, iNumPoints); }
		public double[] GetDataAAIChn1(int iStart, int iNumPoints) { return GetData("AAI Chn 1 (V)", iStart, iNumPoints); }
		public double[] GetDataAAIChn2(int iStart, int iNumPoints) { return GetData("AAI Chn 2 (V)", iStart, iNumPoints); }
		public double[] GetDataAAIChn3(int iStart, int iNumPoints) { return GetData("AAI Chn 3 (V)", iStart, iNumPoints); }
		public double[] GetDataAdmittanceImaginary(int iStart, int iNumPoints) { return GetData("Yim (S)", iStart, iNumPoints); }
		public double[] GetDataAdmittanceMagnitude(int iStart, int iNumPoints) { return GetData("|Y| (S)", iStart, iNumPoints); }
		public double[] GetDataAdmittancePhase(int iStart, int iNumPoints) { return GetData("Phase of Y (deg)", iStart, iNumPoints); }
		public double[] GetDataAdmittanceReal(int iStart, int iNumPoints) { return GetData("Yre (S)", iStart, iNumPoints); }
		public double[] GetDataAppliedPotential(int iStart, int iNumPoints) { return GetData("Applied Potential (V)", iStart, iNumPoints); }
		public double[] GetDataCapacitanceImaginary(int iStart, int iNumPoints) { return GetData("Cim (F)", iStart, iNumPoints); }
		public double[] GetDataCapacitanceMagnitude(int iStart, int iNumPoints) { return GetData("|C| (F)", iStart, iNumPoints); }
		public double[] GetDataCapacitanceReal(int iStart, int iNumPoints) { return GetData("Cre (F)", iStart, iNumPoints); }
		public double[] GetDataCharge(int iStart, int iNumPoints) { return GetData("Charge (C)", iStart, iNumPoints); }
		public double[] GetDataCurrent(int iStart, int iNumPoints) { return GetData("Current (A)", iStart, iNumPoints); }
		public double[] GetDataCurrentRange(int iStart, int iNumPoints) { return GetData("I Range (A)", iStart, iNumPoints); }
		public double[] GetDataDeltaCurrentFR(int iStart, int iNumPoints) { return GetData("Delta I (F-R) (A)", iStart, iNumPoints); }
		public double[] GetDataDeltaCurrentRF(int iStart, int iNumPoints) { return GetData("Delta I (R-F) (A)", iStart, iNumPoints); }
		public double[] GetDataEGain(int iStart, int iNumPoints) { return GetData("E Gain", iStart, iNumPoints); }
		public double[] GetDataElapsedTime(int iStart, int iNumPoints) { return GetData("Elapsed Time (s)", iStart, iNumPoints); }
		public double[] GetDataForwardCurrent(int iStart, int iNumPoints) { return GetData("Forward I (A)", iStart, iNumPoints); }
		public double[] GetDataFrequency(int iStart, int iNumPoints) { return GetData("Frequency (Hz)", iStart, iNumPoints); }
		public double[] GetDataIACImaginary(int iStart, int iNumPoints) { return GetData("Iacim (A)", iStart, iNumPoints); }
		public double[] GetDataIACMagnitude(int iStart, int iNumPoints) { return GetData("|Iac| (A)", iStart, iNumPoints); }
		public double[] GetDataIACPhase(int iStart, int iNumPoints) { return GetData("Phase of Iac (deg)", iStart, iNumPoints); }
		public double[] GetDataIACReal(int iStart, int iNumPoints) { return GetData("Iacre (A)", iStart, iNumPoints); }
		public double[] GetDataIGain(int iStart, int iNumPoints) { return GetData("I Gain", iStart, iNumPoints); }
		public double[] GetDataImpedanceImaginary(int iStart, int iNumPoints) { return GetData("Zim (ohms)", iStart, iNumPoints); }
		public double[] GetDataImpedanceMagnitude(int iStart, int iNumPoints) { return GetData("|Z| (ohms)", iStart, iNumPoints); }
		public double[] GetDataImpedancePhase(int iStart, int iNumPoints) { return GetData("Phase of Z (deg)", iStart, iNumPoints); }
		public double[] GetDataImpedanceReal(int iStart, int iNumPoints) { return GetData("Zre (ohms)", iStart, iNumPoints); }
		public double[] GetDataInductance(int iStart, int iNumPoints) { return GetData("L (H)", iStart, iNumPoints); }
		public double[] GetDataOneOverCapacitance(int iStart, int iNumPoints) { return GetData("1/C (F)", iStart, iNumPoints); }
		public double[] GetDataOneOverCapacitanceSquared(int iStart, int iNumPoints) { return GetData("1/C² (F)", iStart, iNumPoints); }
		public double[] GetDataOneOverSqrtOfFrequency(int iStart, int iNumPoints) { return GetData("1/SQRT of Frequency (Hz)", iStart, iNumPoints); }
		public double[] GetDataPoint(int iStart, int iNumPoints) { return GetData("Point", iStart, iNumPoints); }
		public double[] GetDataPotential(int iStart, int iNumPoints) { return GetData("Potential (V)", iStart, iNumPoints); }
		public double[] GetDataReverseCurrent(int iStart, int iNumPoints) { return GetData("Reverse I (A)", iStart, iNumPoints); }
		public double[] GetDataSegment(int iStart, int iNumPoints) { return GetData("Segment", iStart, iNumPoints); }
		public double[] GetDataSqrtOfFrequency(int iStart, int iNumPoints) { return GetData("SQRT of Frequency (Hz)", iStart, iNumPoints); }
		public double[] GetDataSyncADCInput(int iStart, int iNumPoints) { return GetData("Sync ADC Input (V)", iStart, iNumPoints); }
		public double[] GetDataVACImaginary(int iStart, int iNumPoints) { return GetData("Vacim (V)", iStart, iNumPoints); }
		public double[] GetDataVACMagnitude(int iStart, int iNumPoints) { return GetData("|Vac| (V)", iStart, iNumPoints); }
		public double[] GetDataVACPhase(int iStart, int iNumPoints) { return GetData("Phase of Vac (deg)", iStart, iNumPoints); }
		public double[] GetDataVACReal(int iStart, int iNumPoints) { return GetData("Vacre (V)", iStart, iNumPoints); }
		/// <summary>
		/// The E2 columns are reached only through these ranged getters; none of them has a
		/// single-point form below.
		/// </summary>
		public double[] GetDataE2Potential(int iStart, int iNumPoints) { return GetData("E2 Potential (V)", iStart, iNumPoints); }
		public double[] GetDataE2ImpedanceMagnitude(int iStart, int iNumPoints) { return GetData("E2 |Z| (ohms)", iStart, iNumPoints); }
		public double[] GetDataE2ImpedanceReal(int iStart, int iNumPoints) { return GetData("E2 Zre (ohms)", iStart, iNumPoints); }
		public double[] GetDataE2ImpedanceImaginary(int iStart, int iNumPoints) { return GetData("E2 Zim (ohms)", iStart, iNumPoints); }
		public double[] GetDataE2ImpedancePhase(int iStart, int iNumPoints) { return GetData("E2 Phase of Z (deg)", iStart, iNumPoints); }
		public double[] GetDataE2AdmittanceMagnitude(int iStart, int iNumPoints) { return GetData("E2 |Y| (S)", iStart, iNumPoints); }
		public double[] GetDataE2AdmittanceReal(int iStart, int iNumPoints) { return GetData("E2 Yre (S)", iStart, iNumPoints); }
		public double[] GetDataE2AdmittanceImaginary(int iStart, int iNumPoints) { return GetData("E2 Yim (S)", iStart, iNumPoints); }
		public double[] GetDataE2AdmittancePhase(int iStart, int iNumPoints) { return GetData("E2 Phase of Y (deg)", iStart, iNumPoints); }
		public double[] GetDataE2CapacitanceMagnitude(int iStart, int iNumPoints) { return GetData("E2 |C| (F)", iStart, iNumPoints); }
		public double[] GetDataE2CapacitanceReal(int iStart, int iNumPoints) { return GetData("E2 Cre (F)", iStart, iNumPoints); }
		public double[] GetDataE2CapacitanceImaginary(int iStart, int iNumPoints) { return GetData("E2 Cim (F)", iStart, iNumPoints); }
		public double[] GetDataE2VACMagnitude(int iStart, int iNumPoints) { return GetData("E2 |Vac| (V)", iStart, iNumPoints); }
		public double[] GetDataE2VACReal(int iStart, int iNumPoints) { return GetData("E2 Vacre (V)", iStart, iNumPoints); }
		public double[] GetDataE2VACImaginary(int iStart, int iNumPoints) { return GetData("E2 Vacim (V)", iStart, iNumPoints); }
		public double[] GetDataE2VACPhase(int iStart, int iNumPoints) { return GetData("E2 Phase of Vac (deg)", iStart, iNumPoints); }
		public double[] GetDataE2Gain(int iStart, int iNumPoints) { return GetData("E2 Gain", iStart, iNumPoints); }
		public double[] GetDataE2OneOverCapacitance(int iStart, int iNumPoints) { return GetData("E2 1/C (F)", iStart, iNumPoints); }
		public double[] GetDataE2OneOverCapacitanceSquared(int iStart, int iNumPoints) { return GetData("E2 1/C² (F)", iStart, iNumPoints); }
		public double[] GetDataE2Inductance(int iStart, int iNumPoints) { return GetData("E2 L (H)", iStart, iNumPoints); }

		/// <summary>
		/// Single-point getters read a range of one at index and take its first value, so each call
		/// does its own device read and store lookup; a loop over all points, as in the example
		/// program, makes one read per value.
		/// </summary>
		public double GetDataAAIChn0(int index) { return GetData("AAI Chn 0 (V)", index, 1)[0]; }
		public double GetDataAAIChn1(int index) { return GetData("AAI Chn 1 (V)", index, 1)[0]; }
		public double GetDataAAIChn2(int index) { return GetData("AAI Chn 2 (V)", index, 1)[0]; }
		public double GetDataAAIChn3(int index) { return GetData("AAI Chn 3 (V)", index, 1)[0]; }
		public double GetDataAdmittanceImaginary(int index) { return GetData("Yim (S)", index, 1)[0]; }
		public double GetDataAdmittanceMagnitude(int index) { return GetData("|Y| (S)", index, 1)[0]; }
		public double GetDataAdmittancePhase(int index) { return GetData("Phase of Y (deg)", index, 1)[0]; }
		public double GetDataAdmittanceReal(int index) { return GetData("Yre (S)", index, 1)[0]; }
		public double GetDataAppliedPotential(int index) { return GetData("Applied Potential (V)", index, 1)[0]; }
		public double GetDataCapacitanceImaginary(int index) { return GetData("Cim (F)", index, 1)[0]; }
		public double GetDataCapacitanceMagnitude(int index) { return GetData("|C| (F)", index, 1)[0]; }
		public double GetDataCapacitanceReal(int index) { return GetData("Cre (F)", index, 1)[0]; }
		public double GetDataCharge(int index) { return GetData("Charge (C)", index, 1)[0]; }
		public double GetDataCurrent(int index) { return GetData("Current (A)", index, 1)[0]; }
		public double GetDataCurrentRange(int index) { return GetData("I Range (A)", index, 1)[0]; }
		public double GetDataDeltaCurrentFR(int index) { return GetData("Delta I (F-R) (A)", index, 1)[0]; }
		public double GetDataDeltaCurrentRF(int index) { return GetData("Delta I (R-F) (A)", index, 1)[0]; }
		public double GetDataEGain(int index) { return GetData("E Gain", index, 1)[0]; }
		public double GetDataElapsedTime(int index) { return GetData("Elapsed Time (s)", index, 1)[0]; }
		public double GetDataForwardCurrent(int index) { return GetData("Forward I (A)", index, 1)[0]; }
		public double GetDataFrequency(int index) { return GetData("Frequency (Hz)", index, 1)[0]; }
		public double GetDataIACImaginary(int index) { return GetData("Iacim (A)", index, 1)[0]; }
		public double GetDataIACMagnitude(int index) { return GetData("|Iac| (A)", index, 1)[0]; }
		public double GetDataIACPhase(int index) { return GetData("Phase of Iac (deg)", index, 1)[0]; }
		public double GetDataIACReal(int index) { return GetData("Iacre (A)", index, 1)[0]; }
		public double GetDataIGain(int index) { return GetData("I Gain", index, 1)[0]; }
		public double GetDataImpedanceImaginary(int index) { return GetData("Zim (ohms)", index, 1)[0]; }
		public double GetDataImpedanceMagnitude(int index) { return GetData("|Z| (ohms)", index, 1)[0]; }
		public double GetDataImpedancePhase(int index) { return GetData("Phase of Z (deg)", index, 1)[0]; }
		public double GetDataImpedanceReal(int index) { return GetData("Zre (ohms)", index, 1)[0]; }
		public double GetDataInductance(int index) { return GetData("L (H)", index, 1)[0]; }
		public double GetDataOneOverCapacitance(int index) { return GetData("1/C (F)", index, 1)[0]; }
		public double GetDataOneOverCapacitanceSquared(int index) { return GetData("1/C² (F)", index, 1)[0]; }
		public double GetDataOneOverSqrtOfFrequency(int index) { return GetData("1/SQRT of Frequency (Hz)", index, 1)[0]; }
		public double GetDataPoint(int index) { return GetData("Point", index, 1)[0]; }
		public double GetDataPotential(int index) { return GetData("Potential (V)", index, 1)[0]; }
		public double GetDataReverseCurrent(int index) { return GetData("Reverse I (A)", index, 1)[0]; }
		public double GetDataSegment(int index) { return GetData("Segment", index, 1)[0]; }
		public double GetDataSqrtOfFrequency(int index) { return GetData("SQRT of Frequency (Hz)", index, 1)[0]; }
		public double GetDataSyncADCInput(int index) { return GetData("Sync ADC Input (V)", index, 1)[0]; }
		public double GetDataVACImaginary(int index) { return GetData("Vacim (V)", index, 1)[0]; }
		public double GetDataVACMagnitude(int index) { return GetData("|Vac| (V)", index, 1)[0]; }
		public double GetDataVACPhase(int index) { return GetData("Phase of Vac (deg)", index, 1)[0]; }
		public double GetDataVACReal(int index) { return GetData("Vacre (V)", index, 1)[0]; }

		#endregion
	}
}
