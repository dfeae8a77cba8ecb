namespace VersaSTATControl
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    public interface IExperiment
    {
        [DispId(1)]
        void Clear();
        [DispId(2)]
        string GetActionList();
        [DispId(3)]
        float GetLastMeasuredOC();
        [DispId(4)]
        int GetNumPointsAvailable();
        [DispId(5)]
        bool IsSequenceRunning();
        [DispId(6)]
        void Skip();
        [DispId(7)]
        bool Start();
        [DispId(8)]
        void Stop();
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
        [DispId(0x10)]
        bool AddConstantPower(string strParameters);
        [DispId(0x11)]
        bool AddConstantResistance(string strParameters);
        [DispId(0x12)]
        bool AddCorrosionOpenCircuit(string strParameters);
        [DispId(0x13)]
        bool AddCyclicPolarization(string strParameters);
        [DispId(20)]
        bool AddCyclicVoltammetry(string strParameters);
        [DispId(0x15)]
        bool AddDACControl(string strParameters);
        [DispId(0x16)]
        bool AddDiffPulseVoltammetry(string strParameters);
        [DispId(0x17)]
        bool AddEISGalvanostatic(string strParameters);
        [DispId(0x18)]
        bool AddEISPotentiostatic(string strParameters);
        [DispId(0x19)]
        bool AddElectrochemicalNoise(string strParameters);
        [DispId(0x1a)]
        bool AddEnergyOpenCircuit(string strParameters);
        [DispId(0x1b)]
        bool AddFastGalvanicPulses(string strParameters);
        [DispId(0x1c)]
        bool AddFastPotentialPulses(string strParameters);
        [DispId(0x1d)]
        bool AddGalvanicControlLPR(string strParameters);
        [DispId(30)]
        bool AddGalvanicCorrosion(string strParameters);
        [DispId(0x1f)]
        bool AddGalvanodynamic(string strParameters);
        [DispId(0x20)]
        bool AddGalvanostatic(string strParameters);
        [DispId(0x21)]
        bool AddLinearPolarizationResistance(string strParameters);
        [DispId(0x22)]
        bool AddLinearScanVoltammetry(string strParameters);
        [DispId(0x23)]
        bool AddLoop(string strParameters);
        [DispId(0x24)]
        bool AddMeasureOpenCircuit();
        [DispId(0x25)]
        bool AddMultiCyclicVoltammetry(string strParameters);
        [DispId(0x26)]
        bool AddMultiVertexScan(string strParameters);
        [DispId(0x27)]
        bool AddNormalPulseVoltammetry(string strParameters);
        [DispId(40)]
        bool AddOpenCircuit(string strParameters);
        [DispId(0x29)]
        bool AddPotentiodynamic(string strParameters);
        [DispId(0x2a)]
        bool AddPotentiostatic(string strParameters);
        [DispId(0x2b)]
        bool AddRecurrentGalvanicPulses(string strParameters);
        [DispId(0x2c)]
        bool AddRecurrentPotentialPulses(string strParameters);
        [DispId(0x2d)]
        bool AddReverseNormalPulseVoltammetry(string strParameters);
        [DispId(0x2e)]
        bool AddSplitLPR(string strParameters);
        [DispId(0x2f)]
        bool AddSquarewaveVoltammetry(string strParameters);
        [DispId(0x30)]
        bool AddStaircaseCyclicVoltammetry(string strParameters);
        [DispId(0x31)]
        bool AddStaircaseLinearScanVoltammetry(string strParameters);
        [DispId(50)]
        bool AddStaircaseMultiCyclicVoltammetry(string strParameters);
        [DispId(0x33)]
        bool AddTafel(string strParameters);
        [DispId(0x34)]
        bool AddZeroResistanceAmmeter(string strParameters);
        [DispId(0x35)]
        double[] GetDataAAIChn0(int iStart, int iNumPoints);
        [DispId(0x36)]
        double[] GetDataAAIChn1(int iStart, int iNumPoints);
        [DispId(0x37)]
        double[] GetDataAAIChn2(int iStart, int iNumPoints);
        [DispId(0x38)]
        double[] GetDataAAIChn3(int iStart, int iNumPoints);
        [DispId(0x39)]
        double[] GetDataAdmittanceImaginary(int iStart, int iNumPoints);
        [DispId(0x3a)]
        double[] GetDataAdmittanceMagnitude(int iStart, int iNumPoints);
        [DispId(0x3b)]
        double[] GetDataAdmittancePhase(int iStart, int iNumPoints);
        [DispId(60)]
        double[] GetDataAdmittanceReal(int iStart, int iNumPoints);
        [DispId(0x3d)]
        double[] GetDataAppliedPotential(int iStart, int iNumPoints);
        [DispId(0x3e)]
        double[] GetDataCapacitanceImaginary(int iStart, int iNumPoints);
        [DispId(0x3f)]
        double[] GetDataCapacitanceMagnitude(int iStart, int iNumPoints);
        [DispId(0x40)]
        double[] GetDataCapacitanceReal(int iStart, int iNumPoints);
        [DispId(0x41)]
        double[] GetDataCharge(int iStart, int iNumPoints);
        [DispId(0x42)]
        string[] GetDataComment(int iStart, int iNumPoints);
        [DispId(0x43)]
        double[] GetDataCurrent(int iStart, int iNumPoints);
        [DispId(0x44)]
        double[] GetDataCurrentRange(int iStart, int iNumPoints);
        [DispId(0x45)]
        double[] GetDataDeltaCurrentFR(int iStart, int iNumPoints);
        [DispId(70)]
        double[] GetDataDeltaCurrentRF(int iStart, int iNumPoints);
        [DispId(0x47)]
        double[] GetDataEGain(int iStart, int iNumPoints);
        [DispId(0x48)]
        double[] GetDataElapsedTime(int iStart, int iNumPoints);
        [DispId(0x49)]
        double[] GetDataForwardCurrent(int iStart, int iNumPoints);
        [DispId(0x4a)]
        double[] GetDataFrequency(int iStart, int iNumPoints);
        [DispId(0x4b)]
        double[] GetDataIACImaginary(int iStart, int iNumPoints);
        [DispId(0x4c)]
        double[] GetDataIACMagnitude(int iStart, int iNumPoints);
        [DispId(0x4d)]
        double[] GetDataIACPhase(int iStart, int iNumPoints);
        [DispId(0x4e)]
        double[] GetDataIACReal(int iStart, int iNumPoints);
        [DispId(0x4f)]
        double[] GetDataIGain(int iStart, int iNumPoints);
        [DispId(80)]
        double[] GetDataImpedanceImaginary(int iStart, int iNumPoints);
        [DispId(0x51)]
        double[] GetDataImpedanceMagnitude(int iStart, int iNumPoints);
        [DispId(0x52)]
        double[] GetDataImpedancePhase(int iStart, int iNumPoints);
        [DispId(0x53)]
        double[] GetDataImpedanceReal(int iStart, int iNumPoints);
        [DispId(0x54)]
        double[] GetDataInductance(int iStart, int iNumPoints);
        [DispId(0x55)]
        double[] GetDataOneOverCapacitance(int iStart, int iNumPoints);
        [DispId(0x56)]
        double[] GetDataOneOverCapacitanceSquared(int iStart, int iNumPoints);
        [DispId(0x57)]
        double[] GetDataOneOverSqrtOfFrequency(int iStart, int iNumPoints);
        [DispId(0x58)]
        double[] GetDataPoint(int iStart, int iNumPoints);
        [DispId(0x59)]
        double[] GetDataPotential(int iStart, int iNumPoints);
        [DispId(90)]
        double[] GetDataReverseCurrent(int iStart, int iNumPoints);
        [DispId(0x5b)]
        double[] GetDataSegment(int iStart, int iNumPoints);
        [DispId(0x5c)]
        double[] GetDataSqrtOfFrequency(int iStart, int iNumPoints);
        [DispId(0x5d)]
        double[] GetDataSyncADCInput(int iStart, int iNumPoints);
        [DispId(0x5e)]
        double[] GetDataVACImaginary(int iStart, int iNumPoints);
        [DispId(0x5f)]
        double[] GetDataVACMagnitude(int iStart, int iNumPoints);
        [DispId(0x60)]
        double[] GetDataVACPhase(int iStart, int iNumPoints);
        [DispId(0x61)]
        double[] GetDataVACReal(int iStart, int iNumPoints);
        [DispId(0x62)]
        double GetDataAAIChn0(int index);
        [DispId(0x63)]
        double GetDataAAIChn1(int index);
        [DispId(100)]
        double GetDataAAIChn2(int index);
        [DispId(0x65)]
        double GetDataAAIChn3(int index);
        [DispId(0x66)]
        double GetDataAdmittanceImaginary(int index);
        [DispId(0x67)]
        double GetDataAdmittanceMagnitude(int index);
        [DispId(0x68)]
        double GetDataAdmittancePhase(int index);
        [DispId(0x69)]
        double GetDataAdmittanceReal(int index);
        [DispId(0x6a)]
        double GetDataAppliedPotential(int index);
        [DispId(0x6b)]
        double GetDataCapacitanceImaginary(int index);
        [DispId(0x6c)]
        double GetDataCapacitanceMagnitude(int index);
        [DispId(0x6d)]
        double GetDataCapacitanceReal(int index);
        [DispId(110)]
        double GetDataCharge(int index);
        [DispId(0x6f)]
        string GetDataComment(int index);
        [DispId(0x70)]
        double GetDataCurrent(int index);
        [DispId(0x71)]
        double GetDataCurrentRange(int index);
        [DispId(0x72)]
        double GetDataDeltaCurrentFR(int index);
        [DispId(0x73)]
        double GetDataDeltaCurrentRF(int index);
        [DispId(0x74)]
        double GetDataEGain(int index);
        [DispId(0x75)]
        double GetDataElapsedTime(int index);
        [DispId(0x76)]
        double GetDataForwardCurrent(int index);
        [DispId(0x77)]
        double GetDataFrequency(int index);
        [DispId(120)]
        double GetDataIACImaginary(int index);
        [DispId(0x79)]
        double GetDataIACMagnitude(int index);
        [DispId(0x7a)]
        double GetDataIACPhase(int index);
        [DispId(0x7b)]
        double GetDataIACReal(int index);
        [DispId(0x7c)]
        double GetDataIGain(int index);
        [DispId(0x7d)]
        double GetDataImpedanceImaginary(int index);
        [DispId(0x7e)]
        double GetDataImpedanceMagnitude(int index);
        [DispId(0x7f)]
        double GetDataImpedancePhase(int index);
        [DispId(0x80)]
        double GetDataImpedanceReal(int index);
        [DispId(0x81)]
        double GetDataInductance(int index);
        [DispId(130)]
        double GetDataOneOverCapacitance(int index);
        [DispId(0x83)]
        double GetDataOneOverCapacitanceSquared(int index);
        [DispId(0x84)]
        double GetDataOneOverSqrtOfFrequency(int index);
        [DispId(0x85)]
        double GetDataPoint(int index);
        [DispId(0x86)]
        double GetDataPotential(int index);
        [DispId(0x87)]
        double GetDataReverseCurrent(int index);
        [DispId(0x88)]
        double GetDataSegment(int index);
        [DispId(0x89)]
        double GetDataSqrtOfFrequency(int index);
        [DispId(0x8a)]
        double GetDataSyncADCInput(int index);
        [DispId(0x8b)]
        double GetDataVACImaginary(int index);
        [DispId(140)]
        double GetDataVACMagnitude(int index);
        [DispId(0x8d)]
        double GetDataVACPhase(int index);
        [DispId(0x8e)]
        double GetDataVACReal(int index);
        [DispId(0x8f)]
        double[] GetDataE2Potential(int iStart, int iNumPoints);
        [DispId(0x90)]
        double[] GetDataE2ImpedanceMagnitude(int iStart, int iNumPoints);
        [DispId(0x91)]
        double[] GetDataE2ImpedanceReal(int iStart, int iNumPoints);
        [DispId(0x92)]
        double[] GetDataE2ImpedanceImaginary(int iStart, int iNumPoints);
        [DispId(0x93)]
        double[] GetDataE2ImpedancePhase(int iStart, int iNumPoints);
        [DispId(0x94)]
        double[] GetDataE2AdmittanceMagnitude(int iStart, int iNumPoints);
        [DispId(0x95)]
        double[] GetDataE2AdmittanceReal(int iStart, int iNumPoints);
        [DispId(150)]
        double[] GetDataE2AdmittanceImaginary(int iStart, int iNumPoints);
        [DispId(0x97)]
        double[] GetDataE2AdmittancePhase(int iStart, int iNumPoints);
        [DispId(0x98)]
        double[] GetDataE2CapacitanceMagnitude(int iStart, int iNumPoints);
        [DispId(0x99)]
        double[] GetDataE2CapacitanceReal(int iStart, int iNumPoints);
        [DispId(0x9a)]
        double[] GetDataE2CapacitanceImaginary(int iStart, int iNumPoints);
        [DispId(0x9b)]
        double[] GetDataE2VACMagnitude(int iStart, int iNumPoints);
        [DispId(0x9c)]
        double[] GetDataE2VACReal(int iStart, int iNumPoints);
        [DispId(0x9d)]
        double[] GetDataE2VACImaginary(int iStart, int iNumPoints);
        [DispId(0x9e)]
        double[] GetDataE2VACPhase(int iStart, int iNumPoints);
        [DispId(0x9f)]
        double[] GetDataE2Gain(int iStart, int iNumPoints);
        [DispId(160)]
        double[] GetDataE2OneOverCapacitance(int iStart, int iNumPoints);
        [DispId(0xa1)]
        double[] GetDataE2OneOverCapacitanceSquared(int iStart, int iNumPoints);
        [DispId(0xa2)]
        double[] GetDataE2Inductance(int iStart, int iNumPoints);
    }
}
