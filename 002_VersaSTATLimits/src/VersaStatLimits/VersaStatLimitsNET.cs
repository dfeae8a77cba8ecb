/*
 * Device limit tables: each class derives from a broader limits class and narrows or replaces its
 * values. It does so either by reassigning inherited fields (applied-current bounds, range labels,
 * range values, a name) in its constructor, or by overriding properties that return fixed numbers
 * or freshly built string arrays. A base constructor always runs before the derived one, so a
 * constructor assignment here replaces whatever the parent set; in a chain such as
 * VersaSTAT3FLimits to VersaSTAT3F2ALimits to VersaSTAT3F2AwithLCILimits, the innermost class's
 * numbers are the ones an instance reports. Every LCI class here follows one pattern: ±0.2 applied
 * current, ranges down to 4pA, IsLCIAttached true and IsInternalCellSupported false.
 */
using System;

namespace VersaStatLimits
{
    #region Device Limits

    #region VersaSTAT 4 Limits

    /// <summary>
    /// Adds the LCI settings on top of VersaSTAT42ALimits; every value set or returned here wins
    /// over the parent's.
    /// </summary>
    public class VersaSTAT42AwithLCILimits : VersaSTAT42ALimits
    {
        public VersaSTAT42AwithLCILimits()
        {
            // Runs after the VersaSTAT42ALimits constructor, so these ±0.2 bounds replace whatever
            // applied-current limits it set.
            MaxAppliedCurrent = 0.2;
            MinAppliedCurrent = -0.2;
            // Range labels begin with "Auto", which has no numeric counterpart, so label i+1 pairs
            // with CurrentRangeValues[i]: "200mA" (index 1) matches 200e-3 (index 0) and "4pA"
            // (index 12) matches 4e-12 (index 11).
            CurrentRanges = new string[] {"Auto", "200mA", "20mA", "2mA",
                "200uA", "20uA", "2uA", "200nA", "20nA", "2nA", "200pA", 
                "20pA", "4pA"};
            // Twelve values in descending order, one per non-Auto label above; the bottom entry
            // 4e-12 breaks the 200/20/2 decade pattern of the rest.
            CurrentRangeValues = new double[]{200e-3, 20e-3, 2e-3,
                200e-6, 20e-6, 2e-6, 200e-9, 20e-9, 2e-9, 200e-12,
                20e-12, 4e-12};
        }



        #region Current Range Accessors

        /// <summary>
        /// Rebuilds the same thirteen labels as CurrentRanges on each read, so a caller that edits
        /// the returned array cannot alter later results or the field.
        /// </summary>
        public override string[] EISCurrentRanges
        {
            get
            {
                return new string[] {"Auto", "200mA", "20mA", "2mA",
                "200uA", "20uA", "2uA", "200nA", "20nA", "2nA", "200pA", 
                "20pA", "4pA"};
            }
        }

        #endregion

        #region LCIConnected Accessor

        /// <summary>
        /// Hard-coded true: which limits class is instantiated, not a runtime check, decides that
        /// an LCI is present.
        /// </summary>
        public override bool IsLCIAttached
        {
            get { return true; }
        }

        /// <summary>
        /// Five unit captions from amps down to picoamps, covering the pA ranges this configuration
        /// adds.
        /// </summary>
        public override string[] CurrentUnits
        {
            get
            {
                return new string[] { "Current (A)", "Current (mA)", "Current (uA)", "Current (nA)", "Current (pA)" };
            }
        }

        /// <summary>
        /// A separate bandwidth list for the LCI path; the ordinary BandwidthLimits list below is
        /// also cut to three generic modes.
        /// </summary>
        public override string[] LCIBandwidthLimits
        {
            get
            {
                return new string[] { "Auto", "Normal", "Slow", "Very Slow" };
            }
        }

        public override string[] BandwidthLimits
        {
            get
            {
                return new string[] { "Auto", "High Stability", "High Speed" };
            }
        }

        public override bool IsInternalCellSupported
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region Limit Accessors

        /// <summary>
        /// 1e-15 lies well below the smallest range value, 4e-12.
        /// </summary>
        public override double MinCurrentStepHeight
	    {
  		    get 
		    {
                return 1e-15 ;
            }
        }

        /// <summary>
        /// Replaces the parent's AC current ceiling with 0.2, equal to the MaxAppliedCurrent set in
        /// the constructor.
        /// </summary>
        public override double MaxACRMSAmps
        {
            get
            {
                return 0.2;
            }
        }

        #endregion
    }


    /// <summary>
    /// Only raises the applied-current bounds and the AC current ceiling of VersaSTAT3FLimits;
    /// range tables come unchanged from the parent.
    /// </summary>
    public class VersaSTAT3F2ALimits : VersaSTAT3FLimits
    {
        public VersaSTAT3F2ALimits()
        {
            // ±2.0 replaces the parent's bounds; VersaSTAT3F2AwithLCILimits later narrows these
            // again to ±0.2.
            MaxAppliedCurrent = 2.0;
            MinAppliedCurrent = -2.0;
        }

        /// <summary>
        /// The AC RMS ceiling of 1.0 is half the 2.0 applied limit set in the constructor.
        /// </summary>
        public override double MaxACRMSAmps
        {
            get
            {
                return 1.0;
            }
        }
    }


    #endregion

    #region PMC-500 Limits

    /// <summary>
    /// Derives directly from Limits and sets its own name, bounds and range tables in the
    /// constructor, then narrows the minimum step width and the filter and bandwidth lists through
    /// overrides.
    /// </summary>
    public class PMC500LOLimits : Limits
    {
        public PMC500LOLimits()
        {
            m_strName = "PMC-500/LO";
            // Applied current is capped at ±0.5 even though the top range label is 2A.
            MaxAppliedCurrent = 0.5;
            MinAppliedCurrent = -0.5;
            // Eleven labels against ten values: "Auto" again has no value, so "2A" pairs with 2.0
            // and "4nA" with 4e-9.
            CurrentRanges = new string[] { "Auto", "2A", "200mA", "20mA", "2mA", 
                "200uA", "20uA", "2uA", "200nA", "20nA", "4nA" };
            CurrentRangeValues = new double[]{2.0, 200e-3, 20e-3, 2e-3, 200e-6, 20e-6, 2e-6, 200e-9, 20e-9, 4e-9};
        }

        #region Limit Accessors
        /// <summary>
        /// 2e-6, half the 4e-6 that PMC200Limits returns.
        /// </summary>
        public override double MinStepWidth
        {
            get
            {
                return 2e-6;
            }
        }
        #endregion

        #region Filter Accessors

        public override string[] Filters
        {
            get
            {
                return new string[] { "Auto", "None", "200kHz", "1kHz", "100Hz", 
                "10Hz", "1Hz" };
            }
        }

        /// <summary>
        /// Seven entries: the three generic modes followed by four fixed cutoffs from 100kHz down
        /// to 100Hz.
        /// </summary>
        public override string[] BandwidthLimits
        {
            get
            {
                return new string[] { "Auto", "High Stability", "High Speed",
                "100kHz", "10kHz", "1kHz", "100Hz" };
            }

        }
        

        #endregion





    }

    /// <summary>
    /// Inherits MinStepWidth and Filters from PMC500LOLimits but replaces the current tables and
    /// narrows BandwidthLimits.
    /// </summary>
    public class PMC500LOwithLCILimits : PMC500LOLimits
    {
        public PMC500LOwithLCILimits()
        {
            // Runs after the PMC500LOLimits constructor, so ±0.2 overrides its ±0.5, while the
            // name "PMC-500/LO" set there is kept.
            MaxAppliedCurrent = 0.2;
            MinAppliedCurrent = -0.2;
            // The 2A range is dropped and the ranges extend to 4pA; labels and values keep the
            // one-position offset caused by "Auto".
            CurrentRanges = new string[] { "Auto", "200mA", "20mA", "2mA",
                    "200uA", "20uA", "2uA", "200nA", "20nA", "2nA", "200pA", "20pA",
                    "4pA"};
            CurrentRangeValues = new double[] { 200e-3, 20e-3, 2e-3,
                200e-6, 20e-6, 2e-6, 200e-9, 20e-9, 2e-9,
             200e-12, 20e-12, 4e-12};
        }



        #region Current Range Accessors

        public override string[] EISCurrentRanges
        {
            get 
            {
                return new string[] { "Auto", "200mA", "20mA", "2mA",
                    "200uA", "20uA", "2uA", "200nA", "20nA", "2nA", "200pA", "20pA",
                    "4pA"};
            }
        }



        #endregion

        #region LCIConnected Accessor

        public override bool IsLCIAttached
        {
            get { return true; }
        }

        public override string[] CurrentUnits
        {
            get
            {
                return new string[] { "Current (A)", "Current (mA)", "Current (uA)", "Current (nA)", "Current (pA)" };
            }
        }

        public override string[] LCIBandwidthLimits
        {
            get
            {
                return new string[] { "Auto", "Normal", "Slow", "Very Slow" };
            }
        }

        /// <summary>
        /// Drops the four fixed cutoffs the parent lists, leaving only Auto, High Stability and
        /// High Speed when the LCI is present.
        /// </summary>
        public override string[] BandwidthLimits
        {
            get
            {
                return new string[] { "Auto", "High Stability", "High Speed" };
            }
        }

        public override bool IsInternalCellSupported
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region Limit Accessors

        /// <summary>
        /// 1e-15 replaces whatever minimum current step PMC500LOLimits reports.
        /// </summary>
        public override double MinCurrentStepHeight
        {
            get
            {
                return 1e-15;
            }
        }

        public override double MaxACRMSAmps
        {
            get
            {
                return 0.2;
            }
        }

        #endregion   

    }

    #endregion

    #region VersaSTAT 3F+ Limits

    /// <summary>
    /// Makes the same two changes as VersaSTAT3F2ALimits, applied to VersaSTAT3Limits instead: ±2.0
    /// bounds and a 1.0 AC RMS ceiling.
    /// </summary>
    public class VersaSTAT32ALimits : VersaSTAT3Limits
    {
        public VersaSTAT32ALimits()
        {
            MaxAppliedCurrent = 2.0;
            MinAppliedCurrent = -2.0;
        }

        public override double MaxACRMSAmps
        {
            get
            {
                return 1.0;
            }
        }
    }

    public class VersaSTAT32AwithLCILimits : VersaSTAT32ALimits
    {
        public VersaSTAT32AwithLCILimits()
        {
            // Replaces the ±2.0 set by the VersaSTAT32ALimits constructor, which has already run.
            MaxAppliedCurrent = 0.2;
            MinAppliedCurrent = -0.2;
            CurrentRanges = new string[] { "Auto", "200mA", "20mA", "2mA",
                    "200uA", "20uA", "2uA", "200nA", "20nA", "2nA", "200pA", "20pA",
                    "4pA"};
            CurrentRangeValues = new double[] { 200e-3, 20e-3, 2e-3,
                200e-6, 20e-6, 2e-6, 200e-9, 20e-9, 2e-9,
             200e-12, 20e-12, 4e-12};
        }



        #region Current Range Accessors

        public override string[] EISCurrentRanges
        {
            get 
            {
                return new string[] { "Auto", "200mA", "20mA", "2mA","200uA", "20uA", 
                    "2uA", "200nA", "20nA", "2nA", "200pA", "20pA", "4pA"};
            }
        }



        #endregion

        #region LCIConnected Accessor

        public override bool IsLCIAttached
        {
            get { return true; }
        }

        public override string[] CurrentUnits
        {
            get
            {
                return new string[] { "Current (A)", "Current (mA)", "Current (uA)", "Current (nA)", "Current (pA)" };
            }
        }

        public override string[] LCIBandwidthLimits
        {
            get
            {
                return new string[] { "Auto", "Normal", "Slow", "Very Slow" };
            }
        }

        public override string[] BandwidthLimits
        {
            get
            {
                return new string[] { "Auto", "High Stability", "High Speed" };
            }
        }

        public override bool IsInternalCellSupported
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The only LCI class in this file that also overrides Filters, using the same seven
        /// entries as PMC500LOLimits.
        /// </summary>
        public override string[] Filters
        {
            get
            {
                return new string[] { "Auto", "None", "200kHz", "1kHz", "100Hz", 
                "10Hz", "1Hz" };
            }
        }

        #endregion

        #region Limit Accessors

        public override double MinCurrentStepHeight
        {
            get
            {
                return 1e-15;
            }
        }

        /// <summary>
        /// 0.2 replaces the 1.0 returned by VersaSTAT32ALimits.
        /// </summary>
        public override double MaxACRMSAmps
        {
            get
            {
                return 0.2;
            }
        }

        #endregion   

    }

    #endregion

    #region VersaSTAT LC Limits

    /// <summary>
    /// Defines a narrower instrument: ranges stop at 2uA, there is a single electrometer mode and
    /// no filter choice, and it sets explicit AC frequency limits.
    /// </summary>
    public class PMC200Limits : Limits
    {
        public PMC200Limits()
        {
            m_strName = "PMC-200";
            // ±1.0 bounds, half the top 2A range label.
            MaxAppliedCurrent = 1.0;
            MinAppliedCurrent = -1.0;
            // Eight labels against seven values; after "Auto", "2A" pairs with 2.0 and "2uA" with
            // 2e-6.
            CurrentRanges = new string[] { "Auto", "2A", "200mA", "20mA", "2mA", 
                "200uA", "20uA", "2uA" };
            CurrentRangeValues = new double[]{2.0, 200e-3, 20e-3, 2e-3, 200e-6, 
                20e-6, 2e-6};
        }

        public override double MinStepWidth
        {
            get
            {
                // Evaluates to 4e-6.
                return 4 * 1e-6;
            }
        }

        #region Electrometer Accessor

        /// <summary>
        /// A one-entry list leaves callers a single electrometer choice.
        /// </summary>
        public override string[] Electrometer
        {
            get
            {
                return new string[] { "Differential" };
            }
        }

        #endregion

        #region Filter Accessors

        /// <summary>
        /// One entry, "None", so no filtering option is offered.
        /// </summary>
        public override string[] Filters
        {
            get
            {
                return new string[] { "None" };
            }
        }

        /// <summary>
        /// Starts with "Full" rather than "Auto", then gives four cutoffs from 100kHz down to
        /// 100Hz.
        /// </summary>
        public override string[] BandwidthLimits
        {
            get
            {
                return new string[] { "Full", "100kHz", "10kHz", "1kHz", "100Hz" };
            }
        }

        #endregion

        #region Current Range Accessors

        /// <summary>
        /// The same eight labels as CurrentRanges, built fresh on each read.
        /// </summary>
        public override string[] EISCurrentRanges
        {
            get 
            {
                return new string[] { "Auto", "2A", "200mA", "20mA", "2mA", "200uA", "20uA",
                 "2uA" };
            }
        }

        #endregion

        #region Frequency Accessors

        /// <summary>
        /// Together with MaxFrequency, the allowed span runs from 0.001 to 100e3, eight decades.
        /// </summary>
        public override double MinFrequency
	    {
		    get {return 0.001;}
	    }

        public override double MaxFrequency
        {
            get { return 100e3; }
        }

        public override double MaxACRMSVolts
        {
            get { return 7070.0; }
        }

        #endregion

        #region InternalCell

    	public override bool IsInternalCellSupported
        {
            get { return false; }
        }

        #endregion

    }

    #endregion

    #region PMC-2000 Limits

    /// <summary>
    /// Limits for the PMC-2000 Family when the A option is present.
    /// </summary>
    public class P3KADXCH2Limits : PMC2000ALimits
    {
        /// <summary>
        /// The base constructor runs first, so only the name changes; every other limit comes from
        /// PMC2000ALimits.
        /// </summary>
        public P3KADXCH2Limits()
        {
            m_strName = "P3KA-DX-CH2";
        }

    }


    /// <summary>
    /// Limits when the PMC-2000 Family has the A option and has an LCI.
    /// </summary>
    public class P3KADXCH2withLCILimits : PMC2000AwithLCILimits
    {
        /// <summary>
        /// The same pattern over PMC2000AwithLCILimits: the name is replaced and all LCI limits are
        /// inherited.
        /// </summary>
        public P3KADXCH2withLCILimits()
        {
            m_strName = "P3KA-DX-CH2";
        }
    }

    #endregion

    #region VersaSTAT with LCI

    /// <summary>
    /// Sits at the end of the VersaSTAT3F2ALimits chain, so its constructor runs third, after
    /// VersaSTAT3FLimits and VersaSTAT3F2ALimits.
    /// </summary>
    public class VersaSTAT3F2AwithLCILimits : VersaSTAT3F2ALimits
    {
        public VersaSTAT3F2AwithLCILimits()
        {
            // Example: VersaSTAT3F2ALimits sets MaxAppliedCurrent to 2.0, then this line sets 0.2,
            // which is the value an instance reports.
            MaxAppliedCurrent = 0.2;
            MinAppliedCurrent = -0.2;
            CurrentRanges = new string[] { "Auto", "200mA", "20mA", "2mA",
                    "200uA", "20uA", "2uA", "200nA", "20nA", "2nA", "200pA", "20pA",
                    "4pA"};
            CurrentRangeValues = new double[] { 200e-3, 20e-3, 2e-3,
                200e-6, 20e-6, 2e-6, 200e-9, 20e-9, 2e-9,
             200e-12, 20e-12, 4e-12};
        }



        #region Current Range Accessors

        public override string[] EISCurrentRanges
        {
            get 
            {
                return new string[] { "Auto", "200mA", "20mA", "2mA",
                    "200uA", "20uA", "2uA", "200nA", "20nA", "2nA", "200pA", "20pA",
                    "4pA"};
            }
        }



        #endregion

        #region LCIConnected Accessor

        public override bool IsLCIAttached
        {
            get { return true; }
        }

        public override string[] CurrentUnits
        {
            get
            {
                return new string[] { "Current (A)", "Current (mA)", "Current (uA)", "Current (nA)", "Current (pA)" };
            }
        }

        public override string[] BandwidthLimits
        {
            get
            {
                return new string[] { "Auto", "High Stability", "High Speed" };
            }
        }

        public override string[] LCIBandwidthLimits
        {
            get
            {
                return new string[] { "Auto", "Normal", "Slow", "Very Slow" };
            }
        }

        public override bool IsInternalCellSupported
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region Limit Accessors

        public override double MinCurrentStepHeight
        {
            get
            {
                return 1e-15;
            }
        }

        /// <summary>
        /// 0.2 replaces the 1.0 inherited from VersaSTAT3F2ALimits.
        /// </summary>
        public override double MaxACRMSAmps
        {
            get
            {
                return 0.2;
            }
        }

        #endregion   

    }

    /// <summary>
    /// Applies the shared LCI pattern to PMC500HILimits, replacing its bounds and range tables and
    /// overriding the capability and list properties.
    /// </summary>
    public class PMC500HIwithLCILimits : PMC500HILimits
    {
        public PMC500HIwithLCILimits()
        {
            // Overwrites the bounds PMC500HILimits set, since its constructor has already
            // finished.
            MaxAppliedCurrent = 0.2;
            MinAppliedCurrent = -0.2;
            CurrentRanges = new string[] { "Auto", "200mA", "20mA", "2mA",
                    "200uA", "20uA", "2uA", "200nA", "20nA", "2nA", "200pA", "20pA",
                    "4pA"};
            CurrentRangeValues = new double[] { 200e-3, 20e-3, 2e-3,
                200e-6, 20e-6, 2e-6, 200e-9, 20e-9, 2e-9,
             200e-12, 20e-12, 4e-12};
        }



        #region Current Range Accessors

        public override string[] EISCurrentRanges
        {
            get 
            {
                return new string[] { "Auto", "200mA", "20mA", "2mA","200uA", "20uA", "2uA", "200nA", "20nA",
                    "2nA", "200pA", "20pA",  "4pA" };
            }
        }



        #endregion

        #region LCIConnected Accessor

        public override bool IsLCIAttached
        {
            get { return true; }
        }

        public override string[] CurrentUnits
        {
            get
            {
                return new string[] { "Current (A)", "Current (mA)", "Current (uA)", "Current (nA)", "Current (pA)" };
            }
        }

        public override string[] LCIBandwidthLimits
        {
            get
            {
                return new string[] { "Auto", "Normal", "Slow", "Very Slow" };
            }
        }

        /// <summary>
        /// Three generic modes replace whatever bandwidth list PMC500HILimits provides.
        /// </summary>
        public override string[] BandwidthLimits
        {
            get
            {
                return new string[] { "Auto", "High Stability", "High Speed" };
            }
        }

        public override bool IsInternalCellSupported
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region Limit Accessors

        public override double MinCurrentStepHeight
        {
            get
            {
                return 1e-15;
            }
        }

        /// <summary>
        /// Matches the ±0.2 applied-current bound set in the constructor.
        /// </summary>
        public override double MaxACRMSAmps
        {
            get
            {
                return 0.2;
            }
        }

        #endregion   

    }

    #endregion

    #endregion Device Limits

}
