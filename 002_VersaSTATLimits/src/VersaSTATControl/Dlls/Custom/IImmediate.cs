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
        [DispId(0x10)]
        void SetACWaveformOn();
        [DispId(0x11)]
        void SetAutoIRangeOff();
        [DispId(0x12)]
        void SetAutoIRangeOn();
        [DispId(0x13)]
        void SetCellExternal();
        [DispId(0x14)]
        void SetCellInternal();
        [DispId(0x15)]
        void SetCellOff();
        [DispId(0x16)]
        void SetCellOn();
        [DispId(0x17)]
        void SetDCCurrent(float fCurrent);
        [DispId(0x18)]
        void SetDCPotential(float fVoltage);
        [DispId(0x19)]
        void SetIRange_200A();
        [DispId(0x1a)]
        void SetIRange_200mA();
        [DispId(0x1b)]
        void SetIRange_200nA();
        [DispId(0x1c)]
        void SetIRange_200pA();
        [DispId(0x1d)]
        void SetIRange_200uA();
        [DispId(30)]
        void SetIRange_20A();
        [DispId(0x1f)]
        void SetIRange_20mA();
        [DispId(0x20)]
        void SetIRange_20nA();
        [DispId(0x21)]
        void SetIRange_20pA();
        [DispId(0x22)]
        void SetIRange_20uA();
        [DispId(0x23)]
        void SetIRange_2A();
        [DispId(0x24)]
        void SetIRange_2mA();
        [DispId(0x25)]
        void SetIRange_2nA();
        [DispId(0x26)]
        void SetIRange_2uA();
        [DispId(0x27)]
        void SetIRange_400fA();
        [DispId(40)]
        void SetIRange_4nA();
        [DispId(0x29)]
        void SetIRange_4pA();
        [DispId(0x2a)]
        void SetIRange_80fA();
        [DispId(0x2b)]
        void SetIsolationModeOff();
        [DispId(0x2c)]
        void SetIsolationModeOn();
        [DispId(0x2d)]
        void SetModeGalvanostat();
        [DispId(0x2e)]
        void SetModePotentiostat();
        [DispId(0x2f)]
        void UpdateStatus();
    }
}
