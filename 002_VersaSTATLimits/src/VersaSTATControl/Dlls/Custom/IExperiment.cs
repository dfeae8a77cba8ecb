/*
 * Declares the COM-visible contract of an experiment object. The interface holds no code or state,
 * so any validation or required order of calls belongs to the class that implements it. Its
 * members fall into numbered blocks: eight control calls (DispIds 1–8), 44 Add methods (9–52), 45
 * GetData block getters that take a start and a count (53–97), 45 single-index overloads of those
 * getters (98–142), and 20 E2 block getters with no single-index form (143–162). Late-bound
 * clients find members by these DispIds, so the numbers are as much a part of the contract as the
 * names.
 */
namespace VersaSTATControl
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// With ComVisible(true) and no InterfaceType attribute, the interface is exported as dual.
    /// Early-bound callers therefore depend on declaration order through the vtable, and dispatch
    /// callers depend on the DispIds. Moving a member breaks the first group and renumbering breaks
    /// the second, so a new member has to go at the end with an unused DispId.
    /// </summary>
    [ComVisible(true)]
    public interface IExperiment
    {
        /// <summary>
        /// Clear, Skip and Stop return void, so the call itself gives the caller no result to
        /// check; Start is the only control call that returns a bool.
        /// </summary>
        [DispId(1)]
        void Clear();
        [DispId(2)]
        string GetActionList();
        /// <summary>
        /// GetLastMeasuredOC returns a float, unlike the double returned by the numeric GetData
        /// getters. Values read here carry only single precision, so comparing them with GetData
        /// results needs a tolerance.
        /// </summary>
        [DispId(3)]
        float GetLastMeasuredOC();
        /// <summary>
        /// The int result has the same type as the iStart and iNumPoints arguments of the block
        /// getters, so it can be passed to them without a cast.
        /// </summary>
        [DispId(4)]
        int GetNumPointsAvailable();
        [DispId(5)]
        bool IsSequenceRunning();
        [DispId(6)]
        void Skip();
        /// <summary>
        /// Start reports a bool while Stop returns nothing, so Start's result is the only outcome
        /// this interface returns for the control calls.
        /// </summary>
        [DispId(7)]
        bool Start();
        [DispId(8)]
        void Stop();
        /// <summary>
        /// Every Add method from here through AddZeroResistanceAmmeter takes its whole
        /// configuration as one string and returns a bool. The interface fixes no format for
        /// strParameters, so parsing, defaults and the handling of empty or null strings are left
        /// to the implementation. The names run in ordinal alphabetical order, so slotting a new
        /// Add method in by name would shift every later DispId; a new one needs a fresh number.
        /// </summary>
        [DispId(9)]
        bool AddAutoCurrentRangeSetup(string strParameters);
        [DispId(10)]
        bool AddChronoamperometry(string strParameters);
        [DispId(11)]
        bool AddChronocoulometry(string strParameters);
        [DispId(12)]
        bool AddChronopotentiometry(string strParameters);
        [DispId(13)]
        bool AddCommon(string strParameters);
        [DispId(14)]
        bool AddConstantCurrent(string strParameters);
        [DispId(15)]
        bool AddConstantPotential(string strParameters);
        [DispId(16)]
        bool AddConstantPower(string strParameters);
        [DispId(17)]
        bool AddConstantResistance(string strParameters);
        [DispId(18)]
        bool AddCorrosionOpenCircuit(string strParameters);
        [DispId(19)]
        bool AddCyclicPolarization(string strParameters);
        [DispId(20)]
        bool AddCyclicVoltammetry(string strParameters);
        [DispId(21)]
        bool AddDACControl(string strParameters);
        [DispId(22)]
        bool AddDiffPulseVoltammetry(string strParameters);
        [DispId(23)]
        bool AddEISGalvanostatic(string strParameters);
        [DispId(24)]
        bool AddEISPotentiostatic(string strParameters);
        [DispId(25)]
        bool AddElectrochemicalNoise(string strParameters);
        [DispId(26)]
        bool AddEnergyOpenCircuit(string strParameters);
        [DispId(27)]
        bool AddFastGalvanicPulses(string strParameters);
        [DispId(28)]
        bool AddFastPotentialPulses(string strParameters);
        [DispId(29)]
        bool AddGalvanicControlLPR(string strParameters);
        [DispId(30)]
        bool AddGalvanicCorrosion(string strParameters);
        [DispId(31)]
        bool AddGalvanodynamic(string strParameters);
        [DispId(32)]
        bool AddGalvanostatic(string strParameters);
        [DispId(33)]
        bool AddLinearPolarizationResistance(string strParameters);
        [DispId(34)]
        bool AddLinearScanVoltammetry(string strParameters);
        [DispId(35)]
        bool AddLoop(string strParameters);
        /// <summary>
        /// AddMeasureOpenCircuit is the only Add method without a parameter string, so dispatch
        /// callers must invoke it with no arguments rather than passing a string as they do for its
        /// neighbours.
        /// </summary>
        [DispId(36)]
        bool AddMeasureOpenCircuit();
        [DispId(37)]
        bool AddMultiCyclicVoltammetry(string strParameters);
        [DispId(38)]
        bool AddMultiVertexScan(string strParameters);
        [DispId(39)]
        bool AddNormalPulseVoltammetry(string strParameters);
        [DispId(40)]
        bool AddOpenCircuit(string strParameters);
        [DispId(41)]
        bool AddPotentiodynamic(string strParameters);
        [DispId(42)]
        bool AddPotentiostatic(string strParameters);
        [DispId(43)]
        bool AddRecurrentGalvanicPulses(string strParameters);
        [DispId(44)]
        bool AddRecurrentPotentialPulses(string strParameters);
        [DispId(45)]
        bool AddReverseNormalPulseVoltammetry(string strParameters);
        [DispId(46)]
        bool AddSplitLPR(string strParameters);
        [DispId(47)]
        bool AddSquarewaveVoltammetry(string strParameters);
        [DispId(48)]
        bool AddStaircaseCyclicVoltammetry(string strParameters);
        [DispId(49)]
        bool AddStaircaseLinearScanVoltammetry(string strParameters);
        [DispId(50)]
        bool AddStaircaseMultiCyclicVoltammetry(string strParameters);
        [DispId(51)]
        bool AddTafel(string strParameters);
        [DispId(52)]
        bool AddZeroResistanceAmmeter(string strParameters);
        /// <summary>
        /// Each block getter (DispIds 53–97) takes a start position and a count and returns an
        /// array, which COM interop marshals as a SAFEARRAY. Nothing in the interface bounds iStart
        /// or iNumPoints, so the result of a negative, zero or oversized request is decided by the
        /// implementation.
        /// </summary>
        [DispId(53)]
        double[] GetDataAAIChn0(int iStart, int iNumPoints);
        [DispId(54)]
        double[] GetDataAAIChn1(int iStart, int iNumPoints);
        [DispId(55)]
        double[] GetDataAAIChn2(int iStart, int iNumPoints);
        [DispId(56)]
        double[] GetDataAAIChn3(int iStart, int iNumPoints);
        [DispId(57)]
        double[] GetDataAdmittanceImaginary(int iStart, int iNumPoints);
        [DispId(58)]
        double[] GetDataAdmittanceMagnitude(int iStart, int iNumPoints);
        [DispId(59)]
        double[] GetDataAdmittancePhase(int iStart, int iNumPoints);
        [DispId(60)]
        double[] GetDataAdmittanceReal(int iStart, int iNumPoints);
        [DispId(61)]
        double[] GetDataAppliedPotential(int iStart, int iNumPoints);
        [DispId(62)]
        double[] GetDataCapacitanceImaginary(int iStart, int iNumPoints);
        [DispId(63)]
        double[] GetDataCapacitanceMagnitude(int iStart, int iNumPoints);
        [DispId(64)]
        double[] GetDataCapacitanceReal(int iStart, int iNumPoints);
        [DispId(65)]
        double[] GetDataCharge(int iStart, int iNumPoints);
        /// <summary>
        /// GetDataComment is the only block getter that returns text. Its string[] reaches COM
        /// callers as a SAFEARRAY of BSTRs, so code that treats every GetData result as numeric has
        /// to handle it separately.
        /// </summary>
        [DispId(66)]
        string[] GetDataComment(int iStart, int iNumPoints);
        [DispId(67)]
        double[] GetDataCurrent(int iStart, int iNumPoints);
        [DispId(68)]
        double[] GetDataCurrentRange(int iStart, int iNumPoints);
        [DispId(69)]
        double[] GetDataDeltaCurrentFR(int iStart, int iNumPoints);
        [DispId(70)]
        double[] GetDataDeltaCurrentRF(int iStart, int iNumPoints);
        [DispId(71)]
        double[] GetDataEGain(int iStart, int iNumPoints);
        [DispId(72)]
        double[] GetDataElapsedTime(int iStart, int iNumPoints);
        [DispId(73)]
        double[] GetDataForwardCurrent(int iStart, int iNumPoints);
        [DispId(74)]
        double[] GetDataFrequency(int iStart, int iNumPoints);
        [DispId(75)]
        double[] GetDataIACImaginary(int iStart, int iNumPoints);
        [DispId(76)]
        double[] GetDataIACMagnitude(int iStart, int iNumPoints);
        [DispId(77)]
        double[] GetDataIACPhase(int iStart, int iNumPoints);
        [DispId(78)]
        double[] GetDataIACReal(int iStart, int iNumPoints);
        [DispId(79)]
        double[] GetDataIGain(int iStart, int iNumPoints);
        [DispId(80)]
        double[] GetDataImpedanceImaginary(int iStart, int iNumPoints);
        [DispId(81)]
        double[] GetDataImpedanceMagnitude(int iStart, int iNumPoints);
        [DispId(82)]
        double[] GetDataImpedancePhase(int iStart, int iNumPoints);
        [DispId(83)]
        double[] GetDataImpedanceReal(int iStart, int iNumPoints);
        [DispId(84)]
        double[] GetDataInductance(int iStart, int iNumPoints);
        [DispId(85)]
        double[] GetDataOneOverCapacitance(int iStart, int iNumPoints);
        [DispId(86)]
        double[] GetDataOneOverCapacitanceSquared(int iStart, int iNumPoints);
        [DispId(87)]
        double[] GetDataOneOverSqrtOfFrequency(int iStart, int iNumPoints);
        [DispId(88)]
        double[] GetDataPoint(int iStart, int iNumPoints);
        [DispId(89)]
        double[] GetDataPotential(int iStart, int iNumPoints);
        [DispId(90)]
        double[] GetDataReverseCurrent(int iStart, int iNumPoints);
        [DispId(91)]
        double[] GetDataSegment(int iStart, int iNumPoints);
        [DispId(92)]
        double[] GetDataSqrtOfFrequency(int iStart, int iNumPoints);
        [DispId(93)]
        double[] GetDataSyncADCInput(int iStart, int iNumPoints);
        [DispId(94)]
        double[] GetDataVACImaginary(int iStart, int iNumPoints);
        [DispId(95)]
        double[] GetDataVACMagnitude(int iStart, int iNumPoints);
        [DispId(96)]
        double[] GetDataVACPhase(int iStart, int iNumPoints);
        [DispId(97)]
        double[] GetDataVACReal(int iStart, int iNumPoints);
        /// <summary>
        /// These single-index overloads (DispIds 98–142) reuse the names of the block getters. COM
        /// has no overloading, so the type library exporter gives them decorated names, and
        /// dispatch callers should reach them by DispId. Both lists hold the same 45 names in the
        /// same order, so each overload sits exactly 45 above its block twin: GetDataAAIChn0 is 53
        /// as a block and 98 by index, and GetDataVACReal is 97 and 142.
        /// </summary>
        [DispId(98)]
        double GetDataAAIChn0(int index);
        [DispId(99)]
        double GetDataAAIChn1(int index);
        [DispId(100)]
        double GetDataAAIChn2(int index);
        [DispId(101)]
        double GetDataAAIChn3(int index);
        [DispId(102)]
        double GetDataAdmittanceImaginary(int index);
        [DispId(103)]
        double GetDataAdmittanceMagnitude(int index);
        [DispId(104)]
        double GetDataAdmittancePhase(int index);
        [DispId(105)]
        double GetDataAdmittanceReal(int index);
        [DispId(106)]
        double GetDataAppliedPotential(int index);
        [DispId(107)]
        double GetDataCapacitanceImaginary(int index);
        [DispId(108)]
        double GetDataCapacitanceMagnitude(int index);
        [DispId(109)]
        double GetDataCapacitanceReal(int index);
        [DispId(110)]
        double GetDataCharge(int index);
        /// <summary>
        /// As in its block form at DispId 66, GetDataComment returns a string rather than a double
        /// (66 + 45 = 111).
        /// </summary>
        [DispId(111)]
        string GetDataComment(int index);
        [DispId(112)]
        double GetDataCurrent(int index);
        [DispId(113)]
        double GetDataCurrentRange(int index);
        [DispId(114)]
        double GetDataDeltaCurrentFR(int index);
        [DispId(115)]
        double GetDataDeltaCurrentRF(int index);
        [DispId(116)]
        double GetDataEGain(int index);
        [DispId(117)]
        double GetDataElapsedTime(int index);
        [DispId(118)]
        double GetDataForwardCurrent(int index);
        [DispId(119)]
        double GetDataFrequency(int index);
        [DispId(120)]
        double GetDataIACImaginary(int index);
        [DispId(121)]
        double GetDataIACMagnitude(int index);
        [DispId(122)]
        double GetDataIACPhase(int index);
        [DispId(123)]
        double GetDataIACReal(int index);
        [DispId(124)]
        double GetDataIGain(int index);
        [DispId(125)]
        double GetDataImpedanceImaginary(int index);
        [DispId(126)]
        double GetDataImpedanceMagnitude(int index);
        [DispId(127)]
        double GetDataImpedancePhase(int index);
        [DispId(128)]
        double GetDataImpedanceReal(int index);
        [DispId(129)]
        double GetDataInductance(int index);
        [DispId(130)]
        double GetDataOneOverCapacitance(int index);
        [DispId(131)]
        double GetDataOneOverCapacitanceSquared(int index);
        [DispId(132)]
        double GetDataOneOverSqrtOfFrequency(int index);
        [DispId(133)]
        double GetDataPoint(int index);
        [DispId(134)]
        double GetDataPotential(int index);
        [DispId(135)]
        double GetDataReverseCurrent(int index);
        [DispId(136)]
        double GetDataSegment(int index);
        [DispId(137)]
        double GetDataSqrtOfFrequency(int index);
        [DispId(138)]
        double GetDataSyncADCInput(int index);
        [DispId(139)]
        double GetDataVACImaginary(int index);
        [DispId(140)]
        double GetDataVACMagnitude(int index);
        [DispId(141)]
        double GetDataVACPhase(int index);
        /// <summary>
        /// GetDataVACReal ends the paired range, so the +45 offset between block and index forms
        /// holds only for DispIds 53–142.
        /// </summary>
        [DispId(142)]
        double GetDataVACReal(int index);
        /// <summary>
        /// The E2 getters (DispIds 143–162) exist only in block form, so a caller that wants one
        /// value must use the block call. They are not in alphabetical order (Impedance runs
        /// Magnitude, Real, Imaginary, Phase), so their DispIds cannot be predicted from the names.
        /// The set also differs from the unprefixed one: it has Gain where the other lists have
        /// EGain and IGain, and it has no Frequency, Current or Comment member.
        /// </summary>
        [DispId(143)]
        double[] GetDataE2Potential(int iStart, int iNumPoints);
        [DispId(144)]
        double[] GetDataE2ImpedanceMagnitude(int iStart, int iNumPoints);
        [DispId(145)]
        double[] GetDataE2ImpedanceReal(int iStart, int iNumPoints);
        [DispId(146)]
        double[] GetDataE2ImpedanceImaginary(int iStart, int iNumPoints);
        [DispId(147)]
        double[] GetDataE2ImpedancePhase(int iStart, int iNumPoints);
        [DispId(148)]
        double[] GetDataE2AdmittanceMagnitude(int iStart, int iNumPoints);
        [DispId(149)]
        double[] GetDataE2AdmittanceReal(int iStart, int iNumPoints);
        [DispId(150)]
        double[] GetDataE2AdmittanceImaginary(int iStart, int iNumPoints);
        [DispId(151)]
        double[] GetDataE2AdmittancePhase(int iStart, int iNumPoints);
        [DispId(152)]
        double[] GetDataE2CapacitanceMagnitude(int iStart, int iNumPoints);
        [DispId(153)]
        double[] GetDataE2CapacitanceReal(int iStart, int iNumPoints);
        [DispId(154)]
        double[] GetDataE2CapacitanceImaginary(int iStart, int iNumPoints);
        [DispId(155)]
        double[] GetDataE2VACMagnitude(int iStart, int iNumPoints);
        [DispId(156)]
        double[] GetDataE2VACReal(int iStart, int iNumPoints);
        [DispId(157)]
        double[] GetDataE2VACImaginary(int iStart, int iNumPoints);
        [DispId(158)]
        double[] GetDataE2VACPhase(int iStart, int iNumPoints);
        [DispId(159)]
        double[] GetDataE2Gain(int iStart, int iNumPoints);
        [DispId(160)]
        double[] GetDataE2OneOverCapacitance(int iStart, int iNumPoints);
        [DispId(161)]
        double[] GetDataE2OneOverCapacitanceSquared(int iStart, int iNumPoints);
        /// <summary>
        /// GetDataE2Inductance has the highest DispId in the interface, 162, so the next free
        /// number is 163.
        /// </summary>
        [DispId(162)]
        double[] GetDataE2Inductance(int iStart, int iNumPoints);
    }
}
