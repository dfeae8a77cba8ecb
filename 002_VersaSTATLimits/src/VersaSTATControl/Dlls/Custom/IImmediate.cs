/*
 * Declares a COM-visible dual interface of 47 members with no state of its own. GetE and GetI
 * return doubles, GetIRange returns a string and GetOverload returns an int. The remaining members
 * are setters that take no argument or a single float, grouped as On/Off pairs or as one method
 * per option, with UpdateStatus last.
 */
namespace VersaSTATControl
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    public interface IImmediate
    {
        [DispId(1)]
        bool GetBoosterEnabled();
        [DispId(2)]
        bool GetCellEnabled();
        [DispId(3)]
        double GetE();
        [DispId(4)]
        double GetI();
        [DispId(5)]
        string GetIRange();
        [DispId(6)]
        int GetOverload();
        /// <summary>
        /// The setters take a float while GetE and GetI return a double, so a value read back and
        /// passed to a setter is narrowed to single precision.
        /// </summary>
        [DispId(7)]
        void SetACAmplitude(float fRMSAmplitude);
        [DispId(8)]
        void SetACFilters_Aggressive();
        [DispId(9)]
        void SetACFilters_MoreAgressive();
        [DispId(10)]
        void SetACFilters_Normal();
        [DispId(11)]
        void SetACFrequency(float fFrequency);
        [DispId(12)]
        void SetACNotchFilter_50Hz();
        [DispId(13)]
        void SetACNotchFilter_60Hz();
        [DispId(14)]
        void SetACNotchFilter_None();
        [DispId(15)]
        void SetACWaveformOff();
        [DispId(16)]
        void SetACWaveformOn();
        [DispId(17)]
        void SetAutoIRangeOff();
        [DispId(18)]
        void SetAutoIRangeOn();
        [DispId(19)]
        void SetCellExternal();
        [DispId(20)]
        void SetCellInternal();
        [DispId(21)]
        void SetCellOff();
        [DispId(22)]
        void SetCellOn();
        [DispId(23)]
        void SetDCCurrent(float fCurrent);
        [DispId(24)]
        void SetDCPotential(float fVoltage);
        /// <summary>
        /// The 18 range setters (DispIds 25–42) take no argument and follow ordinal alphabetical
        /// order of name rather than order of size: 200A precedes 200mA, 20A follows 200uA, and
        /// 80fA comes last. DispId order therefore says nothing about range magnitude.
        /// </summary>
        [DispId(25)]
        void SetIRange_200A();
        [DispId(26)]
        void SetIRange_200mA();
        [DispId(27)]
        void SetIRange_200nA();
        [DispId(28)]
        void SetIRange_200pA();
        [DispId(29)]
        void SetIRange_200uA();
        [DispId(30)]
        void SetIRange_20A();
        [DispId(31)]
        void SetIRange_20mA();
        [DispId(32)]
        void SetIRange_20nA();
        [DispId(33)]
        void SetIRange_20pA();
        [DispId(34)]
        void SetIRange_20uA();
        [DispId(35)]
        void SetIRange_2A();
        [DispId(36)]
        void SetIRange_2mA();
        [DispId(37)]
        void SetIRange_2nA();
        [DispId(38)]
        void SetIRange_2uA();
        [DispId(39)]
        void SetIRange_400fA();
        [DispId(40)]
        void SetIRange_4nA();
        [DispId(41)]
        void SetIRange_4pA();
        [DispId(42)]
        void SetIRange_80fA();
        [DispId(43)]
        void SetIsolationModeOff();
        [DispId(44)]
        void SetIsolationModeOn();
        [DispId(45)]
        void SetModeGalvanostat();
        [DispId(46)]
        void SetModePotentiostat();
        [DispId(47)]
        void UpdateStatus();
    }
}
