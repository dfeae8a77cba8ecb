/*
 * Narrows the PARSTAT4000 limits to low-current operation through the constructor and overridden
 * properties. The name is left as "PARSTAT4000", and the 5E6 maximum frequency is inherited.
 */
namespace VersaStatLimits
{
	public class PARSTAT4000withLCILimits:PARSTAT4000Limits
	{
		#region Constructor

		public PARSTAT4000withLCILimits()
		{
			// Applied current is held to ±0.02 A, which is the size of the highest range here,
			// 20mA.
			MinAppliedCurrent=-0.02;
			MaxAppliedCurrent= 0.02;
			CurrentRanges=new string[]{"Auto","20mA","2mA","200uA","20uA","2uA","200nA","20nA","2nA","200pA","20pA","4pA","400fA","80fA"};
			// The indexes run one behind CurrentRanges because Auto has no value: "2mA" is name 2
			// and value 1, which is 2E-03.
			CurrentRangeValues=new double[]{2E-02, 2E-03, 2E-04, 2E-05, 2E-06, 2E-07, 2E-08, 2E-09, 2E-10, 2E-11, 4E-12, 4E-13, 8E-14};
		}

		#endregion

		#region Properties
		
		public override string[] EISCurrentRanges
		{
			get
			{
				// The EIS ranges end at 4pA, so the two lowest DC ranges are not offered.
				return new string[]{"Auto","20mA","2mA","200uA","20uA","2uA","200nA","20nA","2nA","200pA","20pA","4pA"};
			}
		}

		public override bool IsLCIAttached
		{
			get
			{
				return true;
			}
		}

		public override string[] CurrentUnits
		{
			get
			{
				return new string[]{"Current (A)","Current (mA)","Current (uA)","Current (nA)","Current (pA)"};
			}
		}

		public override string[] LCIBandwidthLimits
		{
			get
			{
				return new string[]{"Auto","Normal","Slow","Very Slow"};
			}
		}

		public override string[] BandwidthLimits
		{
			get
			{
				// The base's fixed limits from 100kHz down to 100Hz are dropped, leaving Auto and
				// the two modes.
				return new string[]{"Auto","High Stability","High Speed"};
			}
		}

		public override bool IsInternalCellSupported
		{
			get
			{
				return false;
			}
		}

		public override double MinCurrentStepHeight
		{
			get
			{
				return 1E-15;
			}
		}

		public override double MaxACRMSAmps
		{
			get
			{
				return 0.02;
			}
		}
		#endregion

	}
}
