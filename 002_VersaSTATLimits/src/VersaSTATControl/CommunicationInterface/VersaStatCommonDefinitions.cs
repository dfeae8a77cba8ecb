using System;
using System.ComponentModel;

/// <summary>
/// Contains common definitions shared between hardware (VersaSTAT, FanController, ...) and software (PowerSuite, Fan Controller Software).
/// </summary>
public static class VersaStatCommonDefinitions
{
    #region PowerSuite Definitions

    /// <summary>
    /// Binary Data Files extension
    /// </summary>
    public const string BinaryDataFileExtension = ".psbd";

    /// <summary>
    /// For SOMDB3 REVS, buffer size is 1024*1024
    /// </summary>
    public const uint _SOMDB3_UsbDataOutBufferSize = 1024 * 1024;

    /// <summary>
    /// For SOMDB3 PMC REVS, buffer size is 256*1024
    /// </summary>
    public const uint _SOMDB3_PMC_UsbDataOutBufferSize = 256 * 1024;

    /// <summary>
    /// Serves as a constant for SomIfc when VersaSTATControl calls the framework and passes this global number in for bytes needed
    /// for downloading PSDaq. Buffer size is 2^16 – 1, the max number of bytes from lpBytesNeeded
    /// </summary>
    public const uint _9750_UsbDataOutBufferSize = 65535;

    /// <summary>
    /// For 9750 Device, size of the DC data point is 48 bytes
    /// </summary>
    public const uint _9750_DCData_DataPointSize = 48;

    /// <summary>
    /// For 9750 Device, size of the AC data point is 92 bytes
    /// </summary>
    public const uint _9750_ACData_DataPointSize = 92;

    /// <summary>
    /// For 9750 Device, maximum possible data point size
    /// </summary>
    public const uint _9750_Max_DataPointSize = 92;

    /// <summary>
    /// For 9750 Device, flash sector size is 131072 bytes
    /// </summary>
    public const uint _9750_FlashSectorSize = 131072;

    /// <summary>
    /// For 9750 Device, flash data type header size is 32 bytes. So user data size is 131072 - 32 = 131040 bytes
    /// </summary>
    public const uint _9750_FlashDataTypeHeaderSize = 32;

    /// <summary>
    /// Booster configuration file
    ///This configuration file contains inforamtion, which file to download for known boosters. If not present then there will be prompt for downloading a respective booster firmware
    ///The format of this file is
    ///Example is #VID_0x0104&PID_0x1230=9750_Booster_Ver7.UGO, this file will listen for VID,PID combination & will download to respective device enumerated with that VID, PID combination
    ///file name field requires full path
    /// </summary>
    public const string BoostersConfigurationFile = "C:\\My Data\\VersaStudio\\Settings\\Boosters.ini";

    #region Capability Bit Definitions

    public enum ACCalType
    {
        [Description("AC Calibration Type - Invalid")]
        Invalid = -1,

        [Description("AC Calibration Type - Original V3, V3F, V4 Rev 3 Board - CalibrateR3()")]
        V3V4Rev3Base = 0,

        [Description("AC Calibration Type - V3, V3F, V4 Rev 4 Board with 2 Amp - Calibrate2A()")]
        V3V4Rev4Base2A = 1,

        [Description("AC Calibration Type - V3, V3F, V4 Rev 4 Board - Calibrate()")]
        V3V4Rev4Base = 2,

        [Description("AC Calibration Type - Pre V3 (or undefined) Board - CalibrateV3V4()")]
        PreV3V4 = 3,

        [Description("AC Calibration Type - PARSTAT4000, PARSTAT4000Plus, PARSTAT4000A - Calibrate4000HF()")]
        PARSTAT4000Base = 10,

        [Description("AC Calibration Type - PMC-1000, PMC-500, PMC-500/LO, PMC-500/HI, P3KADXCH1 - CalibratePMC1000()")]
        PMC1000Base = 11,

        [Description("AC Calibration Type - PMC-2000, PMC-2000A, PARSTAT3000, PARSTAT3000A, P3KADXCH2 - ACCalibrationTechniqueType2()")]
        TechniqueType2 = 20,

        [Description("AC Calibration Type - No Calibration Required")]
        NoCalibration = 30
    }

    public enum DEVICETYPE
    {
        [Description("Any device from VersaSTAT Family")]
        VERSASTAT = 0,

        [Description("FanController which drives the fan speed based on Temperature")]
        FANCONTROLLER = 1,

        [Description("Device with unknown VID & PID Combination")]
        UNKNOWN = 9999
    };

    public const uint CAPABILITIES_MODEL_100 = 1;
    public const uint CAPABILITIES_MODEL_200 = 2;
    public const uint CAPABILITIES_MODEL_300 = 4;
    public const uint CAPABILITIES_MODEL_400 = 8;
    public const uint CAPABILITIES_FRA = 16;
    public const uint CAPABILITIES_LOW_CURRENT = 32;
    public const uint CAPABILITIES_2AMP = 64;
    public const uint CAPABILITIES_AAI = 128;
    public const uint CAPABILITIES_BOOSTER = 256;
    public const uint CAPABILITIES_FLOAT = 512;
    public const uint CAPABILITIES_V4 = 1024;
    public const uint CAPABILITIES_P4K = 2048;
    public const uint CAPABILITIES_MODEL_450 = 4096;
    public const uint CAPABILITIES_MODEL_500 = 8192;
    public const uint CAPABILITIES_DAI = 16384;
    public const uint CAPABILITIES_PMC1000 = 32768;
    public const uint CAPABILITIES_PMC2000 = 65536;
    public const uint CAPABILITIES_PMC500 = 131072;
    public const uint CAPABILITIES_PMC500LO = 262144;
    public const uint CAPABILITIES_PMC500HI = 524288;
    public const uint CAPABILITIES_P4KPLUS = 1048576;
    public const uint CAPABILITIES_P3K = 2097152;
    public const uint CAPABILITIES_PMC2000A = 4194304;
    public const uint CAPABILITIES_P4KA = 8388608;
    public const uint CAPABILITIES_P3KA = 16777216;
    public const uint CAPABILITIES_P3KA_DX_CH1 = 33554432;
    public const uint CAPABILITIES_P3KA_DX_CH2 = 67108864;
    public const uint CAPABILITIES_PMC200 = 134217728;
    public const uint CAPABILITIES_PMCSOMDB3 = 268435456;
    public const uint CAPABILITIES_SI6200 = 536870912;

    #endregion

    #region Firmware Version Definitions

    public const double FirmwareMajorMinorVersionIncluded_9750 = 2.66;
    public const double FirmwareBuildVersionIncluded_9750 = 1;

    public const double FirmwareMajorMinorVersionIncluded_PMC200 = 2.62;
    public const double FirmwareBuildVersionIncluded_PMC200 = 2;

    public const double FirmwareMajorMinorVersionIncluded_PMCSOMDB3 = 2.66;
    public const double FirmwareBuildVersionIncluded_PMCSOMDB3 = 1;

    /// <summary>
    /// Cycle Tracking State defines a different state in which a charge or a discharge phase happens in a VersaSSTAT device
    /// </summary>
    public enum CYCLETRACKINGSTATE
    {
        [Description("Begining of a charge phase in a cycle")]
        CHARGEPHASEBEGIN = 0,

        [Description("Charge phase in a cycle is in progress")]
        CHARGEPHASEINPROGRESS = 1,

        [Description("End of a charge phase in a cycle")]
        CHARGEPHASEEND = 2,

        [Description("Begining of a discharge phase in a cycle")]
        DISCHARGEPHASEBEGIN = 3,

        [Description("Disharge phase in a cycle is in progress")]
        DISCHARGEPHASEINPROGRESS = 4,

        [Description("End of a discharge phase in a cycle")]
        DISCHARGEPHASEEND = 5,

        [Description("Not a proper cycle. A proper cycle will have ChargePhase & DischargePhase")]
        INVALIDCYCLE = 6     
    };

    #endregion

    #region Downloads Definition

    /// <summary>
    /// Downloads File Format
    /// SERIES@TYPE@NUMBER@VERSIONMAJOR@VERSIONMINOR@VERSIONBUILD@DAQVERSIONMAJOR@DAQVERSIONMINOR@DAQVERSIONBUILD@BOOSTERVERSION@DATE
    /// </summary>
    public enum DownloadFileFolderType
    {
        [Description("Download File Folder Type - Invalid")]
        Invalid = -1,

        [Description("Download File Folder Type - Absolute - the filename provides the full path, /home/root/... is the same as RootFolderType")]
        Absolute = 0,

        [Description("Download File Folder Type - Updates - updates/ folder")]
        Updates = 1,

        [Description("Download File Folder Type - Config - config/ folder")]
        Config = 2,

        [Description("Download File Folder Type - Root - / folder")]
        Root = 3
    }

    /// <summary>
    /// Flash Data Types for 9750 Device
    /// </summary>
    public enum _9750_FlashDataType
    {
        [Description("9750 Flash Data Type - Invalid")]
        e9750FlashDataType_Invalid = 0,

        [Description("9750 Flash Data Type - AC Calibration for E1 for PStat")]
        e9750FlashDataType_PSTAT_ACCalE1 = 1,

        [Description("9750 Flash Data Type - AC Calibration for E2 for PStat")]
        e9750FlashDataType_PSTAT_ACCalE2 = 2,

        [Description("9750 Flash Data Type - AC Calibration for E1 for GStat")]
        e9750FlashDataType_GSTAT_ACCalE1 = 3,

        [Description("9750 Flash Data Type - AC Calibration for E2 for GStat")]
        e9750FlashDataType_GSTAT_ACCalE2 = 4,

        [Description("9750 Flash Data Type - DC Gain Calibration for E1")]
        e9750FlashDataType_DCGainCalE1 = 5,

        [Description("9750 Flash Data Type - DC Gain Calibration for E2")]
        e9750FlashDataType_DCGainCalE2 = 6
    }

    #endregion

    #endregion
    #region VersaSTAT Definitions

    #region ACTIONID

    public enum ACTIONID
    {
        [Description("AUTOCR")]
        AUTOCR,

        [Description("AUXINTERFACE")]
        AUXINTERFACE,

        [Description("CCCV")]
        CCCV,

        [Description("CHRONOAMP")]
        CHRONOAMP,

        [Description("CHRONOCOULOMETRY")]
        CHRONOCOULOMETRY,

        [Description("CHRONOPOT")]
        CHRONOPOT,

        [Description("COMMON")]
        COMMON,

        [Description("CONDITION")]
        CONDITION,

        [Description("CONSTANTCURRENT")]
        CONSTANTCURRENT,

        [Description("CONSTANTPOTENTIAL")]
        CONSTANTPOTENTIAL,

        [Description("CONSTANTPOWER")]
        CONSTANTPOWER,

        [Description("CONSTANTRESISTANCE")]
        CONSTANTRESISTANCE,

        [Description("CORROSIONOPENCIRCUIT")]
        CORROSIONOPENCIRCUIT,

        [Description("CYCLICPOLARIZATION")]
        CYCLICPOLARIZATION,

        [Description("CYCLICVOLTAMMETRY")]
        CYCLICVOLTAMMETRY,

        [Description("DAC")]
        DAC,

        [Description("DEPOSITION")]
        DEPOSITION,

        [Description("DIFFPULSEVOLTAMMETRY")]
        DIFFPULSEVOLTAMMETRY,

        [Description("DISPLAYMESSAGE")]
        DISPLAYMESSAGE,

        [Description("ECN")]
        ECN,

        [Description("EISGALVANOSTATIC")]
        EISGALVANOSTATIC,

        [Description("EISPOTENTIOSTATIC")]
        EISPOTENTIOSTATIC,

        [Description("EMAIL")]
        EMAIL,

        [Description("ENERGYOPENCIRCUIT")]
        ENERGYOPENCIRCUIT,

        [Description("EQUILIBRATION")]
        EQUILIBRATION,

        [Description("FASTGALPULSES")]
        FASTGALPULSES,

        [Description("FASTPOTPULSES")]
        FASTPOTPULSES,

        [Description("GALVANICCONTROLLINEARPOLARIZATION")]
        GALVANICCONTROLLINEARPOLARIZATION,

        [Description("GALVANICCORROSION")]
        GALVANICCORROSION,

        [Description("GALVANODYNAMIC")]
        GALVANODYNAMIC,

        [Description("GALVANOSTATIC")]
        GALVANOSTATIC,

        [Description("IRDETERMINATION")]
        IRDETERMINATION,

        [Description("LINEARPOLARIZATION")]
        LINEARPOLARIZATION,

        [Description("LINEARSCANVOLTAMMETRY")]
        LINEARSCANVOLTAMMETRY,

        [Description("LOOP")]
        LOOP,

        [Description("MEASUREOC")]
        MEASUREOC,

        [Description("MESSAGEPROMPT")]
        MESSAGEPROMPT,

        [Description("MOTTSCHOTTKY")]
        MOTTSCHOTTKY,

        [Description("MULTICYCLICVOLTAMMETRY")]
        MULTICYCLICVOLTAMMETRY,

        [Description("MULTIVERTEXSCAN")]
        MULTIVERTEXSCAN,

        [Description("NORMALPULSEVOLTAMMETRY")]
        NORMALPULSEVOLTAMMETRY,

        [Description("OPENCIRCUIT")]
        OPENCIRCUIT,

        [Description("POTENTIODYNAMIC")]
        POTENTIODYNAMIC,

        [Description("POTENTIOSTATIC")]
        POTENTIOSTATIC,

        [Description("PURGE")]
        PURGE,

        [Description("RECURRENTGALPULSES")]
        RECURRENTGALPULSES,

        [Description("RECURRENTPOTPULSES")]
        RECURRENTPOTPULSES,

        [Description("REVERSEPULSEVOLTAMMETRY")]
        REVERSEPULSEVOLTAMMETRY,

        [Description("RUNAPP")]
        RUNAPP,

        [Description("SPLITLINEARPOLARIZATION")]
        SPLITLINEARPOLARIZATION,

        [Description("SQUAREWAVEVOLTAMMETRY")]
        SQUAREWAVEVOLTAMMETRY,

        [Description("STAIRCASECYCLICVOLTAMMETRY")]
        STAIRCASECYCLICVOLTAMMETRY,

        [Description("STAIRCASELINEARSCANVOLTAMMETRY")]
        STAIRCASELINEARSCANVOLTAMMETRY,

        [Description("STAIRCASEMULTICYCLICVOLTAMMETRY")]
        STAIRCASEMULTICYCLICVOLTAMMETRY,

        [Description("TAFEL")]
        TAFEL,

        [Description("TIMEDELAY")]
        TIMEDELAY,

        [Description("UNCOMPRESISTANCE")]
        UNCOMPRESISTANCE,

        [Description("ZRA")]
        ZRA,

        [Description("RRDE")]
        RRDE,

        [Description("INVALID")]
        INVALID = 0xFF
    };

    #endregion

    #endregion
}
