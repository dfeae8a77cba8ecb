/*
 * Sets the PMC-1000 limits in its constructor, with ±2.0 A applied current and ranges from 2A to
 * 4nA. It overrides step width, filters, bandwidth and AC amplitude.
 */
namespace VersaStatLimits
{
	public class PMC1000Limits:Limits
	{
		#region Constructor

		public PMC1000Limits()
		{
			m_strName="PMC-1000";
			MinAppliedCurrent=-2.0;
			MaxAppliedCurrent= 2.0;
			CurrentRanges=new string[]{"Auto","2A","200mA","20mA","2mA","200uA","20uA","2uA","200nA","20nA","4nA"};
			// The values skip Auto: value 0 is 2.0 for "2A", and value 9 is 4E-9 for "4nA".
			CurrentRangeValues=new double[]{2.0,0.2,2E-2,2E-3,2E-4,2E-5,2E-6,2E-7,2E-8,4E-9};
		}

		#endregion
		
		#region Properties

		public override double MinStepWidth
		{
			get
			{
				return 2E-6;//2us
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
				return new string[]{"Auto","High Stability","High Speed","100kHz","10kHz","1kHz","100Hz"};
			}
		}

		public override double MaxACRMSAmps
		{
			get
			{
				return 1.0;
			}
		}

		#endregion
	}
}
