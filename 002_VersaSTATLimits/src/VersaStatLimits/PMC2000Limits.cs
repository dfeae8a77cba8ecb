/*
 * Sets the PMC-2000 limits in its constructor, ±1.0 A and ±30.0 V applied, and overrides timing,
 * step, electrometer, filter, bandwidth and frequency values. The A and low-current variants build
 * on this class.
 */
namespace VersaStatLimits
{
	public class PMC2000Limits:Limits
	{
		#region Constructor

		public PMC2000Limits()
		{
			m_strName="PMC-2000";
			MinAppliedCurrent=-1.0;
			MaxAppliedCurrent= 1.0;
			MinAppliedPotential =-30.0;
			MaxAppliedPotential = 30.0;
			CurrentRanges=new string[]{"Auto","2A","200mA","20mA","2mA","200uA","20uA","2uA","200nA","20nA","4nA"};
			// The values skip Auto: "2A" is value 0, which is 2.0, and "4nA" is value 9, which is
			// 4E-9.
			CurrentRangeValues=new double[]{2.0,0.2,2E-2,2E-3,2E-4,2E-5,2E-6,2E-7,2E-8,4E-9};
		}

		#endregion
		
		#region Properties

		public override double MinStepWidth
		{
			get
			{
				return 1E-6;//us
			}
		}

		public override double MaxStepHeight
		{
			get
			{
				// Has the same size as the ±30.0 V applied-potential limit set above.
				return 30.0;
			}
		}

		public override string[] Electrometer
		{
			get
			{
				// Only the differential mode is offered.
				return new string[]{"Differential"};
			}
		}

		public override string[] Filters
		{
			get
			{
				return new string[]{"Auto","None","200kHz","1kHz","100Hz","10Hz","1Hz"};
			}
		}

		public override string[] BandwidthLimits
		{
			get
			{
				return new string[]{"Auto","High Stability","High Speed","10MHz","1MHz","500kHz","200kHz","20kHz","2kHz","200Hz","20Hz","2Hz","200mHz"};
			}
		}
		
		public override double MaxFrequency
		{
			get
			{
				return 7E6;
			}
		}

		#endregion
	}
}
