/*
 * Holds per-model instrument limits and option lists for VersaSTAT and PMC-500 models. The
 * abstract base sets shared defaults in its constructor, and each model class changes them in two
 * ways: by reassigning settable properties in its own constructor, which runs after the base one,
 * and by overriding virtual getters. Callers read one Limits instance to get applied current and
 * potential bounds, step and scan limits, frequency and AC amplitude limits, and the labels used
 * to fill range, filter and unit selections.
 */
using System;

namespace VersaStatLimits
{
    /// <summary>
    /// Settable properties hold constructor-chosen values, while getter-only properties return
    /// constants or values computed from the settable ones. A model class can therefore change a
    /// limit either in its constructor or by overriding the virtual getter.
    /// </summary>
    public abstract class Limits
    {
        protected string m_strName;

        /// <summary>
        /// These defaults are the complete limits for a model that changes nothing but its name, as
        /// VersaSTAT3Limits does. Derived constructors run after this one, so any value they assign
        /// replaces the value set here.
        /// </summary>
        public Limits()
        {
            MinAppliedCurrent = -0.65;
            MaxAppliedCurrent = 0.65;
            MinAppliedPotential = -10.0;
            MaxAppliedPotential = 10.0;
            AppliedCurrentScaleFactor = 1.0;
            AppliedVoltageScaleFactor = 1.0;
            MeasuredCurrentMultiplier = 1.0;
            MeasuredVoltageMultiplier = 1.0;

            // CurrentRanges starts with "Auto", which has no numeric value, so CurrentRangeValues
            // is one entry shorter. Entry i of the values matches entry i + 1 of the labels, for
            // example "2A" matches 2 and "200nA" matches 0.0000002. Every model below keeps this
            // offset, so both arrays must be changed together.
            CurrentRanges = new string[] { "Auto", "2A", "200mA", "20mA", "2mA", "200uA", "20uA", "2uA", "200nA" };
            CurrentRangeValues = new double[] { 2, 0.2, 0.02, 0.002, 0.0002, 0.00002, 0.000002, 0.0000002 };
            VoltagePolarityMultiplier = 1;
        }

        public int VoltagePolarityMultiplier { get; set; }

        public string Name
        {
            get { return m_strName; }
            set { m_strName = value; }
        }

        public virtual double MinAppliedPotential { get; set; }
        public virtual double MaxAppliedPotential { get; set; }
        public double AppliedCurrentScaleFactor { get; set; }
        public double AppliedVoltageScaleFactor { get; set; }
        public double MeasuredCurrentMultiplier { get; set; }
        public double MeasuredVoltageMultiplier { get; set; }
        public double MaxAppliedCurrent { get; set; }
        public double MinAppliedCurrent { get; set; }

        public virtual double MinStepWidth { get { return 0.00001; } }
        public double MaxStepWidth { get { return 1000; } }
        public virtual double MinCurrentStepHeight { get { return 0.000000001; } }
        public double MinStepHeight { get { return 0.000001; } }
        public virtual double MaxStepHeight { get { return 10.0; } }

        public double MinScanRate { get { return 0.0001; } }
        public double MaxScanRate { get { return 10.0; } }

        public double MinRDEVoltage { get { return 0.0; } }
        public double MaxRDEVoltage { get { return 10.0; } }

        public virtual double MinFrequency { get { return 0.00001; } }
        public virtual double MaxFrequency { get { return 1000000; } }

        public virtual double MaxACRMSVolts { get { return 1000; } }
        public virtual double MinACRMSVolts { get { return 0.1; } }
        /// <summary>
        /// Takes the smaller of the two current bounds in absolute value, multiplies it by 0.707
        /// and rounds to 3 decimals. With VersaSTAT4's bounds of -1.0 and 1.0 this gives 0.707.
        /// Changing MaxAppliedCurrent or MinAppliedCurrent changes this result unless a subclass
        /// overrides it.
        /// </summary>
        public virtual double MaxACRMSAmps { get { return Math.Round(Math.Min(Math.Abs(MaxAppliedCurrent), Math.Abs(MinAppliedCurrent)) * 0.707, 3); } }

        public double MaxNumACFreqPoints { get { return 1024; } }

        public double MaxFastPulseWidth { get { return 100; } }

        public double MaxDACVoltage { get { return 10; } }

        /// <summary>
        /// Matches the exact, case-sensitive range label. Each decade-smaller range raises the
        /// limit tenfold, from 5 for "2A" up to 50000000 for "200nA". Any other label, including
        /// "Auto", "2A" or "20nA", falls through to 5.
        /// </summary>
        public double MaxPIFRCompensation(string strRange)
        {
            double retVal = 5; // Max for 2A

            if (strRange == "200mA") retVal = 50;
            if (strRange == "20mA") retVal = 500;
            if (strRange == "2mA") retVal = 5000;
            if (strRange == "200uA") retVal = 50000;
            if (strRange == "20uA") retVal = 500000;
            if (strRange == "2uA") retVal = 5000000;
            if (strRange == "200nA") retVal = 50000000;

            return retVal;
        }


        /// <summary>
        /// Getter-only arrays like this one are built anew on each read, so a caller that edits the
        /// returned array does not change what the next read returns.
        /// </summary>
        public virtual string[] EISCurrentRanges { get { return new string[] { "Auto", "2A", "200mA", "20mA", "2mA", "200uA", "20uA", "2uA", "200nA" }; } }
        public virtual string[] CurrentRanges { get; set; }
        public virtual double[] CurrentRangeValues { get; set; }

        public virtual string[] Electrometer { get { return new string[] { "Auto", "Single Ended", "Differential" }; } }

        /// <summary>
        /// Both default indexes are 0, which selects "Auto", the first entry of every Filters and
        /// BandwidthLimits array here.
        /// </summary>
        public virtual int FiltersDefaultIndex { get { return 0; } }
        public virtual string[] Filters { get { return new string[] { "Auto", "None", "200kHz", "1kHz" }; } }

        public virtual int BandwidthLimitsDefaultIndex { get { return 0; } }
        public virtual string[] BandwidthLimits { get { return new string[] { "Auto" }; } }

        public virtual bool IsLCIAttached { get { return false; } }

        public virtual string[] CurrentUnits { get { return new string[] { "Current (A)", "Current (mA)", "Current (uA)", "Current (nA)" }; } }
        public virtual string[] CurrentLimitUnits { get { return new string[] { "Limit |I| (A)", "Limit |I| (mA)", "Limit |I| (uA)", "Limit |I| (nA)" }; } }
        public virtual string[] PowerUnits { get { return new string[] { "Power (W)", "Power (mW)", "Power (uW)" }; } }

        public virtual string[] DurationUnits { get { return new string[] { "Duration (s)", "Duration (min)", "Duration (hr)" }; } }

        public virtual string[] ResistanceUnits { get { return new string[] { "Resistance (mohms)", "Resistance (ohms)", "Resistance (kohms)", "Resistance (Mohms)" }; } }

        public string[] VoltageRanges { get; set; }

        public virtual string[] LCIBandwidthLimits { get { return new string[] { "Auto" }; } }

        public virtual bool IsInternalCellSupported { get { return true; } }
    }

    /// <summary>
    /// Widens the current bounds to plus and minus 1 A and adds the 20nA and 4nA ranges. It also
    /// lowers MinStepWidth and extends the filter and bandwidth lists.
    /// </summary>
    public class VersaSTAT4Limits : Limits
    {
        public VersaSTAT4Limits()
        {
            m_strName = "VersaSTAT4";
            MaxAppliedCurrent = 1.0;
            MinAppliedCurrent = -1.0;

            CurrentRanges = new string[] { "Auto", "2A", "200mA", "20mA", "2mA", "200uA", "20uA", "2uA", "200nA", "20nA", "4nA" };
            CurrentRangeValues = new double[] { 2, 0.2, 0.02, 0.002, 0.0002, 0.00002, 0.000002, 0.0000002, 0.00000002, 0.000000004 };
        }

        public override double MinStepWidth { get { return 0.000002; } }

        public override string[] Filters { get { return new string[] { "Auto", "None", "200kHz", "1kHz", "100Hz", "10Hz", "1Hz" }; } }

        public override string[] BandwidthLimits { get { return new string[] { "Auto", "High Stability", "High Speed", "100kHz", "10kHz", "1kHz", "100Hz" }; } }
    }

    /// <summary>
    /// Derives from VersaSTAT4Limits and does not set m_strName, so Name stays "VersaSTAT4". It
    /// also inherits the VersaSTAT4 filters and MinStepWidth.
    /// </summary>
    public class VersaSTAT4withLCILimits : VersaSTAT4Limits
    {
        public VersaSTAT4withLCILimits()
        {
            // Bounds of plus and minus 0.2 A match the top "200mA" entry of the range list below,
            // which drops 2A. MaxACRMSAmps is fixed at 0.2 instead of being derived from these
            // bounds.
            MaxAppliedCurrent = 0.2;
            MinAppliedCurrent = -0.2;

            CurrentRanges = new string[] { "Auto", "200mA", "20mA", "2mA", "200uA", "20uA", "2uA", "200nA", "20nA", "2nA", "200pA", "20pA", "4pA" };
            CurrentRangeValues = new double[] { 0.2, 0.02, 0.002, 0.0002, 0.00002, 0.000002, 0.0000002, 0.00000002, 0.000000002, 0.0000000002, 0.00000000002, 0.000000000004 };
        }

        public override string[] EISCurrentRanges { get { return new string[] { "Auto", "200mA", "20mA", "2mA", "200uA", "20uA", "2uA", "200nA", "20nA", "2nA", "200pA", "20pA", "4pA" }; } }

        public override bool IsLCIAttached { get { return true; } }

        public override string[] CurrentUnits { get { return new string[] { "Current (A)", "Current (mA)", "Current (uA)", "Current (nA)", "Current (pA)" }; } }

        public override string[] LCIBandwidthLimits { get { return new string[] { "Auto", "Normal", "Slow", "Very Slow" }; } }

        public override string[] BandwidthLimits { get { return new string[] { "Auto", "High Stability", "High Speed" }; } }

        public override bool IsInternalCellSupported { get { return false; } }

        /// <summary>
        /// Allows a far smaller current step than the 0.000000001 base value. IsLCIAttached and the
        /// LCI bandwidth list let callers tell this model apart from the plain VersaSTAT4.
        /// </summary>
        public override double MinCurrentStepHeight { get { return 1e-15; } }
        public override double MaxACRMSAmps { get { return 0.2; } }
    }

    /// <summary>
    /// Keeps the VersaSTAT4 ranges and lists and only widens the current bounds to plus and minus 2
    /// A. Its fixed MaxACRMSAmps of 1.0 replaces the 1.414 that the base formula would give for 2
    /// A.
    /// </summary>
    public class VersaSTAT42ALimits : VersaSTAT4Limits
    {
        public VersaSTAT42ALimits()
        {
            m_strName = "VersaSTAT4 2A";
            MaxAppliedCurrent = 2.0;
            MinAppliedCurrent = -2.0;
        }

        public override double MaxACRMSAmps { get { return 1.0; } }
    }

    /// <summary>
    /// Uses every base default unchanged, including bounds of plus and minus 0.65 A and ranges down
    /// to 200nA.
    /// </summary>
    public class VersaSTAT3Limits : Limits
    {
        public VersaSTAT3Limits()
        {
            m_strName = "VersaSTAT 3";
        }
    }

    /// <summary>
    /// Keeps the base current bounds of plus and minus 0.65 A but adds the 20nA and 4nA ranges. Its
    /// filter and bandwidth lists are the same as VersaSTAT4's.
    /// </summary>
    public class VersaSTAT3FLimits : Limits
    {
        public VersaSTAT3FLimits()
        {
            m_strName = "VersaSTAT 3F";
            CurrentRanges = new string[] { "Auto", "2A", "200mA", "20mA", "2mA", "200uA", "20uA", "2uA", "200nA", "20nA", "4nA" };
            CurrentRangeValues = new double[] { 2, 0.2, 0.02, 0.002, 0.0002, 0.00002, 0.000002, 0.0000002, 0.00000002, 0.000000004 };
        }

        public override string[] Filters { get { return new string[] { "Auto", "None", "200kHz", "1kHz", "100Hz", "10Hz", "1Hz" }; } }

        public override string[] BandwidthLimits { get { return new string[] { "Auto", "High Stability", "High Speed", "100kHz", "10kHz", "1kHz", "100Hz" }; } }
    }

    /// <summary>
    /// Ranges stop at 2uA, and EISCurrentRanges is shortened to match. MaxACRMSAmps still comes
    /// from the base formula using the plus and minus 0.5 A bounds.
    /// </summary>
    public class PMC500Limits : Limits
    {
        public PMC500Limits()
        {
            m_strName = "PMC-500";
            MaxAppliedCurrent = 0.5;
            MinAppliedCurrent = -0.5;
            CurrentRanges = new string[] { "Auto", "2A", "200mA", "20mA", "2mA", "200uA", "20uA", "2uA" };
            CurrentRangeValues = new double[] { 2, 0.2, 0.02, 0.002, 0.0002, 0.00002, 0.000002 };
        }

        public override double MinStepWidth { get { return 0.000002; } }

        public override string[] EISCurrentRanges { get { return new string[] { "Auto", "2A", "200mA", "20mA", "2mA", "200uA", "20uA", "2uA" }; } }

        public override string[] Filters { get { return new string[] { "Auto", "None", "200kHz", "1kHz", "100Hz", "10Hz", "1Hz" }; } }

        public override string[] BandwidthLimits { get { return new string[] { "Auto", "High Stability", "High Speed", "100kHz", "10kHz", "1kHz", "100Hz" }; } }
    }

    /// <summary>
    /// Same plus and minus 0.5 A bounds as PMC500Limits, but the range list extends to 20nA and
    /// 4nA. EISCurrentRanges is not overridden, so it still ends at 200nA.
    /// </summary>
    public class PMC500HILimits : Limits
    {
        public PMC500HILimits()
        {
            m_strName = "PMC-500/HI";
            MaxAppliedCurrent = 0.5;
            MinAppliedCurrent = -0.5;
            CurrentRanges = new string[] { "Auto", "2A", "200mA", "20mA", "2mA", "200uA", "20uA", "2uA", "200nA", "20nA", "4nA" };
            CurrentRangeValues = new double[] { 2, 0.2, 0.02, 0.002, 0.0002, 0.00002, 0.000002, 0.0000002, 0.00000002, 0.000000004 };
        }

        public override double MinStepWidth { get { return 0.000002; } }

        public override string[] Filters { get { return new string[] { "Auto", "None", "200kHz", "1kHz", "100Hz", "10Hz", "1Hz" }; } }

        public override string[] BandwidthLimits { get { return new string[] { "Auto", "High Stability", "High Speed", "100kHz", "10kHz", "1kHz", "100Hz" }; } }
    }
}
